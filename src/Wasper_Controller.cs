/*
 * Makes an enemy play its Attack animation on a repeating timer. When SpitEvent is called, it
 * launches a spit projectile from its tail toward a random Monster_Spawner spit point.
 */
using UnityEngine;

public class Wasper_Controller : MonoBehaviour {

    public static Wasper_Controller instance;

    public GameObject spitBullet;
    public Transform tail;
    public float speedOfSpit;
	public int attackPower;

	[SerializeField]private AudioClip spitSfx_clip;
	[SerializeField, Range(0, 1)] private float spitSfx_volume = 1f;

    Transform randomSpitPoint;
    GameObject _spit;

    Animator wasperAnim;


    private void Awake()
    {
        instance = this;

        wasperAnim = transform.GetComponent<Animator>();
    }

    // Use this for initialization
    void Start () {
		
        // The start delay of 3 to 6 s and the period of 3 to 7 s are chosen once, so each instance
        // keeps a fixed rhythm.
        InvokeRepeating("Spitting", Random.Range(3f, 6f), Random.Range(3f, 7f));
    }

    void Spitting()
    {
        wasperAnim.SetTrigger("Attack");
    }

    /// <summary>
    /// Spitting only sets the Attack trigger; a projectile appears only when this method is called.
    /// </summary>
    public void SpitEvent()
    {
		SoundManager.Instance.PlaySoundEffect(spitSfx_clip, spitSfx_volume);

        _spit = Instantiate(spitBullet, tail.transform.position, spitBullet.transform.rotation);

        randomSpitPoint = Monster_Spawner.instance.spit_Points[Random.Range(0, Monster_Spawner.instance.spit_Points.Length)];

        _spit.GetComponent<Spit_Splitting>().InitializingValues(speedOfSpit, randomSpitPoint, 0);

    }
}
