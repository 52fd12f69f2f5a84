/*
 * Drives the level-select map. On Awake it unlocks level buttons up to the saved cleared-level
 * count, and on Start it scrolls the map toward that level and shows coin, potion and boost totals
 * read from PreviewLabs PlayerPrefs. The spinner animation runs only while the wheel timer is off,
 * the network is connected and a rewarded ad is ready. A "RateUs" counter decides when the rating
 * panel appears. The other buttons play a click sound and then either load a scene through
 * LoadingManager or open an in-app purchase panel.
 */
using UnityEngine;
using UnityEngine.UI;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class LevelManager : MonoBehaviour
{

    public Text coinTxt;
    public Text potionTxt;
    public Text boostTxt;

    public Button[] allLevels;
    public GameObject rateUsPanel;

    public GameObject inAppCoin;
    public GameObject InAppBoost;
    public GameObject inAppPotion;


    int clearedLevels;

    public Animator spinnerAnim;

    public UnityEngine.UI.ScrollRect levelMap;

    private void Awake()
    {
        // Restores normal time so this map animates even if an earlier scene changed
        // Time.timeScale.
        Time.timeScale = 1f;
        Init();
    }

    private void Init()
    {
        clearedLevels = PlayerPrefs.GetInt("Stage1ClearLevel");

        // Capped at 19, which assumes allLevels holds 20 buttons. For example, a saved 25 unlocks
        // buttons 0 to 19 and animates button 19.
        if (clearedLevels >= 20)
        {
            clearedLevels = 19;
        }

        // The loop is inclusive, so a saved 0 unlocks only the first level and a saved N unlocks
        // N+1 buttons.
        for (int i = 0; i <= clearedLevels; i++)
        {

            allLevels[i].interactable = true;
            allLevels[i].transform.GetChild(0).gameObject.SetActive(true);

        }

        // Only the highest unlocked button, the next level to play, gets its animation enabled.
        allLevels[clearedLevels].GetComponent<Animator>().enabled = true;
    }
    // Start is called before the first frame update
    void Start()
    {
        // The map scrolls to fixed positions for 9 to 13, 14 to 15 and 16 or more cleared levels;
        // below 9 it keeps its default position.
        if (clearedLevels >= 9 && clearedLevels < 14)
        {
            levelMap.horizontalScrollbar.value = 0.4170001f;
        }
        else if (clearedLevels >= 14 && clearedLevels < 16)
        {
            levelMap.horizontalScrollbar.value = 0.7519608f;
        }
        else if (clearedLevels >= 16)
        {
            levelMap.horizontalScrollbar.value = 0.9883366f;
        }

        coinTxt.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        // A first visit starts with five potions.
        if (PlayerPrefs.HasKey("TotalPotions") == false)
        {
            PlayerPrefs.SetInt("TotalPotions", 5);
        }

        

        potionTxt.text = PlayerPrefs.GetInt("TotalPotions").ToString();

        boostTxt.text = PlayerPrefs.GetInt("TotalBoost").ToString();

        RateUsShow();

        PlayerPrefs.SetString("NewUser", "No");

        // Flush writes the values set above to storage.
        PlayerPrefs.Flush();

    }

    // Update is called once per frame
    void Update()
    {

        // When this test fails, the timer is off, the net is up and an ad is ready, so the branch
        // below always runs; if any one condition fails, the spinner stops.
        if (PlayerPrefs.GetString("WheelTimer") == "ON" || TimeManager.NetConnect == false || AdsManager.Instance.IsRewardedAdsReady() == false)
        {
            spinnerAnim.enabled = false;
        }

        else if (TimeManager.NetConnect == true && AdsManager.Instance.IsRewardedAdsReady() == true)
        {
            spinnerAnim.enabled = true;
        }
    }

    #region Button

    public void GoToMainMenu()
    {
        SoundManager.Instance.PlayButtonSound();
        AdsManager.Instance.GameInterestitialAds();
        LoadingManager.Instance.LoadNewScene("MainMenu");
    }

    public void GoToShopMenu()
    {
        SoundManager.Instance.PlayButtonSound();
        LoadingManager.Instance.LoadNewScene("ShopMenu");
    }

    public void RateUsShow()
    {
        // The panel shows when the counter is above 1 and divisible by 3, as with 3, 6 or 9. A
        // missing key reads as 1, which shows nothing, and the -1 saved by RateUsNow never
        // qualifies.
        if (PlayerPrefs.GetInt("RateUs", 1) > 1 && PlayerPrefs.GetInt("RateUs") % 3 == 0)
        {
            SoundManager.Instance.PlayButtonSound();
            rateUsPanel.SetActive(true);
        }
        
    }

    public void RateUsNow()
    {
        SoundManager.Instance.PlayButtonSound();
        Application.OpenURL("market://details?id=" + Application.identifier);
        PlayerPrefs.SetInt("RateUs", -1);
        rateUsPanel.SetActive(false);
    }

    public void RateUsLater()
    {
        SoundManager.Instance.PlayButtonSound();
        PlayerPrefs.SetInt("RateUs", 1);
        rateUsPanel.SetActive(false);
    }

    public void SpinnerButton()
    {
        SoundManager.Instance.PlayButtonSound();
        LoadingManager.Instance.LoadNewScene("MainMenu");
        // Set after LoadNewScene returns, which is still in time because the actual load starts
        // only after a one-second delay.
        LoadingManager.Instance.isForSpinner = true;
    }

    public void InAppCoinButton()
    {
        SoundManager.Instance.PlayButtonSound();
        inAppCoin.SetActive(true);
    }

    public void InAppBoostButton()
    {
        SoundManager.Instance.PlayButtonSound();
        InAppBoost.SetActive(true);
    }

    public void InAppPotionButton()
    {
        SoundManager.Instance.PlayButtonSound();
        inAppPotion.SetActive(true);
    }

    #endregion
}
