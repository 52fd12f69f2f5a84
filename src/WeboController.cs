/*
 * Each frame with a non-empty flyingMonsters list, Update scans for the first monster closer than
 * attackRange while attackInitiated is true. It starts GoForAttack once readytoAttack is set. The
 * two flags alternate: a hit sets readytoAttack and clears attackInitiated, and the coroutine
 * fires one spit and clears readytoAttack. After 3.5 seconds it sets attackInitiated so that
 * scanning resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeboController : MonoBehaviour
{

    public static WeboController instance;

    public List<GameObject> flyingMonsters;

    bool readytoAttack;

    GameObject _weboSpit;
    public GameObject spitBullet;

    [SerializeField]
    private AudioClip spitSfx_clip;
    GameObject victimMonster;
    private bool attackInitiated = true;
     public int attackPower = 5;
    public float attackRange = 5f;
    [SerializeField]
    [Range(0f, 1f)]
    private float spitSfx_volume = 1f;

    private float fireSpeed = 30;

    private void Awake()
    {
        instance = this;

        Init();

    }//       Awake()

    void Init()
    {
        // Damage is loaded from saved prefs with 5 as the fallback, which overwrites the inspector
        // value.
        attackPower = PreviewLabs.PlayerPrefs.GetInt("Defence2Damage", 5);

    }//       Init()


    // Update is called once per frame
    void Update()
    {
        if(flyingMonsters.Count > 0)
        {
            if(attackInitiated)
            {
                isMonsterinRange();
            }
           
            if(readytoAttack)
            {
                StartCoroutine(GoForAttack());
            }
        }
    }//    Update()

    void isMonsterinRange()
    {
        foreach(GameObject monster in flyingMonsters)
        {
            // Stops at the first monster in list order that is within range, not the nearest one.
            // A monster exactly at attackRange does not count.
            if(Vector3.Distance(this.gameObject.transform.position, monster.transform.position) < attackRange)
            {
                readytoAttack = true;
                attackInitiated=false;
                victimMonster = monster;
                return;
            }
        }

    }//       isMonsterinRange()

    IEnumerator GoForAttack()
    {
        if(victimMonster != null)
        {
            // spit has created here
            _weboSpit = Instantiate(spitBullet, this.gameObject.transform.position, spitBullet.transform.rotation);

            // initializing spit values
            _weboSpit.GetComponent<Spit_Splitting>().InitializingValues(fireSpeed, victimMonster.transform, attackPower);

            // play spit sfx
            SoundManager.Instance.PlaySoundEffect(spitSfx_clip, spitSfx_volume);

            // stopping for attack
            readytoAttack = false;
           
            // now it will attack after 3.5 seconds
            yield return new WaitForSeconds(3.5f);
            attackInitiated = true;
        }
   

    }//    GoForAttack()

}//        class
