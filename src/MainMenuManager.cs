/*
 * Drives the main menu. Each button plays the click sound, then either loads a scene or toggles a
 * panel. The main canvas and the spin wheel are shown in turn, so hiding one goes with showing the
 * other. The in-app offer panels open over the main canvas but close back to the wheel. Update
 * runs every frame to catch the back key, switch the wheel's animation and auto-scroll the
 * credits.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
using UnityEngine.UI;

//this script will work for MainMenu

public class MainMenuManager : MonoBehaviour
{
    #region UI Variables
        public GameObject settingPanel;
        public GameObject quitPanel;
        public GameObject rateUsPanel;
        public GameObject creditPanel;

        //InAppShop
        public GameObject inAppCoin;
        public GameObject inAppBoost;
        public GameObject inAppPotions;

        //Canvas
        public GameObject mainCanvas;
        public GameObject spinWheel;
        public Animator spinnerAnim;

        //Slider
        public Scrollbar creditSlider;
        /// <summary>
        /// True while the credits auto-scroll. It is cleared when the credits close or when the
        /// user starts dragging the scrollbar.
        /// </summary>
        private bool isCreditStart;
    #endregion

    private void Start()
    {
        AdsManager.Instance.AdsCallbackEvents();

        // A scene load flagged for the spinner opens straight on the wheel. The flag is then
        // cleared, so later loads show the normal menu.
        if (LoadingManager.Instance.isForSpinner)
        {
            spinWheel.SetActive(true);
            mainCanvas.SetActive(false);
            LoadingManager.Instance.isForSpinner = false;
        }

    }

    private void Update()
    {
        // The back key opens the quit dialog only while the main canvas is shown, so it does
        // nothing on the spin wheel.
        if (Input.GetKeyDown(KeyCode.Escape) && mainCanvas.activeSelf)
        {
            ExitButton();
        }

        // The wheel's animation stops and its second child is hidden when the wheel timer is ON,
        // the network is down or no rewarded ad is ready. Otherwise the animation runs. This check
        // repeats every frame, and nothing here shows that child again.
        if (PlayerPrefs.GetString("WheelTimer") == "ON" || TimeManager.NetConnect == false || !AdsManager.Instance.IsRewardedAdsReady())
        {
            spinnerAnim.enabled = false;
            spinnerAnim.transform.GetChild(1).gameObject.SetActive(false);
        }
        else
        if (TimeManager.NetConnect == true && AdsManager.Instance.IsRewardedAdsReady())
        {
            spinnerAnim.enabled = true;
        }

        if (isCreditStart)
        {
            // Scrolls 0.02 of the bar per second, so one pass from 1 down to 0 takes 50 seconds
            // before wrapping back to the top.
            creditSlider.value -= Time.deltaTime * 0.02f;
            if (creditSlider.value <= 0)
            {
                creditSlider.value = 1;
            }
        }
    }

    #region All Button Events

    public void ShopButton()
    {
        SoundManager.Instance.PlayButtonSound();
        LoadingManager.Instance.LoadNewScene("ShopMenu");
    }

    public void LevelSelection()
    {
        SoundManager.Instance.PlayButtonSound();
        LoadingManager.Instance.LoadNewScene("LevelSelection");
    }

    public void SettingButton()
    {
        SoundManager.Instance.PlayButtonSound();
        settingPanel.SetActive(true);
        SoundSettings.Instance.Setting_Music();
        SoundSettings.Instance.Setting_Sound();
    }

    public void BackSetting()
    {
        SoundManager.Instance.PlayButtonSound();
        settingPanel.SetActive(false);
        AdsManager.Instance.GameInterestitialAds();
    }

    public void SpinWheel()
    {
        SoundManager.Instance.PlayButtonSound();
        spinWheel.SetActive(true);
        mainCanvas.SetActive(false);
    }

    public void BackSpinWheel()
    {
        SoundManager.Instance.PlayButtonSound();
        spinWheel.SetActive(false);
        mainCanvas.SetActive(true);
    }

    public void ExitButton()
    {
        SoundManager.Instance.PlayButtonSound();
        quitPanel.SetActive(true);
    }

    public void QuitYes()
    {
        SoundManager.Instance.PlayButtonSound();
        Application.Quit();
    }

    public void QuitNo()
    {
        SoundManager.Instance.PlayButtonSound();
        quitPanel.SetActive(false);
        AdsManager.Instance.GameInterestitialAds();
    }

    public void RateUsButton()
    {
       RateUsNow();
    }

    public void RateUsNow()
    {
        SoundManager.Instance.PlayButtonSound();
        // Opens the store listing for this app's identifier and stores -1 under RateUs.
        Application.OpenURL("market://details?id=" + Application.identifier);
        PlayerPrefs.SetInt("RateUs", -1);
    }

    /// <summary>
    /// Swaps settings for credits and restarts the scroll from the top, which is value 1.
    /// GoHome_Credit reverses the swap and resets the scroll the same way.
    /// </summary>
    public void ShowCredits()
    {
        settingPanel.SetActive(false);
        creditPanel.SetActive(true);
        isCreditStart = true;
        creditSlider.value = 1;
    }

    public void GoHome_Credit()
    {
        creditPanel.SetActive(false);
        settingPanel.SetActive(true);
        isCreditStart = false;
        creditSlider.value = 1;
    }

    public void RateUsLater()
    {
        SoundManager.Instance.PlayButtonSound();
        rateUsPanel.SetActive(false);
    }

    public void InAppCoinButton()
    {
        SoundManager.Instance.PlayButtonSound();
        // Each offer button shows its panel over the main canvas and hides the wheel, whichever
        // screen it is pressed from.
        inAppCoin.SetActive(true);
        spinWheel.SetActive(false);
        mainCanvas.SetActive(true);
    }

    public void InAppBoostButton()
    {
        SoundManager.Instance.PlayButtonSound();
        inAppBoost.SetActive(true);
        spinWheel.SetActive(false);
        mainCanvas.SetActive(true);
    }

    public void InAppPotionButton()
    {
        SoundManager.Instance.PlayButtonSound();
        inAppPotions.SetActive(true);
        spinWheel.SetActive(false);
        mainCanvas.SetActive(true);
    }

    public void CloseInAppPanel()
    {
        SoundManager.Instance.PlayButtonSound();
        // Closes all three offer panels together and always lands on the spin wheel, not the main
        // menu.
        inAppPotions.SetActive(false);
        inAppBoost.SetActive(false);
        inAppCoin.SetActive(false);
        spinWheel.SetActive(true);
        mainCanvas.SetActive(false);
    }

    //Slider Drag Event
    public void EventDrag_Credit()
    {
        // Dragging pauses the auto-scroll so it doesn't fight the user. Ending the drag resumes it
        // from wherever the bar was left.
        isCreditStart = false;
    }

    public void EventEndDrag_Credit()
    {
        isCreditStart = true;
    }

    #endregion

}
