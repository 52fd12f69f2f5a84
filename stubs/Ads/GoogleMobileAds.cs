// Stand-in for the Google Mobile Ads (AdMob) SDK: an interstitial and the shared rewarded video load
// on request while online; a shown rewarded video raises OnAdOpening, OnAdStarted, OnAdRewarded and
// OnAdClosed, and a load that fails offline raises OnAdFailedToLoad.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The app id is ignored here and nothing is set up; the ad classes below load whether or not
    /// this was called.
    /// </summary>
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class InterstitialAd
    {
        readonly UnityEngine.AdContent content = new UnityEngine.AdContent("AdMob interstitial");

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { content.Load(); }

        public bool IsLoaded() { return content.Ready; }

        public void Show() { content.Show(); }
    }

    public class RewardBasedVideoAd
    {
        readonly UnityEngine.AdContent content = new UnityEngine.AdContent("AdMob rewarded video");

        static RewardBasedVideoAd instance;

        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (!content.Load(() => OnAdLoaded?.Invoke(this, EventArgs.Empty)))
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
        }

        public bool IsLoaded() { return content.Ready; }

        public void Show()
        {
            if (!content.Show()) return;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The reward here is always of type "Reward" and amount 1, and all four events fire
            // within Show. AdMob passes the reward set for the ad unit and raises these events
            // while the video plays and when it is closed.
            OnAdRewarded?.Invoke(this, new Reward { Type = "Reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
