/*
 * Runs the shop scene's top-level UI: a four-tab window switcher, currency panels, a first-visit
 * tutorial chain and the item-unlock popup. Awake shows the Weapons tab silently. While
 * Stage1ClearLevel is at most 1, Start resumes the tutorial at the first step whose saved "Done"
 * flag is missing. Steps advance through tab clicks handled in WindowSelection and through the
 * CloseTut coroutines, which save and flush their flags so a step does not repeat.
 * ItemUnlockModule and Update together show an unlocked item and fly its icon to its new equip
 * slot.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using PreviewLabs;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class ShopUiHandler : MonoBehaviour
{
    public GameObject WeaponsWindow;
    public GameObject ExplosivesWindow;
    public GameObject DefenceWindow;
    public GameObject EssentialsWindow;
    public Text TotalCoinsText;
    public Text TotalBoostText;
    public Text TotalPotionsText;

    public Image WeaponSelctionImage;
    public Image ExplosivesSelectionImage;
    public Image DefenceSelectionImage;
    public Image EssentialSelectionImage;
    public Sprite WeaponSelectedSprite;
    public Sprite WeaponSimpleSprite;
    public Sprite ExplosiveSelectedSprite;
    public Sprite ExplosiveSimpleSprite;
    public Sprite DefenceSelectedSprite;
    public Sprite DefenceSimpleSprite;
    public Sprite EssentialSelectedSprite;
    public Sprite EssentialSimpleSprite;
    public GameObject CoinsInAppPanel;
    public GameObject BoostInAppPanel;
    public GameObject PotionsInAppPanel;
    public static ShopUiHandler Instance;

    public Animator mapButtonAnim;
    bool isFromAwake;

    [Header("TutorialStuff")]
    public GameObject tutorialPanel;
    public GameObject tutorialBG;
    public GameObject defaultInstruction;
    public GameObject[] tutorials;

    //ITEM UNLOCK MODULE
    [Header("ItemUnlock")]
    public GameObject itemUnlockPanel;
    [Header("ItemUnlock")]
    public GameObject iUP;
    public Text itemUnlockTitle;
    public Text itemUnlockName;
    GameObject currentSlot;
    string currentTitleName;
    void Awake()
    {
        Instance = this;
        ConvertButtonToSimple();
        AllWindowsOf();
        // Must be set just before the call below so the initial tab selection plays no button
        // sound; that call clears it again, so every later tab click plays the sound.
        isFromAwake = true;
        WindowSelection("Weapons");
    }
    void OnEnable()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        // Reaches the managers through the window objects, which Awake has already deactivated;
        // GetComponent still finds components on inactive objects.
        ExplosivesWindow.GetComponent<ExplosivesManager>().UnlockAtStart();
        DefenceWindow.GetComponent<DefenceManager>().UnlockAtStart();

        // Only one step starts, checked in order. With the intro done, 250 coins and no step flags
        // saved, the 300 test fails and the 200 test starts the explosive step; with 150 coins the
        // defence step starts instead. If every flag is Done, the panel is hidden.
        if (PlayerPrefs.GetInt("Stage1ClearLevel") <= 1)
        {
            if (PlayerPrefs.GetString("ShopTutorial") != "Done")
            {
                StartCoroutine(StartTutorialForShop());
            }
            else if (PlayerPrefs.GetInt("TotalCoins") >= 300 && PlayerPrefs.GetString("ShopTutorial_1") != "Done")
            {
                StartCoroutine(StartTutorialForShop_WeaponUpgrade());
            }
            else if (PlayerPrefs.GetInt("TotalCoins") >= 200 && PlayerPrefs.GetString("ShopTutorial_2") != "Done")
            {
                StartCoroutine(StartTutorialForShop_ExplosiveWindow());
            }
            else if (PlayerPrefs.GetString("ShopTutorial_3") != "Done")
            {
                StartCoroutine(StartTutorialForShop_DefenceWindow());
            }
            else if (PlayerPrefs.GetString("ShopTutorial_4") != "Done")
            {
                StartCoroutine(StartTutorialForShop_EssentailWindow());
            }
            else
            {
                tutorialPanel.SetActive(false);
            }
        }
    }
    #region New Tutorial Stuff

    /// <summary>
    /// Intro step: flashes the background and shows the default instruction for 3.8 s, then saves
    /// ShopTutorial. It chains to the weapon-upgrade step when the player has at least 200 coins
    /// and otherwise hides the panel.
    /// </summary>
    public IEnumerator StartTutorialForShop()
    {
        tutorialPanel.SetActive(true);
        tutorialBG.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        tutorialBG.SetActive(true);
        defaultInstruction.SetActive(true);
        yield return new WaitForSeconds(3.8f);
        tutorialBG.SetActive(false);
        defaultInstruction.SetActive(false);
        PlayerPrefs.SetString("ShopTutorial", "Done");
        PlayerPrefs.Flush();
        if (PlayerPrefs.GetInt("TotalCoins") >= 200)
        {
            StartCoroutine(StartTutorialForShop_WeaponUpgrade());
        }
        else
        {
            tutorialPanel.SetActive(false);
        }
    }
    IEnumerator StartTutorialForShop_WeaponUpgrade()
    {
        if (PlayerPrefs.GetString("ShopTutorial_1") != "Done")
        {
            tutorialPanel.SetActive(true);
            tutorialBG.SetActive(false);
            yield return new WaitForSeconds(1f);
            tutorials[0].SetActive(true);
            tutorialBG.SetActive(true);
            // Clones the upgrade button into the tutorial overlay. worldPositionStays true keeps
            // the clone at the real button's world position, and SetAsFirstSibling draws it
            // beneath the overlay's other children.
            Instantiate(WeaponsManager.Instance.UpgradeButton, tutorials[0].transform, true).transform.SetAsFirstSibling();
        }
    }
    /// <summary>
    /// Ends the weapon-upgrade step. It saves and flushes ShopTutorial_1 before any wait, so
    /// leaving during the messages below still counts the step as done, then chains to the
    /// explosive-tab step.
    /// </summary>
    public IEnumerator CloseTut01()
    {
        PlayerPrefs.SetString("ShopTutorial_1", "Done");
        PlayerPrefs.Flush();
        tutorials[0].SetActive(false);

        yield return new WaitForSeconds(0.2f);
        // Rewrites the shared instruction text, which must be on the first child of
        // defaultInstruction.
        defaultInstruction.transform.GetChild(0).transform.GetComponent<Text>().text = "Great Start!";
        defaultInstruction.SetActive(true);

        yield return new WaitForSeconds(2f);

        tutorialBG.SetActive(false);
        defaultInstruction.SetActive(false);

        tutorialPanel.SetActive(false);

        StartCoroutine(StartTutorialForShop_ExplosiveWindow());
    }
    /// <summary>
    /// Only points at the Explosives tab; the ammo step that follows is started by WindowSelection
    /// when that tab is opened.
    /// </summary>
    IEnumerator StartTutorialForShop_ExplosiveWindow()
    {
        if (PlayerPrefs.GetString("ShopTutorial_2") != "Done")
        {
            tutorialPanel.SetActive(true);
            tutorialBG.SetActive(false);
            defaultInstruction.SetActive(false);
            yield return new WaitForSeconds(1f);
            tutorialBG.SetActive(true);
            tutorials[1].SetActive(true);
        }
    }
    /// <summary>
    /// Has no flag check of its own; WindowSelection gates it on ShopTutorial_2, at least 200 coins
    /// and the stage level.
    /// </summary>
    IEnumerator StartTutorialForShop_ExplosiveAmmo()
    {
        tutorialPanel.SetActive(true);
        tutorialBG.SetActive(false);
        defaultInstruction.SetActive(false);
        yield return new WaitForSeconds(1f);
        tutorialBG.SetActive(true);
        tutorials[2].SetActive(true);
        Instantiate(ExplosivesManager.Instance.BuyAmmoButton, tutorials[2].transform, true).transform.SetAsFirstSibling();
        
    }
    /// <summary>
    /// Ends the ammo step and starts the defence-tab step after the congratulation message.
    /// </summary>
    public IEnumerator CloseTut02()
    {
        PlayerPrefs.SetString("ShopTutorial_2", "Done");
        PlayerPrefs.Flush();
        tutorials[2].SetActive(false);
        tutorialBG.SetActive(false);

        yield return new WaitForSeconds(0.3f);
        tutorialBG.SetActive(true);
        defaultInstruction.transform.GetChild(0).transform.GetComponent<Text>().text = "All Hail the Warrior!";
        defaultInstruction.SetActive(true);

        yield return new WaitForSeconds(2.5f);

        tutorialBG.SetActive(false);
        defaultInstruction.SetActive(true);

        tutorialPanel.SetActive(false);

        StartCoroutine(StartTutorialForShop_DefenceWindow());
    }
    IEnumerator StartTutorialForShop_DefenceWindow()
    {
        if (PlayerPrefs.GetString("ShopTutorial_3") != "Done")
        {
            tutorialPanel.SetActive(true);
            tutorialBG.SetActive(false);
            defaultInstruction.SetActive(false);
            yield return new WaitForSeconds(1f);
            tutorialBG.SetActive(true);
            tutorials[3].SetActive(true);
            // This step marks itself Done as soon as it is shown, not on completion, so Start
            // skips it next time even if the tab was never opened.
            PlayerPrefs.SetString("ShopTutorial_3", "Done");
            PlayerPrefs.Flush();
        }
    }
    IEnumerator StartTutorialForShop_EssentailWindow()
    {
        if (PlayerPrefs.GetString("ShopTutorial_4") != "Done")
        {
            tutorialPanel.SetActive(true);
            tutorialBG.SetActive(false);
            defaultInstruction.SetActive(false);
            yield return new WaitForSeconds(1f);
            tutorialBG.SetActive(true);
            tutorials[4].SetActive(true);
            PlayerPrefs.SetString("ShopTutorial_4", "Done");
            PlayerPrefs.Flush();
        }
    }
    IEnumerator StartTutorialForShop_Close()
    {
        // Final step, reached from the Essentials tab. It shows a closing message, then saves
        // ShopTutorial_5 and sets the map button animator's FirstTime bool.
        if (PlayerPrefs.GetString("ShopTutorial_5") != "Done")
        {
            tutorialPanel.SetActive(true);
            tutorialBG.SetActive(false);
            defaultInstruction.SetActive(false);
            yield return new WaitForSeconds(1.7f);
            tutorialBG.SetActive(true);
            defaultInstruction.SetActive(true);
            defaultInstruction.transform.GetChild(0).transform.GetComponent<Text>().text = "Now show those Monsters who you are. \n Best of luck!";
            yield return new WaitForSeconds(3.85f);
            tutorialPanel.SetActive(false);
            PlayerPrefs.SetString("ShopTutorial_5", "Done");
            PlayerPrefs.Flush();
            mapButtonAnim.SetBool("FirstTime", true);
        }
    }
    #endregion

    /// <summary>
    /// Tab names must be exactly Weapons, Explosives, Defence or Essentials; any other name leaves
    /// every window hidden and every tab sprite plain. Each call first resets all tabs, so at most
    /// one window is open after it returns.
    /// </summary>
    public void WindowSelection(string Name)
    {
        if (isFromAwake)
        {
            isFromAwake = false;
        }
        else
        {
            SoundManager.Instance.PlayButtonSound();
        }

        ConvertButtonToSimple();
        AllWindowsOf();
        switch (Name)
        {
            case "Weapons":
                WeaponSelctionImage.sprite = WeaponSelectedSprite;
                WeaponsWindow.SetActive(true);
                break;
            case "Explosives":
                ExplosivesSelectionImage.sprite = ExplosiveSelectedSprite;
                ExplosivesWindow.SetActive(true);
                // Advances the tutorial only while ShopTutorial_2 is unset, coins are at least 200
                // and Stage1ClearLevel is at most 1. The tab's pointer overlay is hidden before
                // the ammo step starts.
                if (PlayerPrefs.GetString("ShopTutorial_2") != "Done" && PlayerPrefs.GetInt("TotalCoins") >= 200 && PlayerPrefs.GetInt("Stage1ClearLevel") <= 1)
                {
                    tutorials[1].SetActive(false);
                    tutorialBG.SetActive(false);
                    StartCoroutine(StartTutorialForShop_ExplosiveAmmo());
                }
                break;
            case "Defence":
                DefenceSelectionImage.sprite = DefenceSelectedSprite;
                DefenceWindow.SetActive(true);
                // Checks ShopTutorial_4, the flag of the essentials step started here, and hides
                // the defence pointer first.
                if (PlayerPrefs.GetString("ShopTutorial_4") != "Done" && PlayerPrefs.GetInt("Stage1ClearLevel") <= 1)
                {
                    tutorials[3].SetActive(false);
                    tutorialBG.SetActive(false);
                    StartCoroutine(StartTutorialForShop_EssentailWindow());
                }
                break;
            case "Essentials":
                EssentialSelectionImage.sprite = EssentialSelectedSprite;
                EssentialsWindow.SetActive(true);
                // Likewise checks the flag of the closing step it starts.
                if (PlayerPrefs.GetString("ShopTutorial_5") != "Done" && PlayerPrefs.GetInt("Stage1ClearLevel") <= 1)
                {
                    tutorials[4].SetActive(false);
                    tutorialBG.SetActive(false);
                    StartCoroutine(StartTutorialForShop_Close()); 
                }
                break;
        }
    }
    void ConvertButtonToSimple()
    {
        WeaponSelctionImage.sprite = WeaponSimpleSprite;
        ExplosivesSelectionImage.sprite = ExplosiveSimpleSprite;
        DefenceSelectionImage.sprite = DefenceSimpleSprite;
        EssentialSelectionImage.sprite = EssentialSimpleSprite;

    }
    void AllWindowsOf()
    {
        WeaponsWindow.SetActive(false);
        ExplosivesWindow.SetActive(false);
        DefenceWindow.SetActive(false);
        EssentialsWindow.SetActive(false);
    }
    /// <summary>
    /// Plays the click, requests an interstitial ad, then loads MainMenu through LoadingManager, in
    /// that order.
    /// </summary>
    public void MainMenuButtonFn()
    {
        SoundManager.Instance.PlayButtonSound();
        AdsManager.Instance.GameInterestitialAds();
        LoadingManager.Instance.LoadNewScene("MainMenu");
    }
    public void GotoLevelSelection()
    {
        SoundManager.Instance.PlayButtonSound();
        LoadingManager.Instance.LoadNewScene("LevelSelection");
    }
    public void ActivateInAppCoinPanel()
    {
        SoundManager.Instance.PlayUpgradeErrorSound();
        CoinsInAppPanel.SetActive(true);
    }

    public void PlayErrorSound()
    {
        SoundManager.Instance.PlayUpgradeErrorSound();
    }
    public void PlayButtonSound()
    {
        SoundManager.Instance.PlayButtonSound();
    }
    #region ItemUnlockCalculation
    /// <summary>
    /// Must be run with StartCoroutine. The title selects the manager: only Weapon, Explosive and
    /// Defense (spelled with an s) hide and later restore that manager's unlock sprite and supply
    /// an equip slot. Any other title shows the panel but leaves currentSlot unchanged.
    /// </summary>
    public IEnumerator ItemUnlockModule(string _itemName, Sprite _itemSprite, string _itemTitle)
    {
        yield return new WaitForSeconds(0.1f);

        currentTitleName = _itemTitle;

        if (_itemTitle == "Weapon")
        {
            WeaponsManager.Instance.DisableSpriteForUnlockItem();
        }
        else if(_itemTitle == "Explosive")
        {
            ExplosivesManager.Instance.DisableSpriteForUnlockItem();
        }
        else if(_itemTitle == "Defense")
        {
            DefenceManager.Instance.DisableSpriteForUnlockItem();
        }

        yield return new WaitForSeconds(0.6f);
        itemUnlockPanel.SetActive(true);
        itemUnlockName.text = _itemName;
        iUP.GetComponent<Image>().sprite = _itemSprite;
        // For example, title Weapon gives "New Weapon Unlocked".
        itemUnlockTitle.text = "New " + _itemTitle + " Unlocked";

        yield return new WaitForSeconds(3f);

        // After the 3 s display, releases the manual scroll target so the list returns to snapping
        // to the nearest item. It acts on whichever handler last set the static instance.
        ScrollViewHandler.instance.CloseManualLerp();

        if (_itemTitle == "Weapon")
        {
            currentSlot = WeaponsManager.Instance.NewEquipSlot();
            
        }
        else if (_itemTitle == "Explosive")
        {
            currentSlot = ExplosivesManager.Instance.NewEquipSlot();
        }
        else if (_itemTitle == "Defense")
        {
            currentSlot = DefenceManager.Instance.NewEquipSlot();
        }
    }
    /// <summary>
    /// Drives the closing flight once ItemUnlockAnim.startClosing is set: the icon moves toward
    /// currentSlot at 1300 units per second. Within 0.3 units the flag is cleared, the panel
    /// background turns fully transparent, the manager's sprite is restored and the icon is hidden.
    /// </summary>
    void Update()
    {
        if (ItemUnlockAnim.startClosing && currentSlot != null)
        {
            iUP.transform.position = Vector3.MoveTowards(iUP.transform.position, currentSlot.transform.position, Time.deltaTime * 1300f);

            // Vector2.Distance drops z, so only the gap in the screen plane counts.
            if (Vector2.Distance(iUP.transform.position, currentSlot.transform.position) <= 0.3f)
            {
                ItemUnlockAnim.startClosing = false;
                itemUnlockPanel.GetComponent<Image>().color = new Color(1, 1, 1, 0f);
                if (currentTitleName == "Weapon")
                {
                    WeaponsManager.Instance.EnableSpriteForUnlockItem();
                }
                else if (currentTitleName == "Explosive")
                {
                    ExplosivesManager.Instance.EnableSpriteForUnlockItem();
                }
                else if (currentTitleName == "Defense")
                {
                    DefenceManager.Instance.EnableSpriteForUnlockItem();
                }
                iUP.SetActive(false);
            }
        }
        
        else if (ItemUnlockAnim.startClosing && currentSlot == null)
        {
            StartCoroutine(CloseItemPanelIfNoSlot());
        }
    }
    IEnumerator CloseItemPanelIfNoSlot()
    {
        yield return new WaitForSeconds(2f);
        ItemUnlockAnim.startClosing = false;
        itemUnlockPanel.SetActive(false);
    }
    public void CloseUnlockPanel()
    {
        itemUnlockPanel.SetActive(false);
    }
    #endregion
}
