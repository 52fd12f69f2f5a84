/*
 * Holds one weapon's settings and draws its magazine, either as a row of bullet icons or, for the
 * machine gun, as a fill bar. Start loads damage and magazine size, using PreviewLabs PlayerPrefs
 * and ThePlayer_Controller's ammo counts, and then builds the icons once. bulletIndex_remove marks
 * the next icon to hide. Shots move it forward, single-round reloads move it back and
 * FullMagazineReload walks it back toward zero. ThePlayer_Controller calls the save, remove and
 * reload methods as it fires and reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Weapon_Manager : MonoBehaviour {

    public enum AllWeapons {Default, ShotGun, Uzi, M16, MachineGun};
	public AllWeapons selectedWeapon;

	public float fireRate;
	[Range (0f, 0.2f)] 
	public float bulletAngle;
	public int Damage = 10;
	public LayerMask whatToTouch;
	public int magazineClip;
	public Text bulletCountText;

	/// <summary>
	/// The clip count this weapon keeps between switches; ThePlayer_Controller restores it in
	/// SwitchWeaponValues.
	/// </summary>
	public int _currentClip;
	private bool isMagazineCreated;

	public List<GameObject> bulletList;
	public GameObject weaponMagazine;
	public GameObject magazineBullet;
	GameObject magazine_Bullet;



	private int nullBullet;
	/// <summary>
	/// Icons below this index in bulletList are hidden and those from it onward are shown.
	/// </summary>
	private int bulletIndex_remove;
	private int till;

	[Range (0, 1)] public float fireShot_Volume = 1f;
	[Range (0, 1)] public float reload_Volume = 1;
	public AudioClip fireShot_Sound;
	public AudioClip reload_Sound;



	void Awake () {

		// The magazine's first child is the template copied for each bullet icon; for the machine
		// gun it is the Image whose fill shows the ammo.
		magazineBullet = weaponMagazine.transform.GetChild (0).gameObject;

	}

	// Use this for initialization
	void Start () {

		Init ();

		_currentClip = magazineClip;

		if (selectedWeapon == Weapon_Manager.AllWeapons.MachineGun) {

			// Fill is stored rounds out of 1000, so 250 rounds give 0.25.
			weaponMagazine.transform.GetChild (0).GetComponent<Image> ().fillAmount = ThePlayer_Controller.Instance.machinegunBulletCount / 1000f;
		} else {
			
			if (!isMagazineCreated) {
				WeaponMagazineCreator ();
			}
		}
	}

	/// <summary>
	/// The shotgun reads its clip size from PreviewLabs PlayerPrefs with a default of 6, the Uzi
	/// and M16 use fixed sizes of 30 and 28, and the machine gun's magazine equals its stored ammo.
	/// </summary>
	public void Init() {
		
		if (selectedWeapon == Weapon_Manager.AllWeapons.ShotGun) {
			
			Damage = PreviewLabs.PlayerPrefs.GetInt ("Weapon1Damage", 20);

			magazineClip = PreviewLabs.PlayerPrefs.GetInt ("ShotClipSize", 6);
		}

		if (selectedWeapon == Weapon_Manager.AllWeapons.Uzi) {
			
			bulletCountText.text = ThePlayer_Controller.Instance.uzigunBulletCount.ToString ();

			Damage = PreviewLabs.PlayerPrefs.GetInt ("Weapon2Damage", 5);
			magazineClip = 30;

        } else if (selectedWeapon == Weapon_Manager.AllWeapons.M16) {
			
			bulletCountText.text = ThePlayer_Controller.Instance.m16gunBulletCount.ToString ();

			Damage = PreviewLabs.PlayerPrefs.GetInt ("Weapon3Damage", 5);
			magazineClip = 28;

		}else if (selectedWeapon == Weapon_Manager.AllWeapons.MachineGun) {

            bulletCountText.text = ThePlayer_Controller.Instance.machinegunBulletCount.ToString();
            Damage = PreviewLabs.PlayerPrefs.GetInt("Weapon4Damage", 5);

			magazineClip = ThePlayer_Controller.Instance.machinegunBulletCount;
		}

	}

	public void SaveCurrentClip(int _clip){
		_currentClip = _clip;
	}

	public void RefreshCounter(int _bCount){
		bulletCountText.text = _bCount.ToString();
	}

	public void WeaponMagazineCreator(){

		// Icons are added in order, so index 0 is the first. For an Uzi with 12 stored, icons 0 to
		// 17 start hidden and bulletIndex_remove becomes 18.
		for (int i = 0; i < magazineClip; i++) {

			magazine_Bullet = Instantiate (magazineBullet);

			bulletList.Add (magazine_Bullet.transform.GetChild(0).gameObject);
			
			magazine_Bullet.SetActive (true);

			if (selectedWeapon == Weapon_Manager.AllWeapons.Uzi && ThePlayer_Controller.Instance.uzigunBulletCount < 30) {
				if (i < 30 - ThePlayer_Controller.Instance.uzigunBulletCount) {
					
					magazine_Bullet.transform.GetChild (0).gameObject.SetActive (false);

				}

				bulletIndex_remove = 30 - ThePlayer_Controller.Instance.uzigunBulletCount;

			} else if (selectedWeapon == Weapon_Manager.AllWeapons.M16 && ThePlayer_Controller.Instance.m16gunBulletCount < 28) {
				if (i < 28 - ThePlayer_Controller.Instance.m16gunBulletCount) {
					magazine_Bullet.transform.GetChild (0).gameObject.SetActive (false);
				}

				bulletIndex_remove = 28 - ThePlayer_Controller.Instance.m16gunBulletCount;
			}
			// Passing false keeps the template's local layout under the magazine.
			magazine_Bullet.transform.SetParent (weaponMagazine.transform, false);
		}

		isMagazineCreated = true;
	}

	/// <summary>
	/// Past the end of the list nothing is hidden, but the index still advances.
	/// </summary>
	public void RemoveMagazineBullet(){
		if (bulletIndex_remove < bulletList.Count) {
			bulletList [bulletIndex_remove].SetActive (false);
		}

		bulletIndex_remove += 1;
	}

	/// <summary>
	/// Undoes one RemoveMagazineBullet by stepping back and showing that icon.
	/// </summary>
	public void AddMagazineBullet(){
		bulletIndex_remove -= 1;

        bulletList[bulletIndex_remove].SetActive(true);

    }

	/// <summary>
	/// When stored ammo is below the magazine size and above the clip, only the missing rounds
	/// reappear. For an Uzi with 12 stored, _currentClip 4 and bulletIndex_remove 26, till is 18,
	/// icons 25 down to 18 are shown and the index ends at 18. Otherwise every icon below the index
	/// is shown and the index returns to 0.
	/// </summary>
	public void FullMagazineReload(){

		if (selectedWeapon == Weapon_Manager.AllWeapons.Uzi) {

			if (ThePlayer_Controller.Instance.uzigunBulletCount < 30 && _currentClip < ThePlayer_Controller.Instance.uzigunBulletCount) {
				till = bulletIndex_remove - (ThePlayer_Controller.Instance.uzigunBulletCount - _currentClip);

				for (int i = bulletIndex_remove - 1; i >= till; i--) {

					bulletList [i].SetActive (true);
					bulletIndex_remove = i;
				}


			} else {

				for (int i = bulletIndex_remove - 1; i >= 0; i--) {

					bulletList [i].SetActive (true);
				}

				bulletIndex_remove = 0;
			}

		}

		if (selectedWeapon == Weapon_Manager.AllWeapons.M16) {
			if (ThePlayer_Controller.Instance.m16gunBulletCount < 28 && _currentClip < ThePlayer_Controller.Instance.m16gunBulletCount) {
				till = bulletIndex_remove - (ThePlayer_Controller.Instance.m16gunBulletCount - _currentClip);

				for (int i = bulletIndex_remove - 1; i >= till; i--) {
					bulletList [i].SetActive (true);
					bulletIndex_remove = i;
				}

			} else {

                for (int i = bulletIndex_remove - 1; i >= 0; i--)
                {
					bulletList [i].SetActive (true);
				}

				bulletIndex_remove = 0;
			}

		}
     
	}

    /// <summary>
    /// Redraws the bar from the stored machine gun ammo, not from the clip.
    /// </summary>
    public void RemoveMagazineBullet_Slider()
    {
        weaponMagazine.transform.GetChild(0).GetComponent<Image>().fillAmount = ThePlayer_Controller.Instance.machinegunBulletCount / 1000f;
    }

	/// <summary>
	/// The ammo type comes from _weaponGift, while the counter text and the icon refill act on this
	/// manager's own weapon.
	/// </summary>
	public void RefreshCounter_Gift(int _count, Weapon_Manager _weaponGift){

		if (_weaponGift.selectedWeapon == Weapon_Manager.AllWeapons.Uzi) {

            # region Uzi
            ThePlayer_Controller.Instance.uzigunBulletCount += _count;

			PreviewLabs.PlayerPrefs.SetInt ("Weapon2Ammo", ThePlayer_Controller.Instance.uzigunBulletCount);

            bulletCountText.text = ThePlayer_Controller.Instance.uzigunBulletCount.ToString();
            # endregion


        }
        else if (_weaponGift.selectedWeapon == Weapon_Manager.AllWeapons.M16)
        {

            # region M16
            ThePlayer_Controller.Instance.m16gunBulletCount += _count;

			PreviewLabs.PlayerPrefs.SetInt ("Weapon3Ammo", ThePlayer_Controller.Instance.m16gunBulletCount);

            bulletCountText.text = ThePlayer_Controller.Instance.m16gunBulletCount.ToString();
            #endregion


        }
        else if (_weaponGift.selectedWeapon == Weapon_Manager.AllWeapons.MachineGun)
        {

            # region MachineGun
            ThePlayer_Controller.Instance.machinegunBulletCount += _count;

			PreviewLabs.PlayerPrefs.SetInt ("Weapon4Ammo", ThePlayer_Controller.Instance.machinegunBulletCount);

            bulletCountText.text = ThePlayer_Controller.Instance.machinegunBulletCount.ToString();
            #endregion
        }

        FullMagazineReload();

		PopupAnimation.instance.PopupEffect (_weaponGift.gameObject);
	}
}
