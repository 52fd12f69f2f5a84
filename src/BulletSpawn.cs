/*
 * Spawns one bullet prefab at the fire point for a gun given by name, matching the string against
 * Weapon_Manager.AllWeapons entries, then hands the bullet its damage. Uzi, M16 and MachineGun
 * share one prefab and get a random spread, and a name that matches nothing falls back to the
 * default prefab.
 */
using System;
using UnityEngine;

public class BulletSpawn : MonoBehaviour
{
    public static BulletSpawn instance;
    public GameObject deafult_BulletPrefab; 
    public GameObject shortGun_BulletPrefab;   
    public GameObject UziM16Machine_BulletPrefab;   
    public Transform firePoint;

    private GameObject theBullet;

    void Awake()
    {
        instance = this;
    }

    public void SpawnBullet(float angle, string gun, int _bulletDamage)
    {
        if (gun == Weapon_Manager.AllWeapons.Default.ToString())
        {
            theBullet = Instantiate(deafult_BulletPrefab, firePoint.position, firePoint.rotation);
        }
        else if (gun == Weapon_Manager.AllWeapons.ShotGun.ToString())
        {
            theBullet = Instantiate(shortGun_BulletPrefab, firePoint.position, firePoint.rotation);
        }
        else if (gun == Weapon_Manager.AllWeapons.Uzi.ToString())
        {
            theBullet = Instantiate(UziM16Machine_BulletPrefab, firePoint.position, firePoint.rotation);
            // Spread adds a random roll about z within plus or minus angle degrees on top of the
            // fire point's rotation, so angle 5 gives anything from -5 to 5.
            theBullet.transform.Rotate(0, 0, UnityEngine.Random.Range(-angle, angle));
        }
        else if (gun == Weapon_Manager.AllWeapons.M16.ToString() || gun == Weapon_Manager.AllWeapons.MachineGun.ToString())
        {
            theBullet = Instantiate(UziM16Machine_BulletPrefab, firePoint.position, firePoint.rotation);
            theBullet.transform.Rotate(0, 0, UnityEngine.Random.Range(-angle, angle));
        }
        else
        {
            theBullet = Instantiate(deafult_BulletPrefab, firePoint.position + new Vector3(0,0,0), firePoint.rotation);
        }

        // Every branch assigns theBullet, so each prefab here needs a Bullet_Behaviour for this
        // line to work.
        theBullet.GetComponent<Bullet_Behaviour>().bulletDamage = _bulletDamage;
    }
}
