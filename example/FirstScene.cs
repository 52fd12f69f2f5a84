// The first scene, "Loading": what lives across scenes. AdsManager (with the TimeManager beside it),
// the LoadingManager with its loading canvas, bar and tips, and the SoundManager with its sources.
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds the objects of the first scene and fills their fields in code. Each manager is a root
    /// object, and its parts are its children or its fields.
    /// </summary>
    static class FirstScene
    {
        public static void Build()
        {
            // The ad networks' ids and keys go straight into AdsManager's fields. TimeManager is
            // added to the same object, so the two share one GameObject.
            GameObject ads = Make.Obj("AdsManager");
            AdsManager adsManager = ads.AddComponent<AdsManager>();
            adsManager.AdmobAppId = "admob-app-id";
            adsManager.AdmobInterstitialId = "admob-interstitial-id";
            adsManager.AdmobRewardedVideoId = "admob-rewarded-id";
            adsManager.UnityAdsId = "unity-ads-id";
            adsManager.TapJoySdkKey = "tapjoy-sdk-key";
            adsManager.IronsourceSdkKey = "ironsource-app-key";
            adsManager.HeyzapSdkKey = "heyzap-publisher-id";
            ads.AddComponent<TimeManager>();

            GameObject loading = Make.Obj("LoadingManager");
            // The loading sound plays from an AudioSource on the LoadingManager's own object. That
            // source is added before the LoadingManager component.
            loading.AddComponent<AudioSource>().clip = Make.Sound("loadingSound");
            LoadingManager loadingManager = loading.AddComponent<LoadingManager>();
            // The loading canvas starts inactive, and the bar, the title and the tip are its
            // children. They can only show once the canvas is turned on, because Unity keeps the
            // children of an inactive object inactive.
            GameObject canvas = Make.Ui("LoadingCanvas", loading.transform, active: false);
            loadingManager.loadingBar = Make.Img("LoadingBar", canvas.transform);
            loadingManager.gameName = Make.Label("GameName", canvas.transform, "(game title)").gameObject;
            // The tip text is a child of tiper, so hiding tiper hides the text with it.
            loadingManager.tiper = Make.Ui("Tip", canvas.transform);
            loadingManager.tipText = Make.Label("TipText", loadingManager.tiper.transform);
            // Four tip strings for tipText, handed to the manager as one array.
            loadingManager.tips = new[]
            {
                "Hold the finger down to keep an automatic gun firing.",
                "Drag an explosive onto the monsters and let go to throw it.",
                "Tap the gift boxes: they hold coins, ammo and explosives.",
                "Upgrade your guns in the shop to do more damage.",
            };

            GameObject sound = Make.Obj("SoundManager");
            SoundManager soundManager = sound.AddComponent<SoundManager>();
            // Game effects, menu effects and music each get their own AudioSource child, so a
            // sound on one source doesn't stop a clip playing on another.
            soundManager.GameEffectsSource = Make.Obj("GameEffects", sound.transform).AddComponent<AudioSource>();
            soundManager.MenuEffectsSource = Make.Obj("MenuEffects", sound.transform).AddComponent<AudioSource>();
            soundManager.MusicSource = Make.Obj("Music", sound.transform).AddComponent<AudioSource>();
            // Only the music source loops. The two effect sources keep Unity's default, which is
            // not to loop.
            soundManager.MusicSource.loop = true;
            soundManager.gameMusic = Make.Sound("gameMusic");
            soundManager.menuMusic = Make.Sound("menuMusic");
            soundManager.prestoMusic = Make.Sound("prestoMusic");
            soundManager.spinReward = Make.Sound("spinReward");
            soundManager.dailyReward = Make.Sound("dailyReward");
            soundManager.shopUpgrade = Make.Sound("shopUpgrade");
            soundManager.upgradeError = Make.Sound("upgradeError");
            // Both button sounds go in a single array.
            soundManager.buttonSounds = new[] { Make.Sound("button1"), Make.Sound("button2") };
            soundManager.emptyWeapon = Make.Sound("emptyWeapon");
            soundManager.dailyRewardPanelSound = Make.Sound("dailyRewardPanel");
        }
    }
}
