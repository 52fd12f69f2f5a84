/*
 * Sets up the music and sound toggle buttons on a settings screen. Setting_Music and Setting_Sound
 * show the on or off button that matches the saved choice and connect each button to the matching
 * SoundManager method. Those methods save the new choice and swap which button is visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettings : MonoBehaviour
{

    public Button MusicOnButton;
    public Button MusicOffButton;
    public Button SoundOnButton;
    public Button SoundOffButton;

    public static SoundSettings Instance;

    // Use this for initialization
    void Awake()
    {
        // SoundManager reaches this instance to swap the toggle buttons after a change.
        Instance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //Toggle ON-OFF Music

    public void Setting_Music()
    {
        // On a first run the key is only created as on. Neither button's visibility is changed, so
        // whatever the scene already shows stays visible.
        if (PreviewLabs.PlayerPrefs.HasKey("Music") == false)
        {
            PreviewLabs.PlayerPrefs.SetBool("Music", true);
            PreviewLabs.PlayerPrefs.Flush();
        }
        else
        {
            if (PreviewLabs.PlayerPrefs.GetBool("Music") == true)
            {
                MusicOffButton.gameObject.SetActive(false);
                MusicOnButton.gameObject.SetActive(true);
            }
            else if (PreviewLabs.PlayerPrefs.GetBool("Music") == false)
            {
                MusicOffButton.gameObject.SetActive(true);
                MusicOnButton.gameObject.SetActive(false);
            }
        }

        // The visible button shows the current state, so clicking "on" turns music off and
        // clicking "off" turns it on. Listeners are added on every call.
        MusicOnButton.onClick.AddListener(SoundManager.Instance.TurnMusicOff);
        MusicOffButton.onClick.AddListener(SoundManager.Instance.TurnMusicOn);
    }

    //Toggle ON-OFF Sound

    public void Setting_Sound()
    {
        // Same first-run handling as music: the key is created as on and neither button's
        // visibility is changed.
        if (PreviewLabs.PlayerPrefs.HasKey("Sound") == false)
        {
            PreviewLabs.PlayerPrefs.SetBool("Sound", true);
            PreviewLabs.PlayerPrefs.Flush();
        }
        else
        {
            if (PreviewLabs.PlayerPrefs.GetBool("Sound") == true)
            {
                SoundOffButton.gameObject.SetActive(false);
                SoundOnButton.gameObject.SetActive(true);
            }
            else if (PreviewLabs.PlayerPrefs.GetBool("Sound") == false)
            {
                SoundOffButton.gameObject.SetActive(true);
                SoundOnButton.gameObject.SetActive(false);
            }
        }

        // As with music, the visible button reflects the current state and clicking it switches to
        // the other state. Listeners are added on every call.
        SoundOnButton.onClick.AddListener(SoundManager.Instance.TurnSoundOff);
        SoundOffButton.onClick.AddListener(SoundManager.Instance.TurnSoundOn);
    }
}
