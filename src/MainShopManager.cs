/*
 * Keeps the shop's saved state: item tables set in the inspector, plus coin, potion, boost and
 * per-item keys in PlayerPrefs. Awake writes first-run defaults once. Start then loads the totals
 * into the shop labels and walks every weapon, explosive and defence, rewriting each key so it
 * exists and raising damage to the item's default. Purchases go through CheckRequiredCoins, and
 * every save ends in a Flush.
 */
using UnityEngine;
using PlayerPrefs = PreviewLabs.PlayerPrefs;
using System;

/// <summary>
/// Shop data for one weapon; entry i-1 of WeaponsUpgrades holds weapon number i. Only DefaultDamage
/// is read here, as the lowest damage a saved weapon may have.
/// </summary>
[Serializable]
public class WeaponUpgrade
{
    public string WeaponName;
    public string WeaponDescription;
    public int[] CoinsForUpgrades;
    public int[] DamageIncreaseByUpgrade;
    public int DefaultDamage;
    public int CoinsForAmmoAndClips;
    public int CoinsForBuyWeapon;
    public int AmmoIncrease;
    public int MaxAmmo;
    public int Unlock_StageNo;
    public int Unlock_LevelNo;
}

[Serializable]
public class ExplosivesUpgrades
{
    public string ExplosiveName;
    public string ExplosiveDescription;
    public int[] CoinsForUpgrades;
    public int[] DamageIncreaseByUpgrade;
    public int DefaultDamage;
    public int CoinsForAmmos;
    public int CointForBuyExplosive;
    public int AmmoIncrease;
    public int MaxAmmo;
    public int Unlock_StageNo;
    public int Unlock_LevelNo;
}

/// <summary>
/// Defence item data; unlike weapons and explosives it has no ammo fields.
/// </summary>
[Serializable]
public class DefenceUpgrades
{
    public string DefenceName;
    public string DefenceDescription;
    public int[] CoinsForUpgrades;
    public int[] DamageIncreaseByUpgrade;
    public int DefaultDamage;
    public int CoinsForBuyDefence;
    public int Unlock_StageNo;
    public int Unlock_LevelNo;
    public int NumberOfUpgrades;
    public bool isHelper;
}

public class MainShopManager : MonoBehaviour
{
   
    /// <summary>
    /// Slot counts set how many equip keys are kept, and Total counts set how many items are looped
    /// over. Each Total count must not exceed its upgrade array's length, or indexing fails.
    /// </summary>
    public int numberOfWeaponslots;
    public int numberOfExplosiveslots;
    public int numberofDefenceslots;
    public int numberOfTotalweapons;
    public int numberOfTotalexplosives;
    public int numberOfTotalDefence;

    /// <summary>
    /// When set, the inspector TotalCoins value overwrites the saved coins at Start.
    /// </summary>
    public bool isTesting;
    public int TotalCoins;
    [SerializeField]
    private int TotalPotions;
    [SerializeField]
    private int TotalBoosts; 

    public WeaponUpgrade[] WeaponsUpgrades;
    public ExplosivesUpgrades[] ExplosivesUpgrades;
    public DefenceUpgrades[] DefenceUpgrades;
    
    public static MainShopManager Instance;

    private void Awake()
    {
        Instance = this;
        PlayerPrefs.SetInt("S",1);
        // Defaults are written in Awake so they exist before Start reads the saved values.
        _SettingPlayerprefs();
    }
    private void Start()
    {
        Time.timeScale = 1;

        if (isTesting)
        {
            PlayerPrefs.SetInt("TotalCoins", TotalCoins);
        }

        TotalCoins = PlayerPrefs.GetInt("TotalCoins");

        // Writing back the value just read makes sure the key is stored, as 0 if it was never set.
        // Note that the boost key is TotalBoost.
        PlayerPrefs.SetInt("TotalPotions", PlayerPrefs.GetInt("TotalPotions"));
        TotalPotions = PlayerPrefs.GetInt("TotalPotions");

        PlayerPrefs.SetInt("TotalBoost", PlayerPrefs.GetInt("TotalBoost"));
        TotalBoosts = PlayerPrefs.GetInt("TotalBoost");

        ShopUiHandler.Instance.TotalCoinsText.text= PlayerPrefs.GetInt("TotalCoins").ToString();
        ShopUiHandler.Instance.TotalBoostText.text = PlayerPrefs.GetInt("TotalBoost").ToString();
        ShopUiHandler.Instance.TotalPotionsText.text = PlayerPrefs.GetInt("TotalPotions").ToString();

        PlayerPrefsUsedForWeapons();
        PlayerPrefsUsedForExplosives();
        PlayerPrefsUsedForDefence();

        PlayerPrefs.Flush();
    }

    void _SettingPlayerprefs()
    {
        // FirstTime reads 0 until this block sets it to 1. The block gives 2 potions, clip sizes
        // of 6, upgrade level 1 for every item and weapon 1 in slot 1.
        if (PlayerPrefs.GetInt("FirstTime") == 0)
        {
            PlayerPrefs.SetInt("TotalPotions", 2);
            PlayerPrefs.SetInt("ShotClipSize", 6);
            PlayerPrefs.SetInt("DoubleShotClipSize", 6);

            for (int i = 1; i <= numberOfTotalweapons; i++)
            {
                PlayerPrefs.SetInt("Weapon" + i.ToString() + "Uplevel", 1);
            }

            for (int i = 1; i <= numberOfTotalexplosives; i++)
            {
                PlayerPrefs.SetInt("Explosive" + i.ToString() + "Uplevel", 1);
            }

            for (int i = 1; i <= numberOfTotalDefence; i++)
            {
                PlayerPrefs.SetInt("Defence" + i.ToString() + "Uplevel", 1);
            }

            PlayerPrefs.SetInt("Slot1WeaponId", 1);

            SavePlayerPrefs();

            // The flag is written only after the defaults are flushed, so an interrupted run
            // repeats the defaults instead of skipping them.
            PlayerPrefs.SetInt("FirstTime", 1);
            SavePlayerPrefs();
        }
    }

    #region Setting Up default
    
    public void ShopExitButton()
    {
        SavePlayerPrefs();
    }

    void OnApplicationQuit()
    {
        SavePlayerPrefs();
    }

    void PlayerPrefsUsedForWeapons()
    {
        for (int i = 1; i <= numberOfTotalweapons; i++)
        {
            // Unlock keys are offset by one: for N weapons this touches Weapon2Unlock through
            // Weapon(N+1)Unlock.
            PlayerPrefs.SetBool("Weapon" + (i + 1).ToString() + "Unlock", PlayerPrefs.GetBool("Weapon" + (i + 1).ToString() + "Unlock"));
            PlayerPrefs.SetInt("Weapon" + i.ToString() + "Uplevel", PlayerPrefs.GetInt("Weapon" + i.ToString() + "Uplevel"));

            // Saved damage at or below the default is raised to it. With DefaultDamage 20, a
            // missing key (0) becomes 20, while a saved 35 is kept.
            if (PlayerPrefs.GetInt("Weapon" + i.ToString() + "Damage") <= WeaponsUpgrades[i - 1].DefaultDamage)
            {
                PlayerPrefs.SetInt("Weapon" + i.ToString() + "Damage", WeaponsUpgrades[i - 1].DefaultDamage);
            }

            // Weapon 1 keeps its ammo under ShotClipSize and weapon 6 under DoubleShotClipSize.
            // Every other weapon uses WeaponNAmmo.
            if (i == 1)
                PlayerPrefs.SetInt("ShotClipSize", PlayerPrefs.GetInt("ShotClipSize"));
            else if (i == 6)
                PlayerPrefs.SetInt("DoubleShotClipSize", PlayerPrefs.GetInt("DoubleShotClipSize"));
            else
                PlayerPrefs.SetInt("Weapon" + i.ToString() + "Ammo", PlayerPrefs.GetInt("Weapon" + i.ToString() + "Ammo"));
        }

        for (int i = 1; i <= numberOfWeaponslots; i++)
        {
            // Each slot keeps an equip flag and the id of the weapon in it.
            PlayerPrefs.SetBool("WeaponSlot" + i.ToString() + "Equip", PlayerPrefs.GetBool("WeaponSlot" + i.ToString() + "Equip"));
            PlayerPrefs.SetInt("Slot" + i.ToString() + "WeaponId", PlayerPrefs.GetInt("Slot" + i.ToString() + "WeaponId"));
        }

        SavePlayerPrefs();
    }

    void PlayerPrefsUsedForExplosives()
    {
        for (int i = 1; i <= numberOfTotalexplosives; i++)
        {
            PlayerPrefs.SetBool("Explosive" + i.ToString() + "Unlock", PlayerPrefs.GetBool("Explosive" + i.ToString() + "Unlock"));
            PlayerPrefs.SetInt("Explosive" + i.ToString() + "Uplevel", PlayerPrefs.GetInt("Explosive" + i.ToString() + "Uplevel"));

            if (PlayerPrefs.GetInt("Explosive" + i.ToString() + "Damage") <= ExplosivesUpgrades[i - 1].DefaultDamage)
            {
                PlayerPrefs.SetInt("Explosive" + i.ToString() + "Damage", ExplosivesUpgrades[i - 1].DefaultDamage);
            }

            PlayerPrefs.SetInt("Explosive" + i.ToString() + "Ammo", PlayerPrefs.GetInt("Explosive" + i.ToString() + "Ammo"));
        }

        for (int i = 1; i <= numberOfExplosiveslots; i++)
        {
            PlayerPrefs.SetBool("ExplosiveSlot" + i.ToString() + "Equip", PlayerPrefs.GetBool("ExplosiveSlot" + i.ToString() + "Equip"));
            PlayerPrefs.SetInt("Slot" + i.ToString() + "ExplosiveId", PlayerPrefs.GetInt("Slot" + i.ToString() + "ExplosiveId"));
        }

        SavePlayerPrefs();
    }

    void PlayerPrefsUsedForDefence()
    {
        for (int i = 1; i <= numberOfTotalDefence; i++)
        {
            PlayerPrefs.SetBool("Defence" + i.ToString() + "Unlock", PlayerPrefs.GetBool("Defence" + i.ToString() + "Unlock"));
            PlayerPrefs.SetInt("Defence" + i.ToString() + "Uplevel", PlayerPrefs.GetInt("Defence" + i.ToString() + "Uplevel"));

            // Defence items keep only unlock, level and damage, with the same damage floor as
            // weapons.
            if (PlayerPrefs.GetInt("Defence" + i.ToString() + "Damage") <= DefenceUpgrades[i - 1].DefaultDamage)
            {
                PlayerPrefs.SetInt("Defence" + i.ToString() + "Damage", DefenceUpgrades[i - 1].DefaultDamage);
            }
        }

        SavePlayerPrefs();
    }
    #endregion

    #region Total Coins And PlayerPrefs Management

    /// <summary>
    /// Changes only the in-memory total. SetTotalCoinPlayerPrefs must follow to save it and refresh
    /// the label.
    /// </summary>
    public void SetTotalCoins(int CoinsUsed)
    {
        TotalCoins -= CoinsUsed;
    }

    public void SetTotalCoinPlayerPrefs()
    {
        PlayerPrefs.SetInt("TotalCoins", TotalCoins);
        ShopUiHandler.Instance.TotalCoinsText.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        SavePlayerPrefs();
    }

    /// <summary>
    /// Spends only when the player can afford it. With 500 coins, a cost of 300 leaves 200, which
    /// is saved and shown, and returns true. A cost of 600 returns false and leaves coins
    /// unchanged. A cost equal to the total is allowed.
    /// </summary>
    public bool CheckRequiredCoins(int CoinsToBeUsed)
    {
        if (CoinsToBeUsed <= TotalCoins)
        {
            SetTotalCoins(CoinsToBeUsed);
            SetTotalCoinPlayerPrefs();
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region Save
    /// <summary>
    /// Every save path in this class, including shop exit and application quit, ends in this Flush.
    /// </summary>
    public void SavePlayerPrefs()
    {
        PlayerPrefs.Flush();
    }
    #endregion
}
