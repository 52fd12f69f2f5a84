/*
 * Holds the four throwable counts, loaded from saved prefs, shown on labels, and saved again after
 * every change. SelectPowerUpX reads the pressed UI button's Powerup_GameObject, checks the
 * matching count, and spawns a draggable copy. The ice power-up freezes every active spawner
 * monster for a saved duration, then melts and removes the oldest ice effect and unfreezes them.
 * UnFreezeForFire ends a freeze early through a second coroutine. The static isFiringAllow is
 * shared with other scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using PreviewLabs;

public class PlayerPowerup_Controller : MonoBehaviour
{
    public static PlayerPowerup_Controller instance;

    public static bool isFiringAllow = true;

    public GameObject spawnPosition;

    public Text dynamiteCountTxt, molotovCountTxt, iceburgCountTxt, gasolineCountTxt;
    public int dynamiteCount, molotovCount, iceburgCount, gasolineCount;

    GameObject _powerupButton;
    GameObject powerDragger;

    // Iceburger's
    public Transform iceburgLandingPosition;
    public GameObject iceburgEffect;
    public GameObject dynamiteEffect;
    int freezeDuration;
    IEnumerator freezeIEnumerator;
    [HideInInspector] public bool isFreezing = false;
    [HideInInspector] public bool isDropping = false;

    [HideInInspector] public bool stopFire = false;

    GameObject IceBurger;
    GameObject iceClone;

    public List<GameObject> iceburgEffectClone = new List<GameObject>();
    public List<GameObject> gasolineCurrentCan = new List<GameObject>();

    void Awake()
    {
        instance = this;

        // Firing starts off and Start re-enables it only when no panel is open. Scene objects run
        // Awake before Start, so a panel that sets isAnyPanel in Awake keeps it off.
        isFiringAllow = false;

        dynamiteCount = PreviewLabs.PlayerPrefs.GetInt("Explosive1Ammo");
        molotovCount = PreviewLabs.PlayerPrefs.GetInt("Explosive2Ammo");
        iceburgCount = PreviewLabs.PlayerPrefs.GetInt("Explosive3Ammo");
        gasolineCount = PreviewLabs.PlayerPrefs.GetInt("Explosive4Ammo");

        // Freeze length in seconds is read from the Explosive3Damage key, defaulting to 5.
        freezeDuration = PreviewLabs.PlayerPrefs.GetInt("Explosive3Damage", 5);

        dynamiteCountTxt.text = dynamiteCount.ToString();
        molotovCountTxt.text = molotovCount.ToString();
        iceburgCountTxt.text = iceburgCount.ToString();
        gasolineCountTxt.text = gasolineCount.ToString();
    }

    void Start()
    {
        if (!GamePanelManager.isAnyPanel)
        {
            isFiringAllow = true;
        }
    }

    public void SelectPowerUpX()
    {
        // Firing is switched off before the count checks, so it stays off even when the method
        // returns early.
        isFiringAllow = false;

        _powerupButton = EventSystem.current.currentSelectedGameObject;

        if (_powerupButton.GetComponent<Powerup_GameObject>().selectedPowerup == Powerup_GameObject.AllPowerups.Dynamite)
        {
            if (dynamiteCount <= 0)
                return;
        }
        else if (_powerupButton.GetComponent<Powerup_GameObject>().selectedPowerup == Powerup_GameObject.AllPowerups.Molotov)
        {
            if (molotovCount <= 0)
                return;
        }
        else if (_powerupButton.GetComponent<Powerup_GameObject>().selectedPowerup == Powerup_GameObject.AllPowerups.Iceburg)
        {
            // Ice can't be picked while a freeze is running or isDropping is set.
            if (iceburgCount <= 0 || isFreezing || isDropping)
                return;
        }
        else if (_powerupButton.GetComponent<Powerup_GameObject>().selectedPowerup == Powerup_GameObject.AllPowerups.Gasoline)
        {
            if (gasolineCount <= 0)
                return;
        }

        powerDragger = Instantiate(_powerupButton.GetComponent<Powerup_GameObject>().powerupObject, _powerupButton.transform.position, Quaternion.identity);

        powerDragger.GetComponent<Dragging_Controller>().StartPosition(spawnPosition);
    }

    void Update()
    {

    }

    /// <summary>
    /// Takes a signed change, for example -1 after a throw or a positive amount from a gift, and
    /// saves at once.
    /// </summary>
    public void DynamiteCounter(int _count)
    {
        dynamiteCount += _count;
        dynamiteCountTxt.text = dynamiteCount.ToString();

        PreviewLabs.PlayerPrefs.SetInt("Explosive1Ammo", dynamiteCount);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void MolotovCounter(int _count)
    {
        molotovCount += _count;
        molotovCountTxt.text = molotovCount.ToString();
        PreviewLabs.PlayerPrefs.SetInt("Explosive2Ammo", molotovCount);
        PreviewLabs.PlayerPrefs.Flush();

        // Adding molotovs also clears the static turnOffFire flag on Monster_Controller.
        Monster_Controller.turnOffFire = false;
        
    }

    public void IceBurgCounter(int _count)
    {
        iceburgCount += _count;
        iceburgCountTxt.text = iceburgCount.ToString();
        PreviewLabs.PlayerPrefs.SetInt("Explosive3Ammo", iceburgCount);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void GasolineCounter(int _count)
    {
        gasolineCount += _count;
        gasolineCountTxt.text = gasolineCount.ToString();
        PreviewLabs.PlayerPrefs.SetInt("Explosive4Ammo", gasolineCount);
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void StartIceBurging(Transform _origin)
    {
        IceBurger = Instantiate(iceburgEffect, _origin.position, Quaternion.identity);
    }

    /// <summary>
    /// iceburgEffectClone works as a queue: effects are appended and the oldest, at index 0, is
    /// melted and destroyed. The list must not be empty here.
    /// </summary>
    public void DestroyIceBurging()
    {
        iceClone = iceburgEffectClone[0];
        iceburgEffectClone.RemoveAt(0);
        Destroy(iceClone);
    }

    public void IceburgEffectHolder(GameObject _iceburg)
    {
        iceburgEffectClone.Add(_iceburg);
    }

    public void MeltIceburg()
    {
        iceburgEffectClone[0].GetComponent<Animator>().SetBool("UnFreeze", true);
    }

    public void FreezingCountdown()
    {
        // Keeps the coroutine handle so UnFreezeAllMonsters can stop this countdown.
        freezeIEnumerator = FreezeAllMonsters();
        StartCoroutine(freezeIEnumerator);
    }

    IEnumerator FreezeAllMonsters()
    {
        isFreezing = true;

        

                foreach (GameObject _obj in Monster_Spawner.activeWaveMonsters)
                {
                    _obj.GetComponent<Monster_Controller>().FreezeMe();
                }

                yield return new WaitForSeconds(freezeDuration);

                // Skipped when UnFreezeForFire has already ended the freeze, so the ice is not
                // melted twice.
                if (isFreezing)
                {
                    PlayerPowerup_Controller.instance.MeltIceburg();
                    yield return new WaitForSeconds(1f);
                    PlayerPowerup_Controller.instance.DestroyIceBurging();
                    isFreezing = false;

                    foreach (GameObject _obj in Monster_Spawner.activeWaveMonsters)
                    {
                        _obj.GetComponent<Monster_Controller>().UnFreezeMe();
                    }

                    PlayerPowerup_Controller.instance.isDropping = false;
                }
        
    }

    IEnumerator UnFreezeAllMonsters()
    {
        PlayerPowerup_Controller.instance.MeltIceburg();
        yield return new WaitForSeconds(1f);
        // The countdown is stopped after the one-second melt wait, then the same cleanup as the
        // normal end runs.
        StopCoroutine(freezeIEnumerator);
        PlayerPowerup_Controller.instance.DestroyIceBurging();
        isFreezing = false;

        foreach (GameObject _obj in Monster_Spawner.activeWaveMonsters)
        {
            _obj.GetComponent<Monster_Controller>().UnFreezeMe();
        }

        PlayerPowerup_Controller.instance.isDropping = false;
    }

    public void UnFreezeForFire()
    {
        // Turn Off isFreezing and Unfreeze All monsters along with melt the iceburg

        if (PlayerPowerup_Controller.instance.isFreezing)
        {
            StartCoroutine(PlayerPowerup_Controller.instance.UnFreezeAllMonsters());
        }
    }

    /// <summary>
    /// Routes the change to the counter matching the power-up's type. Types with no branch are
    /// ignored.
    /// </summary>
    public void RefreshCounterValues(int _value, Powerup_GameObject _powerup)
    {
        if (_powerup.selectedPowerup == Powerup_GameObject.AllPowerups.Dynamite)
        {
            DynamiteCounter(_value);
            return;
        }

        if (_powerup.selectedPowerup == Powerup_GameObject.AllPowerups.Molotov)
        {
            MolotovCounter(_value);
            return;
        }

        if (_powerup.selectedPowerup == Powerup_GameObject.AllPowerups.Iceburg)
        {
            IceBurgCounter(_value);
            return;
        }

        if (_powerup.selectedPowerup == Powerup_GameObject.AllPowerups.Gasoline)
        {
            GasolineCounter(_value);
            return;
        }
    }

    public void StopFireForFreeze()
    {
        if (GameManager.Instance.isMonstersOnFire)
        {
            Monster_Controller.turnOffFire = true;
        }
    }

    /// <summary>
    /// The list is cleared after the loop, since removing entries during foreach would throw.
    /// </summary>
    public void GasolineCanBlast()
    {
        foreach (GameObject _gasolineCan in gasolineCurrentCan)
        {
            _gasolineCan.GetComponent<GasolineController>().BlastGasoline();
            Destroy(_gasolineCan.gameObject);
        }

        gasolineCurrentCan.Clear();
    }
}
