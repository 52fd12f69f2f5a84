/*
 * Drives the in-game overlays of a level: a timed objective banner at the start, the pause and
 * settings panels, a revive offer with a real-time countdown after a failure, and one shared
 * victory/failure panel that tallies the coin score. Panels that stop play set Time.timeScale to 0
 * and clear PlayerPowerup_Controller.isFiringAllow. Each path that leaves a panel for play or for
 * another scene sets Time.timeScale back to 1. A failure first calls ShowRevivePanel. Update then
 * runs ReviveCountDown each frame until ReviveOK revives the ship or time runs out and
 * GameOver_Fail_NoRevive shows the failure panel. Progress, potions and coins are stored through
 * PreviewLabs.PlayerPrefs and flushed after key changes.
 */
using System.Collections;
using System.Collections.Generic;
using PreviewLabs;
using UnityEngine;
using UnityEngine.UI;

public class GamePanelManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the current component, so other scripts and this class's own methods reach
    /// it as GamePanelManager.instance.
    /// </summary>
    public static GamePanelManager instance;

    [SerializeField]
    GameObject victoryNFailedPanel;
    [SerializeField]
    Sprite victorySprite;
    [SerializeField]
    Sprite failedSprite;
    [SerializeField]
    GameObject pausePanel;
    [SerializeField]
    GameObject settingPanel;
    [SerializeField]
    GameObject pauseMapBtn;

    [SerializeField]
    Text failScore;
    [SerializeField]
    Text stageNumber;
    [SerializeField]
    Text currentLevel;
    [SerializeField]
    Text victoryLevel;

    /// <summary>
    /// While true, Update calls ReviveCountDown every frame. ShowRevivePanel sets it, and a revive
    /// or a timeout clears it.
    /// </summary>
    bool startReviveCountdown;
    [SerializeField]
    GameObject revivePanel;
    [SerializeField]
    Text reviveCount;
    [SerializeField]
    Text reviveCountdownTxt;

    /// <summary>
    /// TheLevel.giftsAmount as it stood in Awake. The restart methods write it back so the reloaded
    /// level starts with the same gift count.
    /// </summary>
    int giftOrignalAmount;
    [HideInInspector]
    public bool isGameOver;
    /// <summary>
    /// Static flag for an open overlay. Awake sets it true; within this class only resume, revive,
    /// restart, next and menu methods set it false.
    /// </summary>
    public static bool isAnyPanel;

    [Header("Level Complete")]
    [SerializeField]
    Text victoryScore;
    [SerializeField]
    Image barIcon;
    [SerializeField]
    Sprite doubleIcon;
    public Button doubleCoinButton;

    [SerializeField]
    Text killTxt;
    [SerializeField]
    Text lootText;
    [SerializeField]
    Text multiText;
    [SerializeField]
    Text healthText;
    [SerializeField]
    Text doubleText;
    int dict_Index;
    /// <summary>
    /// Set by GameOver_Fail; DoubleScoreIncrement uses it to reveal the map button only after a
    /// failure.
    /// </summary>
    bool isLevelFailed;
    LevelMonsterDictionary TheMonsterDict;

    CoinManager theCoinManager;
    [Header("Objective")]
    public GameObject objectivePanel;
    public GameObject replyBtn;
    public GameObject nextBtn;
    public GameObject mapBtn;

    [Header("SoundEffects")]
    [SerializeField][Range(0.0f, 1.0f)]
    float levelCompleteSfx_volume = 1f;
    [SerializeField]
    AudioClip levelCompleteSfx_clip;
    [SerializeField][Range(0.0f, 1.0f)]
    float levelFailSfx_volume = 1f;
    [SerializeField]
    AudioClip levelFailSfx_clip;
    [SerializeField][Range(0.0f, 1.0f)]
    float countdownSfx_volume = 1f;
    [SerializeField]
    AudioClip countdownSfx_clip;

    /// <summary>
    /// One-shot guards, so the level-over clip and the revive clip each play at most once for this
    /// component's life, even if the game-over methods run again.
    /// </summary>
    bool isLevelOverSfx, isReviveSfx;
    /// <summary>
    /// Seconds left on the revive timer. ShowRevivePanel resets it to 6 and sets countdownLimit to
    /// the real-time moment it reaches zero.
    /// </summary>
    float countdownValue = 5;
    float countdownLimit;

    /// <summary>
    /// Remaining health as a whole-number percentage of originalHealth, recomputed by AllScoreBars
    /// and HealthScoreIncrement.
    /// </summary>
    public int healthBonusPercentage;

    void Awake()
    {
        instance = this;
        giftOrignalAmount = TheLevel.giftsAmount;
        theCoinManager = CoinManager.instance;
        isAnyPanel = true;
    }

    // Use this for initialization
    void Start()
    {
        // Starts the timed objective banner. The stage is always shown as 1, and the level number
        // comes from TheLevel.
        StartCoroutine(ShowLevelObjectives());
        stageNumber.text = "1";
        currentLevel.text = TheLevel.LevelNumber.ToString();
    }

    void Update()
    {
        if (startReviveCountdown)
            ReviveCountDown();
    }

    /// <summary>
    /// Timeline: the banner appears after 0.4 s, spawning and the tutorial's gameStarted are
    /// re-enabled 2 s later, and the banner hides 1.7 s after that, so it is visible for 3.7 s.
    /// Level 1 skips the spawn hold. WaitForSeconds uses scaled time, so a pause during this
    /// stretch also stalls the timeline.
    /// </summary>
    IEnumerator ShowLevelObjectives()
    {
        if (TheLevel.LevelNumber != 1)

        {
            Monster_Spawner.instance.readyToSpawn = false;
            TutorialManager.instance.gameStarted = false;
        }
        yield return new WaitForSeconds(0.4f);
        objectivePanel.SetActive(true);
        yield return new WaitForSeconds(2f);
        if (TheLevel.LevelNumber != 1)
        {
            Monster_Spawner.instance.readyToSpawn = true;
            TutorialManager.instance.gameStarted = true;
        }
        yield return new WaitForSeconds(1.7f);
        objectivePanel.SetActive(false);
    }
    public void GameOver_Victory()
    {
        PlayerPowerup_Controller.isFiringAllow = false;

        isAnyPanel = true;
        LevelOverSoundEffect(levelCompleteSfx_clip, levelCompleteSfx_volume);

        // Time is frozen and the static Monster_Controller.isLevelEnd is set before the result
        // panel is filled.
        Time.timeScale = 0f;
        Monster_Controller.isLevelEnd = true;

        victoryNFailedPanel.SetActive(true);
        victoryNFailedPanel.SetActive(true);
        victoryNFailedPanel.transform.GetChild(0).GetComponent<Image>().sprite = victorySprite;
        victoryScore.text = 0.ToString();
        // ToString("00") pads to two digits: level 7 shows "07", and level 12 stays "12".
        victoryLevel.text = TheLevel.LevelNumber.ToString("00");
        AllScoreBars();
        // Stage1ClearLevel only ever rises. With 5 stored, clearing level 3 leaves 5, while
        // clearing level 6 stores 6.
        if (TheLevel.LevelNumber > PreviewLabs.PlayerPrefs.GetInt("Stage1ClearLevel"))
        {
            PreviewLabs.PlayerPrefs.SetInt("Stage1ClearLevel", TheLevel.LevelNumber);
        }
        PreviewLabs.PlayerPrefs.Flush();
        TheMonsterDict = Objective_Manager.Instance.levelMonsters;
        // The double-coin button is usable only when a rewarded ad reports ready.
        if (!AdsManager.Instance.IsRewardedAdsReady() && !AdsManager.Instance.IsRewardedAdsReady() && !AdsManager.Instance.IsRewardedAdsReady())
        {
            doubleCoinButton.interactable = false;
        }
        else
        {
            doubleCoinButton.interactable = true;
        }
    }

    public void GameOver_Fail()
    {
        PlayerPowerup_Controller.isFiringAllow = false;
        // Does not show the result panel itself. ShowRevivePanel freezes time, and the failure
        // panel appears only through GameOver_Fail_NoRevive once the countdown ends.
        instance.isGameOver = true;
        SoundManager.Instance.MuteGameMusic();
        ReviveSoundEffect(countdownSfx_clip, countdownSfx_volume);

        isLevelFailed = true;
        isAnyPanel = true;

        ShowRevivePanel();
    }

    /// <summary>
    /// Reached from ReviveCountDown when the timer expires. It freezes time and shows the shared
    /// panel with failedSprite.
    /// </summary>
    void GameOver_Fail_NoRevive()
    {
        PlayerPowerup_Controller.isFiringAllow = false;
        instance.isGameOver = true;
        // Game effects are muted before the fail clip, which plays through PlayMenuEffect.
        SoundManager.Instance.MuteGameEffects();
        LevelOverSoundEffect(levelFailSfx_clip, levelFailSfx_volume);
        SoundManager.Instance.MuteGameMusic();

        AllScoreBars();

        Time.timeScale = 0f;

        isAnyPanel = true;
        Monster_Controller.isLevelEnd = true;

        victoryNFailedPanel.SetActive(true);
        victoryNFailedPanel.transform.GetChild(0).GetComponent<Image>().sprite = failedSprite;
        victoryLevel.text = TheLevel.LevelNumber.ToString("00");

        // NewUser defaults to "Yes" when unset, so a fresh install hides the map button on this
        // panel.
        if (PreviewLabs.PlayerPrefs.GetString("NewUser", "Yes") == "Yes")
        {
            mapBtn.SetActive(false);
        }

        if (!AdsManager.Instance.IsRewardedAdsReady() && !AdsManager.Instance.IsRewardedAdsReady() && !AdsManager.Instance.IsRewardedAdsReady())
        {
            doubleCoinButton.interactable = false;
        }
        else
        {
            doubleCoinButton.interactable = true;
        }
    }

    /// <summary>
    /// Undoes everything this class froze or flagged, restores the original gift count, then
    /// reloads the Game scene. Time.timeScale is global and survives a scene load, so it must be
    /// set back to 1 here.
    /// </summary>
    public void RestartCurrentLevel()
    {
        SoundManager.Instance.PlayButtonSound();
        SoundManager.Instance.UnMuteGameMusic();
        instance.isGameOver = true;
        Monster_Controller.isLevelEnd = false;
        Monster_Spawner.instance.RestartLevel();
        Time.timeScale = 1f;
        TheLevel.giftsAmount = giftOrignalAmount;
        PlayerPowerup_Controller.isFiringAllow = true;
        SoundManager.Instance.UnMuteGameMusic();
        LoadingManager.Instance.LoadNewScene("Game");
        isAnyPanel = false;
    }

    /// <summary>
    /// The same steps as RestartCurrentLevel, wired to the pause panel.
    /// </summary>
    public void RestartCurrentLevel_Pause()
    {
        SoundManager.Instance.PlayButtonSound();
        SoundManager.Instance.UnMuteGameMusic();
        instance.isGameOver = true;
        Monster_Controller.isLevelEnd = false;
        Monster_Spawner.instance.RestartLevel();
        Time.timeScale = 1f;
        TheLevel.giftsAmount = giftOrignalAmount;
        PlayerPowerup_Controller.isFiringAllow = true;
        SoundManager.Instance.UnMuteGameMusic();
        LoadingManager.Instance.LoadNewScene("Game");
        isAnyPanel = false;
    }

    /// <summary>
    /// Leaves for ShopMenu with menu music playing.
    /// </summary>
    public void NextButton()
    {
        Time.timeScale = 1f;
        SoundManager.Instance.PlayButtonSound();
        SoundManager.Instance.StartMenuMusic();
        LoadingManager.Instance.LoadNewScene("ShopMenu");
        // RateUs is bumped by one only while its stored value is positive; it defaults to 1 when
        // unset, and a stored 0 stops the count.
        if (PreviewLabs.PlayerPrefs.GetInt("RateUs", 1) > 0)
            PreviewLabs.PlayerPrefs.SetInt("RateUs", PreviewLabs.PlayerPrefs.GetInt("RateUs") + 1);
        isAnyPanel = false;
    }
    #region SFX methods
    void LevelOverSoundEffect(AudioClip clip, float volume)
    {
        if (!isLevelOverSfx)
        {
            SoundManager.Instance.PlayMenuEffect(clip, volume);
            isLevelOverSfx = true;
        }
    }
    void ReviveSoundEffect(AudioClip clip, float volume)
    {
        if (!isReviveSfx)
        {
            SoundManager.Instance.PlayMenuEffect(clip, volume);
            isReviveSfx = true;
        }
    }
    #endregion SFX Methods
    #region Pause Methods
    /// <summary>
    /// Hides the map button for new users, stops firing, mutes music and sets timeScale to 0.
    /// ResumeGame undoes each of these.
    /// </summary>
    public void PauseGame()
    {
        SoundManager.Instance.PlayButtonSound();
        pausePanel.SetActive(true);
        if (PreviewLabs.PlayerPrefs.GetString("NewUser", "Yes") == "Yes")
        {
            pauseMapBtn.SetActive(false);
        }
        PlayerPowerup_Controller.isFiringAllow = false;

        isAnyPanel = true;

        SoundManager.Instance.MuteGameMusic();

        print("Pause");
        Time.timeScale = 0f;
    }

    public void ResumeGame()
    {
        SoundManager.Instance.PlayButtonSound();
        pausePanel.SetActive(false);

        PlayerPowerup_Controller.isFiringAllow = true;
        SoundManager.Instance.UnMuteGameMusic();
        isAnyPanel = false;

        Time.timeScale = 1f;
    }
    #endregion Pause Methods

    #region Revive Methods
    /// <summary>
    /// Shows the potion count, which defaults to 5 when unset. The 6 s countdown is measured
    /// against Time.realtimeSinceStartup because timeScale is 0 here and scaled time would not
    /// advance.
    /// </summary>
    public void ShowRevivePanel()
    {
        Time.timeScale = 0;
        revivePanel.SetActive(true);
        reviveCount.text = PreviewLabs.PlayerPrefs.GetInt("TotalPotions", 5).ToString();

        startReviveCountdown = true;
        isAnyPanel = true;

        countdownValue = 6;
        countdownLimit = Time.realtimeSinceStartup + countdownValue;
    }

    // For Restoring Health, called by panel buttonClick
    public void ReviveOK()
    {
        // Spends one potion and revives only if at least one remains; 5 stored becomes 4. With
        // none left it plays an error sound, and the countdown keeps running.
        if (PreviewLabs.PlayerPrefs.GetInt("TotalPotions", 5) > 0)
        {
            PreviewLabs.PlayerPrefs.SetInt("TotalPotions", PreviewLabs.PlayerPrefs.GetInt("TotalPotions", 5) - 1);
            PreviewLabs.PlayerPrefs.Flush();
            ReviveLevel();

            SoundManager.Instance.PlayButtonSound();
            SoundManager.Instance.MuteMenuEffect();
        }
        else
        {
            SoundManager.Instance.PlayUpgradeErrorSound();
        }
    }

    /// <summary>
    /// Restores ship health, clears the current wave, hides the panel, restarts time, and clears
    /// the game-over flags on both Ship_Controller and this class. Stopping the countdown here
    /// keeps ReviveCountDown from firing a failure afterwards.
    /// </summary>
    void ReviveLevel()
    {
        Ship_Controller.instance.RestoreHealth();
        isAnyPanel = false;
        Monster_Spawner.instance.ClearCurrentWave();
        SoundManager.Instance.StartGameMusic();
        revivePanel.SetActive(false);
        Time.timeScale = 1f;
        Ship_Controller.instance.isGameOver = false;
        startReviveCountdown = false;
        PlayerPowerup_Controller.isFiringAllow = true;
        instance.isGameOver = false;
    }

    // Called every frame while the revive countdown runs
    void ReviveCountDown()
    {
        // Remaining time is recomputed from the fixed deadline each frame. ToString("0") rounds,
        // so 5.4 s left shows "5" and 0.4 s shows "0" while the panel is still up. The failure
        // fires once the value reaches 0 or below.
        countdownValue = (countdownLimit) - Time.realtimeSinceStartup;
        reviveCountdownTxt.text = countdownValue.ToString("0");
        if (countdownValue <= 0f)
        {
            startReviveCountdown = false;
            revivePanel.SetActive(false);

            GameOver_Fail_NoRevive();
        }
    }
    #endregion End Revive Methods

    #region Go To Menu Methods
    /// <summary>
    /// Same RateUs bump as NextButton, but it loads LevelSelection.
    /// </summary>
    public void GoToLevelMenu()
    {
        Time.timeScale = 1f;
        SoundManager.Instance.PlayButtonSound();
        LoadingManager.Instance.LoadNewScene("LevelSelection");
        if (PreviewLabs.PlayerPrefs.GetInt("RateUs", 1) > 0)
            PreviewLabs.PlayerPrefs.SetInt("RateUs", PreviewLabs.PlayerPrefs.GetInt("RateUs") + 1);
        SoundManager.Instance.StartMenuMusic();
        isAnyPanel = false;
    }

    /// <summary>
    /// Pause-panel variant that also marks this class and Ship_Controller as game over before
    /// leaving.
    /// </summary>
    public void GoToLevelMenu_Pause()
    {
        Time.timeScale = 1f;
        SoundManager.Instance.PlayButtonSound();
        LoadingManager.Instance.LoadNewScene("LevelSelection");
        if (PreviewLabs.PlayerPrefs.GetInt("RateUs", 1) > 0)
            PreviewLabs.PlayerPrefs.SetInt("RateUs", PreviewLabs.PlayerPrefs.GetInt("RateUs") + 1);
        SoundManager.Instance.StartMenuMusic();
        isGameOver = true;
        Ship_Controller.instance.isGameOver = true;
        isAnyPanel = false;
    }
    #endregion
    #region Setting Panel Methods
    /// <summary>
    /// Swaps the pause panel for settings and has SoundSettings refresh its music and sound
    /// controls. BackFromSetting swaps them back, and time stays frozen throughout.
    /// </summary>
    public void SoundSetting()
    {
        SoundManager.Instance.PlayButtonSound();
        pausePanel.SetActive(false);
        settingPanel.SetActive(true);
        SoundSettings.Instance.Setting_Music();
        SoundSettings.Instance.Setting_Sound();
    }
    public void BackFromSetting()
    {
        SoundManager.Instance.PlayButtonSound();
        settingPanel.SetActive(false);
        pausePanel.SetActive(true);
    }

    #endregion
    #region VictoryPanel Methods
    /// <summary>
    /// Each Increment method adds one score part through CoinManager.TotalScore and shows the new
    /// TotalCoinScore. Called in sequence, they make the panel total count up bar by bar.
    /// </summary>
    public void KillScoreIncrement()
    {
        theCoinManager.TotalScore(theCoinManager.killScore);
        RefreshScore(theCoinManager.TotalCoinScore);
    }
    public void LootScoreIncrement()
    {
        theCoinManager.TotalScore(theCoinManager.lootScore);
        RefreshScore(theCoinManager.TotalCoinScore);
    }
    public void MultiKillScoreIncrement()
    {
        theCoinManager.TotalScore(theCoinManager.multiScore);
        RefreshScore(theCoinManager.TotalCoinScore);
    }
    public void HealthScoreIncrement()
    {
        // The bonus is the remaining-health ratio times 100, cast to int and clamped at 0, then
        // added straight to the total.
        healthBonusPercentage = (int)(((Ship_Controller.instance.health) / (Ship_Controller.instance.originalHealth)) * 100);
        if (healthBonusPercentage <= 0)
        {
            healthBonusPercentage = 0;
        }
        theCoinManager.TotalScore(healthBonusPercentage);
        RefreshScore(theCoinManager.TotalCoinScore);
    }
    /// <summary>
    /// Final step of the tally. It reveals replay, next and map (map only after a failure, then
    /// re-hidden for new users), adds doubleScore and saves the running total into TotalCoins.
    /// </summary>
    public void DoubleScoreIncrement()
    {
        replyBtn.SetActive(true);
        nextBtn.SetActive(true);
        if (isLevelFailed)
        {
            mapBtn.SetActive(true);
        }
        if (PreviewLabs.PlayerPrefs.GetString("NewUser", "Yes") == "Yes")
        {
            mapBtn.SetActive(false);
        }
        theCoinManager.TotalScore(theCoinManager.doubleScore);
        RefreshScore(theCoinManager.TotalCoinScore);
        SaveTotalScore();
        if (!AdsManager.Instance.IsRewardedAdsReady() && !AdsManager.Instance.IsRewardedAdsReady() && !AdsManager.Instance.IsRewardedAdsReady())
        {
            doubleCoinButton.interactable = false;
        }
        else
        {
            doubleCoinButton.interactable = true;
        }
    }

    /// <summary>
    /// Fills each bar's text, showing "-" for a part that is zero or below. It resets the shown
    /// total to 0 so the Increment methods can count up from there.
    /// </summary>
    public void AllScoreBars()
    {
        victoryScore.text = 0.ToString();
        if (theCoinManager.killScore > 0)
        {
            killTxt.text = theCoinManager.killScore.ToString();
        }
        else
        {
            killTxt.text = "-";
        }
        if (theCoinManager.lootScore > 0)
        {
            lootText.text = theCoinManager.lootScore.ToString();
        }
        else
        {
            lootText.text = "-";
        }
        if (theCoinManager.multiScore > 0)
        {
            multiText.text = theCoinManager.multiScore.ToString();
        }
        else
        {
            multiText.text = "-";
        }

        healthBonusPercentage = (int)(((Ship_Controller.instance.health) / (Ship_Controller.instance.originalHealth)) * 100);
        healthText.text = healthBonusPercentage.ToString();
        if (healthBonusPercentage <= 0)
        {
            healthText.text = "-";
        }
        if (PreviewLabs.PlayerPrefs.GetBool("DoubleCoin"))
        {
            // doubleScore is added to rather than assigned, growing by kill + loot + multi +
            // healthBonus; with 40, 20, 10 and 5 it grows by 75. Without the DoubleCoin pref it is
            // left unchanged.
            theCoinManager.doubleScore += theCoinManager.killScore + theCoinManager.lootScore + theCoinManager.multiScore + theCoinManager.healthBonus;
            doubleText.text = theCoinManager.doubleScore.ToString();
        }
        else
        {
            doubleText.text = "-";
        }
    }

    public void RefreshScore(int score)
    {
        victoryScore.text = score.ToString();
    }
    /// <summary>
    /// Adds this level's TotalCoinScore to the stored TotalCoins and flushes.
    /// </summary>
    public void SaveTotalScore()
    {
        PreviewLabs.PlayerPrefs.SetInt("TotalCoins", PreviewLabs.PlayerPrefs.GetInt("TotalCoins") + CoinManager.instance.TotalCoinScore);
        PreviewLabs.PlayerPrefs.Flush();
    }
    /// <summary>
    /// Set when the player asks for the double-coin ad. DoubleCoinSuccessfull acts only while it is
    /// set and then clears it, so one request credits at most once.
    /// </summary>
    bool rewardTemp;
    public void DoubleCoinRewardButton()
    {
        SoundManager.Instance.PlayButtonSound();
        rewardTemp = true;
        AdsManager.Instance.ShowAnyRewardedAd("DoubleCoin");
    }
    public void DoubleCoinSuccessfull()
    {
        if (rewardTemp)
        {
            // Adds TotalCoinScore a second time on top of what SaveTotalScore stored, and shows
            // twice the total. With 150 earned, TotalCoins gains 150 more and the panel shows 300.
            PreviewLabs.PlayerPrefs.SetInt("TotalCoins", PreviewLabs.PlayerPrefs.GetInt("TotalCoins") + CoinManager.instance.TotalCoinScore);
            PreviewLabs.PlayerPrefs.Flush();
            victoryScore.text = (CoinManager.instance.TotalCoinScore + CoinManager.instance.TotalCoinScore).ToString();
            doubleCoinButton.interactable = false;
            rewardTemp = false;
        }
    }
    #endregion
}
