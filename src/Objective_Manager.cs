/*
 * Fills the pre-level objective panel. Each monster icon whose GameObject name is a key in the
 * spawner's per-monster totals is shown with its count, and its sprite and count are recorded in
 * levelMonsters. The panel also shows weapons equipped in the three saved slots with their ammo
 * counts. isAnyPanel stays true from Awake until ObjectPanel_Close clears it.
 */
using UnityEngine;
using UnityEngine.UI;
using PreviewLabs;

public class Objective_Manager : MonoBehaviour
{

    public static Objective_Manager Instance;

    public Text stageNum;
    public Text levelNum;

    public GameObject[] monstersArray;
    public GameObject[] weaponArray;

    MonsterDictionary monsterDict;

    public LevelMonsterDictionary levelMonsters;

    void Awake()
    {
        Instance = this;

        // Relies on Monster_Spawner.instance already being assigned. The keys are monster
        // uniqueIDs, matched against icon names.
        monsterDict = Monster_Spawner.instance.allMonsterOfWave;

        GamePanelManager.isAnyPanel = true;
    }

    void Start()
    {
        stageNum.text = "01";
        // The "00" format pads single digits, so level 7 shows "07".
        levelNum.text = TheLevel.LevelNumber.ToString("00");

        CheckObjectiveMonsters();
        CheckAvailableWeapon();
    }

    void CheckObjectiveMonsters()
    {
        for (int i = 0; i < monstersArray.Length; i++)
        {
            if (monsterDict.ContainsKey(monstersArray[i].name))
            {
                monstersArray[i].SetActive(true);

                levelMonsters.Add(monstersArray[i].GetComponent<Image>().sprite, monsterDict[monstersArray[i].name]);

                // The icon named "08" shows "BOSS" instead of a count.
                if (monstersArray[i].name == "08")
                {
                    monstersArray[i].transform.GetChild(0).GetComponent<Text>().text = "BOSS";
                }
                else
                {
                    monstersArray[i].transform.GetChild(0).GetComponent<Text>().text = "x" + monsterDict[monstersArray[i].name];
                }
            }
        }
    }

    void CheckAvailableWeapon()
    {
        // Saved IDs are one-based, so ID n shows weaponArray[n-1] and 0 means an empty slot. Slot
        // 1 defaults to 1, so weaponArray[0] shows when nothing is saved. Slots 2 and 3 default to
        // empty.
        if (PreviewLabs.PlayerPrefs.GetInt("Slot1WeaponId", 1) > 0)
        {
            weaponArray[PreviewLabs.PlayerPrefs.GetInt("Slot1WeaponId", 1) - 1].gameObject.SetActive(true);
        }

        if (PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") > 0)
        {
            weaponArray[PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") - 1].gameObject.SetActive(true);
        }

        if (PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") > 0)
        {
            weaponArray[PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") - 1].gameObject.SetActive(true);
        }

        // Ammo labels sit at fixed array indexes 1 to 3, each in the icon's second child.
        weaponArray[1].transform.GetChild(1).GetComponent<Text>().text = "x" + ThePlayer_Controller.Instance.uzigunBulletCount;
        weaponArray[2].transform.GetChild(1).GetComponent<Text>().text = "x" + ThePlayer_Controller.Instance.m16gunBulletCount;
        weaponArray[3].transform.GetChild(1).GetComponent<Text>().text = "x" + ThePlayer_Controller.Instance.machinegunBulletCount;
    }

    public void ObjectPanel_Close()
    {
        GamePanelManager.isAnyPanel = false;
    }
}
