/*
 * Runs the cooldown for a reward wheel between spins and saves its state so it survives restarts.
 * Saved values hold the spin time ("SpinTime", empty until the first spin), its exact DateTime in
 * binary ("SpinTimeBinary"), whether a countdown is running ("WheelTimer" "ON"/"OFF") and a click
 * count. StartCountDownTimer records a spin, Start and CheckTimePassed decide on launch whether
 * the cooldown has passed, and while "WheelTimer" is "ON", Update recalculates the remaining time
 * each frame and turns the button back on when it runs out.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

public class SpinRewardHandler : MonoBehaviour
{
    public Text TimerText;
    public Button ClickButton;
    [Range(0, 23)]
    public int Hours;
    [Range(0, 59)]
    public int Minutes;
    [Range(0, 59)]
    public int Seconds;
    DateTime StartTime;
    DateTime _olddate;
    TimeSpan _endTime, _remainingTime;
    [HideInInspector]
    public int Click;
    public static SpinRewardHandler instance;
    int TotalMinutesGiven;
    int minutesAgo;

    void Awake()
    {
        instance = this;
    }

    // Use this for initializaon
    void Start()
    {
        Click = PreviewLabs.PlayerPrefs.GetInt("ButtonClick");
        // An empty saved spin time means the wheel has never started a cooldown, so it is
        // available.
        if (PreviewLabs.PlayerPrefs.GetString("SpinTime") == string.Empty)
        {
            EnableWheelButton();
        }
        else
        {
            DisableWheelButton();
            CheckTimePassed();
        }
    }

    void CheckTimePassed()
    {
        _olddate = DateTime.FromBinary(Convert.ToInt64(PreviewLabs.PlayerPrefs.GetString("SpinTimeBinary")));

        // The cooldown is rounded to whole minutes. For example, 0 h 30 m 40 s gives 30 +
        // round(0.67) = 31.
        TotalMinutesGiven = Hours * 60 + Minutes + Mathf.RoundToInt(Seconds / 60f);

        if (PreviewLabs.PlayerPrefs.GetString("SpinTime") != string.Empty)
        {
            // The elapsed minutes must be strictly greater than the cooldown, so exactly 31
            // minutes against 31 still counts as waiting.
            if (TimeAgo(_olddate) > TotalMinutesGiven)
            {
                PreviewLabs.PlayerPrefs.SetString("WheelTimer", "OFF");
                EnableWheelButton();
            }
            else
            {
                _configTimerSettings();
            }
        }
        PreviewLabs.PlayerPrefs.Flush();
    }

    /// <summary>
    /// Turns the time since GivenTime into minutes in tiers, using the largest unit present plus
    /// only the span's minutes component. For example, 2 days 3 h 15 m gives 2*1440 + 15 = 2895,
    /// because the hours are not added. Above 30 days, months are rounded up at 43800 minutes each
    /// (a twelfth of 525600), so 40 days gives 2*43800 plus minutes. Below one minute, Seconds/60
    /// is integer division, so the result is 0.
    /// </summary>
    public int TimeAgo(DateTime GivenTime)
    {
        TimeSpan span = DateTime.Now - GivenTime;

        if (span.Days > 365)
        {
            int years = (span.Days / 365);
            if (span.Days % 365 != 0)
                years += 1;
            minutesAgo = (years * 525600) + span.Minutes;
            return minutesAgo;
        }
        if (span.Days > 30)
        {
            int months = (span.Days / 30);
            if (span.Days % 30 != 0)
                months += 1;
            minutesAgo = (months * 43800) + span.Minutes;
            return minutesAgo;
        }
        if (span.Days > 0)
        {
            minutesAgo = (span.Days * 1440) + span.Minutes;
            return minutesAgo;
        }
        if (span.Hours > 0)
        {
            minutesAgo = (span.Hours * 60) + span.Minutes;
            return minutesAgo;
        }
        if (span.Minutes > 0)
        {
            return span.Minutes;
        }
        if (span.Seconds > 5)
        {
            minutesAgo = (span.Seconds / 60) + span.Minutes;
            return minutesAgo;
        }
        if (span.Seconds <= 5)
        {
            minutesAgo = (span.Seconds / 60) + span.Minutes;
            return minutesAgo;
        }
        return 0;
    }

    void Update()
    {
        if (PreviewLabs.PlayerPrefs.GetString("WheelTimer") == "ON")
        {
            _configTimerSettings();
        }
    }

    void _configTimerSettings()
    {
        _olddate = DateTime.FromBinary(Convert.ToInt64(PreviewLabs.PlayerPrefs.GetString("SpinTimeBinary")));
        // The cooldown is rebuilt as "H:M:S" text and parsed. For example, Hours=1, Minutes=0,
        // Seconds=0 parses to one hour.
        _endTime = TimeSpan.Parse((Hours) + ":" + Minutes + ":" + Seconds);
        TimeSpan timepassed = DateTime.Now.Subtract(_olddate);
        _remainingTime = _endTime.Subtract(timepassed);

        // Hours are folded into the minutes figure. One hour minus 10 m 30 s elapsed shows "49 :
        // 30".
        TimerText.text = ((int)_remainingTime.TotalMinutes).ToString("00") + " : " + _remainingTime.Seconds.ToString("00");
        if (_remainingTime.TotalMinutes <= 0)
        {
            EnableWheelButton();
            PreviewLabs.PlayerPrefs.SetString("WheelTimer", "OFF");
        }
        else
        {
            DisableWheelButton();
            PreviewLabs.PlayerPrefs.SetString("WheelTimer", "ON");
        }
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void StartTimerCheckFnc()
    {
        if (!WheelSpinScript.isNetConnectAdsReady)
        {
            return;
        }
    }

    /// <summary>
    /// A cooldown starts only after at least two recorded clicks. The click count is then reset to
    /// 0 and saved, along with the start time in both readable and binary form.
    /// </summary>
    public void StartCountDownTimer()
    {
        if (PreviewLabs.PlayerPrefs.GetInt("ButtonClick") >= 2)
        {
            PreviewLabs.PlayerPrefs.SetString("WheelTimer", "ON");
            StartTime = DateTime.Now;
            PreviewLabs.PlayerPrefs.SetString("SpinTime", StartTime.Hour + ":" + StartTime.Minute + ":" + StartTime.Second);
            PreviewLabs.PlayerPrefs.SetString("SpinTimeBinary", StartTime.ToBinary().ToString());
            ClickButton.interactable = false;
            Click = 0;
            PreviewLabs.PlayerPrefs.SetInt("ButtonClick", Click);
            PreviewLabs.PlayerPrefs.Flush();
        }
    }

    void EnableWheelButton()
    {
        TimerText.gameObject.SetActive(false);
        ClickButton.interactable = true;
    }

    void DisableWheelButton()
    {
        ClickButton.interactable = false;
        TimerText.gameObject.SetActive(true);
    }
}
