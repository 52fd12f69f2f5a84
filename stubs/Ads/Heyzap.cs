// Stand-in for the Heyzap SDK: after HeyzapAds.Start, each ad kind (interstitial, video,
// incentivized) loads a tag's content on Fetch while online; a shown incentivized ad reports "show",
// "incentivized_result_complete" and "hide" to the display listener.
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        internal static bool started;

        public static void SetGdprConsent(bool consent) { }

        /// <summary>
        /// The publisher id and options are ignored; Start only lets later fetches load.
        /// </summary>
        public static void Start(string publisherId, int options) { started = true; }
    }

    public class HZShowOptions
    {
        public string Tag { get; set; } = "default";
    }

    public class HZIncentivizedShowOptions : HZShowOptions { }

    internal sealed class HeyzapKind
    {
        readonly string kind;
        readonly Dictionary<string, AdContent> tags = new Dictionary<string, AdContent>();

        public HeyzapKind(string kind) { this.kind = kind; }

        AdContent Content(string tag)
        {
            if (!tags.TryGetValue(tag, out AdContent content)) tags[tag] = content = new AdContent("Heyzap " + kind + " (" + tag + ")");
            return content;
        }

        public void Fetch(string tag)
        {
            if (HeyzapAds.started) Content(tag).Load();
        }

        public bool IsAvailable(string tag) { return Content(tag).Ready; }

        public bool Show(string tag) { return Content(tag).Show(); }
    }

    public static class HZInterstitialAd
    {
        static HeyzapKind kind;
        static HeyzapKind ads { get { return kind ?? (kind = new HeyzapKind("interstitial")); } }

        public static void Fetch(string tag) { ads.Fetch(tag); }
        public static bool IsAvailable(string tag) { return ads.IsAvailable(tag); }
        public static void ShowWithOptions(HZShowOptions options) { ads.Show(options.Tag); }
    }

    public static class HZVideoAd
    {
        static HeyzapKind kind;
        static HeyzapKind ads { get { return kind ?? (kind = new HeyzapKind("video")); } }

        public static void Fetch(string tag) { ads.Fetch(tag); }
        public static bool IsAvailable(string tag) { return ads.IsAvailable(tag); }
        public static void ShowWithOptions(HZShowOptions options) { ads.Show(options.Tag); }
    }

    public static class HZIncentivizedAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        static HeyzapKind kind;
        static HeyzapKind ads { get { return kind ?? (kind = new HeyzapKind("incentivized")); } }
        static AdDisplayListener listener;

        public static void Fetch(string tag) { ads.Fetch(tag); }
        public static bool IsAvailable(string tag) { return ads.IsAvailable(tag); }
        public static void SetDisplayListener(AdDisplayListener displayListener) { listener = displayListener; }

        public static void ShowWithOptions(HZIncentivizedShowOptions options)
        {
            // This stub calls the listener only for an ad that was shown, with all three states in
            // one call. Heyzap also reports states such as "available" after a fetch and "failed"
            // when nothing can be shown.
            if (!ads.Show(options.Tag) || listener == null) return;
            listener("show", options.Tag);
            listener("incentivized_result_complete", options.Tag);
            listener("hide", options.Tag);
        }
    }
}
