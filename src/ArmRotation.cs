/*
 * Turns the player's arm, and the fire point it carries, towards the pointer before each shot.
 */
using UnityEngine;

public class ArmRotation : MonoBehaviour
{
    public static ArmRotation instance;

    void Awake()
    {
        instance = this;
    }

    public void RotateArm()
    {
        Vector3 direction = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, angle);
    }
}
