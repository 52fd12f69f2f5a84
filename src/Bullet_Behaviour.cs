/*
 * Moves a fired bullet and ends it with an area blast around a target point that all bullets
 * share. Each frame the bullet tracks its distance to destroyPosition. Once that distance starts
 * growing, it damages monsters around that point, spawns a spark and destroys itself. Trigger
 * contacts push it off a FirePoint, clear tutorial objects and set off gasoline cans.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bullet_Behaviour : MonoBehaviour
{

    public float                bulletForce = 3000f;
    public int                  bulletDamage = 10;
    public float                damageRadius = 1; 

    [SerializeField]
    private bool                 isShotGun;

    /// <summary>
    /// Static, so every bullet in flight shares one target point, and changing it moves the blast
    /// point of bullets already fired.
    /// </summary>
    public static Vector3        destroyPosition;
    public ParticleSystem        destroySpark;

    private float                closestDistance;
    private float                closestDistanceSet;

    private float                fixedFramerate = 30.0f;
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "FirePoint")
        {
            GetComponent<Rigidbody2D>().AddForce(transform.right * bulletForce);
        }

        if (other.tag == "Tutorial")
        {
            TutorialManager.instance.tutorialObjects.Remove(other.gameObject.transform.parent.gameObject); // Removeing tutorif objects from list
            other.gameObject.transform.parent.gameObject.SetActive(false);
        }

        if (other.tag == "Gasoline")
        {
            PlayerPowerup_Controller.instance.GasolineCanBlast();
        }
               
    }

    IEnumerator Start()
    {
        while (Application.isPlaying)
        {
            yield return new WaitForSeconds(1.0f / fixedFramerate);
        }
    }
    void CustomFixedUpdate() 
    {
        if ((destroyPosition.x - gameObject.transform.position.x) <= 0)
        {
            RadiusCall_Weapon();
            Destroy(gameObject);
        }
    
    }
    // Update is called once per frame  
    void Update()
    {
         if(closestDistanceSet == 0)
        {
            closestDistance = Vector2.Distance(new Vector2(destroyPosition.x, destroyPosition.y), new Vector2(gameObject.transform.position.x, gameObject.transform.position.y));
            closestDistanceSet = 1;
        }
        // The bullet ends on the first frame the distance grows, that is, once it has passed its
        // closest point. With the target 5 units ahead and a step of 2 per frame, the distances 5,
        // 3, 1 and 1 keep it alive, since an equal distance counts as closing, and the next
        // distance, 3, ends it.
        if (closestDistance >= Vector2.Distance(new Vector2(destroyPosition.x, destroyPosition.y), new Vector2(gameObject.transform.position.x, gameObject.transform.position.y)))
        {
            closestDistance = Vector2.Distance(new Vector2(destroyPosition.x, destroyPosition.y), new Vector2(gameObject.transform.position.x, gameObject.transform.position.y));
        }
        else
        {
            RadiusCall_Weapon();
            // A shotgun pellet sparks at the target point itself, and any other bullet sparks
            // where it stands.
            if (isShotGun)
            {
                Instantiate(destroySpark, new Vector2(destroyPosition.x, destroyPosition.y), Quaternion.identity);
            }
            else
            {
                Instantiate(destroySpark, transform.position, Quaternion.identity);
            }
            
            Destroy(gameObject);
        }
    }


    

    void OnTriggerExit2D(Collider2D other)
    {
    }

    private void RadiusCall_Weapon()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(destroyPosition, damageRadius);
        // Each blast takes a new bulletID, so every monster hit here reports the same ID and
        // CheckMultiKill can score them together.
        GameManager.Instance.bulletID++;

        foreach (Collider2D nearbyObject in colliders)
        {
            if (nearbyObject.tag == "Monster")
            {
                float dist = Vector2.Distance(nearbyObject.transform.position, destroyPosition);

                // Damage falls off with distance from the blast center, using integer division.
                // With damageRadius 1 and bulletDamage 10, a monster 0.3 away takes 10, one 0.5
                // away takes 5, and any farther one takes 3. The overlap test works on colliders,
                // so a monster whose pivot lies outside the radius can still take the third.
                if(dist < (damageRadius/2.5))
                {
                    nearbyObject.transform.root.GetComponent<Monster_Controller>().DamageMonster(bulletDamage, GameManager.Instance.bulletID);
                }
                else if (dist < (damageRadius / 1.5f))
                {
                    nearbyObject.transform.root.GetComponent<Monster_Controller>().DamageMonster(bulletDamage/2, GameManager.Instance.bulletID);
                }
                else
                {
                    nearbyObject.transform.root.GetComponent<Monster_Controller>().DamageMonster(bulletDamage/3, GameManager.Instance.bulletID);
                }
            }
        }
        GameManager.Instance.CheckMultiKill();
    }
}
