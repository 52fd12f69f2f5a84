/*
 * Runs a 26-second boost that doubles the reload animation speed to 2.5 and plays its own music,
 * drawing on a stock of uses that is saved between sessions. TurnonPresto starts a run and spends
 * one use, Update drives PrestoModule each frame while the flag is set, and ResetValue ends the
 * run and restores normal speed and game music. The countdown label turns yellow below 20 seconds
 * and red below 10.
 */
using UnityEngine.UI;
using UnityEngine;

public class Presto_Controller : MonoBehaviour
{

    [SerializeField] private Animator playerAnimator;
    [SerializeField] private Text counterText;
    /// <summary>
    /// Read by SoundManager.StartGameMusic to keep the boost track playing while a run is active.
    /// </summary>
    [HideInInspector] public bool isPrestoStart;

    public Text prestoCountTxt;
    public static Presto_Controller instance;

    /// <summary>
    /// Seconds left in the current run. It counts down during a run and is reset to 26 by
    /// ResetValue.
    /// </summary>
    private float totalTime = 26f;
    public int prestoCount = 5;
    private bool isRed, isYellow;

    void Awake()
    {
        instance = this;
        // The stock comes from the saved "TotalBoost" value and defaults to 5 on a first run.
        prestoCount = PreviewLabs.PlayerPrefs.GetInt("TotalBoost", 5);
    }

    void Start()
    {
        this.prestoCountTxt.text = this.prestoCount.ToString();
    }

    void Update()
    {
        if (this.isPrestoStart)
        {
            PrestoModule();
        }
    }

    public void TurnonPresto()
    {
        // A press during an active run or with no uses left only plays the error sound and spends
        // nothing.
        if (!this.isPrestoStart && this.prestoCount > 0)
        {
            this.isPrestoStart = true;
            this.counterText.gameObject.SetActive(true);
            this.counterText.color = Color.white;
            this.playerAnimator.SetFloat("ReloadSpeed", 2.5f);
            SoundManager.Instance.PlayPrestoMusic();
            this.SetBoostCounterValue();
            SoundManager.Instance.PlayButtonSound();
        }
        else
        {
            SoundManager.Instance.PlayUpgradeErrorSound();
        }



        // Tutorial's-Stuff

        if (PreviewLabs.PlayerPrefs.GetInt("BoostTutorial") == 1)
        {
            TutorialManager.instance.CloseBoostTutorial();
            PreviewLabs.PlayerPrefs.SetInt("BoostTutorial", 2);
            PreviewLabs.PlayerPrefs.Flush();
        }

    }

    void PrestoModule()
    {
        this.totalTime -= Time.deltaTime;
        // The "0" format shows whole seconds, so 19.6 is shown as "20".
        this.counterText.text = this.totalTime.ToString("0");

        // Each colour change is latched by its flag so it is applied once per run. The red check
        // needs yellow to have been set first.
        if (!this.isYellow && this.totalTime < 20f)
        {
            this.counterText.color = Color.yellow;
            this.isYellow = true;
        }
        else if (this.isYellow && !this.isRed && this.totalTime < 10f)
        {
            this.counterText.color = Color.red;
            this.isRed = true;
        }

        // The run ends once half a second or less is left, not at exactly zero.
        if (this.totalTime <= 0.5)
        {
            this.ResetValue();
        }
    }

    void ResetValue()
    {
        // StopPrestoMusic switches the music track back to the game music.
        SoundManager.Instance.StopPrestoMusic();
        this.isPrestoStart = false;
        this.isYellow = false;
        this.isRed = false;
        this.totalTime = 26f;
        this.counterText.gameObject.SetActive(false);
        this.playerAnimator.SetFloat("ReloadSpeed", 1f);
    }

    void SetBoostCounterValue()
    {
        this.prestoCount--;
        this.prestoCountTxt.text = this.prestoCount.ToString();
        // The saved count is read and decremented on its own rather than copied from the field, so
        // both drop by one while they start equal.
        PreviewLabs.PlayerPrefs.SetInt("TotalBoost", PreviewLabs.PlayerPrefs.GetInt("TotalBoost", 5) - 1);
        PreviewLabs.PlayerPrefs.Flush();
    }

}
