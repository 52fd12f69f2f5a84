/*
 * Runs the game's ads across Google Mobile Ads, Unity Ads, ironSource, Tapjoy and Heyzap from one
 * component that lasts across scenes. Start initializes every network, hooks up the reward
 * callbacks through AdsCallbackEvents, and then sends returning players to the main menu or plays
 * the story movie and loads level 1 for new players. Each show method tries networks in a fixed
 * order, falls back to the next one when nothing is loaded, and requests fresh content as it goes.
 * Rewarded paths share one piece of state, whereToShowAd, which is set before showing and read
 * later by whichever network's completion callback fires. Many paths check the RemoveAds
 * preference and skip Google or Unity ads when it is nonzero.
 */
using System.Collections;
using System.Collections.Generic;
using TapjoyUnity;
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

//ad-mob helper class
using GoogleMobileAds.Api;
//for unity ads

using UnityEngine.Advertisements;

/// <summary>
/// One instance is reached through the static Instance; the ad IDs and SDK keys are public fields,
/// so each network is started with whatever values are set on the component.
/// </summary>
public class AdsManager : MonoBehaviour
{

    //To manage Different Ads IDs
    public string AdmobAppId, AdmobInterstitialId, AdmobRewardedVideoId, UnityAdsId, TapJoySdkKey, IronsourceSdkKey, HeyzapSdkKey;


    //TabJoy

    public static TJPlacement interstitial;
    /// <summary>
    /// Both Tapjoy placements are created only in HandleConnectSuccess once Tapjoy reports a
    /// connection; the show paths touch them only after checking Tapjoy.IsConnected.
    /// </summary>
    public static TJPlacement rewarded;



    /// <summary>
    /// Set in Awake with no check, so if a second AdsManager wakes, it replaces this reference.
    /// </summary>
    public static AdsManager Instance;
    void Awake()
    {
        Instance = this;
        // Keeps the manager and its event subscriptions alive through LoadNewScene, because the
        // reward callbacks can arrive after a scene change.
        DontDestroyOnLoad(gameObject);


        //In Order To Play Movie Atleast One time
        Handheld.PlayFullScreenMovie("Logo.mp4", Color.black, FullScreenMovieControlMode.Hidden);
    }



    // Use this for initialization

    void Start()
    {
        // Restores normal game speed in case a value other than 1 was left set before this object
        // started.
        Time.timeScale = 1;

        //Initialize Admob
        MobileAds.Initialize(AdmobAppId);
        // This must run before AdsCallbackEvents at the end of Start, because that method
        // subscribes to rewardBasedVideoAd only when it is non-null, and the field is assigned
        // here only while RemoveAds is 0.
        InitializeAdmobRewardedVideo();
        InitializeAdmobInterstitial();
        InitializeUnityAd();
        //Initialize Heyzap

        Heyzap.HeyzapAds.SetGdprConsent(true);
        // After Heyzap starts, the default tag is fetched for interstitial, incentivized and video
        // ads, so later IsAvailable checks have content to find.
        Heyzap.HeyzapAds.Start(HeyzapSdkKey, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HZInterstitialAd.Fetch("default");
        Heyzap.HZIncentivizedAd.Fetch("default");
        Heyzap.HZVideoAd.Fetch("default");




        // Connects only when not already connected; HandleConnectSuccess then creates and requests
        // the two placements.
        if (!Tapjoy.IsConnected)
            Tapjoy.Connect(TapJoySdkKey);
        Tapjoy.OnConnectSuccess += HandleConnectSuccess;



        //Initialize Iron Source
        IronSource.Agent.setConsent(true);
        IronSource.Agent.init(IronsourceSdkKey);
        IronSource.Agent.init(IronsourceSdkKey, IronSourceAdUnits.INTERSTITIAL);
        IronSource.Agent.init(IronsourceSdkKey, IronSourceAdUnits.REWARDED_VIDEO);
        // Preloads an ironSource interstitial so IronSourceInterstitial and GameInterestitialAds
        // can find one ready on their first call.
        IronSource.Agent.loadInterstitial();
        IronSource.Agent.validateIntegration();
        IronSource.Agent.shouldTrackNetworkState(true);
        IronsourceRewardedAdEvents();
        //Skipping Movie
        if (PlayerPrefs.GetString("NewUser", "Yes") == "No")
        {
            // A player whose NewUser value is "No" goes straight to the main menu; a missing key
            // reads as "Yes", so a first launch takes the story-movie coroutine instead.
            LoadingManager.Instance.LoadNewScene("MainMenu");
        }
        else
            StartCoroutine(CoroutinePlayMovie());

        // Whenever Explosive1Unlock is not true, ExplosiveSlot1Equip is set to true again on every
        // start.
        if (!PlayerPrefs.GetBool("Explosive1Unlock"))
        {
            PlayerPrefs.SetBool("ExplosiveSlot1Equip", true);
        }
        // Registers the reward handlers of all four callback-based networks after each SDK and the
        // AdMob rewarded object have been set up above.
        AdsCallbackEvents();
    }
    /// <summary>
    /// Plays the story, then starts the player at level 1 in the Game scene instead of the main
    /// menu.
    /// </summary>
    IEnumerator CoroutinePlayMovie()
    {
        // CancelOnInput lets a tap skip the story, while the logo movie in Awake uses Hidden
        // controls. On mobile, Unity pauses during full-screen playback and resumes when the movie
        // ends or is cancelled.
        Handheld.PlayFullScreenMovie("StartStory.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        yield return new WaitForEndOfFrame();
        // The two end-of-frame waits give the engine a couple of frames after playback before
        // TheLevel is set and the scene switches.
        yield return new WaitForEndOfFrame();
        TheLevel.LevelNumber = 1;
        LoadingManager.Instance.LoadNewScene("Game");
    }



    void OnApplicationPause(bool isPaused)
    {
    }

    //Methods for Initiaslizing Ad Ids-------
    //These are Methods of Admob
    public void InitializeAdmobInterstitial()
    {
        // With RemoveAds nonzero, interstitialAd is never created and stays null, so every later
        // use sits behind the same RemoveAds check.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            interstitialAd = new InterstitialAd(AdmobInterstitialId);
            LoadAndRequestInterstitial();
        }
    }

    /// <summary>
    /// Builds a new request each time; the show paths call this right after showing or failing, so
    /// the next interstitial starts loading at once.
    /// </summary>
    public void LoadAndRequestInterstitial()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            AdRequest requestInterstitialAd = new AdRequest.Builder().Build();
            interstitialAd.LoadAd(requestInterstitialAd);
        }
    }

    //Admob Rewarded Ad Id-------------------
    public	         RewardBasedVideoAd rewardBasedVideoAd;
    public void InitializeAdmobRewardedVideo() {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0) {
            // RewardBasedVideoAd.Instance is the SDK's shared rewarded object, so this field and
            // every handler subscribed to it act on one loaded video.
            this.rewardBasedVideoAd = RewardBasedVideoAd.Instance;
            AdRequest request = new AdRequest.Builder().Build();
            this.rewardBasedVideoAd.LoadAd(request, this.AdmobRewardedVideoId);
        }

    }
    //UnityAd Id
    public void InitializeUnityAd() {
        // Skipped once Unity Ads is initialized, so calling this again does nothing.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0 && !Advertisement.isInitialized)
            Advertisement.Initialize(UnityAdsId);
    }
    //Initializing IronSaourceRewardAds and Events---
    void IronsourceRewardedAdEvents() {

        // Only the rewarded event has a body; the opened, closed, availability, started, ended and
        // failed handlers below are empty. Start and every AdsCallbackEvents call come here, so each
        // handler is taken off before it is attached, and one video runs it once.
        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

    }

    private void RewardedVideoAdOpenedEvent()
    {

    }

    private void RewardedVideoAdClosedEvent()
    {

    }

    private void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        //Change the in-app 'Traffic Driver' state according to availability.
        bool rewardedVideoAvailability = available;
    }

    private void RewardedVideoAdStartedEvent()
    {

    }

    private void RewardedVideoAdEndedEvent()
    {

    }

    /// <summary>
    /// The reward depends only on whereToShowAd and not on the placement. "Spin" starts the wheel,
    /// "DoubleCoin" doubles coins, and any other value, including null before any ShowAnyRewardedAd
    /// call, grants nothing.
    /// </summary>
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        if (whereToShowAd == "Spin")
        {
            WheelSpinScript.Instance.StartSpin();
        }
        else if (whereToShowAd == "DoubleCoin")
        {
            GamePanelManager.instance.DoubleCoinSuccessfull();
        }
    }

    /** The Rewarded Video ad view failed to show.
        @param error - An object which represents the reason of the error */
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
    }
    //Initializing Tapjoy events and Handlers
    public void TapjoyRewardedAdEvents() {
        // Taken off first, as the ironSource handlers are, so each scene's call attaches them once.
        Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        Tapjoy.OnConnectFailure -= OnConnectFailureHandler;
        Tapjoy.OnConnectFailure += OnConnectFailureHandler;
        Tapjoy.OnVideoStart -= OnVideoStartHandler;
        Tapjoy.OnVideoStart += OnVideoStartHandler;
        Tapjoy.OnVideoError -= OnVideoErrorHandler;
        Tapjoy.OnVideoError += OnVideoErrorHandler;
        Tapjoy.OnVideoComplete -= OnVideoCompleteHandler;
        Tapjoy.OnVideoComplete += OnVideoCompleteHandler;
    }
    //Handler Methods for Tapjoy-----------------------------------
    public void HandleConnectSuccess()
    {
        // If this runs while disconnected, it reconnects instead, and a later success event calls
        // it again.
        if (Tapjoy.IsConnected)
        {
            Debug.Log("Connect Success");
            // Each run replaces both placements with new ones and requests content for each.
            interstitial = TJPlacement.CreatePlacement("InterstitialAdTapjoy");
            interstitial.RequestContent();
            rewarded = TJPlacement.CreatePlacement("RewardedAdTapjoy");
            rewarded.RequestContent();
        }
        else
        {
            Tapjoy.Connect(TapJoySdkKey);
        }
    }

    void OnConnectFailureHandler()
    {

    }
    void OnVideoStartHandler()
    {
    }
    void OnVideoErrorHandler(string errormsg)
    {

    }



    /// <summary>
    /// Same dispatch on whereToShowAd as the other networks' reward callbacks, run when Tapjoy
    /// reports a completed video. Tapjoy reports interstitial videos here too, so the interstitial
    /// paths clear whereToShowAd before showing one.
    /// </summary>
    void OnVideoCompleteHandler()
    {
        if (whereToShowAd == "Spin")
        {
            WheelSpinScript.Instance.StartSpin();
        }
        else if (whereToShowAd == "DoubleCoin")
        {
            GamePanelManager.instance.DoubleCoinSuccessfull();
        }
    }



    //Initializing Admob Callback events And Handlers------------------
    public void AdmobRewadedAdEvents()
    {
        // Called when an ad request has successfully loaded.
        rewardBasedVideoAd.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideoAd.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideoAd.OnAdOpening += this.HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideoAd.OnAdStarted += this.HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideoAd.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideoAd.OnAdClosed += this.HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideoAd.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
    }

    #region RewardedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
    }

    /// <summary>
    /// The SDK's reward type and amount are only logged; what the player gets comes from
    /// whereToShowAd.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);

        if (whereToShowAd == "Spin")
        {
            WheelSpinScript.Instance.StartSpin();
        }
        else if (whereToShowAd == "DoubleCoin")
        {
            GamePanelManager.instance.DoubleCoinSuccessfull();
        }

    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }

    //Initializing Heyzap Callback Events and Handlers
    public void HeyzapRewardedAdEvents() {
        // Heyzap reports results as state strings; only "incentivized_result_complete" grants the
        // reward.
        Heyzap.HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag) {
            if (adState.Equals("incentivized_result_complete")) {
                if (whereToShowAd == "Spin")
                {
                    WheelSpinScript.Instance.StartSpin();
                }
                else if (whereToShowAd == "DoubleCoin")
                {
                    GamePanelManager.instance.DoubleCoinSuccessfull();
                }
            }
            // An incomplete view matches this branch, which does nothing, so no reward is given.
            if (adState.Equals("incentivized_result_incomplete")) {
                // The user did not view the complete video and should not be rewarded
            }
        };
        // The listener is attached to incentivized ads only, so a fallback HZVideoAd shown by the
        // rewarded paths has no reward callback in this class.
        Heyzap.HZIncentivizedAd.SetDisplayListener(listener);
    }
    #endregion

    //Show Ads from Different Ad Networks
    //Admob Interstitional Ad
    public void AdmobInterstitial()
    {
        // A new load is requested whether or not an ad was shown, so a call that finds nothing
        // loaded still gets the next one ready.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0) {
            if (interstitialAd.IsLoaded()) {
                interstitialAd.Show();
                LoadAndRequestInterstitial();
            }
            else {
                LoadAndRequestInterstitial();
            }

        }

    }
    //Admob Rewarded Ad
    public void AdmobRewarded()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0) {
            // Shows only an already loaded video and does not request another one here.
            if (this.rewardBasedVideoAd.IsLoaded()) {
                this.rewardBasedVideoAd.Show();
            }

        }
    }
    //UnityAd Interstitial
    public void UnityInterstitial()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0) {
            // Uses Unity's default placement with no result callback, so a finished ad here
            // triggers no reward.
            if (Advertisement.IsReady()) {
                Advertisement.Show();
                return;
            }

        }


    }
    //UnityAd Rewarded
    public void UnityRewarded()
    {
        // whereToShowAd is not set here, so HandleShowResult uses whatever destination the last
        // ShowAnyRewardedAd call left, or none after a Tapjoy interstitial.
        if (Advertisement.IsReady(ZoneId))
        {
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(ZoneId, options);
        }
    }

    /// <summary>
    /// Only ShowResult.Finished grants the reward; Skipped and Failed do nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:


                if (whereToShowAd == "Spin")
                {
                    WheelSpinScript.Instance.StartSpin();
                }
                else if (whereToShowAd == "DoubleCoin")
                {
                    GamePanelManager.instance.DoubleCoinSuccessfull();
                }
                break;
            case ShowResult.Skipped:


                break;
            case ShowResult.Failed:



                break;
        }
    }
    //Iron Source
    public void IronSourceInterstitial()
    {
        if (IronSource.Agent.isInterstitialReady())
        {
            // Shows under the "Game_Over" placement and loads the next interstitial right after.
            IronSource.Agent.showInterstitial("Game_Over");
            IronSource.Agent.loadInterstitial();
        }
        else
        {
            IronSource.Agent.loadInterstitial();
        }


    }

    public void IronsourceRewarded()
    {
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo("Game_Over");
        }
    }

    //HeyZap

    //Interstitial
    public void HeyzapInterstitial() {
        Heyzap.HZInterstitialAd.Fetch("default");
        Heyzap.HZVideoAd.Fetch("default");
        Heyzap.HZShowOptions options = new Heyzap.HZShowOptions {
            Tag = "default"
        };

        // The interstitial is preferred, and a video ad with the same "default" tag is the
        // fallback.
        if (Heyzap.HZInterstitialAd.IsAvailable(options.Tag)) {

            Heyzap.HZInterstitialAd.ShowWithOptions(options);
        }
        else if (Heyzap.HZVideoAd.IsAvailable(options.Tag)) {
            Heyzap.HZVideoAd.ShowWithOptions(options);
        }
    }

    //Rewarded
    public void HeyzapRewarded() {

        Heyzap.HZIncentivizedAd.Fetch("default");
        Heyzap.HZVideoAd.Fetch("default");
        Heyzap.HZShowOptions options = new Heyzap.HZShowOptions {
            Tag = "default"
        };

        // Incentivized ads take their own options type, so the fallback video below uses the plain
        // HZShowOptions built above.
        Heyzap.HZIncentivizedShowOptions iOptions = new Heyzap.HZIncentivizedShowOptions();
        iOptions.Tag = "default";
        if (Heyzap.HZIncentivizedAd.IsAvailable(options.Tag)) {

            Heyzap.HZIncentivizedAd.ShowWithOptions(iOptions);
        }
        else if (Heyzap.HZVideoAd.IsAvailable(options.Tag)) {
            Heyzap.HZVideoAd.ShowWithOptions(options);
        }
    }

    //TapJoy Interstitial
    public void TapJoyInterstitial() {
        // While disconnected, the call only reconnects and shows nothing; HandleConnectSuccess
        // prepares the placement for a later call.
        if (!Tapjoy.IsConnected) {
            Tapjoy.Connect(TapJoySdkKey);
            Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
            Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        }

           else
            if (interstitial.IsContentReady())
            {
                whereToShowAd = null;
                interstitial.ShowContent();

            }
            else
            {
                interstitial.RequestContent();
        }

    }
    //TapJoy Rewaerded
    public void TapJoyRewarded()
    {
        if (!Tapjoy.IsConnected)
        {
            Tapjoy.Connect(TapJoySdkKey);
            Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
            Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        }
        else
        if (rewarded.IsContentReady())
        {
            rewarded.ShowContent();

        }
        else
        {
            rewarded.RequestContent();
        }

    }

    //Show Ads Getting from other networks
    //After level over or skipped
    public void GameInterestitialAds() {


        //Check GameInterstitial
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0) {


            // Tries the networks in order: Unity, ironSource, Tapjoy, AdMob, then Heyzap. For
            // example, if Unity is not ready, ironSource has nothing, Tapjoy is connected with no
            // content, and AdMob is loaded, then AdMob shows while ironSource and Tapjoy each have
            // a new request pending.
            if (Advertisement.IsReady()) {
                Advertisement.Show();
                return;
            }


            //IronSource
            else if (IronSource.Agent.isInterstitialReady()) {
                IronSource.Agent.showInterstitial("Game_Over");
                IronSource.Agent.loadInterstitial();
            }
            else {
                // An ironSource load is requested even though the fallback goes on, so a later
                // call may find it ready.
                IronSource.Agent.loadInterstitial();
                //Tapjoy
                if (Tapjoy.IsConnected) {
                    if (interstitial.IsContentReady()) {
                        whereToShowAd = null;
                        interstitial.ShowContent();
                    }
                    else {
                        interstitial.RequestContent();

                        if (interstitialAd.IsLoaded())
                        {
                            interstitialAd.Show();
                            LoadAndRequestInterstitial();
                        }
                        else
                        {
                            LoadAndRequestInterstitial();
                            //Heyzap
                            Heyzap.HZInterstitialAd.Fetch("default");
                            Heyzap.HZVideoAd.Fetch("default");
                            Heyzap.HZShowOptions options = new Heyzap.HZShowOptions
                            {
                                Tag = "default"
                            };

                            if (Heyzap.HZInterstitialAd.IsAvailable(options.Tag))
                            {
                                Heyzap.HZInterstitialAd.ShowWithOptions(options);
                            }
                            else if (Heyzap.HZVideoAd.IsAvailable(options.Tag))
                            {
                                Heyzap.HZVideoAd.ShowWithOptions(options);
                            }
                        }
                    }
                }
                else {
                    // When Tapjoy is disconnected, it is asked to reconnect and the search skips
                    // straight to AdMob and then Heyzap for this call.
                    Tapjoy.Connect(TapJoySdkKey);
                    Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
                    Tapjoy.OnConnectSuccess += HandleConnectSuccess;

                    if (interstitialAd.IsLoaded()) {
                        interstitialAd.Show();
                        LoadAndRequestInterstitial();
                    }
                    else {
                        //Heyzap
                        Heyzap.HZInterstitialAd.Fetch("default");
                        Heyzap.HZVideoAd.Fetch("default");
                        Heyzap.HZShowOptions options = new Heyzap.HZShowOptions {
                            Tag = "default"
                        };

                        if (Heyzap.HZInterstitialAd.IsAvailable(options.Tag)) {
                            Heyzap.HZInterstitialAd.ShowWithOptions(options);
                        }
                        else if (Heyzap.HZVideoAd.IsAvailable(options.Tag)) {
                            Heyzap.HZVideoAd.ShowWithOptions(options);
                        }
                    }
                }
            }
        }
    }

    //Rewarded After Spin
    public void ShowAnyRewardedAd(string here) {
        // The destination is stored before any network is tried, because every network's reward
        // callback reads it later, possibly after this method returns.
        whereToShowAd = here;

        //UnityRewarded
        if (Advertisement.IsReady(ZoneId))
        {
            // Unity is tried first with HandleShowResult as its callback, and the early return
            // stops the other networks from showing too.
            ShowOptions options = new ShowOptions { 
                resultCallback = HandleShowResult 
            };
            Advertisement.Show(ZoneId , options);
            return;
        }

        // While connected, the order is Tapjoy, AdMob, ironSource, then Heyzap incentivized. While
        // disconnected, it is a reconnect followed by AdMob, ironSource, then Heyzap.
        if (Tapjoy.IsConnected)
        {
            if (rewarded.IsContentReady())
            {
                rewarded.ShowContent();

            }
            else
            {
                rewarded.RequestContent();
                //Other Ad Network
                if (rewardBasedVideoAd != null && rewardBasedVideoAd.IsLoaded())
                {
                    rewardBasedVideoAd.Show();
                }
                else if (IronSource.Agent.isRewardedVideoAvailable())
                {
                    IronSource.Agent.showRewardedVideo("Game_Over");
                }
                //Heyzap
                else
                {
                    Heyzap.HZIncentivizedAd.Fetch("default");
                    Heyzap.HZIncentivizedShowOptions options = new Heyzap.HZIncentivizedShowOptions { Tag = "default" };
                    if (Heyzap.HZIncentivizedAd.IsAvailable(options.Tag))
                    {
                        Heyzap.HZIncentivizedAd.ShowWithOptions(options);
                    }
                }

            }

        }
        else {
            Tapjoy.Connect(TapJoySdkKey);
            Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
            Tapjoy.OnConnectSuccess += HandleConnectSuccess;
            if (rewardBasedVideoAd != null && rewardBasedVideoAd.IsLoaded())
            {
                rewardBasedVideoAd.Show();
            }
            else if (IronSource.Agent.isRewardedVideoAvailable())
            {
                IronSource.Agent.showRewardedVideo("Game_Over");
            }
            else
            {
                Heyzap.HZIncentivizedAd.Fetch("default");
                Heyzap.HZIncentivizedShowOptions options = new Heyzap.HZIncentivizedShowOptions { Tag = "default" };
                if (Heyzap.HZIncentivizedAd.IsAvailable(options.Tag))
                {
                    Heyzap.HZIncentivizedAd.ShowWithOptions(options);
                }
            }

        }
    }

    /// <summary>
    /// Returns true as soon as any network has a rewarded ad: Unity's "rewardedVideo" placement,
    /// Tapjoy's placement when connected, ironSource, Heyzap's default tag, then AdMob.
    /// </summary>
    public bool IsRewardedAdsReady() {


        //UnityRewarded
        if (Advertisement.IsReady(ZoneId)) 
        {
            return true;
        }

        if (Tapjoy.IsConnected)
        {

            if (rewarded.IsContentReady())
            {
                return true;

            }

        }
        //Other Ad Network

         if (IronSource.Agent.isRewardedVideoAvailable())  
        {
            return true;
        }

        //Heyzap

            Heyzap.HZIncentivizedShowOptions options = new Heyzap.HZIncentivizedShowOptions { Tag = "default" };
            if (Heyzap.HZIncentivizedAd.IsAvailable(options.Tag))
            {
            return true;

        }

        if (rewardBasedVideoAd != null && rewardBasedVideoAd.IsLoaded())
        {
            return true;
        }

        return false;




    }
    /// <summary>
    /// Assigned only in InitializeAdmobInterstitial, and only while RemoveAds is 0.
    /// </summary>
    public InterstitialAd interstitialAd;

    //For Where To Call Admob Rewarded add aftrer Video Ads

    string whereToShowAd;

    //TempCallbackvalues
    public int tempCallback = 0;

    /// <summary>
    /// The Unity Ads placement used by the rewarded paths and by IsRewardedAdsReady; the
    /// interstitial paths use Unity's default placement instead.
    /// </summary>
    private const string ZoneId = "rewardedVideo";

    /// <summary>
    /// Called at the end of Start, after every network is initialized, to connect each rewarded
    /// callback to the shared whereToShowAd dispatch.
    /// </summary>
    public void AdsCallbackEvents() 
    {
        IronsourceRewardedAdEvents();
        TapjoyRewardedAdEvents();
        // rewardBasedVideoAd stays null when RemoveAds was set at startup, so the AdMob reward
        // handler is attached only when the object exists, and taken off first, as above.
        if (rewardBasedVideoAd != null)
        {
            rewardBasedVideoAd.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideoAd.OnAdRewarded += HandleRewardBasedVideoRewarded;
        }
        HeyzapRewardedAdEvents();

    }
}
