/*
 * Turns a mystery gift box into a reward that flies to a spot in the HUD and is credited on
 * arrival. GenerateMysteryItem picks the reward, spawns its prefab under mysteryGiftParent and
 * records the target object. Tutorial flags take priority over the random draw, and the stored
 * LastGift key steers away from repeating the previous reward. GiftFlyEvent then switches off the
 * Animator and starts the flight that Update drives each frame. On arrival GiftReachedTarget
 * credits coins, weapon ammo or a powerup counter depending on the target's components, and the
 * box removes itself from GiftsManager's active list and is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiftBoxManager : MonoBehaviour
{
    /// <summary>
    /// Set by GiftFlyEvent; while it is true, Update moves the gift each frame.
    /// </summary>
    bool isReadyToFly;
    public Transform mysteryGiftParent;
    /// <summary>
    /// _gift and giftTarget are set by GenerateMysteryItem and must exist before the flight starts,
    /// because GiftFlying and GiftReachedTarget both read them.
    /// </summary>
    GameObject _gift;
    GameObject giftTarget;
    public GameObject[] CoinGift;
    public GameObject[] WeaponGifts;
    public GameObject[] PowerupGifts;
    int randomGift;
    int randomValue;
    public bool isReadyToCollect = true;
    /// <summary>
    /// Chance out of 100 for the random coin branch. Random.Range(1, 101) yields 1 to 100, so a
    /// value of 30 passes on rolls 1 through 30.
    /// </summary>
    [SerializeField][Range(1, 100)]
    int coinGiftProbability = 30;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (isReadyToFly)
        {
            GiftFlying();
        }
    }

    /// <summary>
    /// Disables the Animator and hands the gift's motion over to Update.
    /// </summary>
    public void GiftFlyEvent()
    {
        isReadyToFly = true;
        GetComponent<Animator>().enabled = false;
    }
    void GiftFlying()
    {
        // MoveTowards caps each step at 9 units per second of scaled time, so a gift 4.5 units
        // away arrives in about half a second. With timeScale at 0 it does not move.
        mysteryGiftParent.position = Vector2.MoveTowards(mysteryGiftParent.position, giftTarget.transform.position, Time.deltaTime * 9);
        // The sorting layers of the first grandchild's sprite and mesh are set to FrontMostLayer
        // every frame while the gift is flying.
        mysteryGiftParent.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName = "FrontMostLayer";
        mysteryGiftParent.GetChild(0).GetChild(1).GetComponent<MeshRenderer>().sortingLayerName = "FrontMostLayer";
        // Arrival means within 0.3 units. The reward is credited before Destroy, and Unity defers
        // destruction to the end of the frame, so the lines after it still run.
        if (Vector2.Distance(mysteryGiftParent.position, giftTarget.transform.position) <= 0.3f)
        {
            isReadyToFly = false;
            GiftReachedTarget();
            GiftsManager.Instance.activeGifts.Remove(gameObject);
            Destroy(gameObject);
            // The tutorial flags step from 1 to 2 here, matching the GenerateMysteryItem branches
            // that forced this gift, so each forced gift happens only once. Reaching the dynamite
            // gift also starts its tutorial.
            if(PreviewLabs.PlayerPrefs.GetInt("DynamiteTutorial") == 1)
            {
                PreviewLabs.PlayerPrefs.SetInt("DynamiteTutorial", 2);
                PreviewLabs.PlayerPrefs.Flush();
                TutorialManager.instance.StartDynamiteTutorial();
            }
            if(PreviewLabs.PlayerPrefs.GetInt("FreeCoinFirst") == 1)
            {
                PreviewLabs.PlayerPrefs.SetInt("FreeCoinFirst", 2);
                PreviewLabs.PlayerPrefs.Flush();
            }
        }
    }

    /// <summary>
    /// Priority order: the dynamite tutorial, then the first free coin, then a random coin roll,
    /// then a random weapon or powerup. LastGift holds the previous pick ("Coin", a weapon tag, or
    /// "P_" plus an index), and most branches refuse to repeat it and fall through to another gift.
    /// </summary>
    public void GenerateMysteryItem()
    {
        GameManager.Instance.MysteryGiftSound();
        if (PreviewLabs.PlayerPrefs.GetInt("DynamiteTutorial") == 1)
        {
            // The tutorial gift is the first active powerup's prefab, aimed at
            // allPossiblePowerUps[0].
            _gift = Instantiate(PowerupGifts[PowerUp_Selection.instance.activePowerups[0]], mysteryGiftParent.position, Quaternion.identity);
            giftTarget = PowerUp_Selection.instance.allPossiblePowerUps[0].gameObject;
        }
        else if (PreviewLabs.PlayerPrefs.GetInt("FreeCoinFirst") == 1)
        {
            _gift = Instantiate(CoinGift[0], mysteryGiftParent.position, Quaternion.identity);
            giftTarget = GiftsManager.Instance.coinBar.gameObject;
        }
        else if (UnityEngine.Random.Range(1, 101) <= coinGiftProbability && PreviewLabs.PlayerPrefs.GetString("LastGift") != "Coin")
        {
            _gift = Instantiate(CoinGift[0], mysteryGiftParent.position, Quaternion.identity);
            giftTarget = GiftsManager.Instance.coinBar.gameObject;
            PreviewLabs.PlayerPrefs.SetString("LastGift", "Coin");
        }
        else
        {
            // Integer Range excludes the maximum, so this gives 1 or 2, and the next roll gives 0
            // or 1.
            randomGift = UnityEngine.Random.Range(1, 3); //weapon=1, powerup=2
            if (randomGift == 1) //weaponAllGift
            {
                randomValue = UnityEngine.Random.Range(0, 2);
                // With weapon slots 2 and 3 both filled, a roll of 0 gives slot 3 and a roll of 1
                // gives slot 2, unless that was the last gift. Indexing example: a stored weapon
                // id of 4 selects WeaponGifts[2] and allPossibleWeapons[3].
                if (PreviewLabs.PlayerPrefs.GetString("LastGift") != "W_2_2" && PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") > 0 && PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") > 0 && randomValue == 0)
                {//3rd weapon gift
                    _gift = Instantiate(WeaponGifts[PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") - 2], mysteryGiftParent.position, Quaternion.identity);
                    giftTarget = Weapon_Selection.instance.allPossibleWeapons[PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") - 1].gameObject;
                    PreviewLabs.PlayerPrefs.SetString("LastGift", "W_2_2");
                }
                else if (PreviewLabs.PlayerPrefs.GetString("LastGift") != "W_2_1" && PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") > 0 && PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") > 0 && randomValue == 1)
                {//2nd weapon gift
                    _gift = Instantiate(WeaponGifts[PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") - 2], mysteryGiftParent.position, Quaternion.identity);
                    giftTarget = Weapon_Selection.instance.allPossibleWeapons[PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") - 1].gameObject;
                    PreviewLabs.PlayerPrefs.SetString("LastGift", "W_2_1");
                }
                else
                {
                    // With only one of slots 2 and 3 filled, that slot's weapon is given.
                    // randomValue is 0 or 1 here, so its part of the test passes on either roll.
                    // Otherwise a coin is given, or a powerup if the last gift was a coin.
                    if (PreviewLabs.PlayerPrefs.GetString("LastGift") != "W_1_0" && PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") > 0 && PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") == 0 && (randomValue == 0 || randomValue == 1))
                    {
                        _gift = Instantiate(WeaponGifts[PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") - 2], mysteryGiftParent.position, Quaternion.identity);
                        giftTarget = Weapon_Selection.instance.allPossibleWeapons[PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") - 1].gameObject;
                        PreviewLabs.PlayerPrefs.SetString("LastGift", "W_1_0");
                    }
                    else if (PreviewLabs.PlayerPrefs.GetString("LastGift") != "W_2_0" && PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") == 0 && PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") > 0 && (randomValue == 0 || randomValue == 1))
                    {
                        _gift = Instantiate(WeaponGifts[PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") - 2], mysteryGiftParent.position, Quaternion.identity);
                        giftTarget = Weapon_Selection.instance.allPossibleWeapons[PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") - 1].gameObject;
                        PreviewLabs.PlayerPrefs.SetString("LastGift", "W_2_0");
                    }
                    else if (PreviewLabs.PlayerPrefs.GetString("LastGift") != "Coin")
                    {
                        _gift = Instantiate(CoinGift[0], mysteryGiftParent.position, Quaternion.identity);
                        giftTarget = GiftsManager.Instance.coinBar.gameObject;
                        PreviewLabs.PlayerPrefs.SetString("LastGift", "Coin");
                    }
                    else
                    {
                        // A powerup index is drawn over activePowerups. A powerup is given only if
                        // some explosive slot id is above 0 and the index differs from the last
                        // one; otherwise a coin is given.
                        randomValue = UnityEngine.Random.Range(0, PowerUp_Selection.instance.activePowerups.Count);
                        if (PreviewLabs.PlayerPrefs.GetInt("Slot1ExplosiveId") > 0 || PreviewLabs.PlayerPrefs.GetInt("Slot2ExplosiveId") > 0 || PreviewLabs.PlayerPrefs.GetInt("Slot3ExplosiveId") > 0 || PreviewLabs.PlayerPrefs.GetInt("Slot4ExplosiveId") > 0)
                        {
                            if (PreviewLabs.PlayerPrefs.GetString("LastGift") != "P_" + randomValue)
                            {
                                _gift = Instantiate(PowerupGifts[PowerUp_Selection.instance.activePowerups[randomValue]], mysteryGiftParent.position, Quaternion.identity);
                                giftTarget = PowerUp_Selection.instance.allPossiblePowerUps[PowerUp_Selection.instance.activePowerups[randomValue]].gameObject;
                                PreviewLabs.PlayerPrefs.SetString("LastGift", "P_" + randomValue);
                            }
                            else
                            {
                                _gift = Instantiate(CoinGift[0], mysteryGiftParent.position, Quaternion.identity);
                                giftTarget = GiftsManager.Instance.coinBar.gameObject;
                                PreviewLabs.PlayerPrefs.SetString("LastGift", "Coin");
                            }
                        }
                        else
                        {
                            _gift = Instantiate(CoinGift[0], mysteryGiftParent.position, Quaternion.identity);
                            giftTarget = GiftsManager.Instance.coinBar.gameObject;
                            PreviewLabs.PlayerPrefs.SetString("LastGift", "Coin");
                        }
                    }
                }
            }

            else
            //PowerUpGift
            {
                // Same powerup rule as the weapon fallback: no explosive slot, or a repeat of the
                // last index, gives a coin instead.
                randomValue = UnityEngine.Random.Range(0, PowerUp_Selection.instance.activePowerups.Count);
                if (PreviewLabs.PlayerPrefs.GetInt("Slot1ExplosiveId") > 0 || PreviewLabs.PlayerPrefs.GetInt("Slot2ExplosiveId") > 0 || PreviewLabs.PlayerPrefs.GetInt("Slot3ExplosiveId") > 0 || PreviewLabs.PlayerPrefs.GetInt("Slot4ExplosiveId") > 0)
                {
                    if (PreviewLabs.PlayerPrefs.GetString("LastGift") != "P_" + randomValue)
                    {
                        _gift = Instantiate(PowerupGifts[PowerUp_Selection.instance.activePowerups[randomValue]], mysteryGiftParent.position, Quaternion.identity);
                        giftTarget = PowerUp_Selection.instance.allPossiblePowerUps[PowerUp_Selection.instance.activePowerups[randomValue]].gameObject;
                        PreviewLabs.PlayerPrefs.SetString("LastGift", "P_" + randomValue);
                    }
                    else
                    {
                        _gift = Instantiate(CoinGift[0], mysteryGiftParent.position, Quaternion.identity);
                        giftTarget = GiftsManager.Instance.coinBar.gameObject;
                        PreviewLabs.PlayerPrefs.SetString("LastGift", "Coin");
                    }
                }
                else
                {
                    _gift = Instantiate(CoinGift[0], mysteryGiftParent.position, Quaternion.identity);
                    giftTarget = GiftsManager.Instance.coinBar.gameObject;
                    PreviewLabs.PlayerPrefs.SetString("LastGift", "Coin");
                }
            }
        }
        // The spawned gift is parented under mysteryGiftParent so it moves with it during the
        // flight, and every LastGift choice made above is flushed to storage.
        _gift.transform.parent = mysteryGiftParent;
        PreviewLabs.PlayerPrefs.Flush();
    }

    #region After Effects
    /// <summary>
    /// The reward depends on the gift's MysteryGift type and the target's components. Coins add
    /// countValue to both collected and looted coins. A Weapon_Manager target gains countValue in
    /// its counter, and the player checks whether a reload is needed. A Powerup_GameObject target
    /// gains its counter and plays a popup.
    /// </summary>
    void GiftReachedTarget()
    {
        GameManager.Instance.GiftReachedSound();
        MysteryGift giftReachedGiftScript = _gift.GetComponent<MysteryGift>();
        Weapon_Manager weaponToAddGift = giftTarget.GetComponent<Weapon_Manager>();
        if (giftReachedGiftScript.mysteryGift == MysteryGift.AllMysteryGifts.Coin)
        {
            CoinManager.instance.CollectCoins(giftReachedGiftScript.countValue);
            CoinManager.instance.LootCoins(giftReachedGiftScript.countValue);
        }
        else if (weaponToAddGift != null)
        {
            weaponToAddGift.RefreshCounter_Gift(giftReachedGiftScript.countValue, weaponToAddGift);
            ThePlayer_Controller.Instance.IsReloadNeed(weaponToAddGift.selectedWeapon);
        }
        else if (giftTarget.GetComponent<Powerup_GameObject>() != null)
        {
            PlayerPowerup_Controller.instance.RefreshCounterValues(giftReachedGiftScript.countValue, giftTarget.GetComponent<Powerup_GameObject>());
            PopupAnimation.instance.PopupEffect(giftTarget);
        }
    }

    /// <summary>
    /// Turns on the first child's 3D BoxCollider.
    /// </summary>
    void ActivateCollider()
    {
        transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
    }
    #endregion After Effects
}
