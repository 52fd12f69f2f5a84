/*
 * Activates the weapon buttons saved in three slots and switches the player's weapon when a
 * different button is clicked. Awake runs Init before Start sets the first array entry as both
 * selectedWeapon and currentWeapon. CurrentSelectedWeapon then compares the clicked button with
 * currentWeapon to decide between switching weapons and showing the magazine.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Weapon_Selection : MonoBehaviour
{

    public static Weapon_Selection instance;

    public Weapon_Manager[] allPossibleWeapons;
    [HideInInspector]
    public Weapon_Manager selectedWeapon;

    /// <summary>
    /// Weapon last switched to; comparing it with selectedWeapon separates a new pick from a repeat
    /// click on the same button.
    /// </summary>
    Weapon_Manager currentWeapon;

    public GameObject bullet_prefab;

    [SerializeField]
    private AudioClip switchingSfx_clip;
    [SerializeField]
    [Range(0f, 1f)]
    private float switchingSfx_volume = 1f;

    void Awake()
    {
        instance = this;
        Init();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Default First selected Weapon
        selectedWeapon = allPossibleWeapons[0];
        currentWeapon = selectedWeapon;

    }

    void Init()
    {
        // Saved ids are 1-based and 0 means an empty slot. Slot 1 falls back to 1, so with nothing
        // saved index 0 is activated. A saved Slot2WeaponId of 3 activates index 2.
        if (PreviewLabs.PlayerPrefs.GetInt("Slot1WeaponId", 1) > 0)
        {
            // 0 based index
            allPossibleWeapons[PreviewLabs.PlayerPrefs.GetInt("Slot1WeaponId", 1) - 1].gameObject.SetActive(true);
        }

        if (PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") > 0)
        {
            // 0 based index
            allPossibleWeapons[PreviewLabs.PlayerPrefs.GetInt("Slot2WeaponId") - 1].gameObject.SetActive(true);
        }

        if (PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") > 0)
        {
            // 0 based index
            allPossibleWeapons[PreviewLabs.PlayerPrefs.GetInt("Slot3WeaponId") - 1].gameObject.SetActive(true);
        }

    }//   Init()


    public void CurrentSelectedWeapon()
    {

        // Default State

        selectedWeapon.weaponMagazine.SetActive(false);

        selectedWeapon.gameObject.GetComponent<Image>().sprite = selectedWeapon.gameObject.GetComponent<Button>().spriteState.disabledSprite;


        // Reads the clicked object from the EventSystem, so this must run from a UI click on a
        // button that carries a Weapon_Manager.
        selectedWeapon = EventSystem.current.currentSelectedGameObject.GetComponent<Weapon_Manager>();

        if (currentWeapon != selectedWeapon)
        {
            // Reset Trigger
            currentWeapon = selectedWeapon;
            ThePlayer_Controller.Instance.SwitchWeaponValues();
            // The trigger name is the string form of the weapon's selectedWeapon value, so
            // animator trigger names must match it.
            ThePlayer_Controller.Instance.character_Anim.SetTrigger(selectedWeapon.selectedWeapon.ToString());

            selectedWeapon.gameObject.GetComponent<Image>().sprite = selectedWeapon.gameObject.GetComponent<Button>().spriteState.pressedSprite;

            // play switching sfx
            SoundManager.Instance.PlaySoundEffect(switchingSfx_clip, switchingSfx_volume);
        }
        else
        {
            selectedWeapon.weaponMagazine.SetActive(true);

            selectedWeapon.gameObject.GetComponent<Image>().sprite = selectedWeapon.gameObject.GetComponent<Button>().spriteState.pressedSprite;
        }
        

    }//    CurrentSelectedWeapon()

 
}//          class
