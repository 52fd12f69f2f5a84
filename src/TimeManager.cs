/*
 * Gives the daily reward and the wheel the current date and time from the device clock, and tells
 * whether the device is online. GetTime refreshes both before its first yield.
 */
using System;
using System.Collections;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public static TimeManager myinstance;
    public static bool NetConnect;

    public string TimeData;
    public int Year, Month, Day;

    DateTime now;

    void Awake()
    {
        myinstance = this;
        StartCoroutine(GetTime());
    }

    void Update()
    {
        NetConnect = Application.internetReachability != NetworkReachability.NotReachable;
    }

    public IEnumerator GetTime()
    {
        NetConnect = Application.internetReachability != NetworkReachability.NotReachable;
        now = DateTime.Now;
        Year = now.Year;
        Month = now.Month;
        Day = now.Day;
        TimeData = now.ToString("yyyy-MM-dd HH:mm:ss");
        yield return null;
    }

    // The day of the month, which DailyReward compares with the saved one.
    public int GetCurrentDateNow()
    {
        return Day;
    }

    public string GetCurrentTimeNow()
    {
        return TimeData;
    }
}
