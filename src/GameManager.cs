/*
 * Provides scene-wide audio and multi-kill scoring to other scripts through Instance. One
 * AudioSource plays every one-shot effect. The same source also plays a looping fire or freezing
 * sound, chosen each frame from isMonstersOnFire and the powerup controller's freezing state. Area
 * attacks take a new bulletID, MultiKillCalculator counts calls that carry the same ID, and
 * CheckMultiKill shows and awards a multi-kill when more than one shared it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>
    /// In Debug Mode:
    /// 1. Ads will be off
    /// </summary>
    public bool isDebugMode = false;

    public bool isMonstersOnFire;

    [Header("SoundEffects")]
    public AudioClip fireEffect;
    public AudioClip FreezingEffect;

    public AudioClip bubbleCoin;
    public AudioClip boxFlying;
    public AudioClip mysteryGift;
    public AudioClip giftReached;
    public AudioClip coinReached;
    public AudioClip levelComplete;

    private bool isFireSound = false;
    private bool isFreezeSound = false;

    private AudioSource audioSource;

    public int bulletID;

    public GameObject multiKillText;
    public Text multiCount;
    public Text multiVlaueTxt;
    public bool isMutliAnim;

    int multiKillCount;
    int oldId;
    int multiValue;


    void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
        // Ad callbacks are registered only outside debug mode, and AdsManager.Instance must
        // already exist by this Awake.
        if (isDebugMode == false)
        {
            AdsManager.Instance.AdsCallbackEvents();
        }
    }

    void Start()
    {
        SoundManager.Instance.StartGameMusic(1);
        SoundManager.isPause = false;
        SoundManager.Instance.UnMuteGameMusic();
        CheckSoundSettings();
    }

    public void CheckSoundSettings()
    {
        // On first run the flag is only written as true and the source is left as it starts, so
        // only a saved value can mute it.
        if (PreviewLabs.PlayerPrefs.HasKey("Sound") == false)
        {
            PreviewLabs.PlayerPrefs.SetBool("Sound", true);
        }
        else
        {
            if (PreviewLabs.PlayerPrefs.GetBool("Sound") == false)
            {
                // Mute also silences the one-shot effects, since they play through this same
                // source.
                audioSource.mute = true;
                audioSource.Stop();

            }
            else
            {
                audioSource.mute = false;
            }
        }
    }
    void Update()
    {
        // Fire and freeze share one source and exclude each other. Fire starts only while nothing
        // is freezing, and freeze starts only while nothing burns. The isFireSound and
        // isFreezeSound flags keep Play from restarting the clip every frame.
        if (isMonstersOnFire == true && isFireSound == false && PlayerPowerup_Controller.instance.isFreezing == false)
        {
            audioSource.clip = fireEffect;
            audioSource.Play();
            isFireSound = true;
            isFreezeSound = false;
        }
        else if (isMonstersOnFire == false && isFireSound == true && PlayerPowerup_Controller.instance.isFreezing == false)
        {
            audioSource.Stop();
            isFireSound = false;
            isFreezeSound = false;
        }

        if (PlayerPowerup_Controller.instance.isFreezing == true && isFreezeSound == false && isMonstersOnFire == false)
        {
            audioSource.clip = FreezingEffect;
            audioSource.Play();
            isFreezeSound = true;
            isFireSound = false;
        }
        else if (PlayerPowerup_Controller.instance.isFreezing == false && isFreezeSound == true && isMonstersOnFire == false)
        {
            audioSource.Stop();
            isFreezeSound = false;
            isFireSound = false;
        }
        if (isMutliAnim) 
        {
             AnimateMultiKillText();
            
        }

    }

    public void BubbleCoinSplashSound(float vol = 1)
    {
        audioSource.PlayOneShot(bubbleCoin, vol);
    }
    public void GiftBoxFlyingSound(float vol = 1)
    {
        audioSource.PlayOneShot(boxFlying, vol);
    }
    public void MysteryGiftSound(float vol = 1)
    {
        audioSource.PlayOneShot(mysteryGift, vol);
    }

    public void GiftReachedSound(float vol = 1)
    {
        audioSource.PlayOneShot(giftReached, vol);
    }

    public void CoinReachedSound(float vol = 1)
    {
        audioSource.PlayOneShot(coinReached, vol);
    }

    public void LevelCelebrationSound(float vol = 1)
    {
        audioSource.PlayOneShot(levelComplete, vol);
    }

    public void CheckMultiKill()
    {
        // A single kill leaves the counters as they are, and the next blast's new ID resets them
        // in MultiKillCalculator.
        if (multiKillCount > 1)
        {
            isMutliAnim = true;
            multiCount.text = "x" + multiKillCount;
            multiVlaueTxt.text = multiValue.ToString();
            CoinManager.instance.MultiKillCoins(multiValue);
            multiKillText.SetActive(true);
            // Restarts the text at local y 40 for AnimateMultiKillText to carry upward.
            multiKillText.transform.localPosition = new Vector2(0, 40);
            multiKillCount = 0;
            oldId = 0;
            multiValue = 0;
        }
    }

    public void MultiKillCalculator(int _bulletID, int _monsterValue)
    {
        // For example, ID 7 with monster values 5, 5 and 10 gives counts 1, 2, 3 and values 5, 10,
        // 20. CheckMultiKill then shows x3 and awards 20 coins.
        if (oldId == _bulletID)
        {
            multiKillCount++;
            multiValue += _monsterValue;
        }
        else
        {
            multiKillCount = 1;
            oldId = _bulletID;
            multiValue = _monsterValue;
        }
    }

    private void AnimateMultiKillText()
    {
        // Rises 400 units per second from 40 to 650, which takes about 1.5 s, then hides the text
        // and stops.
        multiKillText.transform.localPosition = Vector2.MoveTowards(multiKillText.transform.localPosition, new Vector2(multiKillText.transform.localPosition.x, 650), 400 * Time.deltaTime);
        if (multiKillText.transform.localPosition.y >= 650)
        {
            multiKillText.gameObject.SetActive(false);
            isMutliAnim = false;
        }

    }
}
