/*
 * Runs the bonus wheel from the ad request to the saved prize. Spin checks the connection and that
 * a rewarded ad is ready, then shows the ad and arms a one-shot flag that StartSpin consumes.
 * StartSpin picks a random speed and schedules Stop after a random delay. Update keeps the wheel
 * at that speed, slows it after Stop and schedules Halt, which launches a copy of the prize icon
 * toward animTarget. When the copy arrives, the prize of slice arrowSlice is saved and shown, and
 * SpinRewardHandler's countdown starts. This class only resets arrowSlice to 1 in Start and
 * otherwise only reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelSpinScript : MonoBehaviour 
{
	/// <summary>
	/// Points at the most recently awakened wheel, so a second instance replaces the first.
	/// </summary>
	public static WheelSpinScript Instance;
    Rigidbody2D rbWheel;
    public Transform animTarget;

    /// <summary>
    /// startSpin holds the wheel at full speed, and stopSpin, set by Stop, lets Update slow it
    /// down. The stop branch is an else, so only one of them acts in a frame.
    /// </summary>
    bool startSpin, stopSpin;
	bool isStarted;
	[HideInInspector]	
	public bool HaltCalled;
	[HideInInspector]
	public int arrowSlice=1;
	GameObject pointer;

    [Tooltip("this hold the value of sprites of wheel")]
    public GameObject[] sliceArray;

    [Tooltip("yellow slice is when pointe on the slice and blue when wheel is stop or pointer is not on that slice")]
    float randSec;
	int oldSlice;
    public Text claimTxt , coinScore , prestoCount, reviverCount , rewardPanelTxt;
    public Image rewardWindow, rewardIcon;
    public Sprite noRewardPanel, yesRewardPanel,networkIssue;
    public Button disableBtn;
    public Text countDownTxt, rewardText;
    
    ItemType rewardItem;

    public Button[] buttonsToDisable;

    public static bool isRewardedAdsReady;
    public static bool isNetConnectAdsReady;

    private void Awake()
	{
		Instance = this;
	}

	// Start is called before the first frame update
	void Start()
    {
		arrowSlice = 1;
        pointer = GameObject.Find("Pointer");
        rbWheel = gameObject.GetComponent<Rigidbody2D>();
        coinScore.text = PreviewLabs.PlayerPrefs.GetInt("TotalCoins").ToString();
        // The boost and potion labels fall back to 5 when nothing has been saved yet.
        prestoCount.text = PreviewLabs.PlayerPrefs.GetInt("TotalBoost", 5).ToString();
        reviverCount.text = PreviewLabs.PlayerPrefs.GetInt("TotalPotions", 5).ToString();        
        rewardWindow.sprite = noRewardPanel;

        // Only the prompt text depends on WheelTimer; nothing in this class blocks a spin on it.
        if (PreviewLabs.PlayerPrefs.GetString("WheelTimer") == "ON")
        {
            rewardPanelTxt.text = "Come back soon & Get your free spin!";            
        }
        else
        {
            rewardPanelTxt.text = "Watch Video Ad to get your Spin now!";            
        }
             
        rewardText.gameObject.SetActive(false);
        rewardIcon.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
		// for animating slices
		if (isStarted) 
		{
			// Lights the slice under the pointer and hides the one after it, wrapping from slice 8
			// to index 0. With arrowSlice 3, index 2 turns on and index 3 turns off.
			sliceArray[(arrowSlice - 1)].GetComponent<SpriteRenderer> ().enabled = true;

			if (arrowSlice == 8)
				oldSlice = 0;
			else
				oldSlice = arrowSlice;

			sliceArray [oldSlice].GetComponent<SpriteRenderer> ().enabled = false;
		}
        // Spining the wheel
        if (startSpin)
        {
            // The velocity is re-applied every frame, so any slowdown from physics is overwritten
            // while spinning. A negative value turns the wheel clockwise.
            rbWheel.angularVelocity = -randomAngularVelocity;
        }
        // Stopping the wheel
        else if (stopSpin == true)
        {
            if (rbWheel.angularVelocity < 0)
            {
                // Adds 0.5 per frame, not per second: a start of -149 takes 298 frames to reach
                // zero, and -115 takes 230.
                rbWheel.angularVelocity += 0.5f;
            }
            else
            {
                // Once the spin reaches zero, a small counter-clockwise velocity of 5 is set, the
                // effect plays and Halt runs one second later. Clearing stopSpin keeps this branch
                // from repeating.
                rbWheel.angularVelocity = 5f;
				transform.GetChild (0).GetComponent<Animator> ().enabled = true;
				transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("StartEffect");
				Invoke ("Halt", 1f);
                    
                stopSpin = false;
            }
        }
        // Item moving animation after select
        if (animStart)
        {
            MoveItem();
        }
    }
	
    void Halt()
    {
        rbWheel.angularVelocity = 0.0f;
		pointer.GetComponent<Rigidbody2D> ().angularVelocity = 0;
		HaltCalled = true;
        EnableDisableButtons(true);
        RewardItemAnim();
        
    }


    float RandomSpinSeconds()
    {
        // Inclusive float range, so the full-speed phase lasts 0.9 to 2.5 seconds before slowing
        // begins.
        return Random.Range(0.9f, 2.5f);  //It instructs you to spin the wheel for a random period of time.
    }
	public void Spin()
    {
        SoundManager.Instance.PlayButtonSound();

        StartCoroutine(TimeManager.myinstance.GetTime());

        if (TimeManager.NetConnect)
         {
            isNetConnectAdsReady = true;
            // Arms StartSpin. The flag is cleared again if no ad is ready, so a spin needs both a
            // connection and an available ad.
            rewardTemp = true;
          
            if (!AdsManager.Instance.IsRewardedAdsReady())
            {
                rewardWindow.sprite = networkIssue;
                rewardPanelTxt.text = "No Video Ad Available";
                rewardText.gameObject.SetActive(false);
                rewardIcon.gameObject.SetActive(false);
                isNetConnectAdsReady = false;
                rewardTemp = false;
                return;
            }

            AdsManager.Instance.ShowAnyRewardedAd("Spin");
        }
        else
        {
            rewardWindow.sprite = networkIssue;
            rewardPanelTxt.text = "Connect to Internet";
            rewardText.gameObject.SetActive(false);
            rewardIcon.gameObject.SetActive(false);
            isNetConnectAdsReady = false;
            return;
        }
       
    }
    int randomAngularVelocity;
    bool rewardTemp;

    public void StartSpin()
    {
        print("YES");
        // Clearing rewardTemp first means that repeated calls before the next Spin do nothing.
        if (rewardTemp)
        {
            rewardTemp = false;
            SpinRewardHandler.instance.Click++;
            PreviewLabs.PlayerPrefs.SetInt("ButtonClick", SpinRewardHandler.instance.Click);
            disableBtn.gameObject.SetActive(true);
            rewardWindow.sprite = noRewardPanel;
            rewardPanelTxt.text = "Now it's all about your Luck...";
            rewardText.gameObject.SetActive(false);
            rewardIcon.gameObject.SetActive(false);
            transform.GetChild(0).GetComponent<Animator>().enabled = false;
            transform.GetChild(0).GetComponent<Animator>().SetTrigger("StopEffect");
            HaltCalled = false;
            isStarted = true;
            startSpin = true;
            // The integer range excludes 150, so the wheel spins at 115 to 149 degrees per second.
            randomAngularVelocity = Random.Range(115, 150);
            // Resets the prize flags from the last spin so that MoveItem and the reward block stay
            // idle until Halt.
            animCompleted = false;
            animStart = false;
            EnableDisableButtons(false);
            Invoke("Stop", RandomSpinSeconds()); //It calls the stop function after a random amount of time.
        }

    }

    public void Stop()
    {
        startSpin = false;
        stopSpin = true;
    }

    //calculate the wheel reward with arrowslice
    void ClaimTextShowFnc()
    {
        // Reads the prize from the ItemType on the slice under the pointer. A type not listed in
        // the switch awards nothing.
        rewardItem = sliceArray[arrowSlice - 1].GetComponent<ItemType>();

        AddIcon();

        switch (rewardItem.rewardType)
        {
            case ItemType.RewardType.Coins:
                rewardText.text = "You've won " + rewardItem.GiveThisCount + " Coins.";
                AddCoins(rewardItem.GiveThisCount);
                break;
            case ItemType.RewardType.Dynamite:
                rewardText.text = "You've won " + rewardItem.GiveThisCount + " Dynamites.";
                AddDynamite(rewardItem.GiveThisCount);
                break;
            case ItemType.RewardType.Presto:
                rewardText.text = "You've won " + rewardItem.GiveThisCount + " Presto.";
                AddPresto(rewardItem.GiveThisCount);
                break;
            case ItemType.RewardType.Reviver:
                rewardText.text = "You've won " + rewardItem.GiveThisCount + " Reviver.";
                AddReviver(rewardItem.GiveThisCount);
                break;
            default:
                rewardText.text = "You've won Nothing";
                break;
        }
        PreviewLabs.PlayerPrefs.Flush();
    }      
    
    private void RewardItemAnim()
    {            
        // Clones the slice's first child, the same sprite that AddIcon shows, at the slice's
        // position with no rotation.
        movingItem = Instantiate(sliceArray[arrowSlice - 1].transform.GetChild(0).gameObject);        
        movingItem.transform.SetPositionAndRotation(sliceArray[arrowSlice - 1].transform.position, Quaternion.identity);
        // Assigning the parent keeps the clone's world position, so it starts exactly over its
        // slice.
        movingItem.transform.parent = sliceArray[arrowSlice - 1].transform;
        animStart = true;        
    }    
    
    GameObject movingItem;
    bool animStart;
    bool animCompleted;

    private void MoveItem()
    {                      
        // Moves at 10 units per second whatever the frame rate.
        movingItem.transform.position = Vector2.MoveTowards(movingItem.transform.position, animTarget.position, Time.deltaTime * 10f);

        if (Vector2.Distance(movingItem.transform.position, animTarget.position) <=.01f)
        {
            // Clearing animStart stops Update from calling MoveItem, so the reward block below
            // runs exactly once, in this same frame.
            Destroy(movingItem);
            animStart = false;
            animCompleted = true;
            disableBtn.gameObject.SetActive(false);
            
        }

        if (animCompleted)
        {            
            rewardWindow.sprite = yesRewardPanel;
            rewardPanelTxt.text = string.Empty;
            rewardText.gameObject.SetActive(true);
            rewardIcon.gameObject.SetActive(true);
            SoundManager.Instance.PlaySpinRewardSound();
            // The prize is saved and the cooldown starts only after the icon has landed.
            ClaimTextShowFnc();
            SpinRewardHandler.instance.StartCountDownTimer();
        }
    }

    public void AddIcon()
    {                        
        rewardIcon.sprite = sliceArray[arrowSlice - 1].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;        
    }
    /// <summary>
    /// Each Add method reads the saved total, adds the prize, writes the total back and refreshes
    /// its label from the saved value.
    /// </summary>
    void AddCoins(int coins)
    {
        PreviewLabs.PlayerPrefs.SetInt("TotalCoins", PreviewLabs.PlayerPrefs.GetInt("TotalCoins") + coins);
        coinScore.text = PreviewLabs.PlayerPrefs.GetInt("TotalCoins").ToString();
    }
    void AddReviver(int potions)
    {
        PreviewLabs.PlayerPrefs.SetInt("TotalPotions", PreviewLabs.PlayerPrefs.GetInt("TotalPotions", 5) + potions);
        reviverCount.text = PreviewLabs.PlayerPrefs.GetInt("TotalPotions").ToString();
    }
    /// <summary>
    /// Only saves the new total; no label on this screen shows it.
    /// </summary>
    void AddDynamite(int dynamites)
    {
        PreviewLabs.PlayerPrefs.SetInt("Explosive1Ammo", PreviewLabs.PlayerPrefs.GetInt("Explosive1Ammo") + dynamites);
    }
    void AddPresto(int boosts)
    {
        PreviewLabs.PlayerPrefs.SetInt("TotalBoost", PreviewLabs.PlayerPrefs.GetInt("TotalBoost", 5) + boosts);
        prestoCount.text = PreviewLabs.PlayerPrefs.GetInt("TotalBoost").ToString();
    }

  
    /// <summary>
    /// Sets every listed button's interactable state to enable. StartSpin passes false and Halt
    /// passes true.
    /// </summary>
    void EnableDisableButtons(bool enable)
    {
        foreach (Button btn in buttonsToDisable)
        {
            if (enable)
            {
                btn.interactable = true;
            }
            else
            {
                btn.interactable = false;
            }
        }
    }

}
