/*
 * Drives the game scene's upgrade shop through simulated time and clicks, checking when it opens,
 * what its cards show, that play is frozen while it is open, and that the bubble's upgrade list
 * records a chosen card. A shared snapshot string captures everything that must not move while the
 * shop is open. Further tests call the upgrade data's Pick and icon lookup directly, and check the
 * bubble's stats after card selections.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 5 and 6: the upgrade shop and its time bar, and the upgrade rules they rest on.</summary>
public class ShopTests : GameTest
{
    public ShopTests() : base("GameScene") { }

    [Fact]
    public void ShopOpensOnTimePausesEverythingAndACardAddsItsEffect()
    {
        var shop = Find<OptionCardManager>();
        var waves = Find<EnemyNewSpawner>();
        // Collapses the random spawn delay to a fixed 10 seconds, so waves come on a known
        // schedule.
        waves.minSpawnTime = waves.maxSpawnTime = 10f;
        foreach (EnemySpawner spawner in Engine.Live<EnemySpawner>()) spawner.spawnInterval = 8f;
        // With its box collider off, the bubble can't be hit, so it lives through the 30-second
        // wait.
        Bubble.GetComponent<BoxCollider2D>().enabled = false;
        GameScenes.Move(new Vector2(1f, 0f));
        // The panel is absent at 29.9 s and present by 30.1 s, so the shop opens on the 30-second
        // mark.
        Engine.Run(29.9f);
        Assert.Null(GameObject.Find("ShopPanel"));
        Engine.Run(0.2f);

        Assert.NotNull(GameObject.Find("ShopPanel"));
        Assert.NotNull(GameObject.Find("ExitButton"));
        OptionCard[] cards = Engine.Live<OptionCard>().ToArray();
        Assert.Equal(3, cards.Select(c => c.effectData.GetDescription()).Distinct().Count());
        foreach (OptionCard card in cards)
        {
            Assert.Equal(card.effectData.GetDescription(), card.GetComponentInChildren<TMP_Text>().text);
            Assert.Equal(card.effectData.effectType + "Icon", card.GetComponentInChildren<Image>().sprite.name);
        }

        // The snapshot includes the shop timer, so an unchanged string means the timer is paused
        // too.
        var still = Snapshot();
        Engine.Run(10f);
        Assert.Equal(still, Snapshot());

        GameScenes.Click("Card1");
        // Clicking the first card adds only that card's effect, and closing the shop lets play
        // resume.
        Assert.Equal(new[] { cards[0].effectData }, Bubble.upgradeList);
        Assert.Null(GameObject.Find("ShopPanel"));
        Engine.Run(0.5f);
        Assert.NotEqual(still, Snapshot());

        // Another 30 seconds reopens the shop; leaving by ExitButton adds nothing and restarts the
        // timer near zero.
        Engine.Run(30f);
        GameScenes.Click("ExitButton");
        Assert.Null(GameObject.Find("ShopPanel"));
        Assert.Single(Bubble.upgradeList);
        Assert.True(shop.timer < 0.1f);
    }

    /// <summary>What must stand still while the shop is open: bubble, enemies, spawners and score.</summary>
    static string Snapshot() =>
        $"{Bubble.transform.position} {Find<BubbleGameManager>().score} {Find<OptionCardManager>().timer} " +
        string.Join(" ", GameScenes.Enemies().Select(e => e.name + e.transform.position + e.transform.localScale));

    [Fact]
    public void TimeBarFillsWithTheShopTimerAndFreezesAtDeath()
    {
        StopSpawners();
        var fill = Find<ShopingTimeBar>().GetComponentInChildren<Image>();
        Engine.Run(3f);
        // Three seconds filling a tenth of the bar matches a 30-second shop period.
        Assert.Equal(0.1f, fill.fillAmount, 2);
        // After the Star is placed, the bar must hold at 0.1 instead of reaching 0.2.
        Place("Star", 0f, 0f);
        Engine.Run(3f);
        Assert.Equal(0.1f, fill.fillAmount, 2);
    }

    [Fact]
    public void UpgradeCardsAddUpInTheBubblesStats()
    {
        // Pick returns distinct effect types, so these are five different upgrades stacked on one
        // bubble.
        List<EffectData> effects = Find<OptionCardManager>().upgradeOptionData.Pick(5);
        foreach (EffectData effect in effects) OptionCardManager.OnCardSelect.Invoke(effect);

        Assert.Equal(15f, Bubble.CalcAttackDemage());
        Assert.Equal(1.2f, Bubble.ShrinkSpeed, 4);
        Assert.Equal(2.5f, Bubble.HowBigger);
        Assert.Equal(6f, Bubble.MoveSpeed);
        Assert.Equal(15f, BubbleGameManager.ClickDamage);
    }

    [Fact]
    public void PickGivesDistinctEffectsAndAMissingIconIsNull()
    {
        var options = GameScenes.MakeAsset<UpgradeOptionData>(("OptionImage", new List<OptionImageData>
        {
            new OptionImageData { type = UpgradeType.Demage, sprite = new Sprite("DamageIcon") },
        }));
        Assert.Equal("DamageIcon", options.GetIconSprite(UpgradeType.Demage).name);
        // A type with no entry in OptionImage yields null, not an exception.
        Assert.Null(options.GetIconSprite(UpgradeType.shrinkSpeedUp));

        UpgradeOptionData scene = Find<OptionCardManager>().upgradeOptionData;
        // Pick is repeated because its choice can vary between calls; every call must return four
        // distinct types.
        for (int i = 0; i < 20; i++)
            Assert.Equal(4, scene.Pick(4).Select(e => e.effectType).Distinct().Count());
    }
}
