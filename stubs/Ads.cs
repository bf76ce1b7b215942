// Stand-in for the mobile ads SDK (GoogleMobileAds.Api): only what AdsManager calls. There is no
// network: a load always succeeds and is reported on a later frame; showing prints what is shown.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs { }

    public class BannerView
    {
        public bool isShowing;

        public void Show()
        {
            isShowing = true;
            Console.WriteLine("Ad: banner shown");
        }

        public void Hide()
        {
            if (isShowing) Console.WriteLine("Ad: banner hidden");
            isShowing = false;
        }
    }

    public class InterstitialAd
    {
        bool loaded;
        public int timesShown;

        public void LoadAd() => Engine.Later(() => loaded = true);

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            timesShown++;
            Console.WriteLine("Ad: interstitial shown");
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd() => Engine.Later(() =>
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        });

        public bool IsLoaded() => loaded;

        /// <summary>Plays the loaded video to its end, which earns the reward.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("Ad: rewarded video shown");
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }
}
