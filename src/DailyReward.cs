/*
 * Decides once per launch whether to open the daily reward panel, and pays out the reward the
 * player claims. After Start, a coroutine waits for TimeManager's network time and compares it
 * with the date stamp saved in PreviewLabs.PlayerPrefs; when the date has moved on, it opens the
 * panel and saves a new stamp. Opening the panel highlights the current day's button and moves the
 * saved WeekDay/Week position forward at that point, not when the reward is claimed. Claiming uses
 * the reward type and count recorded at highlight time, while Update runs the move-and-grow effect
 * that closes the panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class DailyReward : MonoBehaviour 
{
	public Text TimeLabel;
	public Text ClaimRewardText;
	public Text OldTimeText;
	public GameObject DailyRewardPnl;
	public GameObject [] WeekDayButtons;
	/// <summary>
	/// Old* values come from the saved stamp and *Now values from TimeManager; UpdateTime compares
	/// them.
	/// </summary>
	int OldMonth, MonthNow;
	int OldDay, DayNow;
	int OldYear, YearNow;
	int OldDate, DateNow;
	/// <summary>
	/// MyCount and theRewardType are captured by HightLightImage and read later by
	/// ClaimRewardButtonFnc.
	/// </summary>
	int MyCount;
	ItemType.RewardType theRewardType;
	public GameObject okButton;
	bool effectYes, sizeYes;
	/// <summary>
	/// highlightedIndex is the index of the highlighted button, shared by HightLightImage, Update
	/// and StartRewardEffect.
	/// </summary>
	int highlightedIndex=0;
	
	void Start () 
	{
		// Only the first launch seeds the cycle at day 1 of week 1, so an existing position is
		// never reset.
		if (!PreviewLabs.PlayerPrefs.HasKey("Week")) 
		{
			PreviewLabs.PlayerPrefs.SetInt ("WeekDay", 1);
			PreviewLabs.PlayerPrefs.SetInt ("Week", 1);
		
		}
		OldTimeText.text = PreviewLabs.PlayerPrefs.GetString ("Time");
		StartCoroutine(RunStartAfterWait());
		PreviewLabs.PlayerPrefs.Flush();
	}
	IEnumerator RunStartAfterWait() 
	{
		// Yielding, even for zero seconds, lets the rest of this method run after Start has
		// returned.
		yield return new WaitForSeconds(0f);
		TimeLabel.text = TimeManager.myinstance.TimeData;
		
		print("INETNET:" + TimeManager.NetConnect);
		if(TimeManager.NetConnect)
		{
			// An empty saved stamp means no reward has been given yet, so the panel opens at once,
			// and UpdateTime then saves the first stamp.
			if (PreviewLabs.PlayerPrefs.GetString ("Time") ==string.Empty) 
			{
					print(PreviewLabs.PlayerPrefs.GetString ("Time"));
					StartCoroutine (CheckTime ());
				 
					EnableDailyRewardPnl ();
			}
			else
			{
					StartCoroutine (CheckTime ());
			}

		}else
		{
			DisableDailyRewardPnl ();
			print("Daily Reward : Please Conect Your Device With Internet");
		}

	
	}
	IEnumerator CheckTime()
	{
		yield return StartCoroutine (TimeManager.myinstance.GetTime ());
		UpdateTime ();
	}

	void UpdateTime()
	{

		if (PreviewLabs.PlayerPrefs.GetString ("Time") ==string.Empty) {
			GetNewTimeandDate ();
		} else if (PreviewLabs.PlayerPrefs.GetString ("Time") !=string.Empty) {
			OldMonth = PreviewLabs.PlayerPrefs.GetInt ("Month");
			MonthNow = TimeManager.myinstance.Month;
			OldDay = PreviewLabs.PlayerPrefs.GetInt ("Day");
			DayNow = TimeManager.myinstance.Day;
			OldYear = PreviewLabs.PlayerPrefs.GetInt ("Year");
			YearNow = TimeManager.myinstance.Year;
			// A month or year rollover sets OldDate to 0, so any positive DateNow counts as a new
			// day. Example: stored month 3, day 28 and now month 4, day 2 takes the first branch.
			if (MonthNow > OldMonth) {
				OldDate = 0;
			} else if (YearNow > OldYear) {
				OldDate = 0;		
			} else {
				OldDate = PreviewLabs.PlayerPrefs.GetInt ("Date");
			}

			DateNow = TimeManager.myinstance.GetCurrentDateNow ();
			if (DateNow > OldDate) {
				print ("Day Has Passed");
				EnableDailyRewardPnl ();
				// The stamp is saved only after a new day is found, so reopening the game on the
				// same day leaves the panel hidden.
				GetNewTimeandDate ();
			} else {
				DisableDailyRewardPnl ();

			
			}

			
			
		}
	}
	void GetNewTimeandDate()
	{
		PreviewLabs.PlayerPrefs.SetString("Time",TimeManager.myinstance.GetCurrentTimeNow());
		PreviewLabs.PlayerPrefs.SetInt("Date",TimeManager.myinstance.GetCurrentDateNow());
		PreviewLabs.PlayerPrefs.SetInt("Month",TimeManager.myinstance.Month);
		PreviewLabs.PlayerPrefs.SetInt("Day",TimeManager.myinstance.Day);
		PreviewLabs.PlayerPrefs.SetInt("Year",TimeManager.myinstance.Year);
		
		PreviewLabs.PlayerPrefs.Flush();
	}

	void EnableDailyRewardPnl()
	{

		// A Week value outside 1 to 4 enables no reward items.
		if (PreviewLabs.PlayerPrefs.GetInt ("Week") ==1) {
			EnableItems (1);
		}else if(PreviewLabs.PlayerPrefs.GetInt ("Week") ==2) {
			EnableItems (2);
		}else if(PreviewLabs.PlayerPrefs.GetInt ("Week") ==3) {
			EnableItems (3);
		}else if(PreviewLabs.PlayerPrefs.GetInt ("Week") ==4) {
			EnableItems (4);
		}


		ClaimRewardButtonOnOffFnc();
		SoundManager.Instance.PlayRewardPanelSound ();
		DailyRewardPnl.SetActive(true);

	}
	void DisableDailyRewardPnl()
	{
		DailyRewardPnl.SetActive(false);
	}

	void ClaimRewardButtonOnOffFnc()
	{

		// WeekDay n highlights button n-1 and stores n+1. Day 7 wraps to 1 and moves Week through
		// 1→2→3→4→1.
		if (PreviewLabs.PlayerPrefs.GetInt ("WeekDay") ==1) {

			HightLightImage (0);
			PreviewLabs.PlayerPrefs.SetInt ("WeekDay",2);


		} else if (PreviewLabs.PlayerPrefs.GetInt ("WeekDay") ==2) {


			HightLightImage (1);
			PreviewLabs.PlayerPrefs.SetInt ("WeekDay",3);


		} else if (PreviewLabs.PlayerPrefs.GetInt ("WeekDay") ==3) {
		
			HightLightImage (2);
			PreviewLabs.PlayerPrefs.SetInt ("WeekDay",4);


		} 
		else if (PreviewLabs.PlayerPrefs.GetInt ("WeekDay") ==4) {

			HightLightImage (3);
			PreviewLabs.PlayerPrefs.SetInt ("WeekDay",5);


		}
		else if (PreviewLabs.PlayerPrefs.GetInt ("WeekDay") ==5) {

			HightLightImage (4);
			PreviewLabs.PlayerPrefs.SetInt ("WeekDay",6);


		}
		else if (PreviewLabs.PlayerPrefs.GetInt ("WeekDay") ==6) {

			HightLightImage (5);
			PreviewLabs.PlayerPrefs.SetInt ("WeekDay",7);


		}
		else if (PreviewLabs.PlayerPrefs.GetInt ("WeekDay") ==7) {

			// This runs before Week is increased, so day 7 reads its reward from the week that is
			// ending.
			HightLightImage (6);
			PreviewLabs.PlayerPrefs.SetInt ("WeekDay",1);
			 
			if(PreviewLabs.PlayerPrefs.GetInt ("Week") != 4)
			{
				PreviewLabs.PlayerPrefs.SetInt ("Week",PreviewLabs.PlayerPrefs.GetInt("Week") +1);
			}else
			{
				PreviewLabs.PlayerPrefs.SetInt ("Week",1);
			}

				

		}
	
		PreviewLabs.PlayerPrefs.Flush();


	}

	void HightLightImage(int HighlightNum)
	{
		WeekDayButtons[HighlightNum].GetComponent<Button> ().interactable = false;
		WeekDayButtons[HighlightNum].GetComponent<Animator> ().enabled = true;

		highlightedIndex= HighlightNum;
		// Child index Week+1 matches the child that EnableItems turns on. For example, week 3
		// reads child 4.
		theRewardType = WeekDayButtons[HighlightNum].transform.GetChild (PreviewLabs.PlayerPrefs.GetInt ("Week") + 1).GetComponent<ItemType> ().rewardType;
		MyCount = WeekDayButtons [HighlightNum].transform.GetChild (PreviewLabs.PlayerPrefs.GetInt ("Week") + 1).GetComponent<ItemType> ().GiveThisCount;

	}
	void Update()
	{
		if (effectYes) 
		{
			// The button moves toward (90,-90) at 600 units per second until it reaches that
			// point.
			WeekDayButtons [highlightedIndex].transform.localPosition = Vector2.MoveTowards (WeekDayButtons [highlightedIndex].transform.localPosition, new Vector2 (90, -90), Time.deltaTime * 600);
			if (Vector2.Distance (WeekDayButtons [highlightedIndex].transform.localPosition, new Vector2 (90, -90)) <= 0) {
				effectYes = false;
			}

		}


		if (sizeYes) {

			// Growth is a fixed amount per frame. Starting at scale 1, about 21 frames take x past
			// 2, and that starts the two-second close.
			WeekDayButtons [highlightedIndex].transform.localScale += new Vector3 (0.05f, 0.05f, 0.05f);
			if (WeekDayButtons [highlightedIndex].transform.localScale.x > 2) {
				sizeYes = false;
				StartCoroutine (StopRewardEffect ());

			}


		}

		
	}

	void EnableItems(int WeekNum)
	{

		for(int i=0; i < WeekDayButtons.Length;i++)
		{
			WeekDayButtons [i].transform.GetChild (WeekNum + 1).gameObject.SetActive (true);		


		}
	}
	public void ClaimRewardButtonFnc ()  //Claim Button
	{
		SoundManager.Instance.PlayDailyRewardSound ();
		StartRewardEffect ();

		// Reward types other than these four add nothing, but the effect and the message still
		// run.
		if (theRewardType == ItemType.RewardType.Coins) {
			AddCoins (MyCount);
		} else if (theRewardType == ItemType.RewardType.Dynamite) {
			AddDynamite (MyCount);
		} else if (theRewardType == ItemType.RewardType.Reviver) {
			AddReviver (MyCount);
		} else if (theRewardType == ItemType.RewardType.Presto) {
			AddPresto (MyCount);
		}


		ClaimRewardText.text = "You Claim Day"+theRewardType+MyCount+"Bonus Congrtz";
	}

	void StartRewardEffect()
	{
		// All day buttons and the OK button are hidden, then only the highlighted one is shown
		// again so that it can be animated.
		for (int i = 0; i < WeekDayButtons.Length; i++) {	
			WeekDayButtons [i].SetActive (false);
		}
		okButton.SetActive (false);

		WeekDayButtons [highlightedIndex].SetActive (true);
		 effectYes=true;
		 sizeYes = true;

	}
	IEnumerator StopRewardEffect()
	{
		yield return new WaitForSeconds(2f);
		
		DisableDailyRewardPnl ();

	}

	/// <summary>
	/// Each Add method reads the saved total, adds the amount and flushes it, so the reward persists
	/// even if the game closes during the animation.
	/// </summary>
	void AddCoins(int ValueAdd)
	{
		PreviewLabs.PlayerPrefs.SetInt ("TotalCoins",PreviewLabs.PlayerPrefs.GetInt("TotalCoins")+ValueAdd );
		PreviewLabs.PlayerPrefs.Flush();

	}
	void AddDynamite(int ValueAdd)
	{
		PreviewLabs.PlayerPrefs.SetInt ("Explosive1Ammo",PreviewLabs.PlayerPrefs.GetInt("Explosive1Ammo")+ValueAdd );
		PreviewLabs.PlayerPrefs.Flush();

	}
	void AddReviver(int ValueAdd)
	{
		PreviewLabs.PlayerPrefs.SetInt ("TotalPotions",PreviewLabs.PlayerPrefs.GetInt("TotalPotions", 5)+ValueAdd );
		PreviewLabs.PlayerPrefs.Flush();



	}
	void AddPresto(int ValueAdd)
	{
		PreviewLabs.PlayerPrefs.SetInt ("TotalBoost",PreviewLabs.PlayerPrefs.GetInt("TotalBoost", 5)+ValueAdd );
		PreviewLabs.PlayerPrefs.Flush();


	}
	
	
}
