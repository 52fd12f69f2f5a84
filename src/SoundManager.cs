/*
 * Plays all music and sound effects through a single object that survives scene loads, and keeps
 * the saved "Music" and "Sound" on/off choices. Awake keeps the first instance and destroys later
 * copies. Start applies the saved mute settings, then plays menu music. Music goes through
 * PlayMusic, which checks the saved music choice, while effects go out as one-shots on the game or
 * menu source. The Turn*On/Off methods save the choice, mute or unmute the sources, and swap the
 * buttons shown by SoundSettings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance = null;

    public AudioSource GameEffectsSource;
    public AudioSource MenuEffectsSource;
    public AudioSource MusicSource;
    /// <summary>
    /// Static flag set while music is paused through MuteGameMusic and cleared by UnMuteGameMusic.
    /// </summary>
    public static bool isPause;

    public AudioClip gameMusic;
    public AudioClip menuMusic;
    public AudioClip prestoMusic;

    [Header("SFX")]
    public AudioClip spinReward;
    public AudioClip dailyReward;
    public AudioClip shopUpgrade;
    public AudioClip upgradeError;
    public AudioClip[] buttonSounds;
    public AudioClip emptyWeapon;
    public AudioClip dailyRewardPanelSound;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            // A copy arriving with a later scene destroys itself, so the first SoundManager and
            // its sources stay in use.
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        this.CheckMusicSettings();
        this.CheckSoundSettings();
        PlayMusic(this.menuMusic);
    }

    public void PlayEffect()
    {

    }

    public void PlayEffect1()
    {

    }

    public void PlayMusic(AudioClip clip, float _volume = 1.0f)
    {
        // The track is changed only when music is enabled, and a missing key counts as enabled.
        // With music off, the source keeps its previous clip.
        if (PreviewLabs.PlayerPrefs.GetBool("Music", true))
        {
            MusicSource.clip = clip;
            MusicSource.volume = _volume;
            MusicSource.Play();
        }
    }

    public void PlayPrestoMusic()
    {
        // The boost track plays at 85% volume.
        PlayMusic(this.prestoMusic, 0.85f);
    }

    public void StopPrestoMusic()
    {
        PlayMusic(this.gameMusic);
    }

    private void CheckMusicSettings()
    {
        // On a first run the key is created as on. Otherwise the music source is muted only if the
        // saved choice is off.
        if (PreviewLabs.PlayerPrefs.HasKey("Music") == false)
        {
            PreviewLabs.PlayerPrefs.SetBool("Music", true);
        }
        else
        {
            if (!PreviewLabs.PlayerPrefs.GetBool("Music"))
            {
                MusicSource.mute = true;
            }
        }
        PreviewLabs.PlayerPrefs.Flush();
    }

    private void CheckSoundSettings()
    {
        if (PreviewLabs.PlayerPrefs.HasKey("Sound") == false)
        {
            PreviewLabs.PlayerPrefs.SetBool("Sound", true);
        }
        else
        {
            if (!PreviewLabs.PlayerPrefs.GetBool("Sound"))
            {
                GameEffectsSource.mute = true;
                MenuEffectsSource.mute = true;
            }
        }
        PreviewLabs.PlayerPrefs.Flush();
    }

    public void PlaySoundEffect(AudioClip clip, float volume = 1.0f)
    {
        this.GameEffectsSource.PlayOneShot(clip, volume);
    }

    public void PlayMenuEffect(AudioClip clip, float volume = 1.0f)
    {
        this.MenuEffectsSource.PlayOneShot(clip, volume);
    }

    public void MuteMenuEffect()
    {
        this.MenuEffectsSource.Stop();
    }

    public void MuteGameEffects()
    {
        this.GameEffectsSource.Stop();
    }

    public void StartGameMusic(float volume = 1.0f)
    {
        // Needs Presto_Controller.instance to be set, so while a boost run is active the boost
        // track replaces the game music.
        if (Presto_Controller.instance.isPrestoStart)
        {
            this.PlayPrestoMusic();
        }
        else
        {
            this.PlayMusic(this.gameMusic, volume);
        }
    }

    [ContextMenu("Start menu music")]
    public void StartMenuMusic(float volume = 1.0f)
    {
        PlayMusic(this.menuMusic, volume);
    }

    public void MuteGameMusic()
    {
        // Pausing keeps the current playback position, which UnMuteGameMusic resumes, unlike
        // muting through the settings.
        this.MusicSource.Pause();
        isPause = true;
    }

    public void UnMuteGameMusic()
    {
        isPause = false;
        MusicSource.UnPause();
    }

    //set turn music off

    public void TurnMusicOff()
    {
        // Acts only when the saved choice differs from the request, so a repeated press changes
        // nothing.
        if (PreviewLabs.PlayerPrefs.GetBool("Music") == true)
        {
            PreviewLabs.PlayerPrefs.SetBool("Music", false);
            MusicSource.mute = true;
            PreviewLabs.PlayerPrefs.Flush();
            SoundSettings.Instance.MusicOnButton.gameObject.SetActive(false);
            SoundSettings.Instance.MusicOffButton.gameObject.SetActive(true);
        }
    }

    public void TurnMusicOn()
    {
        if (PreviewLabs.PlayerPrefs.GetBool("Music") == false)
        {
            PreviewLabs.PlayerPrefs.SetBool("Music", true);
            MusicSource.mute = false;
            // After unmuting, music restarts with the track that fits the scene: game or boost
            // music in the "Game" scene, menu music elsewhere.
            if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Game"))
            {
                StartGameMusic();
            }
            else
            {
                StartMenuMusic();
            }
            PreviewLabs.PlayerPrefs.Flush();
            SoundSettings.Instance.MusicOnButton.gameObject.SetActive(true);
            SoundSettings.Instance.MusicOffButton.gameObject.SetActive(false);
        }
    }

    //set turn sound off

    public void TurnSoundOff()
    {
        if (PreviewLabs.PlayerPrefs.GetBool("Sound") == true)
        {
            PreviewLabs.PlayerPrefs.SetBool("Sound", false);
            GameEffectsSource.mute = true;
            MenuEffectsSource.mute = true;
            PreviewLabs.PlayerPrefs.Flush();
            if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Game"))
            {
                // In the "Game" scene, GameManager is also told to re-read the sound setting.
                GameManager.Instance.CheckSoundSettings();
            }
            SoundSettings.Instance.SoundOnButton.gameObject.SetActive(false);
            SoundSettings.Instance.SoundOffButton.gameObject.SetActive(true);
        }
    }

    public void TurnSoundOn()
    {
        if (PreviewLabs.PlayerPrefs.GetBool("Sound") == false)
        {
            PreviewLabs.PlayerPrefs.SetBool("Sound", true);
            GameEffectsSource.mute = false;
            MenuEffectsSource.mute = false;
            PreviewLabs.PlayerPrefs.Flush();
            if (SceneManager.GetActiveScene() == SceneManager.GetSceneByName("Game"))
            {
                GameManager.Instance.CheckSoundSettings();
            }
            SoundSettings.Instance.SoundOnButton.gameObject.SetActive(true);
            SoundSettings.Instance.SoundOffButton.gameObject.SetActive(false);
        }
    }

    public void PlaySpinRewardSound()
    {
        GameEffectsSource.PlayOneShot(spinReward, 1f);
    }

    public void PlayDailyRewardSound()
    {
        GameEffectsSource.PlayOneShot(dailyReward, 1f);
    }

    public void PlayButtonSound()
    {
        // Random.Range with ints excludes its upper bound, so any index from 0 to Length - 1 can
        // be picked. The array must not be empty.
        GameEffectsSource.PlayOneShot(buttonSounds[Random.Range(0, buttonSounds.Length)], 1f);
    }

    public void PlayUpgradeSuccessfullSound()
    {
        GameEffectsSource.PlayOneShot(shopUpgrade, 1f);
    }

    public void PlayUpgradeErrorSound()
    {
        GameEffectsSource.PlayOneShot(upgradeError, 1f);
    }

    public void PlayEmptyWeaponSound()
    {
        GameEffectsSource.PlayOneShot(emptyWeapon, 0.7f);
    }

    public void PlayRewardPanelSound()
    {
        GameEffectsSource.PlayOneShot(dailyRewardPanelSound, 0.7f);
    }

}
