/*
 * Checks the enemies of the game scene: where wave spawns land, how the wave timer shortens, how
 * each kind moves, what clicks do, when the timed spawners fire, how drifting enemies chase, and
 * what happens when an enemy reaches the bubble. Most tests first take the spawners out or fix
 * their timing so the live enemies are known, then place prefabs by name and step time with
 * Engine.Run. Results are read from transforms, renderers, the score, the log and Engine.Recorded,
 * which holds pairs of a component and a label such as "sound".
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Jobs 7 to 13 and 18: waves, enemy kinds, clicks, timed spawns, drifting enemies and death.</summary>
public class EnemyTests : GameTest
{
    public EnemyTests() : base("GameScene") { }

    [Fact]
    public void WavesSpawnInsideTheBoxAwayFromTheBubbleOrOnTheCircle()
    {
        var waves = Find<EnemyNewSpawner>();
        // Equal bounds make the wait between waves fixed.
        waves.minSpawnTime = waves.maxSpawnTime = 1f;
        Bubble.GetComponent<BoxCollider2D>().enabled = false;
        Bubble.transform.position = new Vector3(3f, 1f);
        for (int i = 0; i < 70 && !Engine.Live<EnemyBase>().Any(); i++) Engine.Frame();
        Vector3 spawned = Engine.Live<EnemyBase>().Single().transform.position;
        Assert.InRange(spawned.x, -8f, 8f);
        Assert.InRange(spawned.y, -4.5f, 4.5f);
        // With the box in use, the spawn must lie within x -8..8 and y -4.5..4.5 and more than 2.5
        // from the bubble, which was moved to (3, 1).
        Assert.True(Vector2.Distance(spawned, Bubble.transform.position) > 2.5f);

        waves.useBoxCollider = false;
        for (int i = 0; i < 70 && Engine.Live<EnemyBase>().Count() < 2; i++) Engine.Frame();
        // With the box off, the next enemy is expected on a circle of radius 12 about the origin.
        Assert.Equal(12f, Engine.Live<EnemyBase>().Last().transform.position.magnitude, 0.001f);
    }

    [Fact]
    public void WaveTimesShortenToHalfAndNoFurther()
    {
        Bubble.GetComponent<BoxCollider2D>().enabled = false;
        var waves = Find<EnemyNewSpawner>();
        waves.minSpawnTime = waves.maxSpawnTime = 2f;
        // Sets the private wave clock to 240 s through reflection; from there three enemies in 4.1
        // s is the expected count.
        GameScenes.Set(waves, "elapsedTime", 240f);
        Engine.Run(4.1f);
        Assert.Equal(3, Engine.Live<EnemyBase>().Count());
    }

    [Fact]
    public void EachKindMovesItsOwnWay()
    {
        StopSpawners();
        Bubble.GetComponent<BoxCollider2D>().enabled = false;
        GameObject fish = Place("Blowfish", 5f, 3f), eagle = Place("Eagle", 0f, -5f), hedgehog = Place("Hedgehog", -4f, 3f);
        GameObject shark = Place("Shark", 0f, 6f), snowman = Place("Snowman", -5f, -2f), star = Place("Star", 3f, -3f);
        Engine.Run(0.5f);

        Assert.Equal(1.25f, fish.transform.localScale.x, 1);
        Assert.Equal(90f, eagle.transform.eulerAngles.z, 1);
        var line = eagle.GetComponent<LineRenderer>();
        Assert.True(line.enabled);
        Assert.Equal(Color.red, line.startColor);
        Assert.Equal(30f, line.GetPosition(1).y, 3);
        Assert.InRange(Vector3.Distance(hedgehog.transform.position, new Vector3(-4f, 3f)), 1f, 3f);
        // The shark is expected to have dropped 1.5 from y = 6 in 0.5 s, about 3 units a second,
        // and to be turned to between 270 and 290 degrees.
        Assert.Equal(4.5f, shark.transform.position.y, 1);
        Assert.InRange(shark.transform.eulerAngles.z, 270f, 290f);
        Assert.Equal(1f, Vector3.Distance(snowman.transform.position, new Vector3(-5f, -2f)), 1);
        Assert.True(snowman.GetComponentInChildren<SpriteRenderer>().flipX);
        Assert.Equal(new Vector3(3f, -3f), star.transform.position);

        Engine.Run(0.6f);
        Assert.True(Recorded(eagle.GetComponent<EagleEnemy>().eagleSound, "sound"));
        Engine.Run(3f);
        Assert.DoesNotContain(eagle, GameScenes.Enemies());
        // At 4.1 s in, the eagle is gone and the blowfish has grown past 2 from the 1.25 read at
        // 0.5 s.
        Assert.InRange(fish.transform.localScale.x, 2f, 2.3f);
    }

    [Fact]
    public void ClickingAnEnemyHurtsFlashesAndKillsIt()
    {
        StopSpawners();
        GameObject star = Place("Star", 5f, 0f);
        var enemy = star.GetComponent<StarEnemy>();
        var sprite = star.GetComponentInChildren<SpriteRenderer>();
        var manager = Find<BubbleGameManager>();
        Engine.Frame();

        GameScenes.Click(star.name);
        Assert.True(Recorded(enemy.enemyDamagedSound, "sound"));
        Assert.Equal(Color.red, sprite.color);
        GameScenes.Click(star.name);
        Engine.Run(0.15f);
        // The red flash from a hit is over within 0.15 s of the second click.
        Assert.Equal(Color.white, sprite.color);

        float before = manager.score;
        GameScenes.Click(star.name);
        GameScenes.Click(star.name);
        // The fourth click is the kill: it adds 100, fires the Death trigger and plays the dead
        // sound once.
        Assert.Equal(before + 100f, manager.score);
        Assert.True(Recorded(star.GetComponentInChildren<Animator>(), "trigger Death"));
        Assert.Single(Engine.Recorded, r => r == (enemy.enemyDeadSound, "sound"));
        Assert.False(star.transform.Find("BackGlow").gameObject.activeSelf);
        Engine.Run(0.4f);
        Assert.Contains(star, GameScenes.Enemies());
        Engine.Run(0.2f);
        // The dead enemy stays in play for between 0.4 and 0.6 s after the kill.
        Assert.DoesNotContain(star, GameScenes.Enemies());
    }

    [Fact]
    public void SpawnersPlaceTheirEnemiesAroundTheBubbleOnTime()
    {
        Object.Destroy(Find<EnemyNewSpawner>().gameObject);
        Bubble.GetComponent<BoxCollider2D>().enabled = false;
        Bubble.transform.position = new Vector3(2f, 1f);
        Engine.Run(7.9f);
        Assert.Empty(Engine.Live<Enemy>());
        // With the wave spawner gone, nothing spawns in the first 7.9 s; the projectile enemy
        // comes before 8.1 s, already initialized, within 10.5 of the bubble and with 10 health
        // worth 30 points.
        Engine.Run(0.2f);
        var projectile = Engine.Live<ProjectileEnemy>().Single();
        Assert.True(projectile.Initialized);
        Assert.InRange(Vector2.Distance(projectile.transform.position, Bubble.transform.position), 0f, 10.5f);
        var hp = (HP)Field(projectile.GetComponent<HPmodule>(), "hp");
        Assert.Equal((10f, 30), (hp.currentHealth, hp.deadScore));

        Engine.Run(2f);
        var hovering = Engine.Live<HoveringEnemy>().Single();
        // The hovering enemy follows about 2 s later, within 5.1 of the bubble.
        Assert.InRange(Vector2.Distance(hovering.transform.position, Bubble.transform.position), 0f, 5.1f);
    }

    [Fact]
    public void DriftingEnemiesChaseTheBubbleOnlyOnceInitialized()
    {
        // The prefabs are read from the timed spawners before StopSpawners destroys them; index 0
        // is used as the hovering enemy and 1 as the projectile.
        GameObject[] prefabs = Engine.Live<EnemySpawner>().Select(s => (GameObject)Field(s, "prefab")).ToArray();
        StopSpawners();
        Bubble.GetComponent<BoxCollider2D>().enabled = false;
        GameObject idle = Object.Instantiate(prefabs[0], new Vector3(5f, 0f), Quaternion.identity);
        GameObject hovering = Object.Instantiate(prefabs[0]), projectile = Object.Instantiate(prefabs[1]);
        hovering.GetComponent<IEnemyBehavour>().Init();
        projectile.GetComponent<IEnemyBehavour>().Init();
        float hoveringGap = hovering.transform.position.magnitude, projectileGap = projectile.transform.position.magnitude;
        Engine.Run(1f);

        Assert.Equal(new Vector3(5f, 0f), idle.transform.position);
        // Only initialized enemies move: the idle one stays at (5, 0), while in 1 s the hovering
        // one closes 0.6 on the origin and the projectile 1.5, neither going past it.
        Assert.Equal(System.Math.Max(0f, hoveringGap - 0.6f), hovering.transform.position.magnitude, 0.01f);
        Assert.Equal(90f, hovering.transform.eulerAngles.z, 1);
        Assert.Equal(1.05f, hovering.transform.localScale.x, 3);
        Assert.Equal(System.Math.Max(0f, projectileGap - 1.5f), projectile.transform.position.magnitude, 0.01f);
    }

    [Fact]
    public void ClickingADriftingEnemyTakesTheBubblesDamageAndKillsItOnce()
    {
        var spawner = Engine.Live<EnemySpawner>().First(s => s.SpawnerName == "HoveringSpawner");
        GameObject hovering = Object.Instantiate((GameObject)Field(spawner, "prefab"), new Vector3(4f, 0f), Quaternion.identity);
        hovering.GetComponent<IEnemyBehavour>().Init();
        EffectData damage = Find<OptionCardManager>().upgradeOptionData.Pick(5).First(e => e.effectType == UpgradeType.Demage);
        OptionCardManager.OnCardSelect.Invoke(damage);
        OptionCardManager.OnCardSelect.Invoke(damage);
        Engine.Frame();

        // 20 damage against 20 health: the first press kills, a second in the same frame is ignored.
        var manager = Find<BubbleGameManager>();
        float before = manager.score;
        Engine.Press(hovering);
        // The kill adds 50; the second press leaves the score unchanged, and the enemy is gone
        // after the next frame.
        Assert.Equal(before + 50f, manager.score);
        Engine.Press(hovering);
        Assert.Equal(before + 50f, manager.score);
        Engine.Frame();
        Assert.DoesNotContain(hovering, GameScenes.Enemies());
    }

    [Fact]
    public void AnEnemyTouchingTheBubbleEndsTheGame()
    {
        Engine.Run(1f);
        Place("Star", 5f, 0f);
        Die();

        Assert.Equal(1, Logged("게임오버!"));
        Assert.Empty(Engine.Live<EnemyBase>());
        Assert.Null(Find<EnemyNewSpawner>());
        Assert.False(Find<OptionCardManager>().enabled);
        var manager = Find<BubbleGameManager>();
        Assert.Equal(1f, GameObject.Find("GameOverPanel").GetComponent<CanvasGroup>().alpha);
        var result = GameObject.Find("ResultText").GetComponent<TMPro.TMP_Text>();
        // The result shows the whole-number score, allowing one less.
        Assert.InRange(int.Parse(result.text), (int)manager.score - 1, (int)manager.score);

        string shown = result.text;
        GameScenes.Inflate();
        Engine.Run(2f);
        Assert.Equal(1f, Bubble.transform.localScale.x);
        Die();
        Assert.Equal(1, Logged("게임오버!"));
        // After game over, inflating has no effect and the scale stays 1, while a second death
        // neither logs again nor changes the shown result.
        Assert.Equal(shown, result.text);
    }

    [Fact]
    public void TypeAEnemyDriftsToTheCentreAtItsSpeed()
    {
        Transform drifter = Find<TypeAEnemyMovement>().transform;
        float start = drifter.position.magnitude;
        Engine.Run(2f);
        Assert.Equal(start - 1f, drifter.position.magnitude, 2);
        // Two seconds bring the drifter 1 closer to the origin, 0.5 a second, and it stays on the
        // line y = 0.5x.
        Assert.Equal(0.5f, drifter.position.y / drifter.position.x, 3);
    }
}
