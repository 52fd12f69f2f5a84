/*
 * Runs the defence page of a shop screen. It shows the defence currently centred in the scroll
 * view and lets the player buy, upgrade, inspect and equip it into one of two slots. It also
 * unlocks defences automatically once saved stage and level progress qualifies them. All state
 * lives in PreviewLabs PlayerPrefs keys built from the 1-based id that the scroll view reports,
 * such as Defence3Unlock, Defence3Uplevel and Slot1DefenceId, and most methods re-read those keys
 * instead of caching them. Awake unlocks and repaints the scroll items first, so Start's
 * ManageInfo and AllotEquipSlots see the updated flags. Button handlers then change keys, call
 * SlotsEquipManager or DoDefenceUpgrade to repaint, and persist through
 * MainShopManager.SavePlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Every defence is addressed by DefenceId(), a 1-based number; main.DefenceUpgrades,
/// Scrollview.TotalItems and the two sprite arrays are all read at DefenceId() - 1, so they must
/// stay in the same order and be long enough for every id the scroll view can report.
/// </summary>
public class DefenceManager : MonoBehaviour
{
    public MainShopManager main;
    public ScrollViewHandler Scrollview;
    /// <summary>
    /// Index 0 is slot 1 and index 1 is slot 2; the first child of each slot is shown only while
    /// that slot holds a defence, and the slot's own Image switches between equipSprite and
    /// emptySprite in SlotEmptySprite.
    /// </summary>
    public GameObject[] EquipSlots;
    public Sprite equipSprite;
    public Sprite emptySprite;
    public GameObject BuyDefenceButton;
    public GameObject CommingSoonButton;
    public GameObject UpgradeButton;
    public GameObject EquipButton;
    public GameObject MaxUpgradeButton;
    public GameObject NoEnoughCoinsUpgradeButton;
    public GameObject MountedButton;
    public GameObject LockImage;
    public GameObject ObjectUnlockDescription;
    /// <summary>
    /// Only one of the three upgrade bars is meant to be visible at a time, picked by the defence's
    /// NumberOfUpgrades of 3, 4 or 5; each bar has a matching fill image below.
    /// </summary>
    public GameObject UpgradeBgImageFor3;
    public GameObject UpgradeBgImageFor4;
    public GameObject UpgradeBgImageFor5;
    public Image UpgradeFillImageFor3;
    public Image UpgradeFillImageFor4;
    public Image UpgradeFillImageFor5;
    public Image ShowUpgradeAvaialableImageFor3;
    public Image ShowUpgradeAvaialableImageFor4;
    public Image ShowUpgradeAvaialableImageFor5;
    public GameObject UnlockGrungeBg;
    public GameObject LockGrungBg;
    public Text ItemNameText;
    public Text BuyDefenceText;
    public Text UpgradeText;
    public Text NoEnoughCoinsUpgradeText;
    public Text UnlockStageNoText;
    public Text UnlockLevelNoStage;
    public GameObject ItemInfoPanel;
    public Image ItemIcon;
    public Text ItemNameInfoPanelText;
    public Text ItemDescriptionText;
    public GameObject PanelBg;
    /// <summary>
    /// Count of unlocked defences, added to once in Start by CheckNoOfDefenceUnlock; it is not
    /// reset before counting, so the Inspector value is the starting point.
    /// </summary>
    public int TotalDefenceUnlock;
    public Image EquipSlot1_Icon;
    public Image EquipSlot2_Icon;
    public Image MapBg;
    public Sprite MapSimpleBg;
    public Sprite MapHighlightBg;
    /// <summary>
    /// Parallel to Scrollview.TotalItems: entry i - 1 is the look of defence i while locked, and
    /// UnlockDefenceSprite holds its unlocked look at the same index.
    /// </summary>
    public Sprite[] LockDefenceSprite;
    public Sprite[] UnlockDefenceSprite;
    public GameObject TickImage;
    /// <summary>
    /// Last result of IsDefenceUnlock, kept between calls.
    /// </summary>
    private bool isUnlocked;
    /// <summary>
    /// Assigned in OnEnable, which Unity runs after Awake, so it is not yet set while this object's
    /// own Awake runs.
    /// </summary>
    public static DefenceManager Instance;

    private void OnEnable()
    {
        Instance = this;

    }
    /// <summary>
    /// The auto unlock runs before ShowDefenceSprite so a defence unlocked in this pass already
    /// gets its unlocked sprite in the scroll view.
    /// </summary>
    void Awake()
    {
        DefenceAutoUnlock();
        ShowDefenceSprite();
    }
	/// <summary>
	/// ManageInfo fills the detail panel for the selected item, AllotEquipSlots restores both slot
	/// icons from the saved ids, and the unlock count is taken last, after Awake's auto unlock has
	/// written its keys.
	/// </summary>
	void Start () 
    {
        ManageInfo();
        AllotEquipSlots();
        CheckNoOfDefenceUnlock();
	}
    /// <summary>
    /// Repeats the start-up unlock check and slot refresh; unlike Awake it does not repaint the
    /// scroll item sprites.
    /// </summary>
    public void UnlockAtStart()
    {
        DefenceAutoUnlock();
        AllotEquipSlots();
    }
    private void OnDisable()
    {
        // Persists any key changes when the page is hidden.
        main.SavePlayerPrefs();
    }
    /// <summary>
    /// The saved Uplevel picks which entry of CoinsForUpgrades and DamageIncreaseByUpgrade applies:
    /// level n uses index n - 1, so at level 2 the price is CoinsForUpgrades[1]. Levels outside 1
    /// to 5 match no case and nothing happens. When CheckRequiredCoins passes, the new damage is
    /// stored and the sound played before DoDefenceUpgrade raises the level and redraws the bar.
    /// </summary>
    public void UpgradeButtonOnEachDefence()
    {
        switch (PlayerPrefs.GetInt("Defence"+DefenceId().ToString()+"Uplevel"))
        {
            case 1:
                if (main.CheckRequiredCoins(main.DefenceUpgrades[DefenceId()-1].CoinsForUpgrades[0]))
                {
                    SetDamageByEachUpgrade(main.DefenceUpgrades[DefenceId()-1].DamageIncreaseByUpgrade[0]);
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                    DoDefenceUpgrade();
                }
                break;
            case 2:
                if (main.CheckRequiredCoins(main.DefenceUpgrades[DefenceId() - 1].CoinsForUpgrades[1]))
                {
                    SetDamageByEachUpgrade(main.DefenceUpgrades[DefenceId() - 1].DamageIncreaseByUpgrade[1]);
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                    DoDefenceUpgrade();
                }
                break;
            case 3:
                if (main.CheckRequiredCoins(main.DefenceUpgrades[DefenceId() - 1].CoinsForUpgrades[2]))
                {
                    SetDamageByEachUpgrade(main.DefenceUpgrades[DefenceId() - 1].DamageIncreaseByUpgrade[2]);
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                    DoDefenceUpgrade();
                }
                break;
            case 4:
                if (main.CheckRequiredCoins(main.DefenceUpgrades[DefenceId() - 1].CoinsForUpgrades[3]))
                {
                    SetDamageByEachUpgrade(main.DefenceUpgrades[DefenceId() - 1].DamageIncreaseByUpgrade[3]);
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                    DoDefenceUpgrade();
                }
                break;
            case 5:
                if (main.CheckRequiredCoins(main.DefenceUpgrades[DefenceId() - 1].CoinsForUpgrades[4]))
                {
                    SetDamageByEachUpgrade(main.DefenceUpgrades[DefenceId() - 1].DamageIncreaseByUpgrade[4]);
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                    DoDefenceUpgrade();
                }
                break;

        }
    }

    
    /// <summary>
    /// Buying sets the unlock key, swaps the scroll item to its unlocked sprite and switches the
    /// Buy button to Upgrade. A defence flagged isHelper is also equipped at once: into slot 1 if
    /// it is free, else slot 2, and when both are full it replaces whatever is in slot 2. When
    /// CheckRequiredCoins fails, the in-app coin panel opens instead.
    /// </summary>
    public void BuyDefenceButtonFn() 
    {
        if (main.CheckRequiredCoins(main.DefenceUpgrades[DefenceId() - 1].CoinsForBuyDefence)) 
        {
            PlayerPrefs.SetBool("Defence" + DefenceId().ToString() + "Unlock", true);
            // Swapped before the equip step so that SlotsEquipManager copies the unlocked sprite
            // into the slot icon.
            Scrollview.TotalItems[DefenceId()-1].GetComponent<Image>().sprite = UnlockDefenceSprite[DefenceId()-1];
            DoDefenceUnlock();
            SoundManager.Instance.PlayUpgradeSuccessfullSound();
            if (main.DefenceUpgrades[DefenceId() - 1].isHelper)
            {
                if (!PlayerPrefs.GetBool("DefenceSlot1Equip"))
                {
                    PlayerPrefs.SetInt("Slot1DefenceId", DefenceId());
                    PlayerPrefs.SetBool("DefenceSlot1Equip", true);
                    SlotsEquipManager();
                    main.SavePlayerPrefs();
                }
                else if (!PlayerPrefs.GetBool("DefenceSlot2Equip"))
                {
                    PlayerPrefs.SetInt("Slot2DefenceId", DefenceId());
                    PlayerPrefs.SetBool("DefenceSlot2Equip", true);
                    SlotsEquipManager();
                    main.SavePlayerPrefs();
                }
                else if (PlayerPrefs.GetBool("DefenceSlot2Equip"))
                {
                    PlayerPrefs.SetInt("Slot2DefenceId", DefenceId());
                    PlayerPrefs.SetBool("DefenceSlot2Equip", true);
                    SlotsEquipManager();
                    main.SavePlayerPrefs();
                }
            }
        }
        else
        {
            ShopUiHandler.Instance.ActivateInAppCoinPanel();
        }


    }
    /// <summary>
    /// The icon is copied from the scroll item's current sprite, so a locked defence shows its
    /// locked look here.
    /// </summary>
    public void ItemsButtonFn()
    {
        SoundManager.Instance.PlayButtonSound();
        ItemInfoPanel.SetActive(true);
        PanelBg.SetActive(true);
        ItemNameInfoPanelText.text = main.DefenceUpgrades[DefenceId()-1].DefenceName;
        ItemIcon.sprite = Scrollview.TotalItems[DefenceId()-1].GetComponent<Image>().sprite;
        ItemDescriptionText.text = main.DefenceUpgrades[DefenceId()-1].DefenceDescription;
    }
    /// <summary>
    /// Only plays the click sound; it does not hide ItemInfoPanel or PanelBg.
    /// </summary>
    public void ItemCloseBtn()
    {
        SoundManager.Instance.PlayButtonSound();
    }
    /// <summary>
    /// Uses the same slot order as buying: slot 1 if free, then slot 2, and slot 2 is replaced when
    /// both are taken. Each branch sets the icon directly and then calls SlotsEquipManager, which
    /// redraws both slots from the keys and saves.
    /// </summary>
    public void EquipButtonFn()
    {
        SoundManager.Instance.PlayButtonSound();
        if (!PlayerPrefs.GetBool("DefenceSlot1Equip"))
        {
            PlayerPrefs.SetInt("Slot1DefenceId", DefenceId());
            PlayerPrefs.SetBool("DefenceSlot1Equip", true);
            EquipSlot1_Icon.color = new Color(1, 1, 1, 1);//this is for the problem,if the player not movw exits the shop bhut slot exit from the game
            //but shadow remins there
            EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1DefenceId") -1].GetComponent<Image>().sprite;
            SlotsEquipManager();
            main.SavePlayerPrefs();
        }
        else if (!PlayerPrefs.GetBool("DefenceSlot2Equip"))
        {
            PlayerPrefs.SetInt("Slot2DefenceId", DefenceId());
            PlayerPrefs.SetBool("DefenceSlot2Equip", true);
            EquipSlot2_Icon.color = new Color(1, 1, 1, 1);//this is for the problem,if the player not movw exits the shop bhut slot exit from the game
            //but shadow remins there
            EquipSlot2_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot2DefenceId") -1].GetComponent<Image>().sprite;
            SlotsEquipManager();
            main.SavePlayerPrefs();
        }

        else if (PlayerPrefs.GetBool("DefenceSlot2Equip"))
        {
            PlayerPrefs.SetInt("Slot2DefenceId", DefenceId());
            PlayerPrefs.SetBool("DefenceSlot2Equip", true);
            EquipSlot2_Icon.color = new Color(1, 1, 1, 1);//this is for the problem,if the player not movw exits the shop bhut slot exit from the game
            //but shadow remins there
            EquipSlot2_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot2DefenceId") - 1].GetComponent<Image>().sprite;
            SlotsEquipManager();
            main.SavePlayerPrefs();
        }
        
    
    
    }
    /// <summary>
    /// An id of 1 or 2 empties that slot: the icon goes fully transparent, its marker child is
    /// hidden, the saved id is reset to 0 and the equip flag cleared. Any other id changes nothing
    /// but still plays the sound and saves.
    /// </summary>
    public void EquipSlotCloseBtn(int id)
    {
        SoundManager.Instance.PlayButtonSound();
        switch (id)
        {
            case 1:
                EquipSlot1_Icon.sprite = null;
                EquipSlot1_Icon.color = new Color(1,1,1,0);
                EquipSlots[0].transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt("Slot1DefenceId",0);
                PlayerPrefs.SetBool("DefenceSlot1Equip", false);      
                break;
            case 2:
                EquipSlot2_Icon.sprite = null;
                EquipSlot2_Icon.color = new Color(1, 1, 1, 0);
                EquipSlots[1].transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt("Slot2DefenceId", 0);
                PlayerPrefs.SetBool("DefenceSlot2Equip", false);          
                break;
        }
        main.SavePlayerPrefs();

    }
    /// <summary>
    /// Sets each slot's frame to equipSprite or emptySprite from its equip flag; called at the end
    /// of ManageInfo.
    /// </summary>
    void SlotEmptySprite()
    {
        if (PlayerPrefs.GetBool("DefenceSlot1Equip"))
        {
            EquipSlots[0].GetComponent<Image>().sprite = equipSprite;
        }
        else
        {
            EquipSlots[0].GetComponent<Image>().sprite = emptySprite;
        }
        if (PlayerPrefs.GetBool("DefenceSlot2Equip"))
        {
            EquipSlots[1].GetComponent<Image>().sprite = equipSprite;
        }
        else
        {
            EquipSlots[1].GetComponent<Image>().sprite = emptySprite;
        }
        
    }
	
	/// <summary>
	/// Refreshes the name, scroll sprite and button set for the item the scroll view points at. The
	/// eight cases differ only in the index, which is always DefenceId() - 1, so ids 1 to 8 are
	/// handled and any other id only updates the slot frames. IsDefenceUnlock may save a new unlock
	/// as a side effect before the unlocked layout is drawn.
	/// </summary>
	public void ManageInfo()  
	{
        switch (DefenceId())
        {
            case 1:
                if (IsDefenceUnlock())
                {
                    ItemNameText.text = main.DefenceUpgrades[0].DefenceName;
                    Scrollview.TotalItems[0].GetComponent<Image>().sprite = UnlockDefenceSprite[0];
                    ObjectsToShowWhenDefenceIsUnlock();

                }
                else
                {
                    ObjectsToShowWhenDefenceIsLock();
                    Scrollview.TotalItems[0].GetComponent<Image>().sprite = LockDefenceSprite[0];
                    ItemNameText.text = main.DefenceUpgrades[0].DefenceName;
                }

                break;
            case 2:
                if (IsDefenceUnlock())
                {
                    ItemNameText.text = main.DefenceUpgrades[1].DefenceName;
                    Scrollview.TotalItems[1].GetComponent<Image>().sprite = UnlockDefenceSprite[1];
                    ObjectsToShowWhenDefenceIsUnlock();

                }
                else
                {
                    ObjectsToShowWhenDefenceIsLock();
                    Scrollview.TotalItems[1].GetComponent<Image>().sprite = LockDefenceSprite[1];
                    ItemNameText.text = main.DefenceUpgrades[1].DefenceName;
                }
                break;
            case 3:
                if (IsDefenceUnlock())
                {
                    ItemNameText.text = main.DefenceUpgrades[2].DefenceName;
                    Scrollview.TotalItems[2].GetComponent<Image>().sprite = UnlockDefenceSprite[2];
                    ObjectsToShowWhenDefenceIsUnlock();

                }
                else
                {
                    ObjectsToShowWhenDefenceIsLock();
                    Scrollview.TotalItems[2].GetComponent<Image>().sprite = LockDefenceSprite[2];
                    ItemNameText.text = main.DefenceUpgrades[2].DefenceName;
                }
                break;
            case 4:
                if (IsDefenceUnlock())
                {
                    ItemNameText.text = main.DefenceUpgrades[3].DefenceName;
                    Scrollview.TotalItems[3].GetComponent<Image>().sprite = UnlockDefenceSprite[3];
                    ObjectsToShowWhenDefenceIsUnlock();

                }
                else
                {
                    ObjectsToShowWhenDefenceIsLock();
                    Scrollview.TotalItems[3].GetComponent<Image>().sprite = LockDefenceSprite[3];
                    ItemNameText.text = main.DefenceUpgrades[3].DefenceName;
                }
                break;
            case 5:
                if (IsDefenceUnlock())
                {
                    ItemNameText.text = main.DefenceUpgrades[4].DefenceName;
                    Scrollview.TotalItems[4].GetComponent<Image>().sprite = UnlockDefenceSprite[4];
                    ObjectsToShowWhenDefenceIsUnlock();
                }
                else
                {
                    ObjectsToShowWhenDefenceIsLock();
                    Scrollview.TotalItems[4].GetComponent<Image>().sprite = LockDefenceSprite[4];
                    ItemNameText.text = main.DefenceUpgrades[4].DefenceName;
                }
                break;
            case 6:
                if (IsDefenceUnlock())
                {
                    ItemNameText.text = main.DefenceUpgrades[5].DefenceName;
                    Scrollview.TotalItems[5].GetComponent<Image>().sprite = UnlockDefenceSprite[5];
                    ObjectsToShowWhenDefenceIsUnlock();
                }
                else
                {
                    ObjectsToShowWhenDefenceIsLock();
                    Scrollview.TotalItems[5].GetComponent<Image>().sprite = LockDefenceSprite[5];
                    ItemNameText.text = main.DefenceUpgrades[5].DefenceName;
                }
                break;
            case 7:
                if (IsDefenceUnlock())
                {
                    ItemNameText.text = main.DefenceUpgrades[6].DefenceName;
                    Scrollview.TotalItems[6].GetComponent<Image>().sprite = UnlockDefenceSprite[6];
                    ObjectsToShowWhenDefenceIsUnlock();
                }
                else
                {
                    ObjectsToShowWhenDefenceIsLock();
                    Scrollview.TotalItems[6].GetComponent<Image>().sprite = LockDefenceSprite[6];
                    ItemNameText.text = main.DefenceUpgrades[6].DefenceName;
                }
                break;
            case 8:
                if (IsDefenceUnlock())
                {
                    ItemNameText.text = main.DefenceUpgrades[7].DefenceName;
                    Scrollview.TotalItems[7].GetComponent<Image>().sprite = UnlockDefenceSprite[7];
                    ObjectsToShowWhenDefenceIsUnlock();
                }
                else
                {
                    ObjectsToShowWhenDefenceIsLock();
                    Scrollview.TotalItems[7].GetComponent<Image>().sprite = LockDefenceSprite[7];
                    ItemNameText.text = main.DefenceUpgrades[7].DefenceName;
                }
                break;
            
        }
        SlotEmptySprite();
        
	}
    /// <summary>
    /// Counts ids 1 to numberOfTotalDefence whose unlock key is set; with three unlocked defences
    /// and a starting value of 0 the field ends at 3.
    /// </summary>
    void CheckNoOfDefenceUnlock()
    {
        for (int  i = 1; i <= main.numberOfTotalDefence; i++)
        {
            if (PreviewLabs.PlayerPrefs.GetBool("Defence"+i.ToString()+"Unlock"))
            {
                TotalDefenceUnlock++;
            }
        }
    }
    private bool SlotsEquip()
    {
        if(PlayerPrefs.GetBool("DefenceSlot1Equip") && PlayerPrefs.GetBool("DefenceSlot2Equip")) return true;
        else return false;
    }

    /// <summary>
    /// Loops over every scroll item rather than numberOfTotalDefence, so both sprite arrays must be
    /// at least as long as Scrollview.TotalItems.
    /// </summary>
    void ShowDefenceSprite()
    {
        for (int i = 1; i <= Scrollview.TotalItems.Length; i++)
        {
            bool isActive = PlayerPrefs.GetBool("Defence" + i.ToString() + "Unlock");

            if (!isActive)
            {
                Scrollview.TotalItems[i - 1].GetComponent<Image>().sprite = LockDefenceSprite[i - 1];
            }
            else if(isActive==true)
            {
                Scrollview.TotalItems[i - 1].GetComponent<Image>().sprite = UnlockDefenceSprite[i - 1];
            }
        }
    }
    /// <summary>
    /// Redraws both slot icons from the equip flags: an equipped slot gets an opaque icon, its
    /// marker child and the sprite of scroll item id - 1, while an empty slot is made transparent
    /// with no sprite. The sprite is copied from the scroll item, so it matches whatever
    /// ShowDefenceSprite or ManageInfo last set there.
    /// </summary>
    void SlotsEquipManager()
    {
        if (PlayerPrefs.GetBool("DefenceSlot1Equip"))
        {
            EquipSlot1_Icon.color = new Color(1, 1, 1, 1);
            EquipSlots[0].transform.GetChild(0).gameObject.SetActive(true);
            EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1DefenceId") - 1].GetComponent<Image>().sprite;
        }
        else
        {
            EquipSlot1_Icon.color = new Color(1, 1, 1, 0);
            EquipSlot1_Icon.sprite = null;
            EquipSlots[0].transform.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetBool("DefenceSlot2Equip"))
        {
            EquipSlot2_Icon.color = new Color(1, 1, 1, 1);
            EquipSlots[1].transform.GetChild(0).gameObject.SetActive(true);
            EquipSlot2_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot2DefenceId") - 1].GetComponent<Image>().sprite;
        }
        else
        {
            EquipSlot2_Icon.color = new Color(1, 1, 1, 0);
            EquipSlots[1].transform.GetChild(0).gameObject.SetActive(false);
            EquipSlot2_Icon.sprite = null;
        }
       
        main.SavePlayerPrefs();
    }

    /// <summary>
    /// Returns slot 2 when it is equipped, otherwise slot 1 when it is equipped, otherwise null;
    /// slot 2 wins because it is checked last.
    /// </summary>
    public GameObject NewEquipSlot()
    {
        GameObject slotToSpwan=null;
        if (PlayerPrefs.GetBool("DefenceSlot1Equip"))
        {
            slotToSpwan = EquipSlots[0];
        }
        if (PlayerPrefs.GetBool("DefenceSlot2Equip"))
        {
            slotToSpwan = EquipSlots[1];
        }
        return slotToSpwan;
    }
    /// <summary>
    /// Hides the icon of the same slot NewEquipSlot would return, with slot 2 taking precedence;
    /// nothing happens when neither slot is equipped.
    /// </summary>
    public void DisableSpriteForUnlockItem()
    {
        Image i=null;
        if (PlayerPrefs.GetBool("DefenceSlot1Equip"))
        {
            i=EquipSlot1_Icon;
        }
        if (PlayerPrefs.GetBool("DefenceSlot2Equip"))
        {
            i=EquipSlot2_Icon;
        }

        if(i!=null)
            i.enabled=false;
    }
    /// <summary>
    /// Counterpart of DisableSpriteForUnlockItem, using the same slot choice to show the icon
    /// again.
    /// </summary>
    public void EnableSpriteForUnlockItem()
    {
        Image i = null;
        if (PlayerPrefs.GetBool("DefenceSlot1Equip"))
        {
            i = EquipSlot1_Icon;
        }
        if (PlayerPrefs.GetBool("DefenceSlot2Equip"))
        {
            i = EquipSlot2_Icon;
        }

        if (i != null)
            i.enabled = true;
    }
    /// <summary>
    /// The 1-based id of the item the scroll view currently selects; it is recomputed on every
    /// call, so methods that call it many times rely on the selection not changing in between.
    /// </summary>
    int DefenceId ()
    {
        return Scrollview.ItemId_Calculator();
    }
    /// <summary>
    /// A defence counts as unlocked when its key is set, or when its Unlock_StageNo equals the
    /// saved S value and its Unlock_LevelNo is at most Stage1ClearLevel; in that second case the
    /// key is written so later checks skip the test. For example, Unlock_StageNo 1 with
    /// Unlock_LevelNo 4 unlocks once S is 1 and Stage1ClearLevel is 5. The level is compared with
    /// the Stage1ClearLevel key whatever the stage.
    /// </summary>
    private bool IsDefenceUnlock()
    {
        if (!PlayerPrefs.GetBool("Defence" + DefenceId().ToString() + "Unlock"))
        {


            if (main.DefenceUpgrades[DefenceId() - 1].Unlock_StageNo == PlayerPrefs.GetInt("S") &&
                main.DefenceUpgrades[DefenceId() - 1].Unlock_LevelNo <= PlayerPrefs.GetInt("Stage1ClearLevel"))
            {
                PlayerPrefs.SetBool("Defence" + DefenceId().ToString() + "Unlock", true);
                isUnlocked = true;

            }
            else isUnlocked = false;
        }
        else if (PlayerPrefs.GetBool("Defence" + DefenceId().ToString() + "Unlock"))
        {
            isUnlocked = true;
        }

        return isUnlocked;
    }
    /// <summary>
    /// Applies the same unlock test as IsDefenceUnlock to every id from 1 to numberOfTotalDefence.
    /// For each newly qualifying defence it opens the Defence window, scrolls to the item and
    /// starts the unlock popup coroutine. It relies on ShopUiHandler.Instance and
    /// ScrollViewHandler.instance already being set, since it runs from Awake.
    /// </summary>
    void DefenceAutoUnlock()
    {
        for (int i = 1; i <= main.numberOfTotalDefence; i++)
        {
            if (!PlayerPrefs.GetBool("Defence" + i.ToString() + "Unlock") &&
                main.DefenceUpgrades[i - 1].Unlock_StageNo == PlayerPrefs.GetInt("S") &&
                main.DefenceUpgrades[i - 1].Unlock_LevelNo <= PlayerPrefs.GetInt("Stage1ClearLevel"))
            {
                ShopUiHandler.Instance.WindowSelection("Defence");
                ScrollViewHandler.instance.ManualLerpToItem(i - 1); // to move scroll bar to unlock item place
                StartCoroutine(ShopUiHandler.Instance.ItemUnlockModule(main.DefenceUpgrades[i - 1].DefenceName,
                                                                        UnlockDefenceSprite[i - 1],"Defense"));
                // Written after the popup starts; without it the same popup would start again on
                // every later Awake.
                PlayerPrefs.SetBool("Defence" + i.ToString() + "Unlock", true);


             
            }
        }
    }
   /// <summary>
   /// Switches the bottom button from Buy to Upgrade once the unlock key is set; Equip, the price
   /// labels and the upgrade bar are left for ManageInfo.
   /// </summary>
   void DoDefenceUnlock()
    {
        if (PlayerPrefs.GetBool("Defence" + DefenceId().ToString() + "Unlock"))
        {
            BuyDefenceButton.SetActive(false);
            UpgradeButton.SetActive(true);
            CommingSoonButton.SetActive(false);
        }
    }
   /// <summary>
   /// Raises the saved level by one, but only while it is at most NumberOfUpgrades, then redraws
   /// the bar that matches NumberOfUpgrades and saves.
   /// </summary>
   void DoDefenceUpgrade()
   {
       PrintDefenceName("Defence Item Name To Be Upgraded ::");
       if (PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel") <= main.DefenceUpgrades[DefenceId()-1].NumberOfUpgrades)
       {
           PlayerPrefs.SetInt("Defence" + DefenceId().ToString() + "Uplevel", PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel")+1);
           
       }
      
       switch (main.DefenceUpgrades[DefenceId() - 1].NumberOfUpgrades)
       {
           case 3:
               UpgradeImageLevelFor3();
               break;
           case 4:
               UpgradeImageLevelFor4();
               break;
           case 5:
               UpgradeImageLevelFor5();
               break;
       }
       
       main.SavePlayerPrefs();
   }

   /// <summary>
   /// Fill grows by 0.338 per level, so level 2 gives 0.676; the last step, 1.014, is above 1, and
   /// Unity's Image clamps fillAmount to the 0 to 1 range, so it shows as full. Levels with no case
   /// leave the fill as it was.
   /// </summary>
   void UpgradeImageLevelFor3()
   {
       switch (PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel"))
       {
           case 1:
               UpgradeFillImageFor3.fillAmount = (float)0.338;
               break;
           case 2:
               UpgradeFillImageFor3.fillAmount = (float)0.676;
               break;
           case 3:
               UpgradeFillImageFor3.fillAmount = (float)1.014;
               break;

       }
   }
   /// <summary>
   /// Same scheme in steps of 0.262 for four levels; level 4 gives 1.048, which Unity clamps to a
   /// full bar.
   /// </summary>
   void UpgradeImageLevelFor4()
   {
       switch (PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel"))
       {
           case 1:
               UpgradeFillImageFor4.fillAmount = (float)0.262;
               break;
           case 2:
               UpgradeFillImageFor4.fillAmount = (float)0.524;
               break;
           case 3:
               UpgradeFillImageFor4.fillAmount = (float)0.786;
               break;
           case 4:
               UpgradeFillImageFor4.fillAmount = (float)1.048;
               break;

       }
   }
   /// <summary>
   /// Five steps of 0.207; level 3 is 0.621 and level 5 gives 1.035, shown as full.
   /// </summary>
   void UpgradeImageLevelFor5()
   {
       switch (PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel"))
       {
           case 1:
               UpgradeFillImageFor5.fillAmount = (float)0.207;
               break;
           case 2:
               UpgradeFillImageFor5.fillAmount = (float)0.414;
               break;
           case 3:
               UpgradeFillImageFor5.fillAmount = (float)0.621;
               break;
           case 4:
               UpgradeFillImageFor5.fillAmount = (float)0.828;
               break;
           case 5:
               UpgradeFillImageFor5.fillAmount = (float)1.035;
               break;


       }
   }
   /// <summary>
   /// Layout for a locked defence: only Buy or Coming Soon can appear, and the unlock stage and
   /// level are filled in. Defences whose Unlock_StageNo is 2 or more get Coming Soon and no unlock
   /// description, so Buy is hidden for them; stage 1 defences show the price and Buy.
   /// </summary>
   void ObjectsToShowWhenDefenceIsLock()
   {
       BuyDefenceText.text = main.DefenceUpgrades[DefenceId()-1].CoinsForBuyDefence.ToString();
       NoEnoughCoinsUpgradeButton.SetActive(false);
       TickImage.SetActive(false);

       MountedButton.SetActive(false);
       MaxUpgradeButton.SetActive(false);
       if (main.DefenceUpgrades[DefenceId() - 1].Unlock_StageNo >= 2)
       {
           BuyDefenceButton.SetActive(false);
           CommingSoonButton.SetActive(true);
           ObjectUnlockDescription.SetActive(false);
       }
       else
       {
           CommingSoonButton.SetActive(false);
           BuyDefenceButton.SetActive(true);
           ObjectUnlockDescription.SetActive(true);
       }
       UpgradeButton.SetActive(false);
       UpgradeBgImageFor3.SetActive(false);
       UpgradeBgImageFor4.SetActive(false);
       UpgradeBgImageFor5.SetActive(false);
       MapBg.sprite = MapHighlightBg;
       LockImage.SetActive(true);
       UnlockGrungeBg.SetActive(false); 
       LockGrungBg.SetActive(true); 
       EquipButton.SetActive(false);
       UnlockStageNoText.text = main.DefenceUpgrades[DefenceId() - 1].Unlock_StageNo.ToString();
       UnlockLevelNoStage.text =main.DefenceUpgrades[DefenceId() - 1].Unlock_LevelNo.ToString();
   }
   /// <summary>
   /// Layout for an unlocked defence: price label, one of three upgrade buttons, the matching
   /// upgrade bar and the Equip choice.
   /// </summary>
   void ObjectsToShowWhenDefenceIsUnlock()
   {
       CommingSoonButton.SetActive(false);
       BuyDefenceButton.SetActive(false);
       // Index into CoinsForUpgrades for the price labels. Below the maximum it is Uplevel - 1,
       // the price of the next step, matching UpgradeButtonOnEachDefence; at or past the maximum
       // it is Uplevel - 2, so with NumberOfUpgrades 3 and Uplevel 3 it reads index 1. Uplevel has
       // to be at least 1 here, and at least 2 at the maximum, to keep the index from going
       // negative.
       int upgradeLevel;
       if (PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel") < main.DefenceUpgrades[DefenceId() - 1].NumberOfUpgrades)
       {
           upgradeLevel = PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel") -1 ;

       }
       else
           upgradeLevel = PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel") -2 ;
       UpgradeText.text = main.DefenceUpgrades[DefenceId() - 1].CoinsForUpgrades[upgradeLevel].ToString();

       // Exactly one of Upgrade, Not Enough Coins and Max is shown: Upgrade when below the maximum
       // and TotalCoins covers the price, Not Enough Coins when below it and short, Max otherwise.
       // With 250 coins against a price of 300, only Not Enough Coins appears.
       UpgradeButton.SetActive(PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel") < main.DefenceUpgrades[DefenceId() - 1].NumberOfUpgrades &&
               main.TotalCoins >= main.DefenceUpgrades[DefenceId() - 1].CoinsForUpgrades[upgradeLevel]);
       MaxUpgradeButton.SetActive((PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel") >= main.DefenceUpgrades[DefenceId() - 1].NumberOfUpgrades));
       NoEnoughCoinsUpgradeButton.SetActive(PlayerPrefs.GetInt("Defence" + DefenceId().ToString() + "Uplevel") < main.DefenceUpgrades[DefenceId() - 1].NumberOfUpgrades && main.TotalCoins < main.DefenceUpgrades[DefenceId() - 1].CoinsForUpgrades[upgradeLevel]);
       NoEnoughCoinsUpgradeText.text = main.DefenceUpgrades[DefenceId() - 1].CoinsForUpgrades[upgradeLevel].ToString();
       MountedButton.SetActive(PlayerPrefs.GetBool("Defence" + DefenceId().ToString() + "Unlock"));
       TickImage.SetActive(true);
       LockImage.SetActive(false);
       LockGrungBg.SetActive(false);
       UnlockGrungeBg.SetActive(true);
       ObjectUnlockDescription.SetActive(false);
       // Shows the bar matching NumberOfUpgrades and hides the other two; any other count leaves
       // all three bars as they were.
       switch (main.DefenceUpgrades[DefenceId() - 1].NumberOfUpgrades)
       {
           case 3:
               UpgradeBgImageFor3.SetActive(true);
               UpgradeBgImageFor4.SetActive(false);
               UpgradeBgImageFor5.SetActive(false);
               UpgradeImageLevelFor3();
               break;
           case 4:
               UpgradeBgImageFor4.SetActive(true);
               UpgradeImageLevelFor4();
               UpgradeBgImageFor3.SetActive(false);
               UpgradeBgImageFor5.SetActive(false);
               break;
           case 5:
               UpgradeBgImageFor5.SetActive(true);
               UpgradeImageLevelFor5();
               UpgradeBgImageFor3.SetActive(false);
               UpgradeBgImageFor4.SetActive(false);
               break;
               
       }
       
       // The Equip button and highlighted map appear only for a helper that is in neither slot;
       // equipped and non-helper defences get the plain map and no Equip button.
       if (PlayerPrefs.GetInt("Slot1DefenceId") != DefenceId() 
           && PlayerPrefs.GetInt("Slot2DefenceId") != DefenceId()
           && main.DefenceUpgrades[DefenceId() - 1].isHelper)
       {
           MapBg.sprite = MapHighlightBg;
           EquipButton.SetActive(true);
       }
       else
       {
           MapBg.sprite = MapSimpleBg;
           EquipButton.SetActive(false);
       }

   }
   /// <summary>
   /// Restores both slot icons from the saved ids and saves. An equipped slot 1 only gets its
   /// sprite here, while slot 2 also gets an opaque colour and its marker child; an empty slot is
   /// cleared and made transparent.
   /// </summary>
   void AllotEquipSlots()
   {
       if (PlayerPrefs.GetBool("DefenceSlot1Equip"))
       {
           EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1DefenceId") - 1].GetComponent<Image>().sprite;
       }
       else
       {
           EquipSlot1_Icon.sprite = null;
           EquipSlot1_Icon.color = new Color(1,1,1,0);
           EquipSlots[0].transform.GetChild(0).gameObject.SetActive(false);
       }
       if (PlayerPrefs.GetBool("DefenceSlot2Equip"))
       {
           EquipSlot2_Icon.color = new Color(1, 1, 1, 1);
           EquipSlots[1].transform.GetChild(0).gameObject.SetActive(true);
           EquipSlot2_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot2DefenceId") - 1].GetComponent<Image>().sprite;
       }
       else
       {
           EquipSlot2_Icon.sprite = null;
           EquipSlot2_Icon.color = new Color(1, 1, 1, 0);
           EquipSlots[1].transform.GetChild(0).gameObject.SetActive(false);
       }
      
       main.SavePlayerPrefs();
   }
   /// <summary>
   /// Stores the given value as the defence's damage, replacing the previous one rather than adding
   /// to it, and saves.
   /// </summary>
   void SetDamageByEachUpgrade(int Damage)
   {
       PlayerPrefs.SetInt("Defence" + DefenceId().ToString() + "Damage",Damage);
       main.SavePlayerPrefs();
   }
   void PrintDefenceName(string Message)
   {
   }
}
