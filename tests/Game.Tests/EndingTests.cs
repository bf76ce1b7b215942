/*
 * Drives whole games through Play and the host's text screen to check how runs and missions end:
 * the endless game-over screen and its high score, mission success and failure with their one-time
 * bonuses and unlocks, and the tutorial's frozen lessons. Each test builds a fresh save with
 * Play.Run or new Play and issues commands such as "click Pause" or "wait 1.1". It then checks the
 * returned screen text together with singletons such as PrimaryOverseer.instance and
 * DataCarrier.instance. A "wait 1.1" after a quit, death or forced end is the delay each test
 * allows before it reads the end screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndingTests
{
    [Fact]
    public void AnEndlessRunEndsWithScoreTimeAndANewHighOnlyWhenBeaten_AndPauseStopsTime()
    {
        // The save holds an endless high of 30. The first quit is expected to beat it. The second
        // quit comes right after a restart, so it is expected not to beat the high that the first
        // one saved.
        using var play = Play.Run("Endless", "endless", "30");
        var overseer = PrimaryOverseer.instance;
        play.Do("wait 1");
        // Pausing is expected to set timeScale to 0, and gameTime must not advance over the
        // following second of frames.
        string screen = play.Do("click Pause");
        Assert.Contains("Paused: Paused", screen);
        Assert.Equal(0, Time.timeScale);
        float time = overseer.gameTime;
        play.Do("wait 1");
        Assert.Equal(time, overseer.gameTime);
        Assert.DoesNotContain("Paused", play.Do("click Resume"));
        Assert.Equal(1, Time.timeScale);
        // Credits added here are expected to be banked on top of the 500 that these tests treat as
        // a save's starting credits.
        overseer.AddCredits(7);
        screen = play.Do("click Quit", "wait 1.1");
        // Game over leaves time stopped. The Restart click below must set timeScale back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Final score: " + overseer.score, screen);
        // Only about one second of unpaused play has passed, because the paused second is not
        // counted. So the timer is expected to show 0:01.
        Assert.Contains("Final time: 0:01", screen);
        Assert.Contains("New high: New high!", screen);
        Assert.Equal(overseer.score, DataCarrier.instance.highsD["endless"].data);
        Assert.Equal(500 + overseer.credits, DataCarrier.instance.currencyD["credits"].data);

        Assert.StartsWith("== Endless", play.Do("click Restart"));
        Assert.Equal(1, Time.timeScale);
        screen = play.Do("click Quit", "wait 1.1");
        Assert.Contains("Final score: ", screen);
        Assert.DoesNotContain("New high", screen);
        // Each end-screen button is checked for the scene it loads: Restart goes to Endless, Shop
        // and Level select both go to Upgrades, and Main menu goes to Entrance.
        Assert.StartsWith("== Upgrades", play.Do("click Shop"));
        play.Do("click Start", "click Quit", "wait 1.1");
        Assert.StartsWith("== Upgrades", play.Do("click Level select"));
        play.Do("click Start", "click Quit", "wait 1.1");
        Assert.StartsWith("== Entrance", play.Do("click Main menu"));
    }

    [Fact]
    public void Mission1IsWonOnlyWithEveryObjectiveMet_PayingItsBonusOnce_AndUnlockingTheNext()
    {
        // Calm leaves only flat ground and no enemies, and the invulnerable hero cannot die while
        // the survival timer, cut to 2 seconds, runs.
        using var play = Play.Run("Mission1").Calm();
        Play.Player.GetComponent<BasicUnit>().isInvulnerable = true;
        Play.Get<SurvivalObjective>().requiredTime = 2;
        Assert.Contains("Objective: Destroy 3 enemies", play.Do("wait 0.1"));
        // ReportKill is called three times by hand to meet the "Destroy 3 enemies" objective
        // without any fighting.
        for (int i = 0; i < 3; i++) PrimaryOverseer.instance.ReportKill(0);
        string screen = play.Do("wait 0.1");
        Assert.Contains("Score: Destroyed: 3/3", screen);
        // After 0.1 + 0.1 + 1.5 = 1.7 seconds, the 2-second survival objective is still open, so
        // no end screen shows yet. By 3.2 seconds both objectives are met and the mission is won.
        Assert.DoesNotContain("Mission title", play.Do("wait 1.5"));
        screen = play.Do("wait 1.5");
        Assert.Contains("Mission title: Mission Success", screen);
        Assert.Contains("Bonus amount: 500 Credits", screen);
        Assert.Contains("Next: Next", screen);
        var data = DataCarrier.instance;
        // The 500 bonus comes on top of the starting 500 and the run's credits. The tests expect
        // progress 1 for an open mission and 2 for a won one, and they expect the next mission to
        // become the selected scene.
        Assert.Equal(1000 + PrimaryOverseer.instance.credits, data.currencyD["credits"].data);
        Assert.Equal(2, data.progressD["Mission1"].data);
        Assert.Equal(1, data.progressD["Mission2"].data);
        Assert.Equal("Mission2", DataStore.instance.selectedScene);

        // A replay is won with both objectives eased to trivial. This time no bonus is shown or
        // paid, and only the run's own credits are added.
        play.Do("click Restart");
        play.Calm();
        Play.Get<SurvivalObjective>().requiredTime = 0.5f;
        Play.Get<ExterminateObjective>().requiredKills = 0;
        int credits = data.currencyD["credits"].data;
        screen = play.Do("wait 2");
        Assert.Contains("Mission title: Mission Success", screen);
        Assert.DoesNotContain("Bonus amount", screen);
        Assert.Equal(credits + PrimaryOverseer.instance.credits, data.currencyD["credits"].data);
        Assert.StartsWith("== Upgrades", play.Do("click Next"));
        // Next leads to Upgrades, where the Mission2 selector's lock image is expected to show the
        // sprite named Unlocked.
        Assert.Equal("Unlocked", Play.Get<LevelSelector>("Mission2").lockImage.sprite.name);
    }

    [Fact]
    public void AMissionFailsWhenTheHeroDiesOrAnObjectiveFails_AndMission2IsWonByKillingTheBoss()
    {
        using (var play = Play.Run("Mission1"))
        {
            // Taking 1000 damage kills the hero. Mission1's progress stays at 1, so a loss leaves
            // the mission unwon.
            Play.Player.GetComponent<BasicUnit>().TakeDamage(1000);
            string screen = play.Do("wait 1.1");
            Assert.Contains("Mission title: Mission Failed", screen);
            Assert.Equal(1, DataCarrier.instance.progressD["Mission1"].data);
            play.Do("click Restart");
            // The failure is forced by setting isFailed and calling OnObjectiveFailed by hand. The
            // test expects this to end the mission just as the hero's death does.
            Objective survival = Play.Get<SurvivalObjective>();
            survival.isFailed = true;
            survival.OnObjectiveFailed();
            Assert.Contains("Mission title: Mission Failed", play.Do("wait 1.1"));
        }
        // A saved Mission2 progress of 1 opens the mission. The boss shows 60 of 60, so a single
        // 60-damage hit is expected to kill it and win.
        using (var play = Play.Run("Mission2", "Mission2", "1"))
        {
            BasicUnit boss = Play.Get<BasicUnit>("Boss");
            Assert.Contains("Score: Boss: 60/60", play.Do("wait 0.1"));
            Assert.Contains("Objective: Defeat The Boss!", play.Do("wait 0.1"));
            boss.TakeDamage(60);
            string screen = play.Do("wait 1.1");
            Assert.Contains("Mission title: Mission Success", screen);
            Assert.Contains("Bonus amount: 800 Credits", screen);
            Assert.Equal(2, DataCarrier.instance.progressD["Mission2"].data);
            // Mission2's end screen has no Next button.
            Assert.DoesNotContain("Next", screen);
        }
    }

    [Fact]
    public void TheTutorialIsRecorded_EachTriggerFreezesAndTeaches_ContinueResumes_AndTheLastEndsIntoEndless()
    {
        // A fresh save has no tutorial key, so Play is expected to open the tutorial and record
        // tutorialPlayed at once.
        using var play = new Play();
        play.Do("click Play");
        Assert.True(DataCarrier.instance.tutorialPlayed);
        var controller = Play.Get<PlayerUnitController>();
        // The controller is expected to be disabled while time runs, and enabled only while a
        // lesson holds the game frozen.
        Assert.False(controller.enabled);
        string screen = play.Do("wait 1.2");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Tutorial text: Jump, drop and change speed with the keys", screen);
        Assert.Contains("Jump hint: ", screen);
        Assert.Contains("Continue: Continue", screen);
        Assert.True(controller.enabled);
        screen = play.Do("click Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("", Play.Text("Tutorial text"));
        Assert.DoesNotContain("Jump hint", screen);
        Assert.False(controller.enabled);
        screen = play.Do("wait 2");
        Assert.Contains("Rope hint: ", screen);
        Assert.True(Play.Get<TouchArea>().GetComponent<UnityEngine.UI.Button>().enabled);
        play.Do("click Continue", "wait 2");
        Assert.Contains("Tutorial text: Well done!", Host.Screen());
        screen = play.Do("wait 1");
        // One second after "Well done!", the tutorial is expected to hand over to Endless with
        // time running.
        Assert.StartsWith("== Endless", screen);
        Assert.Equal(1, Time.timeScale);

        // The tutorial is replayed from the menu and a win is forced with GameOver(true). The
        // expected result is a success screen with neither a bonus nor Next, and the stored
        // credits stay unchanged.
        play.Do("click Quit", "wait 1.1", "click Main menu", "click Tutorial", "wait 1.2", "click Continue");
        PrimaryOverseer.instance.GameOver(true);
        int credits = DataCarrier.instance.currencyD["credits"].data;
        screen = play.Do("wait 1.1");
        Assert.Contains("Mission title: Mission Success", screen);
        Assert.DoesNotContain("Bonus amount", screen);
        Assert.DoesNotContain("Next", screen);
        Assert.Equal(credits, DataCarrier.instance.currencyD["credits"].data);
    }
}
