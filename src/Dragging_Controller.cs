/*
 * Drives a powerup item from drag to effect. While the pointer is held, the item follows it. On
 * release the item is destroyed if it is outside the shooting area. Otherwise its counter drops by
 * one, and it either flies an arc from the player's left hand to the release point, or, for the
 * Iceburg without a throw animation, falls from 10 units above onto a landing height. On arrival
 * it blasts, ignites, freezes or places a gasoline can, and any open panel destroys it at any
 * stage.
 */
using System.Collections;
using UnityEngine;

public class Dragging_Controller : MonoBehaviour
{
    private PowerUp_Manager powerupManager;

    /// <summary>
    /// Set by trigger contacts here and in CollisionDetection2D: true inside ShootingArea and false
    /// inside GUIArea.
    /// </summary>
    [HideInInspector]
    public bool isLegalArea = false;
    private bool canGetDragged = false;
    private bool startThrowing = false;
    private bool startDroping = false;

    [HideInInspector]
    public bool isrelease = false;

    [Header("SoundEffects")]
    [SerializeField, Range(0, 1)] private float throwpSfx_volume = 1;
    [SerializeField] private AudioClip throwSfx_clip = default;
    [SerializeField, Range(0, 1)] private float powerBlastSfx_volume = 1;
    [SerializeField] private AudioClip powerBlastSfx_clip = default;

    [HideInInspector]
    public SpriteRenderer destination_Wavelayer;

    private bool isthrowSfx = false;

    private Vector3 targetDestination;
    private GameObject playerLeftHand;

    private Vector3 startPos;
    private Vector3 nextPos; // ball ta jei position a porbe

    private GameObject powerup_GasolineCan;

    private float throwAngle = 45f;
    private float gravity = 9.8f;

    [Tooltip("Horizontal speed, in units/sec")]
    public float speed = 10f;
    [Tooltip("How high the arc should be, in units")]
    public float arcHeight = 1f;
    public float damageRadius = 1;
    // Use this for initialization
    void Start()
    {
        powerupManager = GetComponent<PowerUp_Manager>();
        canGetDragged = true;
        PlayerPowerup_Controller.instance.isDropping = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isrelease == false)
        {
            if (Input.GetMouseButton(0) && canGetDragged == true)
            {
                followInputPosition();
                PlayerPowerup_Controller.isFiringAllow = false;

            }

            // Release needs no mouse button, no touches and no open panel, so a touch still down
            // on mobile keeps the drag going.
            if (Input.GetMouseButton(0) == false && Input.touches.Length < 1 && !GamePanelManager.isAnyPanel)//added touch check for mobile
            {
                canGetDragged = false;

                if (isLegalArea == false)
                {

                    Destroy(gameObject);
                    PlayerPowerup_Controller.isFiringAllow = true;
                }
                else
                {
                    PlayerPowerup_Controller.isFiringAllow = true;
                    if (powerupManager.throwAnimation)
                    {
                        ThePlayer_Controller.Instance.ThrowExplosive();
                    }

                    if (powerupManager.selectedPowerup == PowerUp_Manager.AllPowerups.Iceburg)
                    {
                        // For the Iceburg, startPos becomes the preset landing point and the item
                        // is lifted 10 units for DropThePower to bring down. Released at y 2, it
                        // restarts at y 12 and falls to the landing point's y.
                        startPos = PlayerPowerup_Controller.instance.iceburgLandingPosition.position;
                        transform.position = new Vector3(transform.position.x, transform.position.y + 10, transform.position.z);
                        startDroping = true;
                        PlayerPowerup_Controller.instance.isDropping = true;
                    }

                    isrelease = true;

                    if (powerupManager.selectedPowerup == PowerUp_Manager.AllPowerups.Dynamite) // Who core to Dynamite counter to reduce one
                    {
                        PlayerPowerup_Controller.instance.DynamiteCounter(-1);
                    }
                    else if (powerupManager.selectedPowerup == PowerUp_Manager.AllPowerups.Molotov) // Who core to Molotov counter to reduce one
                    {
                        PlayerPowerup_Controller.instance.MolotovCounter(-1);
                    }
                    else if (powerupManager.selectedPowerup == PowerUp_Manager.AllPowerups.Iceburg) // Who core to Iceburg counter to reduce one
                    {
                        PlayerPowerup_Controller.instance.IceBurgCounter(-1);
                    }
                    else if (powerupManager.selectedPowerup == PowerUp_Manager.AllPowerups.Gasoline) // Who core to Gasoline counter to reduce one
                    {
                        PlayerPowerup_Controller.instance.GasolineCounter(-1);
                    }

                }

            }
            else if (GamePanelManager.isAnyPanel == true)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            if (powerupManager.throwAnimation && isrelease && !GamePanelManager.isAnyPanel)
            {
                // isthrowSfx turns true in this same frame, so the wait coroutine starts only once
                // even though startThrowing stays false for 0.2 s.
                if (isrelease == true && startThrowing == false && isthrowSfx == false)
                {
                    StartCoroutine(WaitforThrow());
                    PowerupThrowSoundEffect();
                }
                else if (isrelease == true && startThrowing == true)
                {
                    ProjectileMotionThrow();
                }
            }
            else if (startDroping == true && !GamePanelManager.isAnyPanel)
            {
                // This drop path is reached only when throwAnimation is off, and the sound plays
                // once through the isthrowSfx flag.
                PowerupThrowSoundEffect();
                DropThePower();
            }
            else if (GamePanelManager.isAnyPanel)
            {
                Destroy(gameObject);
            }
        }
    }

    private void PowerupThrowSoundEffect()
    {

        if (isthrowSfx == false)
        {
            SoundManager.Instance.PlaySoundEffect(throwSfx_clip, throwpSfx_volume);
            isthrowSfx = true;
        }
    }
    void followInputPosition()
    {
        // Converts the pointer to a world point with z forced to 0, and this value stays as the
        // throw target after release.
        targetDestination = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        targetDestination = new Vector3(targetDestination.x, targetDestination.y, 0);

        transform.position = targetDestination + new Vector3(0, 0, 0);
        if (powerupManager.selectedPowerup == PowerUp_Manager.AllPowerups.Gasoline)
        {
            // For gasoline over no wave, or over MonsterLayer1, the item still sits at the
            // pointer, but the throw target is pinned to y 0.33 and shifted 0.1 to the right. A
            // pointer at (3, 1.5) gives the target (3.1, 0.33).
            if (destination_Wavelayer == null || destination_Wavelayer.sortingLayerName == "MonsterLayer1") // I make desination wave layer as null so while the can is in mouse and not destoriy on Onbuttonup wave layer will not get update.
            {
                targetDestination = new Vector3(targetDestination.x + 0.1f, 0.33f, 0);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        print("enter" + other.tag);
        if (other.tag == "ShootingArea")
        {
            isLegalArea = true;
        }

        if (other.tag == "GUIArea")
        {
            isLegalArea = false;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        print("exit" + other.tag);
        if (other.tag == "GUIArea")
        {
            isLegalArea = true;
        }

        if (other.tag == "ShootingArea")
        {
            isLegalArea = false;
        }
    }

    IEnumerator WaitforThrow()
    {
        yield return new WaitForSeconds(0.2f);
        // Reads playerLeftHand, so StartPosition must have been called first; the item snaps there
        // before the arc starts.
        startPos = playerLeftHand.transform.position;
        transform.position = startPos;
        startThrowing = true;
    }

    public void ProjectileMotionThrow()
    {
        // Motion in the x direction
         float positionX = startPos.x;
        float destinationX = targetDestination.x;
        // X moves toward the target at constant speed. baseY is the straight line from start to
        // target at the same x fraction, and arc is a parabola that is zero at both ends and
        // arcHeight at the middle.
        float distanceX = destinationX - positionX;

        float nextX = Mathf.MoveTowards(transform.position.x, destinationX, speed * Time.deltaTime);
        float baseY = Mathf.Lerp(startPos.y, targetDestination.y, (nextX - positionX) / distanceX);
        // For example, with start x 0 and target x 4, distanceX is 4 and the divisor is -4. At
        // nextX 2 the product is 2 times -2, which is -4, so arc equals arcHeight.
        float arc = arcHeight * (nextX - positionX) * (nextX - destinationX) / (-0.25f * distanceX * distanceX);
        nextPos = new Vector3(nextX, baseY + arc, transform.position.z);

        transform.rotation = LookAt2D(nextPos - transform.position);
        transform.position = nextPos;


        // Unity's Vector3 equality allows a small tolerance, so arrival is caught once x reaches
        // destinationX, where arc is zero and baseY equals the target y.
        if (nextPos == targetDestination)
        {
            Arrived();
        }
    }

    void Arrived()
    {
        
        // Dynamite and Molotov act at the item's spot and gasoline leaves a can there; any other
        // selection ends with the destroy alone.
        if (powerupManager.selectedPowerup == PowerUp_Manager.AllPowerups.Dynamite)
        {
            Dynamite_RadiusCall();
            Instantiate(PlayerPowerup_Controller.instance.dynamiteEffect, gameObject.transform.position, Quaternion.identity);
            SoundManager.Instance.PlaySoundEffect(powerBlastSfx_clip, powerBlastSfx_volume);
        }
        else if (powerupManager.selectedPowerup == PowerUp_Manager.AllPowerups.Molotov)
        {
            SoundManager.Instance.PlaySoundEffect(powerBlastSfx_clip, powerBlastSfx_volume);
            Molotov_RadiusCall();
        }
        else if (powerupManager.selectedPowerup == PowerUp_Manager.AllPowerups.Gasoline)
        {
            powerup_GasolineCan = Instantiate(powerupManager.gasolineCan, gameObject.transform.position, Quaternion.identity);
            PlayerPowerup_Controller.instance.gasolineCurrentCan.Add(powerup_GasolineCan);
            // Without a recorded wave the can goes to MonsterLayer1; otherwise it takes that
            // wave's sorting layer.
            if (destination_Wavelayer == null)
            {
                powerup_GasolineCan.GetComponent<SpriteRenderer>().sortingLayerName = "MonsterLayer1";

            }
            else
            {
                powerup_GasolineCan.GetComponent<SpriteRenderer>().sortingLayerName = destination_Wavelayer.sortingLayerName;
            }
        }
        Destroy(gameObject);
    }

    static Quaternion LookAt2D(Vector2 forward)
    {
        // Gives the direction's angle in degrees about z, so forward (1, 1) gives 45 and (0, -1)
        // gives -90.
        return Quaternion.Euler(0, 0, Mathf.Atan2(forward.y, forward.x) * Mathf.Rad2Deg);

    }

    public void StartPosition(GameObject _startPos)
    {
        playerLeftHand = _startPos;
    }

    // For iceBurg Motetion
    private void DropThePower()
    {
        float next_yPosition = Mathf.MoveTowards(gameObject.transform.position.y, (gameObject.transform.position.y - 1), speed * Time.deltaTime);
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, next_yPosition, gameObject.transform.position.z);

        // Ends once the item is at or below the landing height, so an overshoot in the last step
        // still counts.
        if (startPos.y >= transform.position.y)
        {
            Freeze_Call();
            Destroy(gameObject);
        }
    }

    void Dynamite_RadiusCall()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, damageRadius);
        // A new ID per blast groups every monster hit here as one multi-kill, which is checked
        // after the loop.
        GameManager.Instance.bulletID++;

        foreach (Collider2D nearbyObject in colliders)
        {
            if (nearbyObject.tag == "Monster")
            {
                float dist = Vector3.Distance(nearbyObject.transform.position, transform.position);

                // The tiers use thirds and integer division. With damageRadius 1 and
                // powerup_Damage 30, a monster at distance 0.2 takes 30, one at 0.5 takes 15, and
                // any farther one in the overlap takes 10.
                if (dist < (damageRadius / 3))
                {
                    nearbyObject.transform.root.GetComponent<Monster_Controller>().DamageMonster(powerupManager.powerup_Damage, GameManager.Instance.bulletID);
                }
                else if (dist < (damageRadius / 1.5f))
                {
                    nearbyObject.transform.root.GetComponent<Monster_Controller>().DamageMonster((powerupManager.powerup_Damage / 2), GameManager.Instance.bulletID);
                }
                else
                {
                    nearbyObject.transform.root.GetComponent<Monster_Controller>().DamageMonster((powerupManager.powerup_Damage / 3), GameManager.Instance.bulletID);
                }
            }
        }
        GameManager.Instance.CheckMultiKill();
    }

    void Molotov_RadiusCall()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, damageRadius);

        foreach (Collider2D nearbyObject in colliders)
        {
            if (nearbyObject.tag == "Monster")
            {
                nearbyObject.transform.root.GetComponent<Monster_Controller>().MonsterOnFire();
            }
        }
        // Unlike dynamite, no bulletID is taken and no multi-kill check follows, and
        // UnFreezeForFire runs even when nothing was in range.
        PlayerPowerup_Controller.instance.UnFreezeForFire();
    }

    private void Freeze_Call()
    {
        // Hands the spawned ice effect to the controller, then starts its freeze countdown and
        // stops fire, in that order.
        PlayerPowerup_Controller.instance.IceburgEffectHolder(Instantiate(PlayerPowerup_Controller.instance.iceburgEffect, transform.position, Quaternion.identity));
        PlayerPowerup_Controller.instance.FreezingCountdown();
        PlayerPowerup_Controller.instance.StopFireForFreeze();
    }
}
