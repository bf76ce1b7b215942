/*
 * Checks the Entrance and Upgrades menus through the host's screen. It covers where Play leads for
 * new and returning saves, which links the menu opens, how menu sequences and the splash fade,
 * when each ad shows and what a video pays. OpenURL only prints, so the links are counted in
 * captured console output.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayLeadsToTheTutorialFirstThenToTheShop_AndTheMenuOpensItsLinks()
    {
        // A save with armor set to dead2 is expected to dress the menu's hero in that armour's
        // Body sprite.
        using (var play = new Play("armor", "dead2"))
        {
            Assert.Same(DataStore.instance.GetSprite("dead2", "Body"), Play.Get<PlayerUpgrader>().mainSprites[0].sprite);
            Assert.True(AdsManager.instance.bannerView.isShowing);
            var output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            play.Do("click Rate", "click More games", "click Privacy");
            Console.SetOut(console);
            Assert.Equal(3, Regex.Matches(output.ToString(), "Open URL: https://").Count);
            Assert.StartsWith("== Tutorial", play.Do("click Play"));
            Assert.False(AdsManager.instance.bannerView.isShowing);
            Assert.True(DataCarrier.instance.tutorialPlayed);
        }
        // With tutorial saved as 1, Play goes straight to the shop, while the Tutorial button
        // still replays the tutorial.
        using (var play = new Play("tutorial", "1"))
        {
            Assert.StartsWith("== Upgrades", play.Do("click Play"));
            Assert.StartsWith("== Entrance", play.Do("click Main menu"));
            Assert.StartsWith("== Tutorial", play.Do("click Tutorial"));
        }
    }

    [Fact]
    public void OpenedSequencesFadeInOneAfterAnother_ClosedOnesFadeOut_AndTheSplashFadesWhileTimeIsStopped()
    {
        using var play = new Play();
        // Time is stopped before any frame runs, so these fades must progress without scaled time.
        // The splash is expected to still be mid-fade after 1.3 seconds.
        Time.timeScale = 0;
        var menu = Play.Get<MenuSequenceDisplayer>();
        CanvasGroup title = menu.sequences[0].cGroups[0], buttons = menu.sequences[1].cGroups[0];
        CanvasGroup splash = Play.Get<AutoFader>().grp;
        play.Do("wait 0.3");
        Assert.InRange(title.alpha, 0.2f, 0.9f);
        // The buttons' sequence follows the title's, so at 0.3 seconds it is less faded in.
        Assert.True(buttons.alpha < title.alpha);
        play.Do("wait 1");
        Assert.Equal(1, title.alpha);
        Assert.Equal(1, buttons.alpha);
        Assert.InRange(splash.alpha, 0.01f, 0.99f);
        menu.Close();
        play.Do("wait 1");
        Assert.Equal(0, title.alpha);
        Assert.Equal(0, buttons.alpha);
        Assert.Equal(0, splash.alpha);
    }

    [Fact]
    public void TheBannerShowsOnMenusAndPause_TheInterstitialAtGameOver_AndEachVideoShownPays()
    {
        using var play = new Play("tutorial", "1");
        var ads = AdsManager.instance;
        play.Do("click Play");
        Assert.True(ads.bannerView.isShowing);
        play.Do("wait 0.1");
        Assert.Equal(1, Play.Get<ShopOverseer>().videoButton.alpha);
        // Each video click is expected to add 1000 credits: 500 becomes 1500, and then 2500 after
        // another click.
        Assert.Contains("Credits: 1500", play.Do("click Video"));
        Assert.Contains("Credits: 2500", play.Do("wait 0.1", "click Video"));
        play.Do("click Start");
        Assert.False(ads.bannerView.isShowing);
        play.Do("click Pause");
        Assert.True(ads.bannerView.isShowing);
        play.Do("click Resume");
        Assert.False(ads.bannerView.isShowing);
        int shown = ads.interstitial.timesShown;
        play.Do("click Quit", "wait 1.1");
        // Quitting into game over is expected to show the interstitial exactly once more.
        Assert.Equal(shown + 1, ads.interstitial.timesShown);
    }
}
