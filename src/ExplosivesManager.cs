/*
 * Drives the explosives page of the shop: it shows the explosive selected in the scroll view as
 * locked or unlocked, sells it, upgrades it, buys ammo for it and manages four equip slots. All
 * lasting state is kept in PreviewLabs PlayerPrefs under keys built from a 1-based explosive id,
 * such as "Explosive3Unlock", "Explosive3Uplevel", "Explosive3Ammo", "Slot2ExplosiveId" and
 * "ExplosiveSlot2Equip". Prices, limits and names come from main.ExplosivesUpgrades, indexed by id
 * minus one. Awake unlocks whatever the player's progress has already earned, Start draws the
 * selected item and the slots, and the button handlers write prefs, redraw the affected widgets
 * and ask main to save.
 */
using PreviewLabs;
using UnityEngine;
using UnityEngine.UI;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

/// <summary>
/// Exposes a static Instance that is set in Awake, so the most recently awakened copy is the one
/// other scripts reach. The scene references below are set in the inspector and are read without
/// null checks.
/// </summary>
public class ExplosivesManager : MonoBehaviour
{
	/// <summary>
	/// Supplies the per-explosive table ExplosivesUpgrades, the coin check, TotalCoins,
	/// numberOfTotalexplosives and SavePlayerPrefs. Every price and limit on this page is read from
	/// it.
	/// </summary>
	public MainShopManager main;

	/// <summary>
	/// Holds the item images in TotalItems, whose index is explosive id minus one. It reports the
	/// selected item through ItemId_Calculator, which ExplosiveId wraps.
	/// </summary>
	public ScrollViewHandler Scrollview;

	/// <summary>
	/// Four slot objects in order. Each slot's own Image shows equipSprite or emptySprite, and its
	/// first child is switched on only while the slot holds an explosive.
	/// </summary>
	public GameObject[] EquipSlots;

	/// <summary>
	/// Slot background used while the matching ExplosiveSlotNEquip flag is true; emptySprite is
	/// used otherwise, as painted by SlotEmptySprite.
	/// </summary>
	public Sprite equipSprite;

	public Sprite emptySprite;

	public GameObject BuyExplosivesButton;

	public GameObject CommingSoonButton;

	public GameObject UpgradeButton;

	public GameObject EquipButton;

	public GameObject BuyAmmoButton;

	public GameObject MaxUpgradeButton;

	public GameObject MaxAmmoButton;

	public GameObject NoEnoughCoinsAmmoButton;

	public GameObject NoEnoughCoinsUpgradeButton;

	public GameObject LockImage;

	public GameObject ObjectUnlockDescription;

	public GameObject UpgradeBgImage;

	/// <summary>
	/// Bar whose fillAmount follows the upgrade level in steps of about one seventh; see
	/// UpgradeImageLevel.
	/// </summary>
	public Image UpgradeFillImage;

	public Image ShowUpgradeAvaialableImage;

	public GameObject UnlockGrungeBg;

	public GameObject LockGrungBg;

	public Text ItemNameText;

	public Text BuyExplosiveText;

	public Text UpgradeText;

	public Text BuyAmmoText;

	public Text NoEnoughCoinsAmmoText;

	public Text NoEnoughCoinsUpgradeText;

	public Text UnlockStageNoText;

	public Text UnlockLevelNoStage;

	public GameObject AmmoCountBg;

	public Text AmmoCountText;

	public GameObject ItemInfoPanel;

	public Image ItemIcon;

	public Text ItemNameInfoPanelText;

	public Text ItemDescriptionText;

	public GameObject PanelBg;

	/// <summary>
	/// Count of unlocked explosives. CheckNoOfExplosivesUnlock adds to it once, in Start, on top of
	/// whatever value it already holds, and nothing here resets it.
	/// </summary>
	public int TotalExplosiveUnlock;

	/// <summary>
	/// Icons for slots 1 to 4. An empty slot is hidden by setting alpha to 0 and clearing the
	/// sprite, while the Enable/DisableSpriteForUnlockItem pair toggles Image.enabled instead.
	/// </summary>
	public Image EquipSlot1_Icon;

	public Image EquipSlot2_Icon;

	public Image EquipSlot3_Icon;

	public Image EquiSlot4_Icon;

	/// <summary>
	/// Gets MapHighlightBg when the selected explosive is locked, or unlocked but in no slot. It
	/// gets MapSimpleBg when the explosive is already equipped.
	/// </summary>
	public Image MapBg;

	public Sprite MapSimpleBg;

	public Sprite MapHighlightBg;

	/// <summary>
	/// Both arrays are indexed by explosive id minus one. They must be at least as long as
	/// Scrollview.TotalItems, because ShowExplosivesSprite walks every scroll item.
	/// </summary>
	public Sprite[] LockExplosivesSprite;

	public Sprite[] UnlockExplosivesSprite;

	public static ExplosivesManager Instance;

	/// <summary>
	/// Holds the result of IsExplosiveUnlock; it is overwritten on each call and read nowhere else.
	/// </summary>
	private bool isUnlocked;

	/// <summary>
	/// Sets Instance before the auto unlock, so unlock flags are already written when OnEnable and
	/// Start redraw. When something qualifies, ExplosiveAutoUnlock uses ShopUiHandler.Instance and
	/// ScrollViewHandler.instance, so those must already exist at this point.
	/// </summary>
	private void Awake()
	{
		Instance = this;
		ExplosiveAutoUnlock();
	}

	/// <summary>
	/// Repaints every scroll item's lock or unlock sprite each time the object is enabled, so flags
	/// changed while it was hidden show up.
	/// </summary>
	private void OnEnable()
	{
		ShowExplosivesSprite();
	}

	/// <summary>
	/// Order matters. ManageInfo may set the selected item's unlock flag and paints slot
	/// backgrounds. AllotEquipSlots then draws slot icons from the stored ids, and
	/// AutoSlotsEquipment may drop newly unlocked explosives 1 to 4 into free slots. The unlocked
	/// count comes last so it includes any flag ManageInfo set.
	/// </summary>
	private void Start()
	{
		ManageInfo();
		AllotEquipSlots();
		AutoSlotsEquipment();
		CheckNoOfExplosivesUnlock();
	}

	/// <summary>
	/// Public re-run of the unlock pass and the slot drawing. Unlike Start, it does not redraw the
	/// selected item or recount TotalExplosiveUnlock.
	/// </summary>
	public void UnlockAtStart()
	{
		ExplosiveAutoUnlock();
		AllotEquipSlots();
		AutoSlotsEquipment();
	}

	/// <summary>
	/// Hands off to main.SavePlayerPrefs whenever this component is disabled, so leaving the page
	/// always ends with a save request.
	/// </summary>
	private void OnDisable()
	{
		main.SavePlayerPrefs();
	}

	/// <summary>
	/// Upgrades the selected explosive by one step. A stored level L from 1 to 6 picks cost and
	/// damage at index L-1: for example, level 3 charges CoinsForUpgrades[2], stores
	/// DamageIncreaseByUpgrade[2] and moves the level to 4. Level 7, or any value outside 1 to 6,
	/// matches no case, so nothing happens. When CheckRequiredCoins returns false, nothing is
	/// written.
	/// </summary>
	public void UpgradeButtonOnEachExplosive()
	{
		switch (PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Uplevel"))
		{
			case 1:
				if (main.CheckRequiredCoins(main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForUpgrades[0]))
				{
					// Damage is written before the level is raised. It is an absolute value from
					// the table and replaces the stored damage rather than adding to it.
					SetDamageByEachUpgrade(main.ExplosivesUpgrades[ExplosiveId() - 1].DamageIncreaseByUpgrade[0]);
					DoExplosiveUpgrade();
					SoundManager.Instance.PlayUpgradeSuccessfullSound();
				}
				break;
			case 2:
				if (main.CheckRequiredCoins(main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForUpgrades[1]))
				{
					SetDamageByEachUpgrade(main.ExplosivesUpgrades[ExplosiveId() - 1].DamageIncreaseByUpgrade[1]);
					DoExplosiveUpgrade();
					SoundManager.Instance.PlayUpgradeSuccessfullSound();
				}
				break;
			case 3:
				if (main.CheckRequiredCoins(main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForUpgrades[2]))
				{
					SetDamageByEachUpgrade(main.ExplosivesUpgrades[ExplosiveId() - 1].DamageIncreaseByUpgrade[2]);
					DoExplosiveUpgrade();
					SoundManager.Instance.PlayUpgradeSuccessfullSound();
				}
				break;
			case 4:
				if (main.CheckRequiredCoins(main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForUpgrades[3]))
				{
					SetDamageByEachUpgrade(main.ExplosivesUpgrades[ExplosiveId() - 1].DamageIncreaseByUpgrade[3]);
					DoExplosiveUpgrade();
					SoundManager.Instance.PlayUpgradeSuccessfullSound();
				}
				break;
			case 5:
				if (main.CheckRequiredCoins(main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForUpgrades[4]))
				{
					SetDamageByEachUpgrade(main.ExplosivesUpgrades[ExplosiveId() - 1].DamageIncreaseByUpgrade[4]);
					DoExplosiveUpgrade();
					SoundManager.Instance.PlayUpgradeSuccessfullSound();
				}
				break;
			case 6:
				if (main.CheckRequiredCoins(main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForUpgrades[5]))
				{
					SetDamageByEachUpgrade(main.ExplosivesUpgrades[ExplosiveId() - 1].DamageIncreaseByUpgrade[5]);
					DoExplosiveUpgrade();
					SoundManager.Instance.PlayUpgradeSuccessfullSound();
				}
				break;
		}
	}

	/// <summary>
	/// Buys one ammo pack of AmmoIncrease rounds when CheckRequiredCoins passes and the stored
	/// count is below MaxAmmo. The coin check is evaluated first because of the &amp;&amp;
	/// ordering. The ammo label is refreshed directly, but the buy, max and not-enough buttons
	/// change only on the next ManageInfo redraw.
	/// </summary>
	public void BuyAmmoButtonOnEachExplosives()
	{
		if (main.CheckRequiredCoins(main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForAmmos) && PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Ammo") < main.ExplosivesUpgrades[ExplosiveId() - 1].MaxAmmo)
		{
			PrintExplosiveName("Explosive Name Of Ammo Buyed  :: ");
			PlayerPrefs.SetInt("Explosive" + ExplosiveId() + "Ammo", PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Ammo") + main.ExplosivesUpgrades[ExplosiveId() - 1].AmmoIncrease);
			SetAmmoText();
			SoundManager.Instance.PlayUpgradeSuccessfullSound();
		}
		// Runs whether or not the purchase went through: any click here closes the second shop
		// tutorial step unless its key already reads Done.
		if (PlayerPrefs.GetString("ShopTutorial_2") != "Done")
		{
			StartCoroutine(ShopUiHandler.Instance.CloseTut02());
		}
	}

	/// <summary>
	/// Empties slot id, which runs from 1 to 4: the icon is hidden by zero alpha, the slot's first
	/// child is switched off, and id 0 is stored with the equip flag false. Any other id only plays
	/// the sound and saves. The slot background sprite is not touched here; SlotEmptySprite
	/// repaints it from the flags during ManageInfo.
	/// </summary>
	public void EquipSlotCloseBtn(int id)
	{
		SoundManager.Instance.PlayButtonSound();
		switch (id)
		{
			case 1:
				EquipSlot1_Icon.sprite = null;
				EquipSlot1_Icon.color = new Color(1f, 1f, 1f, 0f);
				EquipSlots[0].transform.GetChild(0).gameObject.SetActive(false);
				// Explosive ids start at 1, so 0 never matches one. The equip-button check in
				// ObjectsToShowWhenExplosivesIsUnlock therefore treats the explosive as unequipped
				// again.
				PlayerPrefs.SetInt("Slot1ExplosiveId", 0);
				PlayerPrefs.SetBool("ExplosiveSlot1Equip", false);
				break;
			case 2:
				EquipSlot2_Icon.sprite = null;
				EquipSlot2_Icon.color = new Color(1f, 1f, 1f, 0f);
				EquipSlots[1].transform.GetChild(0).gameObject.SetActive(false);
				PlayerPrefs.SetInt("Slot2ExplosiveId", 0);
				PlayerPrefs.SetBool("ExplosiveSlot2Equip", false);
				break;
			case 3:
				EquipSlot3_Icon.sprite = null;
				EquipSlot3_Icon.color = new Color(1f, 1f, 1f, 0f);
				EquipSlots[2].transform.GetChild(0).gameObject.SetActive(false);
				PlayerPrefs.SetInt("Slot3ExplosiveId", 0);
				PlayerPrefs.SetBool("ExplosiveSlot3Equip", false);
				break;
			case 4:
				EquiSlot4_Icon.sprite = null;
				EquiSlot4_Icon.color = new Color(1f, 1f, 1f, 0f);
				EquipSlots[3].transform.GetChild(0).gameObject.SetActive(false);
				PlayerPrefs.SetInt("Slot4ExplosiveId", 0);
				PlayerPrefs.SetBool("ExplosiveSlot4Equip", false);
				break;
		}
		main.SavePlayerPrefs();
	}

	/// <summary>
	/// Puts the selected explosive into the first slot whose equip flag is false, checking 1 to 4
	/// in order; when all four are taken it replaces slot 4. It does not check whether the
	/// explosive already sits in another slot, and relies on the unlocked layout hiding EquipButton
	/// in that case. The icon is copied from the item's current scroll sprite, then
	/// SlotsEquipManager redraws all four slots.
	/// </summary>
	public void EquipButtonFn()
	{
		SoundManager.Instance.PlayButtonSound();
		if (!PlayerPrefs.GetBool("ExplosiveSlot1Equip"))
		{
			PlayerPrefs.SetInt("Slot1ExplosiveId", ExplosiveId());
			EquipSlot1_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1ExplosiveId") - 1].GetComponent<Image>().sprite;
			PlayerPrefs.SetBool("ExplosiveSlot1Equip", true);
			SlotsEquipManager();
		}
		else if (!PlayerPrefs.GetBool("ExplosiveSlot2Equip"))
		{
			PlayerPrefs.SetInt("Slot2ExplosiveId", ExplosiveId());
			EquipSlot2_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlot2_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot2ExplosiveId") - 1].GetComponent<Image>().sprite;
			PlayerPrefs.SetBool("ExplosiveSlot2Equip", true);
			SlotsEquipManager();
		}
		else if (!PlayerPrefs.GetBool("ExplosiveSlot3Equip"))
		{
			PlayerPrefs.SetInt("Slot3ExplosiveId", ExplosiveId());
			EquipSlot3_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlot3_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot3ExplosiveId") - 1].GetComponent<Image>().sprite;
			PlayerPrefs.SetBool("ExplosiveSlot3Equip", true);
			SlotsEquipManager();
		}
		else if (!PlayerPrefs.GetBool("ExplosiveSlot4Equip"))
		{
			PlayerPrefs.SetInt("Slot4ExplosiveId", ExplosiveId());
			EquiSlot4_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquiSlot4_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot4ExplosiveId") - 1].GetComponent<Image>().sprite;
			PlayerPrefs.SetBool("ExplosiveSlot4Equip", true);
			SlotsEquipManager();
		}
		else if (PlayerPrefs.GetBool("ExplosiveSlot4Equip"))
		{
			PlayerPrefs.SetInt("Slot4ExplosiveId", ExplosiveId());
			EquiSlot4_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquiSlot4_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot4ExplosiveId") - 1].GetComponent<Image>().sprite;
			PlayerPrefs.SetBool("ExplosiveSlot4Equip", true);
			SlotsEquipManager();
		}
		main.SavePlayerPrefs();
	}

	/// <summary>
	/// Paints each slot's own background from its equip flag. The icons are drawn separately by
	/// SlotsEquipManager or AllotEquipSlots.
	/// </summary>
	private void SlotEmptySprite()
	{
		if (PlayerPrefs.GetBool("ExplosiveSlot1Equip"))
		{
			EquipSlots[0].GetComponent<Image>().sprite = equipSprite;
		}
		else
		{
			EquipSlots[0].GetComponent<Image>().sprite = emptySprite;
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot2Equip"))
		{
			EquipSlots[1].GetComponent<Image>().sprite = equipSprite;
		}
		else
		{
			EquipSlots[1].GetComponent<Image>().sprite = emptySprite;
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot3Equip"))
		{
			EquipSlots[2].GetComponent<Image>().sprite = equipSprite;
		}
		else
		{
			EquipSlots[2].GetComponent<Image>().sprite = emptySprite;
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot4Equip"))
		{
			EquipSlots[3].GetComponent<Image>().sprite = equipSprite;
		}
		else
		{
			EquipSlots[3].GetComponent<Image>().sprite = emptySprite;
		}
	}

	/// <summary>
	/// Redraws the detail area for the selected explosive. Ids 1 to 10 choose the locked or
	/// unlocked layout and set the name from ExplosivesUpgrades[id - 1]; any other id leaves the
	/// detail widgets as they were. IsExplosiveUnlock may set the unlock flag as a side effect, so
	/// viewing an item that progress has earned unlocks it. Slot backgrounds are repainted at the
	/// end in every case.
	/// </summary>
	public void ManageInfo()
	{
		switch (ExplosiveId())
		{
			case 1:
				if (IsExplosiveUnlock())
				{
					ItemNameText.text = main.ExplosivesUpgrades[0].ExplosiveName;
					ObjectsToShowWhenExplosivesIsUnlock();
				}
				else
				{
					ObjectsToShowWhenExplosiveIsLock();
					ItemNameText.text = main.ExplosivesUpgrades[0].ExplosiveName;
				}
				break;
			case 2:
				if (IsExplosiveUnlock())
				{
					ObjectsToShowWhenExplosivesIsUnlock();
					ItemNameText.text = main.ExplosivesUpgrades[1].ExplosiveName;
				}
				else
				{
					ObjectsToShowWhenExplosiveIsLock();
					ItemNameText.text = main.ExplosivesUpgrades[1].ExplosiveName;
				}
				break;
			case 3:
				if (IsExplosiveUnlock())
				{
					ObjectsToShowWhenExplosivesIsUnlock();
					ItemNameText.text = main.ExplosivesUpgrades[2].ExplosiveName;
				}
				else
				{
					ObjectsToShowWhenExplosiveIsLock();
					ItemNameText.text = main.ExplosivesUpgrades[2].ExplosiveName;
				}
				break;
			case 4:
				if (IsExplosiveUnlock())
				{
					ObjectsToShowWhenExplosivesIsUnlock();
					ItemNameText.text = main.ExplosivesUpgrades[3].ExplosiveName;
				}
				else
				{
					ObjectsToShowWhenExplosiveIsLock();
					ItemNameText.text = main.ExplosivesUpgrades[3].ExplosiveName;
				}
				break;
			case 5:
				if (IsExplosiveUnlock())
				{
					ObjectsToShowWhenExplosivesIsUnlock();
					ItemNameText.text = main.ExplosivesUpgrades[4].ExplosiveName;
				}
				else
				{
					ObjectsToShowWhenExplosiveIsLock();
					ItemNameText.text = main.ExplosivesUpgrades[4].ExplosiveName;
				}
				break;
			case 6:
				if (IsExplosiveUnlock())
				{
					ObjectsToShowWhenExplosivesIsUnlock();
					ItemNameText.text = main.ExplosivesUpgrades[5].ExplosiveName;
				}
				else
				{
					ObjectsToShowWhenExplosiveIsLock();
					ItemNameText.text = main.ExplosivesUpgrades[5].ExplosiveName;
				}
				break;
			case 7:
				if (IsExplosiveUnlock())
				{
					ObjectsToShowWhenExplosivesIsUnlock();
					ItemNameText.text = main.ExplosivesUpgrades[6].ExplosiveName;
				}
				else
				{
					ObjectsToShowWhenExplosiveIsLock();
					ItemNameText.text = main.ExplosivesUpgrades[6].ExplosiveName;
				}
				break;
			case 8:
				if (IsExplosiveUnlock())
				{
					ObjectsToShowWhenExplosivesIsUnlock();
					ItemNameText.text = main.ExplosivesUpgrades[7].ExplosiveName;
				}
				else
				{
					ObjectsToShowWhenExplosiveIsLock();
					ItemNameText.text = main.ExplosivesUpgrades[7].ExplosiveName;
				}
				break;
			case 9:
				if (IsExplosiveUnlock())
				{
					ObjectsToShowWhenExplosivesIsUnlock();
					ItemNameText.text = main.ExplosivesUpgrades[8].ExplosiveName;
				}
				else
				{
					ObjectsToShowWhenExplosiveIsLock();
					ItemNameText.text = main.ExplosivesUpgrades[8].ExplosiveName;
				}
				break;
			case 10:
				if (IsExplosiveUnlock())
				{
					ObjectsToShowWhenExplosivesIsUnlock();
					ItemNameText.text = main.ExplosivesUpgrades[9].ExplosiveName;
				}
				else
				{
					ObjectsToShowWhenExplosiveIsLock();
					ItemNameText.text = main.ExplosivesUpgrades[9].ExplosiveName;
				}
				break;
		}
		SlotEmptySprite();
	}

	/// <summary>
	/// Buys the selected explosive. When CheckRequiredCoins passes, it sets the unlock flag and
	/// swaps in the unlocked scroll sprite. DoExplosiveUnlock then switches the buy controls to
	/// upgrade and ammo, and the explosive is equipped in the first free slot from 1 to 4,
	/// replacing slot 4's id when all are full. Otherwise it opens the in-app coin panel.
	/// </summary>
	public void BuyExplosiveButtonFn()
	{
		if (main.CheckRequiredCoins(main.ExplosivesUpgrades[ExplosiveId() - 1].CointForBuyExplosive))
		{
			PlayerPrefs.SetBool("Explosive" + ExplosiveId() + "Unlock", true);
			Scrollview.TotalItems[ExplosiveId() - 1].GetComponent<Image>().sprite = UnlockExplosivesSprite[ExplosiveId() - 1];
			SoundManager.Instance.PlayUpgradeSuccessfullSound();
			DoExplosiveUnlock();
			if (!PlayerPrefs.GetBool("ExplosiveSlot1Equip"))
			{
				PlayerPrefs.SetInt("Slot1ExplosiveId", ExplosiveId());
				PlayerPrefs.SetBool("ExplosiveSlot1Equip", true);
				SlotsEquipManager();
				main.SavePlayerPrefs();
			}
			else if (PlayerPrefs.GetBool("ExplosiveSlot1Equip"))
			{
				if (!PlayerPrefs.GetBool("ExplosiveSlot2Equip"))
				{
					PlayerPrefs.SetInt("Slot2ExplosiveId", ExplosiveId());
					PlayerPrefs.SetBool("ExplosiveSlot2Equip", true);
					SlotsEquipManager();
					main.SavePlayerPrefs();
				}
				else if (PlayerPrefs.GetBool("ExplosiveSlot2Equip"))
				{
					if (!PlayerPrefs.GetBool("ExplosiveSlot3Equip"))
					{
						PlayerPrefs.SetInt("Slot3ExplosiveId", ExplosiveId());
						PlayerPrefs.SetBool("ExplosiveSlot3Equip", true);
						SlotsEquipManager();
						main.SavePlayerPrefs();
					}
					else if (PlayerPrefs.GetBool("ExplosiveSlot3Equip"))
					{
						if (!PlayerPrefs.GetBool("ExplosiveSlot4Equip"))
						{
							PlayerPrefs.SetInt("Slot4ExplosiveId", ExplosiveId());
							PlayerPrefs.SetBool("ExplosiveSlot4Equip", true);
							SlotsEquipManager();
							main.SavePlayerPrefs();
						}
						else if (PlayerPrefs.GetBool("ExplosiveSlot4Equip"))
						{
							PlayerPrefs.SetInt("Slot4ExplosiveId", ExplosiveId());
							PlayerPrefs.SetBool("ExplsoiveSlot4Equip", true);
							SlotsEquipManager();
							main.SavePlayerPrefs();
						}
					}
				}
			}
			// Marking eOnce for ids 1 to 4 stops AutoSlotsEquipment from equipping the same
			// explosive again on a later Start. Higher ids have no eOnce key, and
			// AutoSlotsEquipment does not handle them.
			if (ExplosiveId() == 1)
			{
				PlayerPrefs.SetInt("eOnce1", 1);
			}
			else if (ExplosiveId() == 2)
			{
				PlayerPrefs.SetInt("eOnce2", 1);
			}
			else if (ExplosiveId() == 3)
			{
				PlayerPrefs.SetInt("eOnce3", 1);
			}
			else if (ExplosiveId() == 4)
			{
				PlayerPrefs.SetInt("eOnce4", 1);
			}
			main.SavePlayerPrefs();
		}
		else
		{
			ShopUiHandler.Instance.ActivateInAppCoinPanel();
		}
	}

	/// <summary>
	/// Fills the info panel from the selected explosive's name, description and current scroll
	/// sprite, so a locked item shows its locked picture.
	/// </summary>
	public void ItemsButtonFn()
	{
		SoundManager.Instance.PlayButtonSound();
		ItemInfoPanel.SetActive(true);
		PanelBg.SetActive(true);
		ItemNameInfoPanelText.text = main.ExplosivesUpgrades[ExplosiveId() - 1].ExplosiveName;
		ItemIcon.sprite = Scrollview.TotalItems[ExplosiveId() - 1].GetComponent<Image>().sprite;
		ItemDescriptionText.text = main.ExplosivesUpgrades[ExplosiveId() - 1].ExplosiveDescription;
	}

	public void ItemsCloseBtn()
	{
		SoundManager.Instance.PlayButtonSound();
	}

	/// <summary>
	/// Counts the ids from 1 to numberOfTotalexplosives whose unlock flag is true. For example,
	/// with flags set for 1, 2 and 4 out of 5, the field grows by 3, added onto its existing value.
	/// </summary>
	private void CheckNoOfExplosivesUnlock()
	{
		for (int i = 1; i <= main.numberOfTotalexplosives; i++)
		{
			if (PlayerPrefs.GetBool("Explosive" + i + "Unlock"))
			{
				TotalExplosiveUnlock++;
			}
		}
	}

	/// <summary>
	/// Every id-based key and array index on this page comes from here. The id is 1-based, so
	/// tables and TotalItems are read at id - 1.
	/// </summary>
	private int ExplosiveId()
	{
		return Scrollview.ItemId_Calculator();
	}

	/// <summary>
	/// Walks every scroll item by 1-based id and shows its locked or unlocked sprite according to
	/// the flag.
	/// </summary>
	private void ShowExplosivesSprite()
	{
		for (int i = 1; i <= Scrollview.TotalItems.Length; i++)
		{
			bool unlocked = PlayerPrefs.GetBool("Explosive" + i + "Unlock");
			if (!unlocked)
			{
				Scrollview.TotalItems[i - 1].GetComponent<Image>().sprite = LockExplosivesSprite[i - 1];
			}
			else if (unlocked)
			{
				Scrollview.TotalItems[i - 1].GetComponent<Image>().sprite = UnlockExplosivesSprite[i - 1];
			}
		}
	}

	/// <summary>
	/// Draws all four slot icons from the equip flags. An equipped slot gets full alpha, its first
	/// child and the sprite of the scroll item at the stored id minus one; an empty slot gets zero
	/// alpha and no sprite. A slot's flag must be true only while its stored id is 1 or more, since
	/// an id of 0 would index -1.
	/// </summary>
	private void SlotsEquipManager()
	{
		if (PlayerPrefs.GetBool("ExplosiveSlot1Equip"))
		{
			EquipSlot1_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlots[0].transform.GetChild(0).gameObject.SetActive(true);
			EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1ExplosiveId") - 1].GetComponent<Image>().sprite;
		}
		else
		{
			EquipSlot1_Icon.color = new Color(1f, 1f, 1f, 0f);
			EquipSlot1_Icon.sprite = null;
			EquipSlots[0].transform.GetChild(0).gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot2Equip"))
		{
			EquipSlot2_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlots[1].transform.GetChild(0).gameObject.SetActive(true);
			EquipSlot2_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot2ExplosiveId") - 1].GetComponent<Image>().sprite;
		}
		else
		{
			EquipSlot2_Icon.color = new Color(1f, 1f, 1f, 0f);
			EquipSlots[1].transform.GetChild(0).gameObject.SetActive(false);
			EquipSlot2_Icon.sprite = null;
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot3Equip"))
		{
			EquipSlot3_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlots[2].transform.GetChild(0).gameObject.SetActive(true);
			EquipSlot3_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot3ExplosiveId") - 1].GetComponent<Image>().sprite;
		}
		else
		{
			EquipSlot3_Icon.color = new Color(1f, 1f, 1f, 0f);
			EquipSlots[2].transform.GetChild(0).gameObject.SetActive(false);
			EquipSlot3_Icon.sprite = null;
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot4Equip"))
		{
			EquiSlot4_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlots[3].transform.GetChild(0).gameObject.SetActive(true);
			EquiSlot4_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot4ExplosiveId") - 1].GetComponent<Image>().sprite;
		}
		else
		{
			EquiSlot4_Icon.color = new Color(1f, 1f, 1f, 0f);
			EquipSlots[3].transform.GetChild(0).gameObject.SetActive(false);
			EquiSlot4_Icon.sprite = null;
		}
		main.SavePlayerPrefs();
	}

	/// <summary>
	/// Returns the highest-numbered slot whose equip flag is true, since each later check
	/// overwrites the earlier one, or null when none are equipped. For example, with slots 1 and 3
	/// equipped it returns EquipSlots[2].
	/// </summary>
	public GameObject NewEquipSlot()
	{
		GameObject result = null;
		if (PlayerPrefs.GetBool("ExplosiveSlot1Equip"))
		{
			result = EquipSlots[0];
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot2Equip"))
		{
			result = EquipSlots[1];
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot3Equip"))
		{
			result = EquipSlots[2];
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot4Equip"))
		{
			result = EquipSlots[3];
		}
		return result;
	}

	/// <summary>
	/// Hides the icon of the highest-numbered equipped slot among 2 to 4 by disabling its Image.
	/// Slot 1 is never chosen, and nothing changes when none of 2 to 4 is equipped.
	/// EnableSpriteForUnlockItem picks the same slot, so the two calls pair up as long as the flags
	/// do not change between them.
	/// </summary>
	public void DisableSpriteForUnlockItem()
	{
		Image image = null;
		if (PlayerPrefs.GetBool("ExplosiveSlot2Equip"))
		{
			image = EquipSlot2_Icon;
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot3Equip"))
		{
			image = EquipSlot3_Icon;
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot4Equip"))
		{
			image = EquiSlot4_Icon;
		}
		if (image != null)
		{
			image.enabled = false;
		}
	}

	public void EnableSpriteForUnlockItem()
	{
		Image image = null;
		if (PlayerPrefs.GetBool("ExplosiveSlot2Equip"))
		{
			image = EquipSlot2_Icon;
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot3Equip"))
		{
			image = EquipSlot3_Icon;
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot4Equip"))
		{
			image = EquiSlot4_Icon;
		}
		if (image != null)
		{
			image.enabled = true;
		}
	}

	/// <summary>
	/// Returns true when the selected explosive's flag is set. Otherwise it unlocks the explosive
	/// on the spot, writing the flag, when Unlock_StageNo equals the stored S value and
	/// Unlock_LevelNo is at most Stage1ClearLevel. For example, stage 1 and level 5, with S = 1 and
	/// Stage1ClearLevel = 6, unlocks; S = 2 does not, because the stage must match exactly. Unlike
	/// ExplosiveAutoUnlock, this path shows no popup.
	/// </summary>
	private bool IsExplosiveUnlock()
	{
		if (!PlayerPrefs.GetBool("Explosive" + ExplosiveId() + "Unlock"))
		{
			if (main.ExplosivesUpgrades[ExplosiveId() - 1].Unlock_StageNo == PlayerPrefs.GetInt("S") && main.ExplosivesUpgrades[ExplosiveId() - 1].Unlock_LevelNo <= PlayerPrefs.GetInt("Stage1ClearLevel"))
			{
				PlayerPrefs.SetBool("Explosive" + ExplosiveId() + "Unlock", true);
				isUnlocked = true;
			}
			else
			{
				isUnlocked = false;
			}
		}
		else if (PlayerPrefs.GetBool("Explosive" + ExplosiveId() + "Unlock"))
		{
			isUnlocked = true;
		}
		return isUnlocked;
	}

	/// <summary>
	/// Unlocks every explosive whose stage and level requirement is met, using the same test as
	/// IsExplosiveUnlock. Each one other than id 1 also switches the shop to the Explosives window,
	/// scrolls to the item and starts the unlock popup coroutine; id 1 is unlocked silently. If
	/// several explosives qualify in one pass, each starts its own popup.
	/// </summary>
	private void ExplosiveAutoUnlock()
	{
		for (int i = 1; i <= main.numberOfTotalexplosives; i++)
		{
			if (!PlayerPrefs.GetBool("Explosive" + i + "Unlock") && main.ExplosivesUpgrades[i - 1].Unlock_StageNo == PlayerPrefs.GetInt("S") && main.ExplosivesUpgrades[i - 1].Unlock_LevelNo <= PlayerPrefs.GetInt("Stage1ClearLevel"))
			{
				if (i != 1)
				{
					ShopUiHandler.Instance.WindowSelection("Explosives");
					ScrollViewHandler.instance.ManualLerpToItem(i - 1);
					StartCoroutine(ShopUiHandler.Instance.ItemUnlockModule(main.ExplosivesUpgrades[i - 1].ExplosiveName, UnlockExplosivesSprite[i - 1], "Explosive"));
				}
				PlayerPrefs.SetBool("Explosive" + i + "Unlock", true);
			}
		}
	}

	/// <summary>
	/// Locked layout: hides every ammo, upgrade and max control and the equip button, and shows the
	/// lock art and the price. Explosives with Unlock_StageNo 2 or more show the coming-soon button
	/// instead of buy and hide the unlock requirement text. For stage 1 items, SetUnlockDescription
	/// writes the stage and level needed.
	/// </summary>
	private void ObjectsToShowWhenExplosiveIsLock()
	{
		Scrollview.TotalItems[ExplosiveId() - 1].GetComponent<Image>().sprite = LockExplosivesSprite[ExplosiveId() - 1];
		BuyExplosiveText.text = main.ExplosivesUpgrades[ExplosiveId() - 1].CointForBuyExplosive.ToString();
		NoEnoughCoinsAmmoButton.SetActive(false);
		NoEnoughCoinsUpgradeButton.SetActive(false);
		MaxAmmoButton.SetActive(false);
		MaxUpgradeButton.SetActive(false);
		if (main.ExplosivesUpgrades[ExplosiveId() - 1].Unlock_StageNo >= 2)
		{
			BuyExplosivesButton.SetActive(false);
			CommingSoonButton.SetActive(true);
			ObjectUnlockDescription.SetActive(false);
		}
		else
		{
			CommingSoonButton.SetActive(false);
			BuyExplosivesButton.SetActive(true);
			ObjectUnlockDescription.SetActive(true);
		}
		UpgradeButton.SetActive(false);
		BuyAmmoButton.SetActive(false);
		UpgradeBgImage.SetActive(false);
		MapBg.sprite = MapHighlightBg;
		LockImage.SetActive(true);
		AmmoCountBg.SetActive(false);
		UnlockGrungeBg.SetActive(false);
		LockGrungBg.SetActive(true);
		UpgradeBgImage.SetActive(false);
		SetUnlockDescription();
		EquipButton.SetActive(false);
	}

	/// <summary>
	/// Unlocked layout. For ammo and for upgrades, exactly one of three controls is active.
	/// Not-enough-coins shows when below the cap and TotalCoins is under the price, buy shows when
	/// below the cap and coins suffice, and max shows at or over the cap. For example, 2 of 10 ammo
	/// with 300 coins and a 500 price shows the not-enough button labelled 500.
	/// </summary>
	private void ObjectsToShowWhenExplosivesIsUnlock()
	{
		CommingSoonButton.SetActive(false);
		Scrollview.TotalItems[ExplosiveId() - 1].GetComponent<Image>().sprite = UnlockExplosivesSprite[ExplosiveId() - 1];
		BuyExplosivesButton.SetActive(false);
		// Cost index for the next upgrade: level - 1 below 7, and level - 2 from 7 up. So level 3
		// reads index 2, and the maxed level 7 still reads the last entry, index 5, for the
		// labels. This expects a stored level of at least 1, since level 0 would give index -1.
		int upgradeLevel = ((PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Uplevel") >= 7) ? (PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Uplevel") - 2) : (PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Uplevel") - 1));
		NoEnoughCoinsAmmoButton.SetActive(PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Ammo") < main.ExplosivesUpgrades[ExplosiveId() - 1].MaxAmmo && main.TotalCoins < main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForAmmos);
		NoEnoughCoinsAmmoText.text = main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForAmmos.ToString();
		NoEnoughCoinsUpgradeButton.SetActive(PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Uplevel") < 7 && main.TotalCoins < main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForUpgrades[upgradeLevel]);
		NoEnoughCoinsUpgradeText.text = main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForUpgrades[upgradeLevel].ToString();
		BuyAmmoButton.SetActive(PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Ammo") < main.ExplosivesUpgrades[ExplosiveId() - 1].MaxAmmo && !(main.TotalCoins < main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForAmmos));
		BuyAmmoText.text = main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForAmmos.ToString();
		MaxAmmoButton.SetActive(PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Ammo") >= main.ExplosivesUpgrades[ExplosiveId() - 1].MaxAmmo);
		UpgradeButton.SetActive(PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Uplevel") < 7 && !(main.TotalCoins < main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForUpgrades[upgradeLevel]));
		UpgradeText.text = main.ExplosivesUpgrades[ExplosiveId() - 1].CoinsForUpgrades[upgradeLevel].ToString();
		MaxUpgradeButton.SetActive(PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Uplevel") >= 7);
		LockImage.SetActive(false);
		LockGrungBg.SetActive(false);
		UnlockGrungeBg.SetActive(true);
		AmmoCountBg.SetActive(true);
		UpgradeBgImage.SetActive(true);
		ObjectUnlockDescription.SetActive(false);
		SetAmmoText();
		UpgradeImageLevel();
		// Empty slots store 0, which never equals an id, so the equip button shows only when no
		// slot holds this explosive. The map background marks the same case.
		if (PlayerPrefs.GetInt("Slot1ExplosiveId") != ExplosiveId() && PlayerPrefs.GetInt("Slot2ExplosiveId") != ExplosiveId() && PlayerPrefs.GetInt("Slot3ExplosiveId") != ExplosiveId() && PlayerPrefs.GetInt("Slot4ExplosiveId") != ExplosiveId())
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
	/// Equips explosives 1 to 4 once each after they unlock. The eOnce key is set before placing,
	/// so a later run skips the explosive even if no slot was free and it stayed unequipped. Buying
	/// through BuyExplosiveButtonFn also sets these keys.
	/// </summary>
	private void AutoSlotsEquipment()
	{
		if (PlayerPrefs.GetBool("Explosive1Unlock") && PlayerPrefs.GetInt("eOnce1") == 0)
		{
			PlayerPrefs.SetInt("eOnce1", 1);
			CheckWhereToAllotExplosive(1);
		}
		if (PlayerPrefs.GetBool("Explosive2Unlock") && PlayerPrefs.GetInt("eOnce2") == 0)
		{
			PlayerPrefs.SetInt("eOnce2", 1);
			CheckWhereToAllotExplosive(2);
		}
		if (PlayerPrefs.GetBool("Explosive3Unlock") && PlayerPrefs.GetInt("eOnce3") == 0)
		{
			PlayerPrefs.SetInt("eOnce3", 1);
			CheckWhereToAllotExplosive(3);
		}
		if (PlayerPrefs.GetBool("Explosive4Unlock") && PlayerPrefs.GetInt("eOnce4") == 0)
		{
			PlayerPrefs.SetInt("eOnce4", 1);
			CheckWhereToAllotExplosive(4);
		}
	}

	/// <summary>
	/// Places explosiveId in the first slot from 1 to 4 whose flag is false, but only when no
	/// slot's stored id already equals it; every branch repeats that duplicate test. If all slots
	/// are full or a duplicate is found, nothing is written.
	/// </summary>
	private void CheckWhereToAllotExplosive(int explosiveId)
	{
		if (!PlayerPrefs.GetBool("ExplosiveSlot1Equip") && PlayerPrefs.GetInt("Slot1ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot2ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot3ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot4ExplosiveId") != explosiveId)
		{
			PlayerPrefs.SetInt("Slot1ExplosiveId", explosiveId);
			PlayerPrefs.SetBool("ExplosiveSlot1Equip", true);
			SlotsEquipManager();
			main.SavePlayerPrefs();
		}
		else if (!PlayerPrefs.GetBool("ExplosiveSlot2Equip") && PlayerPrefs.GetInt("Slot1ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot2ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot3ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot4ExplosiveId") != explosiveId)
		{
			PlayerPrefs.SetInt("Slot2ExplosiveId", explosiveId);
			PlayerPrefs.SetBool("ExplosiveSlot2Equip", true);
			SlotsEquipManager();
			main.SavePlayerPrefs();
		}
		else if (!PlayerPrefs.GetBool("ExplosiveSlot3Equip") && PlayerPrefs.GetInt("Slot1ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot2ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot3ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot4ExplosiveId") != explosiveId)
		{
			PlayerPrefs.SetInt("Slot3ExplosiveId", explosiveId);
			PlayerPrefs.SetBool("ExplosiveSlot3Equip", true);
			SlotsEquipManager();
			main.SavePlayerPrefs();
		}
		else if (!PlayerPrefs.GetBool("ExplosiveSlot4Equip") && PlayerPrefs.GetInt("Slot1ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot2ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot3ExplosiveId") != explosiveId && PlayerPrefs.GetInt("Slot4ExplosiveId") != explosiveId)
		{
			PlayerPrefs.SetInt("Slot4ExplosiveId", explosiveId);
			PlayerPrefs.SetBool("ExplosiveSlot4Equip", true);
			SlotsEquipManager();
			main.SavePlayerPrefs();
		}
	}

	private void SetAmmoText()
	{
		AmmoCountText.text = PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Ammo").ToString();
	}

	/// <summary>
	/// Same drawing as SlotsEquipManager. It runs from Start and UnlockAtStart before
	/// AutoSlotsEquipment, so stored slots appear even when nothing new gets equipped.
	/// </summary>
	private void AllotEquipSlots()
	{
		if (PlayerPrefs.GetBool("ExplosiveSlot1Equip"))
		{
			EquipSlot1_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlots[0].transform.GetChild(0).gameObject.SetActive(true);
			EquipSlot1_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot1ExplosiveId") - 1].GetComponent<Image>().sprite;
		}
		else
		{
			EquipSlot1_Icon.sprite = null;
			EquipSlot1_Icon.color = new Color(1f, 1f, 1f, 0f);
			EquipSlots[0].transform.GetChild(0).gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot2Equip"))
		{
			EquipSlot2_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlots[1].transform.GetChild(0).gameObject.SetActive(true);
			EquipSlot2_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot2ExplosiveId") - 1].GetComponent<Image>().sprite;
		}
		else
		{
			EquipSlot2_Icon.sprite = null;
			EquipSlot2_Icon.color = new Color(1f, 1f, 1f, 0f);
			EquipSlots[1].transform.GetChild(0).gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot3Equip"))
		{
			EquipSlot3_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlots[2].transform.GetChild(0).gameObject.SetActive(true);
			EquipSlot3_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot3ExplosiveId") - 1].GetComponent<Image>().sprite;
		}
		else
		{
			EquipSlot3_Icon.sprite = null;
			EquipSlot3_Icon.color = new Color(1f, 1f, 1f, 0f);
			EquipSlots[2].transform.GetChild(0).gameObject.SetActive(false);
		}
		if (PlayerPrefs.GetBool("ExplosiveSlot4Equip"))
		{
			EquiSlot4_Icon.color = new Color(1f, 1f, 1f, 1f);
			EquipSlots[3].transform.GetChild(0).gameObject.SetActive(true);
			EquiSlot4_Icon.sprite = Scrollview.TotalItems[PlayerPrefs.GetInt("Slot4ExplosiveId") - 1].GetComponent<Image>().sprite;
		}
		else
		{
			EquiSlot4_Icon.color = new Color(1f, 1f, 1f, 0f);
			EquiSlot4_Icon.sprite = null;
			EquipSlots[3].transform.GetChild(0).gameObject.SetActive(false);
		}
		main.SavePlayerPrefs();
	}

	/// <summary>
	/// Acts only when the unlock flag is now set. It turns the upgrade and ammo buttons on
	/// directly; the coin and cap variants are chosen only when ManageInfo next draws the unlocked
	/// layout.
	/// </summary>
	private void DoExplosiveUnlock()
	{
		if (PlayerPrefs.GetBool("Explosive" + ExplosiveId() + "Unlock"))
		{
			BuyExplosivesButton.SetActive(false);
			UpgradeButton.SetActive(true);
			BuyAmmoButton.SetActive(true);
			CommingSoonButton.SetActive(false);
		}
	}

	/// <summary>
	/// Raises the stored level by one and refreshes the bar. The price labels and max buttons
	/// change only on the next ManageInfo redraw.
	/// </summary>
	private void DoExplosiveUpgrade()
	{
		PrintExplosiveName("Explosive To Be Upgraded :: ");
		PlayerPrefs.SetInt("Explosive" + ExplosiveId() + "Uplevel", PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Uplevel") + 1);
		UpgradeImageLevel();
		main.SavePlayerPrefs();
	}

	/// <summary>
	/// Writes the stage and level the locked explosive needs. They are visible only for stage 1
	/// items, whose layout shows ObjectUnlockDescription.
	/// </summary>
	private void SetUnlockDescription()
	{
		UnlockStageNoText.text = main.ExplosivesUpgrades[ExplosiveId() - 1].Unlock_StageNo.ToString();
		UnlockLevelNoStage.text = main.ExplosivesUpgrades[ExplosiveId() - 1].Unlock_LevelNo.ToString();
	}

	/// <summary>
	/// Maps level L from 1 to 6 to a fill of about L/7, in steps of 0.142, and level 7 to a full
	/// bar; for example, level 3 gives 0.426. Any other level, including 0, leaves the fill from
	/// the previously shown item.
	/// </summary>
	private void UpgradeImageLevel()
	{
		switch (PlayerPrefs.GetInt("Explosive" + ExplosiveId() + "Uplevel"))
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
				UpgradeFillImage.fillAmount = 0.71f;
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
	/// Overwrites the stored damage for the selected explosive with the given table value and then
	/// asks main to save.
	/// </summary>
	private void SetDamageByEachUpgrade(int Damage)
	{
		PlayerPrefs.SetInt("Explosive" + ExplosiveId() + "Damage", Damage);
		main.SavePlayerPrefs();
	}

	private void PrintExplosiveName(string Message)
	{
	}
}
