/*
 * Drives the weapon page of the shop for whichever item the scroll view currently centres on. It
 * reads the stored unlock, upgrade-level, ammo and slot keys through the PreviewLabs PlayerPrefs
 * alias, turns the buy, upgrade, ammo, clip, max and not-enough-coins buttons on or off to match,
 * and handles the button callbacks that spend coins through main. Weapon ids start at 1 and map to
 * index id-1 in main.WeaponsUpgrades and Scrollview.TotalItems, but to index id-2 in the lock and
 * unlock sprite arrays, which start at weapon 2. Start runs auto-unlock, auto-equip, the panel
 * refresh, the unlock count and the slot icon setup in that order, so each step sees the keys the
 * earlier ones wrote. Weapons 1 and 6 share equip slot 1 and use clip-size keys; the others go
 * into slots 2 and 3 and use per-weapon ammo keys.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class WeaponsManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if more than one instance wakes, the last one to do so is the one other
    /// scripts reach through this field.
    /// </summary>
    public static WeaponsManager Instance;
    /// <summary>
    /// Provides the weapon table (WeaponsUpgrades), the coin check, TotalCoins and the save call
    /// that follows most key changes here.
    /// </summary>
    public MainShopManager main;
    /// <summary>
    /// Gives the centred item through ItemId_Calculator and the item images in TotalItems, indexed
    /// by weapon id minus one.
    /// </summary>
    public ScrollViewHandler Scrollview;

    /// <summary>
    /// Indexed 0 to 2 for equip slots 1 to 3; slots 2 and 3 need a child at index 0, which is shown
    /// only while the slot holds a weapon.
    /// </summary>
    public GameObject[] EquipSlots;
    /// <summary>
    /// Backgrounds that SlotEmptySprite puts on slots 2 and 3, depending on whether each slot is
    /// filled.
    /// </summary>
    public Sprite equipSprite, emptySprite;

    /// <summary>
    /// ObjectsToShowWhenWeaponsIsUnlock and ObjectsToShowWhenWeaponIsLock set which of these
    /// buttons is active for the centred weapon, and DoWeaponUnlock sets some of them right after a
    /// purchase.
    /// </summary>
    public GameObject BuyWeaponButton;
    public GameObject CommingSoonButton;
    public GameObject UpgradeButton;
    public GameObject EquipButton;
    public GameObject BuyAmmoButton;
    public GameObject BiggerClipButton;
    public GameObject MaxUpgradeButton;
    public GameObject MaxAmmoButton;
    /// <summary>
    /// The NoEnoughCoins variants take the place of the normal action button when TotalCoins is
    /// below the price, and they show the same price text.
    /// </summary>
    public GameObject NoEnoughCoinsAmmoButton;
    public GameObject NoEnoughCoinsUpgradeButton;
    public GameObject NoEnoughCoinsBiggerClipButton;
    /// <summary>
    /// MaxClipButton serves weapons 1 and 6; MaxAmmoButton serves the other weapons.
    /// </summary>
    public GameObject MaxClipButton;


    public GameObject LockImage;
    public GameObject ObjectUnlockDescription;
    public GameObject UpgradeBgImage;
    /// <summary>
    /// Its fillAmount shows upgrade progress and is set by UpgradeImageLevel.
    /// </summary>
    public Image UpgradeFillImage;
    public Image ShowUpgradeAvaialableImage;
    public GameObject UnlockGrungeBg;
    public GameObject LockGrungBg;


    public Text ItemNameText;
    public Text BuyWeaponText;
    public Text UpgradeText;
    public Text BuyAmmoText;
    public Text BiggerClipText;
    public Text NoEnoughCoinsAmmoText;
    public Text NoEnoughCoinsUpgradeText;
    public Text NoEnoughCoinsBiggerClipText;
    /// <summary>
    /// These two texts show the stage and level values from the weapon table that unlock the
    /// weapon.
    /// </summary>
    public Text UnlockStageNoText;
    public Text UnlockLevelNoStage;

    public GameObject AmmoCountBg;
    /// <summary>
    /// Shows the clip size for weapons 1 and 6 and the stored ammo for the other weapons.
    /// </summary>
    public Text AmmoCountText;

    public GameObject ItemInfoPanel;
    public Text ItemNameInfoPanelText;
    public Text ItemDescriptionText;
    public GameObject PanelBg;
    public Image ItemIcon;

    /// <summary>
    /// Icons for equip slots 1 to 3. Each sprite is copied from the TotalItems image of the
    /// equipped weapon, so it shows whichever lock or unlock sprite that image has at the moment of
    /// copying.
    /// </summary>
    public Image EquipSlot1_Icon;
    public Image EquipSlot2_Icon;
    public Image EquipSlot3_Icon;

    public Image MapBg;
    public Sprite MapSimpleBg;
    public Sprite MapHighlightBg;
    /// <summary>
    /// Both arrays start at weapon 2, so weapon id n uses index n-2; for example, weapon 6 uses
    /// index 4.
    /// </summary>
    public Sprite [] LockWeaponsSprite;
    public Sprite [] UnlockWeaponsSprite;

    /// <summary>
    /// Starts at 1 to count weapon 1, whose unlock key is not checked here.
    /// </summary>
    public int TotalWeaponsUnlock = 1;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Redraws the lock and unlock images of the scroll items each time the page is enabled, so
    /// unlocks stored since the last visit are shown.
    /// </summary>
    void OnEnable()
    {
        ShowWeaponSprite();
    }

    IEnumerator Fn_OnEnable()
    {
        yield return new WaitForSeconds(0.2f);

    }
    /// <summary>
    /// WeaponAutoUnlock writes unlock keys that AutoSlotsEquipment reads when filling empty slots.
    /// ManageInfo then shows the centred item using those keys, and AllotEquipSlots copies item
    /// sprites that the earlier steps may have changed, so this order must be kept.
    /// </summary>
    void Start()
    {
        WeaponAutoUnlock();
        AutoSlotsEquipment();
        ManageInfo();
        // Runs after WeaponAutoUnlock, so weapons unlocked during this Start are included in the
        // count.
        CheckNoOfWeaponsUnlock();
        AllotEquipSlots();
    }
    /// <summary>
    /// Saves through main whenever the page is hidden, including key changes made without their own
    /// save call.
    /// </summary>
    void OnDisable()
    {
        main.SavePlayerPrefs();
    }

    /// <summary>
    /// Counts weapons 2 through numberOfTotalweapons whose Unlock key is set and adds that number
    /// to TotalWeaponsUnlock. For example, with 8 weapons where only weapons 2 and 6 are unlocked,
    /// the result is 1 + 2 = 3.
    /// </summary>
    void CheckNoOfWeaponsUnlock()
    {
        for (int i = 2; i <= main.numberOfTotalweapons; i++)
        {
            if (PlayerPrefs.GetBool("Weapon" + i + "Unlock") == true)
            {
                TotalWeaponsUnlock = TotalWeaponsUnlock + 1;
            }
        }
    }


    /// <summary>
    /// Upgrades the centred weapon based on its stored Uplevel. Levels 1 to 6 use index level-1 in
    /// CoinsForUpgrades and DamageIncreaseByUpgrade; for example, level 3 checks
    /// CoinsForUpgrades[2] and stores DamageIncreaseByUpgrade[2]. Any other level, including 7 or
    /// an unset 0, only plays the error sound. The damage is written before DoWeaponUpgrade raises
    /// the level, so it uses the entry for the level before the upgrade.
    /// </summary>
    public void UpgradeButtonOnEachWeapon()
    {
        switch (PlayerPrefs.GetInt("Weapon" + WeaponId() + "Uplevel"))
        {
            case 1:
                // The upgrade goes ahead only if CheckRequiredCoins returns true; otherwise the
                // level and damage stay as they are.
                if (main.CheckRequiredCoins(main.WeaponsUpgrades[WeaponId() - 1].CoinsForUpgrades[0]))
                {
                    SetDamageByEachUpgrade(main.WeaponsUpgrades[WeaponId() - 1].DamageIncreaseByUpgrade[0]);
                    DoWeaponUpgrade();
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                }
                PrintWeaponName("Weapon Name To Be Upgraded  :: ");
                break;
            case 2:
                if (main.CheckRequiredCoins(main.WeaponsUpgrades[WeaponId() - 1].CoinsForUpgrades[1]))
                {
                    SetDamageByEachUpgrade(main.WeaponsUpgrades[WeaponId() - 1].DamageIncreaseByUpgrade[1]);
                    DoWeaponUpgrade();
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                }
                PrintWeaponName("Weapon Name To Be Upgraded  :: ");
                break;
            case 3:
                if (main.CheckRequiredCoins(main.WeaponsUpgrades[WeaponId() - 1].CoinsForUpgrades[2]))
                {
                    SetDamageByEachUpgrade(main.WeaponsUpgrades[WeaponId() - 1].DamageIncreaseByUpgrade[2]);
                    DoWeaponUpgrade();
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                }
                PrintWeaponName("Weapon Name To Be Upgraded  :: ");
                break;
            case 4:
                if (main.CheckRequiredCoins(main.WeaponsUpgrades[WeaponId() - 1].CoinsForUpgrades[3]))
                {
                    SetDamageByEachUpgrade(main.WeaponsUpgrades[WeaponId() - 1].DamageIncreaseByUpgrade[3]);
                    DoWeaponUpgrade();
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                }
                PrintWeaponName("Weapon Name To Be Upgraded  :: ");
                break;
            case 5:
                if (main.CheckRequiredCoins(main.WeaponsUpgrades[WeaponId() - 1].CoinsForUpgrades[4]))
                {
                    SetDamageByEachUpgrade(main.WeaponsUpgrades[WeaponId() - 1].DamageIncreaseByUpgrade[4]);
                    DoWeaponUpgrade();
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                }
                PrintWeaponName("Weapon Name To Be Upgraded  :: ");
                break;
            case 6:
                if (main.CheckRequiredCoins(main.WeaponsUpgrades[WeaponId() - 1].CoinsForUpgrades[5]))
                {
                    SetDamageByEachUpgrade(main.WeaponsUpgrades[WeaponId() - 1].DamageIncreaseByUpgrade[5]);
                    DoWeaponUpgrade();
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                }
                PrintWeaponName("Weapon Name To Be Upgraded  :: ");
                break;
            default:
                SoundManager.Instance.PlayUpgradeErrorSound();
                break;
        }
        // This sits outside the switch, so the first shop tutorial is closed on every press,
        // whether or not the upgrade succeeded, until its key reads Done.
        if (PlayerPrefs.GetString("ShopTutorial_1") != "Done")
        {
            StartCoroutine(ShopUiHandler.Instance.CloseTut01());
        }
    }


    /// <summary>
    /// Weapons 1 and 6 buy clip size: each purchase adds one round, and it is allowed while the
    /// stored size is at most 12 for weapon 1 or at most 16 for weapon 6, so a purchase at 12 gives
    /// 13. Other weapons add AmmoIncrease to their Ammo key and then clamp the result to MaxAmmo.
    /// For example, with MaxAmmo 50, AmmoIncrease 20 and 40 stored, the check passes (40 &lt;= 50),
    /// the total becomes 60 and is then clamped to 50.
    /// </summary>
    public void BuyAmmoButtonOnEachWeapon()
    {

        if (WeaponId() == 1)
        {
            if (PlayerPrefs.GetInt("ShotClipSize") <= 12)
            {
                // Weapon 1 reads its price from entry 0, which is the same entry that WeaponId()-1
                // gives.
                if (main.CheckRequiredCoins(main.WeaponsUpgrades[0].CoinsForAmmoAndClips))
                {
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                    PrintWeaponName("Weapon Name Of Ammo Buyed  :: ");
                    PlayerPrefs.SetInt("ShotClipSize", PlayerPrefs.GetInt("ShotClipSize") + 1);
                }
            }
        }
        else if (WeaponId() == 6)
        {
            if (PlayerPrefs.GetInt("DoubleShotClipSize") <= 16)
            {
                if (main.CheckRequiredCoins(main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips))
                {
                    SoundManager.Instance.PlayUpgradeSuccessfullSound();
                    PrintWeaponName("Weapon Name Of Ammo Buyed  :: ");
                    PlayerPrefs.SetInt("DoubleShotClipSize", PlayerPrefs.GetInt("DoubleShotClipSize") + 1);
                }
            }
        }

        else if (PlayerPrefs.GetInt("Weapon" + WeaponId() + "Ammo") <= main.WeaponsUpgrades[WeaponId() - 1].MaxAmmo)
        {
            if (main.CheckRequiredCoins(main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips))
            {
                SoundManager.Instance.PlayUpgradeSuccessfullSound();
                PrintWeaponName("Weapon Name Of Ammo Buyed  :: ");
                PlayerPrefs.SetInt("Weapon" + WeaponId() + "Ammo", PlayerPrefs.GetInt("Weapon" + WeaponId() + "Ammo") + main.WeaponsUpgrades[WeaponId() - 1].AmmoIncrease);
                // This two-argument GetInt uses the value just written as its default; the key
                // already exists, so it reads the new total.
                if (PlayerPrefs.GetInt("Weapon" + WeaponId() + "Ammo", PlayerPrefs.GetInt("Weapon" + WeaponId() + "Ammo")) > main.WeaponsUpgrades[WeaponId() - 1].MaxAmmo)
                {
                    PlayerPrefs.SetInt("Weapon" + WeaponId() + "Ammo", main.WeaponsUpgrades[WeaponId() - 1].MaxAmmo);
                }
            }
        }
    }


    /// <summary>
    /// Weapons 1 and 6 switch slot 1 between each other, changing the stored id from 1 to 6 or from
    /// 6 to 1. Any other weapon fills slot 2 if it is empty, otherwise slot 3 if it is empty, and
    /// otherwise replaces the weapon in slot 3.
    /// </summary>
    public void EquipButtonFn()
    {
        SoundManager.Instance.PlayButtonSound();

        if (WeaponId() == 1 || WeaponId() == 6)
        {
            // If slot 1 is not marked equipped, pressing Equip on weapon 1 or 6 does nothing
            // beyond the sound.
            if (PlayerPrefs.GetBool("WeaponSlot1Equip") == true)
            {
                if (PlayerPrefs.GetInt("Slot1WeaponId") == 1)
                {
                    PlayerPrefs.SetInt("Slot1WeaponId", 6);
                    SlotsEquipManager();
                    EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1WeaponId") - 1].GetComponent<Image>().sprite;
                }
                else if (PlayerPrefs.GetInt("Slot1WeaponId") == 6)
                {
                    PlayerPrefs.SetInt("Slot1WeaponId", 1);
                    SlotsEquipManager();
                    EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1WeaponId") - 1].GetComponent<Image>().sprite;
                }
            }
        }
        else if (PlayerPrefs.GetBool("WeaponSlot2Equip") == false)
        {
            PlayerPrefs.SetInt("Slot2WeaponId", WeaponId());
            EquipSlot2_Icon.color = new Color(1, 1, 1, 1);
            EquipSlot2_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot2WeaponId") - 1].GetComponent<Image>().sprite;
            PlayerPrefs.SetBool("WeaponSlot2Equip", true);
            SlotsEquipManager();
        }

        else if (PlayerPrefs.GetBool("WeaponSlot2Equip") == true)
        {
            if (PlayerPrefs.GetBool("WeaponSlot3Equip") == false)
            {
                PlayerPrefs.SetInt("Slot3WeaponId", WeaponId());
                EquipSlot3_Icon.color = new Color(1, 1, 1, 1);
                EquipSlot3_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot3WeaponId") - 1].GetComponent<Image>().sprite;
                PlayerPrefs.SetBool("WeaponSlot3Equip", true);
                SlotsEquipManager();
            }
            else if (PlayerPrefs.GetBool("WeaponSlot3Equip") == true)
            {
                PlayerPrefs.SetBool("WeaponSlot3Equip", false);
                PlayerPrefs.SetInt("Slot3WeaponId", WeaponId());
                EquipSlot3_Icon.color = new Color(1, 1, 1, 1);
                EquipSlot3_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot3WeaponId") - 1].GetComponent<Image>().sprite;
                PlayerPrefs.SetBool("WeaponSlot3Equip", true);
                SlotsEquipManager();
            }
        }
    }


    /// <summary>
    /// If the coin check passes, marks the centred weapon unlocked, switches its scroll image to
    /// the unlock sprite, swaps the visible buttons through DoWeaponUnlock and equips it. Weapon 6
    /// goes into slot 1 only if slot 1 is empty; other weapons go into slot 2, then slot 3, or
    /// otherwise replace slot 3. If the coin check fails, the in-app coin panel opens instead.
    /// </summary>
    public void BuyWeaponButtonFn()
    {
        if (main.CheckRequiredCoins(main.WeaponsUpgrades[WeaponId() - 1].CoinsForBuyWeapon))
        {
            PlayerPrefs.SetBool("Weapon" + WeaponId() + "Unlock", true);
            PrintWeaponName("Buyed Weapon Name :: ");
            SoundManager.Instance.PlayUpgradeSuccessfullSound();
            // Index WeaponId()-2 because UnlockWeaponsSprite starts at weapon 2.
            Scrollview.TotalItems[WeaponId() - 1].GetComponent<Image>().sprite = UnlockWeaponsSprite[WeaponId() - 2];
            DoWeaponUnlock();

            if (WeaponId() == 6)
            {
                if (PlayerPrefs.GetBool("WeaponSlot1Equip") == false)
                {
                    PlayerPrefs.SetInt("Slot1WeaponId", WeaponId());
                    PlayerPrefs.SetBool("WeaponSlot1Equip", true);
                    SlotsEquipManager();
                    main.SavePlayerPrefs();
                }
                // wOnce3 here, and wOnce1 and wOnce2 below for weapons 2 and 3, are set to 1 so
                // that AutoSlotsEquipment, which acts only while they are 0, does not equip these
                // weapons again after purchase.
                PlayerPrefs.SetInt("wOnce3", 1);
            }
            else
            {
                if (PlayerPrefs.GetBool("WeaponSlot2Equip") == false)
                {
                    PlayerPrefs.SetInt("Slot2WeaponId", WeaponId());
                    PlayerPrefs.SetBool("WeaponSlot2Equip", true);
                    SlotsEquipManager();
                    main.SavePlayerPrefs();
                }
                else if (PlayerPrefs.GetBool("WeaponSlot2Equip") == true)
                {
                    if (PlayerPrefs.GetBool("WeaponSlot3Equip") == false)
                    {
                        PlayerPrefs.SetInt("Slot3WeaponId", WeaponId());
                        PlayerPrefs.SetBool("WeaponSlot3Equip", true);
                        SlotsEquipManager();
                        main.SavePlayerPrefs();
                    }
                    else if (PlayerPrefs.GetBool("WeaponSlot3Equip") == true)
                    {
                        PlayerPrefs.SetBool("WeaponSlot3Equip", false);
                        PlayerPrefs.SetInt("Slot3WeaponId", WeaponId());
                        PlayerPrefs.SetBool("WeaponSlot3Equip", true);
                        SlotsEquipManager();
                        main.SavePlayerPrefs();
                    }
                }
                if (WeaponId() == 2)
                {
                    PlayerPrefs.SetInt("wOnce1", 1);
                }
                else if (WeaponId() == 3)
                {
                    PlayerPrefs.SetInt("wOnce2", 1);
                }
                main.SavePlayerPrefs();
            }

        }
        else
        {
            ShopUiHandler.Instance.ActivateInAppCoinPanel();
        }
    }


    #region Info Button
    /// <summary>
    /// Opens the info panel with the centred weapon's name and description from the table and its
    /// current scroll image, so a locked weapon shows its locked sprite.
    /// </summary>
    public void ItemsButtonFn()
    {
        SoundManager.Instance.PlayButtonSound();
        ItemInfoPanel.SetActive(true);
        PanelBg.SetActive(true);
        ItemNameInfoPanelText.text = main.WeaponsUpgrades[WeaponId() - 1].WeaponName;
        ItemIcon.sprite = Scrollview.TotalItems[WeaponId() - 1].GetComponent<Image>().sprite;
        ItemDescriptionText.text = main.WeaponsUpgrades[WeaponId() - 1].WeaponDescription;
    }

    /// <summary>
    /// Only plays the click sound; it does not deactivate ItemInfoPanel or PanelBg.
    /// </summary>
    public void ItemCloseBtn()
    {
        SoundManager.Instance.PlayButtonSound();
    }

    #endregion

    #region Weapon Shop Mechanics

    /// <summary>
    /// Every weapon-specific key and table index goes through this method, so each follows
    /// whichever item the scroll view reports at the moment of the call. The result is used as a
    /// weapon id starting at 1.
    /// </summary>
    int WeaponId()
    {
        return Scrollview.ItemId_Calculator();
    }

    public IEnumerator Couroutine(float wait)
    {
        yield return new WaitForSeconds(wait);
    }

    /// <summary>
    /// Gives each scroll item from weapon 2 up to TotalItems.Length its lock or unlock sprite based
    /// on the stored Unlock key, and leaves weapon 1's image untouched. Both sprite arrays need at
    /// least TotalItems.Length-1 entries. The second branch compares against Unlock, which is true,
    /// so it runs exactly when the key is set.
    /// </summary>
    void ShowWeaponSprite()
    {
        bool Unlock = true;
        for (int i = 2; i <= Scrollview.TotalItems.Length; i++)
        {
            bool CheckWeaponUnlock = PlayerPrefs.GetBool("Weapon" + i + "Unlock");
            if (!CheckWeaponUnlock)
            {
                Scrollview.TotalItems[i - 1].GetComponent<Image>().sprite = LockWeaponsSprite[i - 2];
            }
            else if (CheckWeaponUnlock == Unlock)
            {
                Scrollview.TotalItems[i - 1].GetComponent<Image>().sprite = UnlockWeaponsSprite[i - 2];
            }
        }
    }
    void WeaponAutoUnlock(int weaponId)
    {
        print("Bahir");
        if (PlayerPrefs.GetBool("Weapon" + weaponId + "Unlock") == false && main.WeaponsUpgrades[weaponId - 1].Unlock_StageNo == PlayerPrefs.GetInt("S") && main.WeaponsUpgrades[weaponId - 1].Unlock_LevelNo <= PlayerPrefs.GetInt("Stage1ClearLevel"))
        {
            print("Ander");
            PlayerPrefs.SetBool("Weapon" + weaponId + "Unlock", true);
        }
    }

    /// <summary>
    /// For each locked weapon from 2 up whose Unlock_StageNo equals the stored S value and whose
    /// Unlock_LevelNo is at most the stored Stage1ClearLevel, it switches the shop to the Weapons
    /// window, scrolls to that item, starts the unlock popup with the weapon's name and sprite, and
    /// stores the weapon as unlocked. For example, a weapon set to stage 1, level 4 unlocks once S
    /// is 1 and Stage1ClearLevel is 4 or more.
    /// </summary>
    void WeaponAutoUnlock()
    {
        for (int i = 2; i <= main.numberOfTotalweapons; i++)
        {
            if (PlayerPrefs.GetBool("Weapon" + i + "Unlock") == false && main.WeaponsUpgrades[i - 1].Unlock_StageNo == PlayerPrefs.GetInt("S") && main.WeaponsUpgrades[i - 1].Unlock_LevelNo <= PlayerPrefs.GetInt("Stage1ClearLevel"))
            {
                WeaponUpgrade tempData = main.WeaponsUpgrades[i - 1];
                ShopUiHandler.Instance.WindowSelection("Weapons");
                ScrollViewHandler.instance.ManualLerpToItem(i - 1);
                // Started on this component, so the popup coroutine stops if this GameObject is
                // deactivated.
                StartCoroutine(ShopUiHandler.Instance.ItemUnlockModule(tempData.WeaponName, UnlockWeaponsSprite[i - 2], "Weapon"));
                PlayerPrefs.SetBool("Weapon" + i + "Unlock", true);
            }
        }
    }
    /// <summary>
    /// Redraws all three slot icons from the stored slot flags and ids, then saves. A filled slot 2
    /// or 3 gets an opaque icon, its child at index 0 shown and the sprite from TotalItems[id-1].
    /// An empty slot gets alpha 0, a hidden child and no sprite. Slot 1 is updated only when it is
    /// marked equipped, and it has no empty state.
    /// </summary>
    void SlotsEquipManager()
    {
        if (PlayerPrefs.GetBool("WeaponSlot1Equip") == true)
        {
            EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1WeaponId") - 1].GetComponent<Image>().sprite;
        }
        if (PlayerPrefs.GetBool("WeaponSlot2Equip") == true)
        {
            EquipSlot2_Icon.color = new Color(1, 1, 1, 1);
            EquipSlots[1].transform.GetChild(0).gameObject.SetActive(true);
            EquipSlot2_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot2WeaponId") - 1].GetComponent<Image>().sprite;
        }
        else
        {
            EquipSlot2_Icon.color = new Color(1, 1, 1, 0.0f);
            EquipSlots[1].transform.GetChild(0).gameObject.SetActive(false);
            EquipSlot2_Icon.sprite = null;
        }
        if (PlayerPrefs.GetBool("WeaponSlot3Equip") == true)
        {
            EquipSlot3_Icon.color = new Color(1, 1, 1, 1);
            EquipSlots[2].transform.GetChild(0).gameObject.SetActive(true);
            EquipSlot3_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot3WeaponId") - 1].GetComponent<Image>().sprite;
        }
        else
        {
            EquipSlot3_Icon.color = new Color(1, 1, 1, 0.0f);
            EquipSlots[2].transform.GetChild(0).gameObject.SetActive(false);
            EquipSlot3_Icon.sprite = null;
        }
        main.SavePlayerPrefs();
    }

    /// <summary>
    /// Returns the highest-numbered slot marked equipped, because each later check overwrites the
    /// earlier ones, and returns null if no slot flag is set. For example, with slots 1 and 3
    /// equipped it returns EquipSlots[2].
    /// </summary>
    public GameObject NewEquipSlot()
    {
        GameObject equipSlot = null;
        if (PlayerPrefs.GetBool("WeaponSlot1Equip") == true)
        {
            equipSlot = EquipSlots[0];
        }
        if (PlayerPrefs.GetBool("WeaponSlot2Equip") == true)
        {
            equipSlot = EquipSlots[1];
        }
        if (PlayerPrefs.GetBool("WeaponSlot3Equip") == true)
        {
            equipSlot = EquipSlots[2];
        }
        return equipSlot;
    }

    /// <summary>
    /// Uses the same highest-equipped-slot rule as NewEquipSlot to hide that slot's icon, and does
    /// nothing if no slot is set. Both this method and EnableSpriteForUnlockItem read the flags
    /// when called, so if the flags change between the two calls they act on different icons.
    /// </summary>
    public void DisableSpriteForUnlockItem()
    {
        Image image = null;
        if (PlayerPrefs.GetBool("WeaponSlot1Equip") == true)
        {
            image = EquipSlot1_Icon;
        }
        if (PlayerPrefs.GetBool("WeaponSlot2Equip") == true)
        {
            image = EquipSlot2_Icon;
        }
        if (PlayerPrefs.GetBool("WeaponSlot3Equip") == true)
        {
            image = EquipSlot3_Icon;
        }

        if (image != null)
        {
            image.enabled = false;
        }
    }
    /// <summary>
    /// Re-enables the icon picked by the same rule; it undoes DisableSpriteForUnlockItem when the
    /// flags have not changed in between.
    /// </summary>
    public void EnableSpriteForUnlockItem()
    {
        Image image = null;
        if (PlayerPrefs.GetBool("WeaponSlot1Equip") == true)
        {
            image = EquipSlot1_Icon;
        }
        if (PlayerPrefs.GetBool("WeaponSlot2Equip") == true)
        {
            image = EquipSlot2_Icon;
        }
        if (PlayerPrefs.GetBool("WeaponSlot3Equip") == true)
        {
            image = EquipSlot3_Icon;
        }

        if (image != null)
        {
            image.enabled = true;
        }
    }

    /// <summary>
    /// id 1 empties equip slot 2 and id 2 empties slot 3, so the argument is one less than the slot
    /// number. Any other id changes nothing but still plays the sound and saves. The stored slot id
    /// is reset to 0, so the weapon no longer counts as equipped in the equip checks of
    /// ObjectsToShowWhenWeaponsIsUnlock.
    /// </summary>
    public void EquipSlotCloseBtn(int id)
    {
        SoundManager.Instance.PlayButtonSound();
        switch (id)
        {
            case 1:
                EquipSlot2_Icon.sprite = null;
                EquipSlot2_Icon.color = new Color(1, 1, 1, 0.0f);
                EquipSlots[1].transform.GetChild(0).gameObject.SetActive(false);
                // No case empties slot 1, so weapons 1 and 6 can only be swapped there, not
                // removed.
                PlayerPrefs.SetInt("Slot2WeaponId", 0);
                PlayerPrefs.SetBool("WeaponSlot2Equip", false);
                break;
            case 2:
                EquipSlot3_Icon.sprite = null;
                EquipSlot3_Icon.color = new Color(1, 1, 1, 0.0f);
                EquipSlots[2].transform.GetChild(0).gameObject.SetActive(false);
                PlayerPrefs.SetInt("Slot3WeaponId", 0);
                PlayerPrefs.SetBool("WeaponSlot3Equip", false);
                break;
        }
        main.SavePlayerPrefs();
    }

    #endregion

    #region Individual item mangement

    /// <summary>
    /// Refreshes the detail panel for a centred weapon id from 1 to 8. Weapon 1 is treated as
    /// unlocked without a check and shows its clip size. Weapons 2 to 8 go through IsWeaponUnlock,
    /// which can unlock them itself, then show either the unlocked or the locked set of controls
    /// and reset their scroll image to match. For ids outside 1 to 8, only the slot backgrounds are
    /// updated.
    /// </summary>
    public void ManageInfo()
    {
        switch (WeaponId())
        {
            case 1:
                AmmoCountText.text = PlayerPrefs.GetInt("ShotClipSize").ToString();
                // For weapon 1, ObjectsToShowWhenWeaponsIsUnlock never touches BuyAmmoButton, so
                // this line is what keeps it hidden; weapon 1 uses the bigger-clip button instead.
                BuyAmmoButton.SetActive(false);
                ItemNameText.text = main.WeaponsUpgrades[0].WeaponName;
                ObjectsToShowWhenWeaponsIsUnlock();
                break;
            case 2:
                if (IsWeaponUnlock())
                {
                    AmmoCountText.text = PlayerPrefs.GetInt("Weapon2Ammo").ToString();
                    ObjectsToShowWhenWeaponsIsUnlock();
                    ItemNameText.text = main.WeaponsUpgrades[1].WeaponName;
                    // Only weapon 2 also updates the image of the item's first child; the other
                    // cases update only the item itself.
                    Scrollview.TotalItems[1].GetComponent<Image>().sprite = UnlockWeaponsSprite[0];
                    Scrollview.TotalItems[1].transform.GetChild(0).GetComponent<Image>().sprite = UnlockWeaponsSprite[0];
                }
                else
                {
                    ObjectsToShowWhenWeaponIsLock();
                    ItemNameText.text = main.WeaponsUpgrades[1].WeaponName;
                    Scrollview.TotalItems[1].GetComponent<Image>().sprite = LockWeaponsSprite[0];
                    Scrollview.TotalItems[1].transform.GetChild(0).GetComponent<Image>().sprite = LockWeaponsSprite[0];
                }
                break;
            case 3:
                if (IsWeaponUnlock())
                {
                    AmmoCountText.text = PlayerPrefs.GetInt("Weapon3Ammo").ToString();
                    ObjectsToShowWhenWeaponsIsUnlock();
                    ItemNameText.text = main.WeaponsUpgrades[2].WeaponName;
                    Scrollview.TotalItems[2].GetComponent<Image>().sprite = UnlockWeaponsSprite[1];
                }
                else
                {
                    ObjectsToShowWhenWeaponIsLock();
                    ItemNameText.text = main.WeaponsUpgrades[2].WeaponName;
                    Scrollview.TotalItems[2].GetComponent<Image>().sprite = LockWeaponsSprite[1];
                }
                break;
            case 4:
                if (IsWeaponUnlock())
                {
                    AmmoCountText.text = PlayerPrefs.GetInt("Weapon4Ammo").ToString();
                    ObjectsToShowWhenWeaponsIsUnlock();
                    ItemNameText.text = main.WeaponsUpgrades[3].WeaponName;
                    Scrollview.TotalItems[3].GetComponent<Image>().sprite = UnlockWeaponsSprite[2];
                }
                else
                {
                    ObjectsToShowWhenWeaponIsLock();
                    ItemNameText.text = main.WeaponsUpgrades[3].WeaponName;
                    Scrollview.TotalItems[3].GetComponent<Image>().sprite = LockWeaponsSprite[2];
                }
                break;
            case 5:
                if (IsWeaponUnlock())
                {
                    AmmoCountText.text = PlayerPrefs.GetInt("Weapon5Ammo").ToString();
                    ObjectsToShowWhenWeaponsIsUnlock();
                    ItemNameText.text = main.WeaponsUpgrades[4].WeaponName;
                    Scrollview.TotalItems[4].GetComponent<Image>().sprite = UnlockWeaponsSprite[3];
                }
                else
                {
                    ObjectsToShowWhenWeaponIsLock();
                    ItemNameText.text = main.WeaponsUpgrades[4].WeaponName;
                    Scrollview.TotalItems[4].GetComponent<Image>().sprite = LockWeaponsSprite[3];
                }
                break;
            case 6:
                if (IsWeaponUnlock())
                {
                    // Weapon 6 shows its clip size, as SetAmmoText does.
                    AmmoCountText.text = PlayerPrefs.GetInt("DoubleShotClipSize").ToString();
                    ObjectsToShowWhenWeaponsIsUnlock();
                    ItemNameText.text = main.WeaponsUpgrades[5].WeaponName;
                    Scrollview.TotalItems[5].GetComponent<Image>().sprite = UnlockWeaponsSprite[4];
                }
                else
                {
                    ObjectsToShowWhenWeaponIsLock();
                    ItemNameText.text = main.WeaponsUpgrades[5].WeaponName;
                    Scrollview.TotalItems[5].GetComponent<Image>().sprite = LockWeaponsSprite[4];
                }
                break;
            case 7:
                if (IsWeaponUnlock())
                {
                    AmmoCountText.text = PlayerPrefs.GetInt("Weapon7Ammo").ToString();
                    ObjectsToShowWhenWeaponsIsUnlock();
                    ItemNameText.text = main.WeaponsUpgrades[6].WeaponName;
                    Scrollview.TotalItems[6].GetComponent<Image>().sprite = UnlockWeaponsSprite[5];
                }
                else
                {
                    ObjectsToShowWhenWeaponIsLock();
                    ItemNameText.text = main.WeaponsUpgrades[6].WeaponName;
                    Scrollview.TotalItems[6].GetComponent<Image>().sprite = LockWeaponsSprite[5];
                }
                break;
            case 8:
                if (IsWeaponUnlock())
                {
                    AmmoCountText.text = PlayerPrefs.GetInt("Weapon8Ammo").ToString();
                    ObjectsToShowWhenWeaponsIsUnlock();
                    ItemNameText.text = main.WeaponsUpgrades[7].WeaponName;
                    Scrollview.TotalItems[7].GetComponent<Image>().sprite = UnlockWeaponsSprite[6];
                }
                else
                {
                    ObjectsToShowWhenWeaponIsLock();
                    ItemNameText.text = main.WeaponsUpgrades[7].WeaponName;
                    Scrollview.TotalItems[7].GetComponent<Image>().sprite = LockWeaponsSprite[6];
                }
                break;
        }
        SlotEmptySprite();
    }

    /// <summary>
    /// Returns true only when slots 2 and 3 both hold a weapon; slot 1 is not considered.
    /// </summary>
    bool SlotsEquip()
    {
        if (PlayerPrefs.GetBool("WeaponSlot2Equip") == true && PlayerPrefs.GetBool("WeaponSlot3Equip") == true)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// This is not a pure query: a locked weapon that now meets its stage and level condition is
    /// marked unlocked in storage before true is returned. The answer is also kept in isUnlocked.
    /// The final return would be reached only if neither branch applied, and GetBool has only the
    /// two values they test.
    /// </summary>
    bool IsWeaponUnlock()
    {
        if (PlayerPrefs.GetBool("Weapon" + WeaponId() + "Unlock") == false)
        {
            if (main.WeaponsUpgrades[WeaponId() - 1].Unlock_StageNo == PlayerPrefs.GetInt("S") && main.WeaponsUpgrades[WeaponId() - 1].Unlock_LevelNo <= PlayerPrefs.GetInt("Stage1ClearLevel"))
            {
                PlayerPrefs.SetBool("Weapon" + WeaponId() + "Unlock", true);
                return isUnlocked = true;
            }
            else
            {
                return isUnlocked = false;
            }
        }
        else if (PlayerPrefs.GetBool("Weapon" + WeaponId() + "Unlock") == true)
        {
            return isUnlocked = true;
        }
        return isUnlocked;
    }

    /// <summary>
    /// Holds the last answer from IsWeaponUnlock.
    /// </summary>
    bool isUnlocked;

    /// <summary>
    /// Sets up the locked view. It hides every upgrade, ammo, clip, max and not-enough-coins
    /// control and the equip button, shows the lock image and its grunge background, and fills in
    /// the unlock stage, level and price texts. If Unlock_StageNo is 2 or more, the coming-soon
    /// button is shown instead of buy and the unlock description is hidden; with Unlock_StageNo 1,
    /// the buy button shows CoinsForBuyWeapon.
    /// </summary>
    void ObjectsToShowWhenWeaponIsLock()
    {
        NoEnoughCoinsAmmoButton.SetActive(false);
        NoEnoughCoinsUpgradeButton.SetActive(false);
        NoEnoughCoinsBiggerClipButton.SetActive(false);
        MaxAmmoButton.SetActive(false);
        MaxUpgradeButton.SetActive(false);
        MaxClipButton.SetActive(false);

        if (main.WeaponsUpgrades[WeaponId() - 1].Unlock_StageNo >= 2)
        {
            BuyWeaponButton.SetActive(false);
            CommingSoonButton.SetActive(true);
            ObjectUnlockDescription.SetActive(false);
        }
        else
        {
            CommingSoonButton.SetActive(false);
            BuyWeaponButton.SetActive(true);
            ObjectUnlockDescription.SetActive(true);
        }

        UpgradeButton.SetActive(false);
        BuyAmmoButton.SetActive(false);
        BiggerClipButton.SetActive(false);

        UpgradeBgImage.SetActive(false);
        // Uses the same highlight map background as an unlocked weapon that can still be equipped.
        MapBg.sprite = MapHighlightBg;

        LockImage.SetActive(true);
        AmmoCountBg.SetActive(false);

        UnlockGrungeBg.SetActive(false);
        LockGrungBg.SetActive(true);

        UpgradeBgImage.SetActive(false);

        EquipButton.SetActive(false);

        UnlockStageNoText.text = main.WeaponsUpgrades[WeaponId() - 1].Unlock_StageNo.ToString();
        UnlockLevelNoStage.text = main.WeaponsUpgrades[WeaponId() - 1].Unlock_LevelNo.ToString();
        BuyWeaponText.text = main.WeaponsUpgrades[WeaponId() - 1].CoinsForBuyWeapon.ToString();

    }
    /// <summary>
    /// Sets up the unlocked view. It picks the upgrade price from the stored Uplevel and shows the
    /// upgrade, not-enough-coins or max button. It shows Equip only when the weapon is not already
    /// in its slot, and last shows the clip or ammo purchase controls that fit the weapon.
    /// </summary>
    void ObjectsToShowWhenWeaponsIsUnlock()
    {
        CommingSoonButton.SetActive(false);
        BuyWeaponButton.SetActive(false);
        // Index into CoinsForUpgrades: level-1 below 7 and level-2 from 7 up. For example, level 3
        // gives index 2, and level 7 gives index 5, whose price is still written to the texts
        // while MaxUpgradeButton is the only upgrade control shown. Level 0 gives -1, so the
        // stored level needs to be at least 1 here.
        int upgradeLevel = PlayerPrefs.GetInt("Weapon" + WeaponId() + "Uplevel") < 7 ? PlayerPrefs.GetInt("Weapon" + WeaponId() + "Uplevel") - 1 : PlayerPrefs.GetInt("Weapon" + WeaponId() + "Uplevel") - 2;
        // For levels 1 to 6, Upgrade shows when TotalCoins is at least the price and the
        // not-enough-coins variant shows otherwise; at level 7 only MaxUpgradeButton shows. So for
        // levels 1 to 7 exactly one of the three upgrade controls is active.
        UpgradeButton.SetActive(PlayerPrefs.GetInt("Weapon" + WeaponId() + "Uplevel") < 7 && !(main.TotalCoins < main.WeaponsUpgrades[WeaponId() - 1].CoinsForUpgrades[upgradeLevel]));
        UpgradeText.text = main.WeaponsUpgrades[WeaponId() - 1].CoinsForUpgrades[upgradeLevel].ToString();
        NoEnoughCoinsUpgradeButton.SetActive(PlayerPrefs.GetInt("Weapon" + WeaponId() + "Uplevel") < 7 && main.TotalCoins < main.WeaponsUpgrades[WeaponId() - 1].CoinsForUpgrades[upgradeLevel]);
        NoEnoughCoinsUpgradeText.text = main.WeaponsUpgrades[WeaponId() - 1].CoinsForUpgrades[upgradeLevel].ToString();
        MaxUpgradeButton.SetActive(PlayerPrefs.GetInt("Weapon" + WeaponId() + "Uplevel") == 7);

        LockImage.SetActive(false);
        LockGrungBg.SetActive(false);
        UnlockGrungeBg.SetActive(true);
        AmmoCountBg.SetActive(true);
        UpgradeBgImage.SetActive(true);
        ObjectUnlockDescription.SetActive(false);

        SetUnlockDescription();
        SetAmmoText();
        UpgradeImageLevel();

        // For weapons other than 1 and 6, Equip is offered unless the id already sits in slot 2 or
        // slot 3. The stored ids are compared even when the slot flag is false; EquipSlotCloseBtn
        // resets a closed slot's id to 0 so it no longer matches.
        if (WeaponId() != 1 && WeaponId() != 6)
        {
            if (PlayerPrefs.GetInt("Slot2WeaponId") != WeaponId() && PlayerPrefs.GetInt("Slot3WeaponId") != WeaponId())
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
        if (WeaponId() == 1 || WeaponId() == 6)
        {

            // Weapons 1 and 6 offer Equip only when the other one of the pair is the id stored in
            // slot 1.
            if (PlayerPrefs.GetInt("Slot1WeaponId") != WeaponId())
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
        // Weapons 1 and 6 compare their clip size with MaxAmmo from the table to choose between
        // BiggerClip, its not-enough-coins variant and MaxClip, and they hide the MaxAmmo and
        // not-enough-coins ammo buttons.
        if (WeaponId() == 1)
        {
            BiggerClipButton.SetActive(PlayerPrefs.GetInt("ShotClipSize") < main.WeaponsUpgrades[0].MaxAmmo && !(main.TotalCoins < main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips));
            BiggerClipText.text = main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips.ToString();
            MaxClipButton.SetActive((PlayerPrefs.GetInt("ShotClipSize") >= main.WeaponsUpgrades[0].MaxAmmo));

            NoEnoughCoinsBiggerClipButton.SetActive(PlayerPrefs.GetInt("ShotClipSize") < main.WeaponsUpgrades[0].MaxAmmo && main.TotalCoins < main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips);
            NoEnoughCoinsBiggerClipText.text = main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips.ToString();


            MaxAmmoButton.SetActive(false);
            NoEnoughCoinsAmmoButton.SetActive(false);

        }
        else if (WeaponId() == 6)
        {
            BiggerClipButton.SetActive(PlayerPrefs.GetInt("DoubleShotClipSize") < main.WeaponsUpgrades[5].MaxAmmo && !(main.TotalCoins < main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips));
            BiggerClipText.text = main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips.ToString();
            MaxClipButton.SetActive((PlayerPrefs.GetInt("DoubleShotClipSize") >= main.WeaponsUpgrades[5].MaxAmmo));

            NoEnoughCoinsBiggerClipButton.SetActive(PlayerPrefs.GetInt("DoubleShotClipSize") < main.WeaponsUpgrades[5].MaxAmmo && main.TotalCoins < main.WeaponsUpgrades[5].CoinsForAmmoAndClips);
            NoEnoughCoinsBiggerClipText.text = main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips.ToString();

            MaxAmmoButton.SetActive(false);
            NoEnoughCoinsAmmoButton.SetActive(false);
        }

        else
        {
            // Other weapons compare their stored ammo with MaxAmmo to choose between BuyAmmo, its
            // not-enough-coins variant and MaxAmmo, and they hide the clip controls. For example,
            // with MaxAmmo 50 and 50 stored, only MaxAmmoButton is shown.
            MaxClipButton.SetActive(false);

            BuyAmmoButton.SetActive(PlayerPrefs.GetInt("Weapon" + WeaponId() + "Ammo") < main.WeaponsUpgrades[WeaponId() - 1].MaxAmmo && !(main.TotalCoins < main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips));
            BuyAmmoText.text = main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips.ToString();
            MaxAmmoButton.SetActive((PlayerPrefs.GetInt("Weapon" + WeaponId() + "Ammo") >= main.WeaponsUpgrades[WeaponId() - 1].MaxAmmo));

            NoEnoughCoinsAmmoButton.SetActive(PlayerPrefs.GetInt("Weapon" + WeaponId() + "Ammo") < main.WeaponsUpgrades[WeaponId() - 1].MaxAmmo && main.TotalCoins < main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips);
            NoEnoughCoinsAmmoText.text = main.WeaponsUpgrades[WeaponId() - 1].CoinsForAmmoAndClips.ToString();

            BiggerClipButton.SetActive(false);
            NoEnoughCoinsBiggerClipButton.SetActive(false);
        }

    }
    /// <summary>
    /// Sets the backgrounds of slots 2 and 3 to equipSprite or emptySprite based on their flags;
    /// slot 1's background is left as it is.
    /// </summary>
    void SlotEmptySprite()
    {
        if (PlayerPrefs.GetBool("WeaponSlot2Equip") == true)
        {
            EquipSlots[1].GetComponent<Image>().sprite = equipSprite;
        }
        else
        {
            EquipSlots[1].GetComponent<Image>().sprite = emptySprite;
        }
        if (PlayerPrefs.GetBool("WeaponSlot3Equip") == true)
        {
            EquipSlots[2].GetComponent<Image>().sprite = equipSprite;
        }
        else
        {
            EquipSlots[2].GetComponent<Image>().sprite = emptySprite;
        }
    }
    /// <summary>
    /// Equips newly unlocked weapons 6, 2 and 3 at most once each, and only while wOnce3, wOnce1
    /// and wOnce2 are still 0. Weapon 6 takes slot 1 only if slot 1 is empty. Weapons 2 and 3 take
    /// slot 2, or otherwise slot 3, only if that slot is empty and the weapon is in neither slot;
    /// if both slots are full, the flag stays 0 and the next Start tries again. Weapon 2 is handled
    /// first, so if both are new and both slots are empty, weapon 2 gets slot 2 and weapon 3 gets
    /// slot 3.
    /// </summary>
    void AutoSlotsEquipment()
    {
        if (PlayerPrefs.GetBool("Weapon6Unlock") && PlayerPrefs.GetInt("wOnce3") == 0 && PlayerPrefs.GetBool("WeaponSlot1Equip") == false)
        {
            PlayerPrefs.SetInt("Slot1WeaponId", 6);
            PlayerPrefs.SetBool("WeaponSlot1Equip", true);
            // The scroll image is switched to the unlock sprite before SlotsEquipManager copies it
            // into the slot icon; done the other way round, the slot would show the locked
            // picture.
            Scrollview.TotalItems[5].GetComponent<Image>().sprite = UnlockWeaponsSprite[4];
            SlotsEquipManager();
            PlayerPrefs.SetInt("wOnce3", 1);
            main.SavePlayerPrefs();
        }
        if (PlayerPrefs.GetBool("Weapon2Unlock") == true && PlayerPrefs.GetInt("wOnce1") == 0)
        {

            // The id checks stop weapon 2 from being placed a second time if it is already in
            // either slot while wOnce1 is still 0.
            if (PlayerPrefs.GetBool("WeaponSlot2Equip") == false && PlayerPrefs.GetInt("Slot2WeaponId") != 2 && PlayerPrefs.GetInt("Slot3WeaponId") != 2)
            {
                PlayerPrefs.SetInt("Slot2WeaponId", 2);
                PlayerPrefs.SetBool("WeaponSlot2Equip", true);
                Scrollview.TotalItems[1].GetComponent<Image>().sprite = UnlockWeaponsSprite[0];
                SlotsEquipManager();
                PlayerPrefs.SetInt("wOnce1", 1);
                main.SavePlayerPrefs();
            }
            else if (PlayerPrefs.GetBool("WeaponSlot3Equip") == false && PlayerPrefs.GetInt("Slot2WeaponId") != 2 && PlayerPrefs.GetInt("Slot3WeaponId") != 2)
            {
                PlayerPrefs.SetInt("Slot3WeaponId", 2);
                PlayerPrefs.SetBool("WeaponSlot3Equip", true);
                Scrollview.TotalItems[1].GetComponent<Image>().sprite = UnlockWeaponsSprite[0];
                SlotsEquipManager();
                PlayerPrefs.SetInt("wOnce1", 1);
                main.SavePlayerPrefs();
            }
        }
        if (PlayerPrefs.GetBool("Weapon3Unlock") == true && PlayerPrefs.GetInt("wOnce2") == 0)
        {

            if (PlayerPrefs.GetBool("WeaponSlot2Equip") == false && PlayerPrefs.GetInt("Slot3WeaponId") != 3 && PlayerPrefs.GetInt("Slot2WeaponId") != 3)
            {
                PlayerPrefs.SetInt("Slot2WeaponId", 3);
                PlayerPrefs.SetBool("WeaponSlot2Equip", true);
                Scrollview.TotalItems[2].GetComponent<Image>().sprite = UnlockWeaponsSprite[1];
                SlotsEquipManager();
                PlayerPrefs.SetInt("wOnce2", 1);
                main.SavePlayerPrefs();
            }
            else if (PlayerPrefs.GetBool("WeaponSlot3Equip") == false && PlayerPrefs.GetInt("Slot3WeaponId") != 3 && PlayerPrefs.GetInt("Slot2WeaponId") != 3)
            {
                PlayerPrefs.SetInt("Slot3WeaponId", 3);
                PlayerPrefs.SetBool("WeaponSlot3Equip", true);
                Scrollview.TotalItems[2].GetComponent<Image>().sprite = UnlockWeaponsSprite[1];
                SlotsEquipManager();
                PlayerPrefs.SetInt("wOnce2", 1);
                main.SavePlayerPrefs();
            }
        }
    }

    /// <summary>
    /// Redraws the slot icons the same way SlotsEquipManager does, except that slot 1 copies
    /// TotalItems[Slot1WeaponId-1] whether or not it is marked equipped. Slot1WeaponId therefore
    /// needs an id of 1 or more whenever Start runs. Because this runs after ManageInfo, it copies
    /// the scroll sprites that ManageInfo has just set.
    /// </summary>
    void AllotEquipSlots()
    {
        if (PlayerPrefs.GetBool("WeaponSlot1Equip") == true)
        {
            EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1WeaponId") - 1].GetComponent<Image>().sprite;
        }
        else
        {
            EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1WeaponId") - 1].GetComponent<Image>().sprite;
        }
        if (PlayerPrefs.GetBool("WeaponSlot2Equip") == true)
        {
            EquipSlot2_Icon.color = new Color(1, 1, 1, 1);
            EquipSlots[1].transform.GetChild(0).gameObject.SetActive(true);
            EquipSlot2_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot2WeaponId") - 1].GetComponent<Image>().sprite;
        }
        else
        {
            EquipSlot2_Icon.sprite = null;
            EquipSlot2_Icon.color = new Color(1, 1, 1, 0.0f);
            EquipSlots[1].transform.GetChild(0).gameObject.SetActive(false);
        }
        if (PlayerPrefs.GetBool("WeaponSlot3Equip") == true)
        {
            EquipSlot3_Icon.color = new Color(1, 1, 1, 1);
            EquipSlots[2].transform.GetChild(0).gameObject.SetActive(true);
            EquipSlot3_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot3WeaponId") - 1].GetComponent<Image>().sprite;
        }
        else
        {
            EquipSlot3_Icon.sprite = null;
            EquipSlot3_Icon.color = new Color(1, 1, 1, 0.0f);
            EquipSlots[2].transform.GetChild(0).gameObject.SetActive(false);
        }
        main.SavePlayerPrefs();
    }

    /// <summary>
    /// Called right after the Unlock key is written, so the check passes and the panel switches
    /// from buy to the upgrade and ammo buttons without waiting for ManageInfo. It does not choose
    /// between the normal, not-enough-coins and max variants the way
    /// ObjectsToShowWhenWeaponsIsUnlock does.
    /// </summary>
    void DoWeaponUnlock()
    {
        if (PlayerPrefs.GetBool("Weapon" + WeaponId() + "Unlock"))
        {
            BuyWeaponButton.SetActive(false);
            UpgradeButton.SetActive(true);
            BuyAmmoButton.SetActive(true);
            CommingSoonButton.SetActive(false);
        }
    }
    /// <summary>
    /// Raises the stored Uplevel by one, redraws the fill bar and saves. There is no upper bound
    /// here; UpgradeButtonOnEachWeapon calls this only for levels 1 to 6, so the highest level it
    /// writes is 7.
    /// </summary>
    void DoWeaponUpgrade()
    {
        PrintWeaponName("Weapons To Be Upgraded :: ");
        PlayerPrefs.SetInt("Weapon" + WeaponId() + "Uplevel", PlayerPrefs.GetInt("Weapon" + WeaponId() + "Uplevel") + 1);
        UpgradeImageLevel();
        main.SavePlayerPrefs();
    }

    /// <summary>
    /// Sets the same two texts the locked view fills, so they are current in the unlocked view as
    /// well.
    /// </summary>
    void SetUnlockDescription()
    {
        UnlockStageNoText.text = main.WeaponsUpgrades[WeaponId() - 1].Unlock_StageNo.ToString();
        UnlockLevelNoStage.text = main.WeaponsUpgrades[WeaponId() - 1].Unlock_LevelNo.ToString();
    }

    /// <summary>
    /// Weapons 1 and 6 show their clip-size keys; other weapons show their own Ammo key.
    /// </summary>
    void SetAmmoText()
    {
        if (WeaponId() == 1)
        {
            AmmoCountText.text = PlayerPrefs.GetInt("ShotClipSize").ToString();
        }
        else if (WeaponId() == 6)
        {
            AmmoCountText.text = PlayerPrefs.GetInt("DoubleShotClipSize").ToString();
        }
        else
        {
            AmmoCountText.text = PlayerPrefs.GetInt("Weapon" + WeaponId() + "Ammo").ToString();
        }
    }
    /// <summary>
    /// Maps Uplevel 1 to 7 onto fill steps of 0.142, roughly one seventh each, with level 7 set to
    /// exactly 1. For example, level 4 gives 4 × 0.142 = 0.568. Any other value, including 0,
    /// leaves the previous fill in place.
    /// </summary>
    void UpgradeImageLevel()
    {
        switch (PlayerPrefs.GetInt("Weapon" + WeaponId() + "Uplevel"))
        {
            case 1:
                UpgradeFillImage.fillAmount = 0.142f;
                break;
            case 2:
                UpgradeFillImage.fillAmount = 0.284f;
                break;
            case 3:
                UpgradeFillImage.fillAmount = 0.426f;
                break;
            case 4:
                UpgradeFillImage.fillAmount = 0.568f;
                break;
            case 5:
                UpgradeFillImage.fillAmount = 0.710f;
                break;
            case 6:
                UpgradeFillImage.fillAmount = 0.852f;
                break;
            case 7:
                UpgradeFillImage.fillAmount = 1f;
                break;
        }
    }
    /// <summary>
    /// Replaces the weapon's stored Damage with the given value, rather than adding to it, and then
    /// saves.
    /// </summary>
    void SetDamageByEachUpgrade(int Damage)
    {
        PrintWeaponName("Weapons Increase Damage Name :: ");
        PlayerPrefs.SetInt("Weapon" + WeaponId() + "Damage", Damage);
        main.SavePlayerPrefs();
    }

    void IncreaseAndDecreaseSize()
    {
        if (WeaponId() == 0)
        {

        }
    }

    private Vector2 SizeofItem()
    {
        return new Vector2(0, 0);
    }
    void LerpItemSize(int itemNum, float width, float height)
    {
        float currentLengthOfItem = Mathf.Lerp(Scrollview.TransformOfEachItem[itemNum].sizeDelta.x, width, Time.deltaTime * 10f);
        float currentHeightOfItem = Mathf.Lerp(Scrollview.TransformOfEachItem[itemNum].sizeDelta.y, height, Time.deltaTime * 10f);
    }

    void PrintWeaponName(string Message)
    {

    }

    #endregion
}
