/*
 * Spawns and collects in-game gifts: a bubble coin that keeps rescheduling itself at random
 * intervals, and a flying gift box that a coroutine creates on request. Each frame a new
 * left-click is raycast into the scene, and the tag of the object hit decides what happens. Coin
 * gifts fly to the coin bar, while bubble coins and ready gift boxes play a "Collect" animation
 * trigger. Firing is blocked while a gift is being taken, and a click that hits nothing turns
 * firing back on unless a panel is open. Spawned bubble coins and gift boxes are added to
 * activeGifts, and only bubble coins are removed from it here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class GiftsManager : MonoBehaviour
{

    /// <summary>
    /// Percent chance, held to 0..100 by the Inspector slider.
    /// </summary>
    [Range(0, 100)]
    public int coinGenerationProbabilty = 50;
    public int coinRewardedAmount = 10;
    public Transform coinBar;
    [Header("Monster Kill rewarded Coin")]
    public GameObject coinGift;

    [Header("Coin Bubble Gift")]
    public GameObject bubbleCoinGift;
    public int bubbleCoinReward = 10;
    /// <summary>
    /// Holds the most recently spawned bubble coin, which is the one DestroyBubbleCoin removes.
    /// </summary>
    GameObject bubbleCoin;

    public Transform[] spawningPoints;

    [Header("Gift Box")]
    public GameObject giftBox;
    GameObject giftbox;
    GiftBoxManager giftBoxManager;

    #region Singleton

    public static GiftsManager Instance;
    void Awake()
    {
        // The last instance to wake becomes Instance; there is no duplicate check.
        Instance = this;
    }

    #endregion

    public List<GameObject> activeGifts = new List<GameObject>();

    void Start()
    {
        // The first bubble coin comes after 2 to 6 seconds, because the int overload of
        // Random.Range leaves out its upper bound.
        Invoke("GenerateBubbleCoin", Random.Range(2, 7));

        if (PlayerPrefs.GetBool("MoreGifts") == true)
        {
            // Adds two to the gift box budget that LevelSystem.SelectLevel stored before the scene
            // loaded.
            TheLevel.giftsAmount = TheLevel.giftsAmount + 2;
        }

        
    }

    void Update()
    {
        CollectCoin();
    }

    Ray ray;
    RaycastHit hitInfo;

    void CollectCoin()
    {
        // The raycast runs only on the frame the button goes down, so holding the button does
        // nothing more.
        if (Input.GetMouseButtonDown(0))
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        }
        else
        {
            return;
        }
        // The distance is unlimited, so the first collider hit decides the outcome.
        if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity))
        {
            GameObject Target = hitInfo.transform.gameObject;

            if (Target.tag == "CoinGift")
            {
                PlayerPowerup_Controller.isFiringAllow = false;
                Target.GetComponent<CoinGiftManager>().AnimateCoinToFlyAway(coinBar);
            }

            if (Target.tag == "BubbleCoin")
            {
                PlayerPowerup_Controller.isFiringAllow = false;
                Target.transform.GetComponentInParent<Animator>().SetTrigger("Collect");
                GameManager.Instance.BubbleCoinSplashSound(1);
            }

            if(Target.tag == "GiftBox")
            {
                giftBoxManager = Target.transform.GetComponentInParent<GiftBoxManager>();
                // The flag is cleared first so that a second click on the same box cannot generate
                // another mystery item.
                if (giftBoxManager.isReadyToCollect == true)
                {
                    giftBoxManager.isReadyToCollect = false;
                    PlayerPowerup_Controller.isFiringAllow = false;
                    Target.transform.GetComponentInParent<Animator>().SetTrigger("Collect");
                    giftBoxManager.GenerateMysteryItem();
                }
            }

            else { return; }
        }

        else 
        {
            // A click on empty space re-enables firing, except while a UI panel is open.
            if(GamePanelManager.isAnyPanel == false)
            {
                PlayerPowerup_Controller.isFiringAllow = true;
            }
        }
    }

    #region Bubble Coin Gift
    void GenerateBubbleCoin()
    {
        // A coin spawns only during play, but the call below always reschedules, so the loop
        // survives the tutorial and game over.
        if(TutorialManager.instance.gameStarted == true && GamePanelManager.instance.isGameOver == false)
        {
            bubbleCoin = Instantiate(bubbleCoinGift, spawningPoints[Random.Range(0, spawningPoints.Length)]);
            activeGifts.Add(bubbleCoin);
        }

        // The next attempt comes 10 to 34 seconds later.
        Invoke("GenerateBubbleCoin", Random.Range(10, 35));
    }

    public void DestroyBubbleCoin()
    {
        activeGifts.Remove(bubbleCoin);
        Destroy(bubbleCoin);
    }

    #endregion


    #region Gift Box

    /// <summary>
    /// With isTutorial or lastWave set, the box appears at once; otherwise it appears after a
    /// random 5 to 25 second wait. MysteryBoxFlying checks game over again because the game can end
    /// during that wait.
    /// </summary>
    public IEnumerator GenerateGiftBox(bool isTutorial = false, bool lastWave = false)
    {
        if (GamePanelManager.instance.isGameOver == false)
        {
            if (isTutorial == true)
            {
                MysteryBoxFlying();
            }

            else if (lastWave == true)
            {
                MysteryBoxFlying();
                Monster_Spawner.instance.lastWaveGift = false;
            }

            else
            {
                yield return new WaitForSeconds(Random.Range(5f, 25f));
                MysteryBoxFlying();
            }
            
       }
    }

    void MysteryBoxFlying()
    {
        if (GamePanelManager.instance.isGameOver == false)
        {
            GameManager.Instance.GiftBoxFlyingSound(1);
            giftbox = Instantiate(giftBox);
            activeGifts.Add(giftbox);
            // Each box spawned clears the spawner's ifAlreadyBox flag and uses up one of the
            // level's giftsAmount.
            Monster_Spawner.instance.ifAlreadyBox = false;
            TheLevel.giftsAmount--;
        }

    }

    #endregion
}
