/*
 * Moves a spit projectile toward a target transform, turning it to face the target, and deals
 * damage once on arrival. InitializingValues must be called first to set the speed, target and
 * power and to arm it. If the power is 0 or less, arrival damages the ship with
 * Wasper_Controller's attack power; otherwise it damages the target's Monster_Controller by that
 * power. The projectile destroys itself if the target disappears in flight.
 */
using UnityEngine;

public class Spit_Splitting : MonoBehaviour
{

    private float speed;
    private bool attack;
    private Transform randomSpitPoint;
    private int weboPower = 0;

    [SerializeField]
    private AudioClip hittingSfx_clip;
    [SerializeField, Range(0, 1)]
    private float hittingSfx_volume = 1.0f;

  

    public void InitializingValues(float _sp, Transform _pt, int _weboPower = 0)
    {
        this.speed = _sp;
        this.randomSpitPoint = _pt;
        // The attack flag starts false, so the projectile stays still until this runs.
        this.attack = true;
        this.weboPower = _weboPower;
    }

    // Update is called once per frame
    void Update()
    {

        if (this.attack && this.gameObject != null)
        {
            float step = this.speed * Time.deltaTime;

            // A target destroyed in flight takes the projectile down with it, and no damage is
            // dealt.
            if (this.randomSpitPoint == null)
            {
                print("Lul");
                Destroy(this.gameObject);
            }
            else
            {

                // MoveTowards never overshoots and lands exactly on the target once step covers
                // the remaining distance, which lets the zero-distance check below succeed.
                transform.position = Vector3.MoveTowards(transform.position, this.randomSpitPoint.position, step);

                this.RotateSpit();

                // Converting to Vector2 drops z, so arrival is judged by x and y alone.
                if (Vector2.Distance(transform.position, this.randomSpitPoint.position) <= 0f)
                {
                    GetComponent<Animator>().SetTrigger("Spit_Splash");

                    if (this.weboPower <= 0)
                    {
                        Ship_Controller.instance.DamageShip(Wasper_Controller.instance.attackPower);
                        SoundManager.Instance.PlaySoundEffect(this.hittingSfx_clip, this.hittingSfx_volume);
                    }
                    else
                    {
                        // With a positive power the target must carry a Monster_Controller, and
                        // GameManager's current bulletID is passed along with the damage.
                        this.randomSpitPoint.GetComponent<Monster_Controller>().DamageMonster(this.weboPower, GameManager.Instance.bulletID);
                        SoundManager.Instance.PlaySoundEffect(this.hittingSfx_clip, this.hittingSfx_volume);
                    }
                    // Clearing the flag stops movement and makes sure the hit is applied only
                    // once. The splash animation then plays.
                    this.attack = false;
                }
            }
        }
    }

    private void RotateSpit()
    {
        Vector3 direction = this.randomSpitPoint.position - transform.position;
        // Atan2 gives the angle of the direction on the x-y plane, and the projectile is rotated
        // about z to face that way.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
        // The turn rate grows with speed, so faster projectiles face their target sooner.
        transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * this.speed);
    }

}
