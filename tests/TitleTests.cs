/*
 * Checks the title scene: its buttons load scenes, the tutorial pages wrap, and the logo tweens
 * into place unless a click stops it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 15 to 17: the scene buttons, the tutorial pages and the logo's tween.</summary>
public class TitleTests : GameTest
{
    public TitleTests() : base("TitleScene") { }

    [Fact]
    public void SceneButtonsLoadTheirScenes()
    {
        Engine.Frame();
        var start = Find<SceneMover>();
        // An empty scene name must log the warning once and leave the title scene loaded.
        start.sceneName = "";
        GameScenes.Click("StartButton");
        Engine.Frame();
        Assert.Equal(1, Logged("씬 이름이 설정되지 않았습니다"));
        Assert.Equal("TitleScene", Engine.ActiveScene);

        start.sceneName = "GameScene";
        GameScenes.Click("StartButton");
        Engine.Frame();
        Assert.Equal("GameScene", Engine.ActiveScene);
        PlayerBubble first = Bubble;
        Die();
        GameScenes.Click("RetryButton");
        Engine.Frame();
        Assert.Equal("GameScene", Engine.ActiveScene);
        // Retry reloads GameScene with a new bubble; a card chosen afterwards must not reach the
        // old bubble's list.
        Assert.NotSame(first, Bubble);
        OptionCardManager.OnCardSelect.Invoke(Find<OptionCardManager>().upgradeOptionData.Pick(1)[0]);
        Assert.Empty(first.upgradeList);

        Die();
        GameScenes.Click("TitleButton");
        Engine.Frame();
        Assert.Equal("TitleScene", Engine.ActiveScene);
    }

    [Fact]
    public void TutorialPagesWrapBothWays()
    {
        Engine.Frame();
        string Shown() => string.Join(",", Find<PageFliper>().pages.Where(p => p.activeSelf).Select(p => p.name));
        Assert.Equal("Page1", Shown());
        GameScenes.Click("LeftButton");
        // Left from the first page wraps to the last, and two rights from there pass Page1 to
        // Page2.
        Assert.Equal("Page3", Shown());
        GameScenes.Click("RightButton");
        GameScenes.Click("RightButton");
        Assert.Equal("Page2", Shown());
    }

    [Fact]
    public void LogoTweensToItsPointAndStopsWhereItIs()
    {
        Transform logo = GameObject.Find("Logo").transform;
        Engine.Run(0.5f);
        // Halfway through, the logo is near 3.5; by 1.1 seconds it settles at 2.
        Assert.Equal(3.5f, logo.position.y, 1);
        Engine.Run(0.6f);
        Assert.Equal(2f, logo.position.y, 3);

        Engine.Load("TitleScene");
        logo = GameObject.Find("Logo").transform;
        Engine.Run(0.5f);
        GameScenes.Click("LogoButton");
        // After a click at 0.5 seconds the logo stays near 3.5, and a second click must not throw.
        Engine.Run(1f);
        Assert.Equal(3.5f, logo.position.y, 1);
        GameScenes.Click("LogoButton");
    }
}
