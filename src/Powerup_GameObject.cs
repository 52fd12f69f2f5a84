/*
 * Tags a UI button with the power-up it selects and the object SelectPowerUpX spawns.
 */
using UnityEngine;

public class Powerup_GameObject : MonoBehaviour
{
    public GameObject powerupObject;

    public enum AllPowerups { Dynamite, Molotov, Iceburg, Gasoline  }
    public AllPowerups selectedPowerup;


}
