/*
 * Tests the mission and shop menus by starting a Play session from key-value pairs, sending it
 * click, key and wait commands, and checking both the screen text that Do returns and the
 * components found with Play.Get. Each test disposes its session through using. The last test
 * reboots with Host.Boot from the session's prefs, so its checks read stored values rather than
 * in-memory ones, and then wipes the data to check that defaults come back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Gives the fill amount of each TargetImage under the stat bar, in child order; the tests
    /// expect five slots, and each bought level fills one slot to 1.
    /// </summary>
    static float[] LevelBar() => Play.Get<ShopUpgradeLine>().statBar.GetComponentsInChildren<TargetImage>().Select(t => t.target.fillAmount).ToArray();

    [Fact]
    public void MissionButtonsShowSavedProgress_AndAnUnlockedOneIsChosenAndStarted()
    {
        using (var play = new Play("tutorial", "1"))
        {
            play.Do("click Play");
            Assert.Equal("Unlocked", Play.Get<LevelSelector>("Mission1").lockImage.sprite.name);
            Assert.Equal("Locked", Play.Get<LevelSelector>("Mission2").lockImage.sprite.name);
            // Clicking the locked Mission2 leaves the selection on Endless instead of choosing it.
            Assert.Contains("Mission: Endless", play.Do("click Mission2"));
            Assert.Contains("Mission: Mission1", play.Do("click Mission1"));
            Assert.StartsWith("== Mission1", play.Do("click Start"));
        }
        // Seeding Mission1 as 2 and Mission2 as 1 makes the buttons show Completed and Unlocked.
        using (var play = new Play("tutorial", "1", "Mission1", "2", "Mission2", "1"))
        {
            play.Do("click Play");
            Assert.Equal("Completed", Play.Get<LevelSelector>("Mission1").lockImage.sprite.name);
            Assert.Equal("Unlocked", Play.Get<LevelSelector>("Mission2").lockImage.sprite.name);
            Assert.StartsWith("== Entrance", play.Do("click Main menu"));
        }
    }

    [Fact]
    public void ItemsAreUnlockedEquippedAndUpgraded_WithEnoughCredits()
    {
        using var play = new Play("tutorial", "1");
        string screen = play.Do("click Play");
        Assert.Contains("Credits: 500", screen);
        Assert.Contains("Equipped armor: Light armor", screen);
        Assert.Contains("Equipped weapon: Black rope", screen);
        Assert.Contains("Buy: Equipped", screen);
        screen = play.Do("click Item 2");
        Assert.Contains("Unlock text: Unlock", screen);
        Assert.Contains("Buy: 300", screen);
        // The first Buy unlocks the item for 300, leaving 200 of the 500 credits, and the second
        // Buy equips it.
        screen = play.Do("click Buy");
        Assert.Contains("Credits: 200", screen);
        Assert.Contains("Buy: Equip", screen);
        screen = play.Do("click Buy");
        Assert.Contains("Buy: Equipped", screen);
        Assert.Contains("Equipped armor: Plated armor", screen);
        Assert.Equal(new float[] { 0, 0, 0, 0, 0 }, LevelBar());
        // The first upgrade costs 100, raising HP to 110 and filling the first bar slot, and the
        // next upgrade costs 150.
        screen = play.Do("click Upgrade");
        Assert.Contains("Credits: 100", screen);
        Assert.Contains("Stat amount: 110 HP", screen);
        Assert.Contains("Upgrade: 150", screen);
        Assert.Equal(new float[] { 1, 0, 0, 0, 0 }, LevelBar());
        // The 100 credits left cannot cover 150, so credits and HP stay the same.
        screen = play.Do("click Upgrade");
        Assert.Contains("Floating text(Clone): Not enough credits", screen);
        Assert.Contains("Credits: 100", screen);
        Assert.Contains("Stat amount: 110 HP", screen);
        Assert.Contains("Item 3: Red rope", play.Do("click Weapons"));
        Assert.StartsWith("== Entrance", play.Do("click Back"));
    }

    [Fact]
    public void AStatStopsAtMax_ALockedItemIsNotEquipped_AndEscapeLeaves()
    {
        // Seeding dead1hp at 4 means that one more upgrade reaches the maximum.
        using var play = new Play("tutorial", "1", "dead1hp", "4", "credits", "100");
        play.Do("click Play");
        Assert.Contains("Buy: 800", play.Do("click Item 3"));
        Assert.Contains("Not enough credits", play.Do("click Buy"));
        Assert.Equal("dead1", DataCarrier.instance.equippedD["armor"].data);
        // 100 plus 900 gives 1000, and the upgrade priced at 300 leaves the 700 checked below.
        DataCarrier.instance.AddCurrency("credits", 900);
        Assert.Contains("Upgrade: 300", play.Do("click Item 1"));
        string screen = play.Do("click Upgrade");
        Assert.Contains("Upgrade: Max", screen);
        Assert.Contains("Credits: 700", screen);
        Assert.False(Play.Get<ShopUpgradeLine>().upgradeButton.interactable);
        // The disabled button ignores the click, so credits stay at 700.
        Assert.Contains("Credits: 700", play.Do("click Upgrade"));
        Assert.StartsWith("== Entrance", play.Do("key Escape"));
    }

    [Fact]
    public void ChangesAreSavedAtOnceAndReadBackOnTheNextStart_UntilTheDataIsWiped()
    {
        using var play = new Play("tutorial", "1");
        play.Do("click Play", "click Item 2", "click Buy", "click Buy", "click Upgrade", "click Start", "wait 1", "click Quit", "wait 1.1");
        // The shop steps leave 100 credits, and the session's credits from the run are added to
        // that.
        int credits = 100 + PrimaryOverseer.instance.credits, high = (int)PrimaryOverseer.instance.score;
        DataCarrier.instance.AddGame();
        Host.Boot(play.prefs);
        var data = DataCarrier.instance;
        Assert.Equal(credits, data.currencyD["credits"].data);
        Assert.Equal("dead2", data.equippedD["armor"].data);
        Assert.Equal(1, data.upgradesD["dead2"].data);
        Assert.Equal(1, data.upgradesD["dead2hp"].data);
        Assert.Equal(high, data.highsD["endless"].data);
        Assert.True(data.tutorialPlayed);
        Assert.Equal(1, data.gamesPlayed);
        // An unknown currency or sprite key throws, an unknown price key returns -1, and level 6
        // of dead1hp is out of range.
        Assert.Throws<NullReferenceException>(() => data.AddCurrency("gems", 1));
        Assert.Throws<KeyNotFoundException>(() => DataStore.instance.GetSprite("dead1", "Tail"));
        Assert.Equal(-1, DataStore.instance.GetPrice("gems", 0));
        Assert.Throws<ArgumentOutOfRangeException>(() => DataStore.instance.GetPrice("dead1hp", 6));

        // Booting again gives 501, so the wipe restored 500 and the added credit was saved.
        data.WipeData();
        data.AddCurrency("credits", 1);
        Host.Boot(play.prefs);
        data = DataCarrier.instance;
        Assert.Equal(501, data.currencyD["credits"].data);
        Assert.Equal("dead1", data.equippedD["armor"].data);
        Assert.Equal(0, data.upgradesD["dead2"].data);
        Assert.Equal(0, data.highsD["endless"].data);
        Assert.False(data.tutorialPlayed);
    }
}
