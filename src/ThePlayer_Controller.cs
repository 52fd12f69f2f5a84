/*
 * Turns taps and holds on the shooting area into shots from whichever Weapon_Manager
 * Weapon_Selection currently holds. SwitchWeaponValues copies that weapon's rate, angle, damage,
 * clip size, layer mask and sounds into private fields. GetTouchInput then picks a branch from the
 * gun name, the fire rate and the saved ammo count. Each Fire method spends a round from
 * currentClip and, for automatic guns, from the stored ammo, which it writes back to PreviewLabs
 * PlayerPrefs before updating the magazine display. Other code calls the public trigger and reload
 * methods to refill the clip and reset the firing flags.
 */
using UnityEngine;

public class ThePlayer_Controller : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the last instance to wake wins; Weapon_Manager reads the ammo counts
	/// through it.
	/// </summary>
	public static ThePlayer_Controller Instance;

	public Animator character_Anim;
	public Animator weapon_Anim;

	/// <summary>
	/// Holds the AllWeapons name as text, such as "Uzi"; GetTouchInput and ThrowExplosive compare
	/// against these exact spellings.
	/// </summary>
	string _gun;
	float _fireRate;
	float _bulletAngle;
	int _damage;
	public int _magazineClip;
	public LayerMask _whatToTouch;
	public int currentClip;
	/// <summary>
	/// Clip count recorded after each shot of the matching automatic gun; in this class they are
	/// only written, never read.
	/// </summary>
	public int uziClip;
	public int m16Clip;
	public int machinegunClip;

	private AudioClip weaponFire_Clip;
	private AudioClip reload_Clip;
	private float weaponFire_Volume;
	private float reload_Volume;


	/// <summary>
	/// Earliest Time.time at which the next held-down shot may fire.
	/// </summary>
	float timeToFire;
	public int m16gunBulletCount;
	public int uzigunBulletCount;
	public int machinegunBulletCount;
	/// <summary>
	/// Set by FireShotGun and cleared only by GunFired_Trigger, so the shotgun fires once per
	/// cycle.
	/// </summary>
	public bool isFiring;
	Ray ray_down;
	Ray ray_hold;
	RaycastHit2D hitInfo_down, hitInfo_hold;
	/// <summary>
	/// Guards VictoryCelebration so the victory trigger fires only once for this instance.
	/// </summary>
	bool isAnim;

    /// <summary>
    /// Loading runs in Awake because every Awake in the scene runs before any Start, so
    /// Weapon_Manager.Start finds the ammo counts already set.
    /// </summary>
    private void Awake()
    {
        Instance = this;
		Init();
	}

    void Init() {
		
		// Weapon2, Weapon3 and Weapon4 are the Uzi, M16 and MachineGun keys, the same keys the
		// Fire methods write.
		uzigunBulletCount = PreviewLabs.PlayerPrefs.GetInt("Weapon2Ammo");
		m16gunBulletCount = PreviewLabs.PlayerPrefs.GetInt("Weapon3Ammo");
		machinegunBulletCount = PreviewLabs.PlayerPrefs.GetInt("Weapon4Ammo");
	}

	// Use this for initialization
	void Start () {

		// Replaces any Animator assigned in the inspector with the one on the first child.
		character_Anim = transform.GetChild(0).GetComponent<Animator>();

		SwitchWeaponValues();

		// SwitchWeaponValues has just restored the weapon's saved clip; this overwrites it with a
		// full magazine, and zeroing _fireRate sends GetTouchInput into its tap-only branch until
		// SwitchWeaponValues runs again.
		currentClip = _magazineClip;
		_fireRate = 0;


	}
	
	// Update is called once per frame
	void Update () {

		// Input is read only while PlayerPowerup_Controller allows firing.
		if (PlayerPowerup_Controller.isFiringAllow) {
			GetTouchInput();
		}

	}

	public void SwitchWeaponValues(){
		Weapon_Manager _selectedWeapon = Weapon_Selection.instance.selectedWeapon;
		_fireRate = _selectedWeapon.fireRate;
		_bulletAngle = _selectedWeapon.bulletAngle;
		_damage = _selectedWeapon.Damage;
		_magazineClip = _selectedWeapon.magazineClip;
		_whatToTouch = _selectedWeapon.whatToTouch;
		// The enum's ToString gives names like "ShotGun" or "MachineGun", which the string tests
		// below depend on.
		_gun = _selectedWeapon.selectedWeapon.ToString ();

		// Restores the count the weapon stored through SaveCurrentClip, so switching back resumes
		// a partly used magazine.
		currentClip = _selectedWeapon._currentClip;

		_selectedWeapon.weaponMagazine.SetActive (true);

		weaponFire_Clip = _selectedWeapon.fireShot_Sound;
		weaponFire_Volume = _selectedWeapon.fireShot_Volume;
		reload_Clip = _selectedWeapon.reload_Sound;
		reload_Volume = _selectedWeapon.reload_Volume;
	}

	/// <summary>
	/// Branches are tried in order: tap-fire for the shotgun when _fireRate is 0, then a dry-fire
	/// click for an automatic gun with no stored ammo, then hold-fire. The tap branches use
	/// GetMouseButtonDown and act once per press; the hold branch uses GetMouseButton and is
	/// throttled by timeToFire.
	/// </summary>
	void GetTouchInput(){
        if (_fireRate == 0 && _gun == "ShotGun")
        {
            if (Input.GetMouseButtonDown(0))
                ray_down = Camera.main.ScreenPointToRay(Input.mousePosition);
            else
                return;


            // Only colliders on the _whatToTouch layers are hit, and the hit object must carry the
            // ShootingArea tag to fire.
            if (Physics2D.Raycast(ray_down.origin, ray_down.direction, Mathf.Infinity, _whatToTouch))
            {

                hitInfo_down = Physics2D.Raycast(ray_down.origin, ray_down.direction, Mathf.Infinity, _whatToTouch);
                GameObject _object = hitInfo_down.transform.gameObject;

                if (_object.tag == "ShootingArea")
                {
                    FireShotGun();
                }
            }

            }else if (_fireRate > 0 && _gun == "Uzi" && uzigunBulletCount <= 0)
        {
            if (Input.GetMouseButtonDown(0))
                ray_down = Camera.main.ScreenPointToRay(Input.mousePosition);
            else
                return;


            if (Physics2D.Raycast(ray_down.origin, ray_down.direction, Mathf.Infinity, _whatToTouch))
            {

                hitInfo_down = Physics2D.Raycast(ray_down.origin, ray_down.direction, Mathf.Infinity, _whatToTouch);
                GameObject _object = hitInfo_down.transform.gameObject;

                if (_object.tag == "ShootingArea")
                {
                    SoundManager.Instance.PlayEmptyWeaponSound();
                }
            }

        }
        else if (_fireRate > 0 && _gun == "M16" && m16gunBulletCount <= 0 ||
                    _gun == "MachineGun" && machinegunBulletCount <= 0)
        {
            if (Input.GetMouseButtonDown(0))
                ray_down = Camera.main.ScreenPointToRay(Input.mousePosition);
            else
                return;


            if (Physics2D.Raycast(ray_down.origin, ray_down.direction, Mathf.Infinity, _whatToTouch))
            {

                hitInfo_down = Physics2D.Raycast(ray_down.origin, ray_down.direction, Mathf.Infinity, _whatToTouch);
                GameObject _object = hitInfo_down.transform.gameObject;

                if (_object.tag == "ShootingArea")
                {
                    SoundManager.Instance.PlayEmptyWeaponSound();
                }
            }

        }
        else if (_fireRate > 0)
        {
            if (Input.GetMouseButton(0))
                ray_hold = Camera.main.ScreenPointToRay(Input.mousePosition);
            else
                return;

            if (Physics2D.Raycast(ray_hold.origin, ray_hold.direction, Mathf.Infinity, _whatToTouch))
            {
                hitInfo_hold = Physics2D.Raycast(ray_hold.origin, ray_hold.direction, Mathf.Infinity, _whatToTouch);
                GameObject _object = hitInfo_hold.transform.gameObject;

                if (_object.tag == "ShootingArea" && Time.time > timeToFire)
                {
                    // With _fireRate 10 and Time.time 5.0, the next shot is allowed only after
                    // 5.1, so at most ten shots per second.
                    timeToFire = Time.time + 1f / _fireRate;

                    if (_gun == "Uzi")
                    {
                        FireUziGun();
                    }
                    else if (_gun == "M16")
                    {
                        FireM16Gun();
                    }
                    else if (_gun == "MachineGun") {
                        FireMachineGun();
                    }
					// Runs on every throttled tick, whether or not the Fire method found a round
					// to shoot.
					Bullet_Behaviour.destroyPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				}
            }
		}
	}

	/// <summary>
	/// The shotgun has no stored ammo total; only currentClip limits it.
	/// </summary>
	void FireShotGun(){
		
		if(!isFiring && currentClip != 0){
			
			// currentClip is decremented before Save_CurrentClip so the weapon stores the new
			// count and hides the next bullet icon.
			currentClip--;

			Save_CurrentClip();

			isFiring	= true;

			// Only MagazineisFull_Shotgun_Trigger sets this flag back to true.
			character_Anim.SetBool("isFullMagazine_Shotgun", false);

			WeaponAim_Shoot();

			character_Anim.SetTrigger("Fire");

			weapon_Anim.SetTrigger("ShotGun_Spark");
            
			SoundManager.Instance.PlaySoundEffect(weaponFire_Clip, weaponFire_Volume);
            Bullet_Behaviour.destroyPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        }
	}

    void FireUziGun()
    {
        // Needs a round in the clip and stored Uzi ammo, and spends one of each: a clip of 5 with
        // 40 stored leaves 4 and 39.
        if (currentClip != 0 && uzigunBulletCount > 0)
        {

            currentClip--;
            uzigunBulletCount--;

            Weapon_Selection.instance.selectedWeapon.RefreshCounter(uzigunBulletCount);

            // The new total is written and flushed on every shot, so the stored ammo matches what
            // was fired.
            PreviewLabs.PlayerPrefs.SetInt("Weapon2Ammo", uzigunBulletCount);
            PreviewLabs.PlayerPrefs.Flush();

            Save_CurrentClip();
			// IsReloadNeed is then called with its Default argument, so only its _gun check runs.
			uziClip = currentClip;

            // Kontroller
            IsReloadNeed();

            WeaponAim_Shoot();

            character_Anim.SetTrigger("Fire_Uzi");

            weapon_Anim.SetTrigger ("Uzi_Spark");

			SoundManager.Instance.PlaySoundEffect(weaponFire_Clip, weaponFire_Volume);

			Bullet_Behaviour.destroyPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		}
    }

    /// <summary>
    /// Same steps as FireUziGun, using the M16 count and the Weapon3Ammo key.
    /// </summary>
    void FireM16Gun()
    {
        if (currentClip != 0 && m16gunBulletCount > 0)
        {

            currentClip--;
            m16gunBulletCount--;

            Weapon_Selection.instance.selectedWeapon.RefreshCounter(m16gunBulletCount);

            PreviewLabs.PlayerPrefs.SetInt("Weapon3Ammo", m16gunBulletCount);
            PreviewLabs.PlayerPrefs.Flush();

            Save_CurrentClip();
			m16Clip = currentClip;

			IsReloadNeed();

			WeaponAim_Shoot();

			character_Anim.SetTrigger ("Fire_M16");

			weapon_Anim.SetTrigger ("M16_Spark");

			SoundManager.Instance.PlaySoundEffect(weaponFire_Clip, weaponFire_Volume);

			Bullet_Behaviour.destroyPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		}
    }

    void FireMachineGun()
    {
        if (currentClip != 0 && machinegunBulletCount > 0)
        {

            currentClip--;
            machinegunBulletCount--;

            Weapon_Selection.instance.selectedWeapon.RefreshCounter(machinegunBulletCount);

            PreviewLabs.PlayerPrefs.SetInt("Weapon4Ammo", machinegunBulletCount);
            PreviewLabs.PlayerPrefs.Flush();

            // The machine gun shows a fill bar, so its save path redraws the bar instead of hiding
            // a bullet icon.
            Save_CurrentClip_Machinegun();
            machinegunClip = currentClip;

            IsReloadNeed();

            WeaponAim_Shoot();

            character_Anim.SetTrigger("Fire_MachineGun");

            weapon_Anim.SetTrigger("MachineGun_Spark");

			SoundManager.Instance.PlaySoundEffect(weaponFire_Clip, weaponFire_Volume);

			Bullet_Behaviour.destroyPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		}
    }

	/// <summary>
	/// Passing Uzi or M16 first clears that gun's flag. The _gun check then sets the flag true only
	/// when stored ammo is no more than the selected magazine size and currentClip has reached it:
	/// with an Uzi magazine of 30 and 20 stored, a clip of 20 sets true and a clip of 15 sets
	/// false.
	/// </summary>
	public void IsReloadNeed(Weapon_Manager.AllWeapons guner = Weapon_Manager.AllWeapons.Default){
		
		if (guner == Weapon_Manager.AllWeapons.Uzi) {

			// Kontroller
			character_Anim.SetBool ("isFullMagazine_Uzi", false);

		} else if (guner == Weapon_Manager.AllWeapons.M16) {
			
			character_Anim.SetBool ("isFullMagazine_M16", false);
		}

		if (_gun == "Uzi") {
			
			if (ThePlayer_Controller.Instance.uzigunBulletCount > Weapon_Selection.instance.selectedWeapon.magazineClip) {

				character_Anim.SetBool ("isFullMagazine_Uzi", false);

			} else {

				if (currentClip < ThePlayer_Controller.Instance.uzigunBulletCount) {

					character_Anim.SetBool ("isFullMagazine_Uzi", false);

				} else {

					character_Anim.SetBool ("isFullMagazine_Uzi", true);

				}

			}

		} else if (_gun == "M16") {
			
			if (ThePlayer_Controller.Instance.m16gunBulletCount > Weapon_Selection.instance.selectedWeapon.magazineClip) {

				character_Anim.SetBool ("isFullMagazine_M16", false);

			} else {

				if (currentClip < ThePlayer_Controller.Instance.m16gunBulletCount) {

					character_Anim.SetBool ("isFullMagazine_M16", false);

				} else {

					character_Anim.SetBool ("isFullMagazine_M16", true);

				}

			}

		}

	}

	/// <summary>
	/// Rotates the arm, then spawns one bullet with the cached angle, gun name and damage.
	/// </summary>
	public void WeaponAim_Shoot(){
		
		ArmRotation.instance.RotateArm();
		BulletSpawn.instance.SpawnBullet(_bulletAngle, _gun, _damage);

	}

	/// <summary>
	/// Public setters that let other code mark a gun's magazine full again.
	/// </summary>
	public void MagazineisFull_Shotgun_Trigger(){
		character_Anim.SetBool("isFullMagazine_Shotgun", true);
	}

	public void MagazineisFull_Uzi_Trigger(){
		character_Anim.SetBool("isFullMagazine_Uzi", true);
	}

	public void MagazineisFull_M16_Trigger(){
		character_Anim.SetBool("isFullMagazine_M16", true);
	}

	/// <summary>
	/// Reopens the shotgun gate that FireShotGun closes.
	/// </summary>
	public void GunFired_Trigger(){
		isFiring = false;
	}

	/// <summary>
	/// Used by the shotgun, Uzi and M16, whose magazines are rows of bullet icons.
	/// </summary>
	void Save_CurrentClip(){
		Weapon_Selection.instance.selectedWeapon.SaveCurrentClip(currentClip);
		Weapon_Selection.instance.selectedWeapon.RemoveMagazineBullet();
	}

	void Save_CurrentClip_Machinegun(){
		Weapon_Selection.instance.selectedWeapon.SaveCurrentClip(currentClip);
		Weapon_Selection.instance.selectedWeapon.RemoveMagazineBullet_Slider();
	}

	/// <summary>
	/// Reloads a single round, so filling N rounds takes N calls; each call also shows one icon
	/// again.
	/// </summary>
	public void AddCliponReload(){

		currentClip++;

		SoundManager.Instance.PlaySoundEffect(reload_Clip, reload_Volume);

		Weapon_Selection.instance.selectedWeapon.AddMagazineBullet();

	}

	/// <summary>
	/// Leaves currentClip unchanged and only refreshes the icons through Weapon_Manager.
	/// </summary>
	public void ClipFullReload(){

		SoundManager.Instance.PlaySoundEffect(reload_Clip, reload_Volume);

		Weapon_Selection.instance.selectedWeapon.FullMagazineReload();

	}

	/// <summary>
	/// A gun name that matches no case falls back to the shotgun throw state.
	/// </summary>
	public void ThrowExplosive(){

		switch(_gun){

		case "ShotGun" :
			character_Anim.SetTrigger("Throw_ShotgunState");
			break;

		case "Uzi" :
			character_Anim.SetTrigger("Throw_UziState");
			break;

		case "M16" :
			character_Anim.SetTrigger("Throw_M16State");
			break;

		case "MachineGun" :
			character_Anim.SetTrigger("Throw_MachinegunState");
			break;

		default :
			character_Anim.SetTrigger("Throw_ShotgunState");
			break;
		}
	}
		
	/// <summary>
	/// Player zafer hareketi
	/// </summary>
	public void VictoryCelebration(){
		if(!isAnim){
			character_Anim.SetTrigger("VictoryT");
			isAnim = true;
		}
	}

}
