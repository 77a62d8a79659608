using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 4 and 14: steering, inflating, the small-size penalties, the score and the size face.</summary>
public class BubbleTests : GameTest
{
    public BubbleTests() : base("GameScene") { }

    [Fact]
    public void MoveInputPushesTheBubbleThroughItsRigidbody()
    {
        Engine.Frame();
        var body = Bubble.GetComponent<Rigidbody2D>();
        Bubble.GetComponent<PlayerMovement>().OnPlayerMove(new InputAction.CallbackContext(new Vector2(0f, 50f), InputActionPhase.Performed));
        Engine.Run(0.05f);
        // An input of length 50 is expected to give a y velocity of only 1 within 0.05 s, so the
        // input's length does not set the speed.
        Assert.Equal(1f, body.velocity.y, 2);

        GameScenes.Move(new Vector2(1f, 0f));
        Engine.Run(0.5f);
        Assert.True(body.velocity.x > 1f && Bubble.transform.position.x > 0.5f);
    }

    [Fact]
    public void WithoutARigidbodyTheBubbleTranslatesAtMoveSpeed()
    {
        var bare = new GameObject("BareBubble").AddComponent<PlayerBubble>();
        Engine.Frame();
        bare.OnMove(new InputAction.CallbackContext(new Vector2(1f, 0f), InputActionPhase.Performed));
        Engine.Run(1f);
        Assert.Equal(bare.MoveSpeed, bare.transform.position.x, 1);
    }

    [Fact]
    public void InflateMultipliesTheScaleAndShrinksBackAfterIdling()
    {
        StopSpawners();
        GameScenes.Inflate();
        GameScenes.Inflate();
        // Two inflates at the same moment double the scale only once; the third, 0.2 s later,
        // doubles it again from 2 to 4.
        Assert.Equal(2f, Bubble.transform.localScale.x);
        Engine.Run(0.2f);
        GameScenes.Inflate();
        Assert.Equal(4f, Bubble.transform.localScale.x);
        Engine.Run(2.9f);
        Assert.Equal(4f, Bubble.transform.localScale.x);
        // The scale holds for 2.9 s after the last inflate, is part-way back one second later, and
        // returns to about 1 after ten more.
        Engine.Run(1f);
        float x = Bubble.transform.localScale.x;
        Assert.InRange(x, 1.5f, 3.5f);
        Engine.Run(10f);
        Assert.InRange(Bubble.transform.localScale.x, 1f, 1.01f);
    }

    [Fact]
    public void StayingSmallLogsEachPenaltyOnceAndGrowingReArmsThem()
    {
        StopSpawners();
        Engine.Run(5.1f);
        Assert.Equal(1, Logged("첫 번째 페널티"));
        Assert.Equal(0, Logged("두 번째 페널티"));
        Engine.Run(10f);
        // By 15.1 s at the starting size each of the three penalty messages has been logged once;
        // after inflating, ten more seconds log the first again.
        Assert.Equal((1, 1, 1), (Logged("첫 번째 페널티"), Logged("두 번째 페널티"), Logged("세 번째 페널티")));
        GameScenes.Inflate();
        Engine.Run(10f);
        Assert.Equal(2, Logged("첫 번째 페널티"));
    }

    [Fact]
    public void TimeScoreFollowsTheScaleAndKillsAdd()
    {
        var manager = Find<BubbleGameManager>();
        Engine.Run(1f);
        Assert.Equal(5f, manager.score, 0);
        GameScenes.Inflate();
        Engine.Run(1f);
        // One second at scale 1 gives 5 points and one at scale 2 gives 10 more: 5 + 10 = 15.
        Assert.Equal(15f, manager.score, 0);
        manager.EnemyDeadScore(100);
        Assert.Equal(((int)manager.score).ToString(), manager.scoreText.text);
        Assert.StartsWith("11", manager.scoreText.text);
    }

    [Fact]
    public void FaceShowsTheSpriteForTheBubblesSize()
    {
        var face = Find<SizeFace>().GetComponent<Image>();
        Engine.Frame();
        Assert.Equal("LameFace", face.sprite.name);
        GameScenes.Inflate();
        Engine.Frame();
        Assert.Equal("NiceFace", face.sprite.name);
        Engine.Run(0.2f);
        GameScenes.Inflate();
        Engine.Frame();
        Assert.Equal("AwesomeFace", face.sprite.name);
    }
}
