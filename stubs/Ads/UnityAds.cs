// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): once initialized it keeps each
// placement loaded (the default "video" and the rewarded "rewardedVideo"), loading one again after it
// is shown, and reports a shown ad through ShowOptions.resultCallback.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        const string DefaultPlacement = "video";
        static readonly Dictionary<string, AdContent> placements = new Dictionary<string, AdContent>();

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Placement(DefaultPlacement);
            Placement("rewardedVideo");
        }

        static AdContent Placement(string id)
        {
            if (!placements.TryGetValue(id, out AdContent content)) placements[id] = content = new AdContent("Unity Ads " + id);
            if (isInitialized && content.Idle) content.Load();
            return content;
        }

        public static bool IsReady() { return IsReady(DefaultPlacement); }

        public static bool IsReady(string placementId) { return isInitialized && Placement(placementId).Ready; }

        public static void Show() { Show(DefaultPlacement, null); }

        public static void Show(string placementId, ShowOptions options)
        {
            bool shown = isInitialized && Placement(placementId).Show();
            Placement(placementId);
            if (options != null && options.resultCallback != null) options.resultCallback(shown ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
