/*
 * Holds a power-up's type and settings. For Dynamite, Awake loads its damage from the saved
 * Explosive1Damage value, defaulting to 100.
 */
using UnityEngine;
using PreviewLabs;

public class PowerUp_Manager : MonoBehaviour {
	public enum AllPowerups {None, Dynamite, Molotov, Iceburg, Gasoline }

	public AllPowerups selectedPowerup;

	public GameObject gasolineCan;

	public int powerup_Damage;

	public bool throwAnimation;

	void Awake()
    {
		Initialize();
    }

	void Initialize()
    {
		if (selectedPowerup == AllPowerups.Dynamite)
        {
			powerup_Damage = PreviewLabs.PlayerPrefs.GetInt("Explosive1Damage", 100);
		}
	}

}
