/*
 * Tracks the ship's health, shows it on a slider and ends the game once when it reaches zero.
 * Start sets the maximum, adding a saved bonus when the lifebuoy defence is active. DamageShip
 * lowers health and raises a flag that Update turns into a short flash of the fill colour.
 * RestoreHealth returns health to the starting value, including any bonus.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class Ship_Controller : MonoBehaviour
{

    private bool isDamage;

    public static Ship_Controller instance;
    public Slider healthBar;
    public Image fillImage;
    [HideInInspector] public bool isGameOver;
    /// <summary>
    /// Taken after the lifebuoy bonus is added, so with a bonus of 50 RestoreHealth refills to 150
    /// rather than 100.
    /// </summary>
    [HideInInspector] public float originalHealth;
    public float health = 100f;

    public float flashSpeed = 5f;
    public Color flashColour = new Color(13.0f / 255, 183.0f / 255, 0.0f, 1.0f);

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (DefenseManager.instance.isLifeboyActive)
        {
            this.health += PreviewLabs.PlayerPrefs.GetInt("Defence1Damage", 50);
        }

        this.originalHealth = this.health;
        // The slider's maximum follows the starting health, so a full bar means starting health.
        // Because the slider clamps its value, health below zero still shows as an empty bar.
        this.healthBar.maxValue = this.health;
        this.healthBar.value = this.health;
    }

    void Update()
    {
        if (this.isDamage)
        {
            this.fillImage.color = this.flashColour;
            // Update starts a new ColorWait on each frame while the flag is set. The first one to
            // finish clears the flag, and the fill then eases back toward green.
            StartCoroutine(this.ColorWait());
        }
        else
        {
            this.fillImage.color = Color.Lerp(this.fillImage.color, new Color(57.0f / 255, 253.0f / 255, 0.0f, 1.0f), this.flashSpeed * Time.deltaTime);
        }

        // isGameOver latches, so GameOver_Fail is called only once even while health stays at or
        // below zero.
        if (this.health <= 0f && !this.isGameOver)
        {
            print("Ship Destroyed & GameOver");
            GamePanelManager.instance.GameOver_Fail();
            this.isGameOver = true;
        }
    }

    IEnumerator ColorWait()
    {
        yield return new WaitForSeconds(0.1f);
        this.isDamage = false;
    }

    public void DamageShip(float _damageAmount)
    {
        this.isDamage = true;
        // Health is not clamped, so it can go below zero. A hit of 30 on 20 health leaves -10.
        this.health -= _damageAmount;
        this.healthBar.value = this.health;
    }

    public void RestoreHealth()
    {
        this.health = this.originalHealth;
        this.healthBar.value = this.health;
    }

}
