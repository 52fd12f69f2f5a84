// Stand-in for the ironSource SDK (global IronSource, IronSourceEvents, ...): the interstitial loads
// on loadInterstitial; the rewarded video loads by itself once initialized and again after it is
// shown. A shown rewarded video raises the opened, started, ended, rewarded and closed events.
using System;
using UnityEngine;

public static class IronSourceAdUnits
{
    public const string INTERSTITIAL = "interstitial";
    public const string REWARDED_VIDEO = "rewardedvideo";
}

public class IronSourcePlacement
{
    public IronSourcePlacement(string placementName) { this.placementName = placementName; }

    public string placementName { get; }
}

public class IronSourceError
{
    public IronSourceError(string description) { this.description = description; }

    public string description { get; }
}

public static class IronSourceEvents
{
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action onRewardedVideoAdStartedEvent;
    public static event Action onRewardedVideoAdEndedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

    internal static void Available(bool available) { onRewardedVideoAvailabilityChangedEvent?.Invoke(available); }

    internal static void Shown(string placementName)
    {
        onRewardedVideoAdOpenedEvent?.Invoke();
        onRewardedVideoAdStartedEvent?.Invoke();
        onRewardedVideoAdEndedEvent?.Invoke();
        onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement(placementName));
        onRewardedVideoAdClosedEvent?.Invoke();
    }

    internal static void ShowFailed(string reason) { onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError(reason)); }
}

public class IronSource
{
    readonly AdContent interstitial = new AdContent("ironSource interstitial");
    readonly AdContent rewarded = new AdContent("ironSource rewarded video");
    bool rewardedStarted;

    static IronSource agent;

    public static IronSource Agent { get { return agent ?? (agent = new IronSource()); } }

    public void setConsent(bool consent) { }

    public void init(string appKey) { init(appKey, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.REWARDED_VIDEO); }

    /// <summary>
    /// The app key is ignored; naming rewarded video among the ad units is all that starts its
    /// first load.
    /// </summary>
    public void init(string appKey, params string[] adUnits)
    {
        if (Array.IndexOf(adUnits, IronSourceAdUnits.REWARDED_VIDEO) < 0) return;
        rewardedStarted = true;
        isRewardedVideoAvailable();
    }

    public void validateIntegration() { Debug.Log("ironSource: integration validated"); }

    public void shouldTrackNetworkState(bool track) { }

    public void loadInterstitial() { interstitial.Load(); }

    public bool isInterstitialReady() { return interstitial.Ready; }

    public void showInterstitial(string placementName) { interstitial.Show(); }

    public bool isRewardedVideoAvailable()
    {
        // Availability is only ever raised with true here, once a load finishes. ironSource also
        // raises it with false, as when a shown video is used up and the next one is still
        // loading.
        if (rewardedStarted && rewarded.Idle) rewarded.Load(() => IronSourceEvents.Available(true));
        return rewarded.Ready;
    }

    public void showRewardedVideo(string placementName)
    {
        if (isRewardedVideoAvailable() && rewarded.Show()) IronSourceEvents.Shown(placementName);
        else IronSourceEvents.ShowFailed("No ads to show");
        isRewardedVideoAvailable();
    }
}
