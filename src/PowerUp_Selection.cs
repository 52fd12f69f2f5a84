/*
 * Switches on the power-ups chosen for up to four equipment slots when the object wakes, and
 * records which ones are live. Each slot's saved value is a 1-based index into
 * allPossiblePowerUps, and 0 or a missing value leaves the slot empty. The class keeps itself in a
 * static instance so other scripts can read activePowerups, which ends up sorted in ascending
 * index order.
 */
using UnityEngine;

public class PowerUp_Selection : MonoBehaviour
{
    public static PowerUp_Selection instance;
    public Powerup_GameObject[] allPossiblePowerUps;
    public System.Collections.Generic.List<int> activePowerups = new System.Collections.Generic.List<int>();

    void Awake()
    {
        // Set before the slot checks so other scripts find the instance as soon as this Awake has
        // run.
        instance = this;

        // Tutorial's-Stuff
        if (PreviewLabs.PlayerPrefs.GetInt("DynamiteTutorial", 0) == 0)
        {
            // Until the dynamite tutorial is marked done, slot 1 is forced to hold id 1, which
            // maps to allPossiblePowerUps[0], whatever was saved there before.
            PreviewLabs.PlayerPrefs.SetInt("Slot1ExplosiveId", 1);
        }

        if (PreviewLabs.PlayerPrefs.GetInt("Slot1ExplosiveId") > 0)
        {
            // Stored ids are 1-based, so each must fall between 1 and allPossiblePowerUps.Length.
            // For example, Slot2ExplosiveId = 3 activates element 2 and adds 2 to the list.
            allPossiblePowerUps[PreviewLabs.PlayerPrefs.GetInt("Slot1ExplosiveId") - 1].gameObject.SetActive(true);
            activePowerups.Add(PreviewLabs.PlayerPrefs.GetInt("Slot1ExplosiveId") - 1);
        }
        if (PreviewLabs.PlayerPrefs.GetInt("Slot2ExplosiveId") > 0)
        {
            allPossiblePowerUps[PreviewLabs.PlayerPrefs.GetInt("Slot2ExplosiveId") - 1].gameObject.SetActive(true);
            activePowerups.Add(PreviewLabs.PlayerPrefs.GetInt("Slot2ExplosiveId") - 1);
        }
        if (PreviewLabs.PlayerPrefs.GetInt("Slot3ExplosiveId") > 0)
        {
            allPossiblePowerUps[PreviewLabs.PlayerPrefs.GetInt("Slot3ExplosiveId") - 1].gameObject.SetActive(true);
            activePowerups.Add(PreviewLabs.PlayerPrefs.GetInt("Slot3ExplosiveId") - 1);
        }
        if (PreviewLabs.PlayerPrefs.GetInt("Slot4ExplosiveId") > 0)
        {
            allPossiblePowerUps[PreviewLabs.PlayerPrefs.GetInt("Slot4ExplosiveId") - 1].gameObject.SetActive(true);
            activePowerups.Add(PreviewLabs.PlayerPrefs.GetInt("Slot4ExplosiveId") - 1);
        }

        // Sorting makes the list order follow the index order rather than the slot order, so slots
        // holding ids 4, 1, 3 give [0, 2, 3]. If two slots hold the same id, its index appears
        // twice.
        activePowerups.Sort();
    }

}
