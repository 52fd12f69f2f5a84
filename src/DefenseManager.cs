/*
 * Turns the player's unlocked defenses on at start from flags saved in PreviewLabs.PlayerPrefs,
 * keeping each active flag in step with whether its object is shown.
 */
using UnityEngine;
using PreviewLabs;

// This script manages every type of defense of the player...
public class DefenseManager : MonoBehaviour
{
    public GameObject Webo;
    public GameObject Spike;
    public GameObject Lifebuoy;
    public GameObject MetalGuard;

    public static DefenseManager instance;

    public bool isLifeboyActive;
    public bool isWeboActive;
    public bool isSpikesActive;

    GameObject audios;

    // Start is called before the first frame update

    private void Awake()
    {
        // Set in Awake, so other scripts can reach instance from their Start onward.
        instance = this;
    }
    private void Start()
    {
        Initialize();
    }

    private void Initialize()
    {
        // The flags map by number: Defence1Unlock to Lifebuoy, Defence2Unlock to Webo and
        // Defence3Unlock to Spike, and a false flag hides the object.
        if (PreviewLabs.PlayerPrefs.GetBool("Defence1Unlock"))
        {
            isLifeboyActive = true;
            Lifebuoy.SetActive(true);
        }
        else
        {
            isLifeboyActive = false;
            Lifebuoy.SetActive(false);
        }

        if (PreviewLabs.PlayerPrefs.GetBool("Defence3Unlock"))
        {
            isSpikesActive = true;
            Spike.SetActive(true);
        }
        else
        {
            isSpikesActive = false;
            Spike.SetActive(false);
        }

        if (PreviewLabs.PlayerPrefs.GetBool("Defence2Unlock"))
        {
            Webo.SetActive(true);
            isWeboActive = true;
        }
        else
        {
            Webo.SetActive(false);
            isWeboActive = false;
        }
    }

    /// <summary>
    /// Hides only the first child of this object and leaves the active flags as they are.
    /// </summary>
    public void DisableDefense()
    {
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
    }
}
