using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Persists across scenes and holds the banner, the interstitial and the rewarded video.
/// </summary>
public class AdsManager : MonoBehaviour {
    public static AdsManager instance;
    public BannerView bannerView;
    public InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;

    void Awake() {
        if (instance == null) {
            instance = this;
            DontDestroyOnLoad(gameObject);
            bannerView = new BannerView();
            interstitial = new InterstitialAd();
            interstitial.LoadAd();
            rewardBasedVideo = RewardBasedVideoAd.Instance;
        } else {
            Destroy(gameObject);
        }
    }

    public void ShowBanner() {
        bannerView.Show();
    }

    public void HideBanner() {
        bannerView.Hide();
    }

    /// <summary>
    /// Shows the interstitial if one has loaded, and loads the next.
    /// </summary>
    public void ShowInterstitial() {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
        }
        interstitial.LoadAd();
    }

    public void RequestRewardBasedVideo() {
        rewardBasedVideo.LoadAd();
    }

    /// <summary>
    /// Shows the video if it has loaded, and loads the next.
    /// </summary>
    public void ShowVideo() {
        if (rewardBasedVideo.IsLoaded()) {
            rewardBasedVideo.Show();
            RequestRewardBasedVideo();
        }
    }
}
