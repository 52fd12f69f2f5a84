/*
 * Drives one monster: each frame it moves toward an assigned end point, and once its x is at or
 * left of that point it starts a per-type attack coroutine that damages the ship. Health falls
 * through DamageMonster (hits and spikes) and through the per-frame burn in MonsterOnFire. Both
 * paths shrink the health bar via MonsterHealthBar and call MonsterDeath once health is at or
 * below zero, which awards coins, plays a death sound and triggers the death animation. EndPoint
 * must be called before the first Update, and the sorting-layer setters before Start, because
 * MoveMonster and MonsterLayering read what they store. The static isLevelEnd is shared by all
 * monsters and halts their movement and sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Monster_Controller : MonoBehaviour
{
    public string uniqueID;

    /// <summary>
    /// The type picks the attack cadence in MonsterAttackMode, keeps the walk loop playing for a
    /// live Wasper, and selects the Wasper-only steps in layering, death and destruction.
    /// </summary>
    public enum MonsterTypes
    {
        Default,
        Crocodile,
        Snail,
        Snail_NoShell,
        Hedgehog,
        Wasper,
        Scorpian,
    }

    public MonsterTypes monsterType;
    public float speed;

    /// <summary>
    /// Remaining health, kept as a float because burning subtracts fractional amounts each frame;
    /// Start copies it into monsterTotalHealth as the full-health reference.
    /// </summary>
    public float healthPower;
    public int attackPower;

    /// <summary>
    /// While true, MoveMonster stops moving the monster and every attack loop exits at its next
    /// condition check.
    /// </summary>
    public bool freezeMonster;
    bool isMonsterMoving = false;
    /// <summary>
    /// Cleared on death or on a suicide blast, so Update stops calling MoveMonster.
    /// </summary>
    [HideInInspector]
    public bool isMoveAllow = true;

    /// <summary>
    /// Coins awarded on death; it is also the number shown in the floating text and is passed to
    /// the multi-kill count.
    /// </summary>
    [SerializeField]
    int monsterValue = 2;

    GameObject endPoint;

    /// <summary>
    /// Keeps MoveMonster from starting a second attack coroutine each frame; the attack loops run
    /// only while it stays true.
    /// </summary>
    bool attacking;
    bool isDied;
    /// <summary>
    /// Set once, when a Snail first drops to half health; it selects the faster attack loop.
    /// </summary>
    bool snailFast;
    /// <summary>
    /// Static, so it is shared by every monster; each monster's Start resets it to false.
    /// </summary>
    public static bool isLevelEnd;
    float monsterTotalHealth;

    Animator monsterAnim;
    Animator healthBarAnim;

    public GameObject deathRipple;
    public GameObject movingRipples;

    [HeaderAttribute("Sound Effects")]
    [SerializeField]
    AudioClip walkSfx_clip;
    [SerializeField, RangeAttribute(0.0f, 1.0f)]
    float walkSfx_volume = 1.0f;
    [SerializeField]
    AudioClip attackSfx_clip;
    [SerializeField, RangeAttribute(0.0f, 1.0f)]
    float attackSfx_volume = 1.0f;
    [SerializeField]
    AudioClip[] deathSfx_clip;
    [SerializeField, RangeAttribute(0.0f, 1.0f)]
    float deathSfx_volume = 1.0f;
    AudioSource monsterAudioSource;

    bool _monsteronFire;

    string sortingLayerName;
    int sortinglayerNumber;

    public TextMesh coinScoreText;

    private void Awake()
    {
        monsterAudioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Start must capture monsterTotalHealth before any damage arrives. MonsterLayering runs here,
    /// so the layer setters must already have been called.
    /// </summary>
    void Start()
    {
        isLevelEnd = false;
        monsterAnim = transform.GetChild(0).GetComponent<Animator>();
        monsterTotalHealth = healthPower;
        healthBarAnim = healthBar.GetComponent<Animator>();
        MonsterLayering();
        CheckSoundSettings();
    }

    /// <summary>
    /// On the first run the key is stored as true; on later runs the source is muted when the
    /// setting is false. PlayLoopEffect unmutes it again while the setting is true.
    /// </summary>
    void CheckSoundSettings()
    {
        if (!PreviewLabs.PlayerPrefs.HasKey("Sound"))
        {
            PreviewLabs.PlayerPrefs.SetBool("Sound", true);
        }
        else
        {
            if (!PreviewLabs.PlayerPrefs.GetBool("Sound"))
            {
                monsterAudioSource.mute = true;
            }
        }
    }

    private void Update()
    {
        if (!isLevelEnd)
        {
            if (isMoveAllow)
                MoveMonster();

            if (_monsteronFire) MonsterOnFire();

            if (isCoinAnim) AnimateCoinScore();

            if (isMonsterMoving)
            {
                PlayLoopEffect(walkSfx_clip, walkSfx_volume);
            }
            else
            {
                // A living Wasper keeps its loop playing even while isMonsterMoving is false.
                if (monsterType == MonsterTypes.Wasper && !isDied)
                {
                    PlayLoopEffect(walkSfx_clip, walkSfx_volume);
                }
            }
        }
        else
        {
            monsterAudioSource.Stop();
        }

        // The pause check sits outside the level-end branch, so pausing and resuming apply even
        // after the level has ended.
        if (SoundManager.isPause)
        {
            monsterAudioSource.Pause();
        }
        else
        {
            monsterAudioSource.UnPause();
        }
    }

    /// <summary>
    /// MoveTowards advances at most speed·deltaTime and never overshoots: with speed 2 and
    /// deltaTime 0.02 the monster moves 0.04 units. Assigning a Vector2 to the position sets z to
    /// 0.
    /// </summary>
    void MoveMonster()
    {
        if (freezeMonster)
        {
            isMonsterMoving = false;
            return;
        }

        transform.position = Vector2.MoveTowards(transform.position, new Vector2(endPoint.transform.position.x, endPoint.transform.position.y), speed * Time.deltaTime);
        isMonsterMoving = true;

        // The attack starts once the monster's x is at or left of the end point's x, and only when
        // no attack is already running.
        if (transform.position.x - endPoint.transform.position.x <= 0 && !attacking)
        {
            attacking = true;
            isMonsterMoving = false;
            StartCoroutine(MonsterAttackMode(attackPower));
        }
    }

    public void EndPoint(Transform _endpoint)
    {
        endPoint = _endpoint.gameObject;
    }

    public void GetPointSortingLayer(string _layerName)
    {
        sortingLayerName = _layerName;
    }

    public void SetCurrentLayerNumber(int _layerNum)
    {
        sortinglayerNumber = _layerNum;
    }

    /// <summary>
    /// Only the first child of movingRipples is re-layered.
    /// </summary>
    public void SetMovingFrontRippleLayer(string _getLayerName, int _getLayerNumber)
    {
        movingRipples.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName = _getLayerName;
        movingRipples.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = _getLayerNumber;
    }

    /// <summary>
    /// Children 1 and 3 take the back layer and children 0 and 2 take the front layer. Orders are
    /// added to rather than replaced, so calling this twice stacks the offsets.
    /// </summary>
    public void SetDeathRippleLayer(string _getLayerName_Back, int _getLayerNumber_Back, string _getLayerName_Front, int _getLayerNumber_Front)
    {
        deathRipple.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingLayerName = _getLayerName_Back;
        deathRipple.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder += _getLayerNumber_Back;
        deathRipple.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName = _getLayerName_Front;
        deathRipple.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder += _getLayerNumber_Front;
        if (deathRipple.transform.childCount > 2)
        {
            deathRipple.transform.GetChild(3).GetComponent<SpriteRenderer>().sortingLayerName = _getLayerName_Back;
            deathRipple.transform.GetChild(3).GetComponent<SpriteRenderer>().sortingOrder += _getLayerNumber_Back;
            deathRipple.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingLayerName = _getLayerName_Front;
            deathRipple.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder += _getLayerNumber_Front;
        }
    }

    /// <summary>
    /// Parts with only a plain SpriteRenderer and no SpriteMeshInstance are skipped. A Wasper skips
    /// every part and keeps its own layers. All other parts get the stored layer name and have the
    /// layer number added to their order.
    /// </summary>
    private void MonsterLayering()
    {
        foreach (Transform item in gameObject.transform.GetChild(0).GetChild(0))
        {
            if (item.GetComponent<Anima2D.SpriteMeshInstance>() == null && item.GetComponent<SpriteRenderer>() != null) continue;
            if (monsterType == MonsterTypes.Wasper) continue;
            item.GetComponent<Anima2D.SpriteMeshInstance>().sortingLayerName = sortingLayerName;
            item.GetComponent<Anima2D.SpriteMeshInstance>().sortingOrder += sortinglayerNumber;
        }

        // The flame sprite is layered for every monster type, Wasper included.
        fireFlameEffect.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName = sortingLayerName;
        fireFlameEffect.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder += sortinglayerNumber;
    }

    /// <summary>
    /// Hits are ignored once health is at or below zero, so overkill hits cannot re-run the damage
    /// or death steps.
    /// </summary>
    public void DamageMonster(int _damage, int _bulletId = -1)
    {
        if (healthPower > 0.0f)
        {
            healthPower -= _damage;

            MonsterHealthBar(_damage);

            healthBarAnim.SetTrigger("Damage");

            if (monsterType == MonsterTypes.Snail)
            {
                // Example: with total health 10, a hit that leaves 5 adds 1 to speed and plays
                // ShellOut. A running slow loop exits because its condition needs !snailFast, so a
                // new coroutine is started and takes the fast branch.
                if (!snailFast && healthPower <= (monsterTotalHealth / 2))
                {
                    speed++;
                    monsterAnim.SetTrigger("ShellOut");
                    snailFast = true;

                    if (attacking)
                    {
                        StartCoroutine(MonsterAttackMode(attackPower));
                        print("attacker");
                    }
                }
            }

            // The default id of -1 is passed to MonsterFinished as 0.
            if (_bulletId != -1)
            {
                MonsterFinished(_bulletId);
            }
            else
            {
                MonsterFinished(0);
            }
        }
    }

    public GameObject healthBar;

    float mappedDamage;
    /// <summary>
    /// MapValues(value, 0, total, 1, 0) returns 1 − value/total, so the bar's x scale shrinks by
    /// value/total. With total 20 and damage 5 the mapped value is 0.75, and the scale drops by
    /// 0.25.
    /// </summary>
    public void MonsterHealthBar(float value)
    {
        mappedDamage = MapValues(value, 0.0f, monsterTotalHealth, 1.0f, 0.0f);
        healthBar.transform.GetChild(0).GetChild(0).localScale -= new Vector3(1.0f - mappedDamage, 0, 0);
        if (healthBar.transform.GetChild(0).GetChild(0).localScale.x <= 0) healthBar.SetActive(false);
    }

    /// <summary>
    /// The isDied guard lets the death steps and the multi-kill report run only once.
    /// </summary>
    void MonsterFinished(int _bId)
    {
        if (healthPower <= 0 && !isDied)
        {
            MonsterDeath();

            GameManager.Instance.MultiKillCalculator(_bId, monsterValue);
        }
    }

    /// <summary>
    /// Seconds of burning left; it is reset to 10 on ignition.
    /// </summary>
    float fireDuration = 50.0f;
    private bool fireEffectStart;
    public ParticleSystem fireParticles;
    ParticleSystem fireEffect;
    int fireDamage;
    /// <summary>
    /// Static, so setting it ends the burn on every burning monster at its next tick.
    /// </summary>
    public static bool turnOffFire = false;

    public GameObject fireFlameEffect;

    /// <summary>
    /// An outside call ignites the monster; after that, Update calls this every frame while it
    /// burns. On ignition, damage per second is read from "Explosive2Damage" (default 1) and the
    /// flame shows on the next frame. Calling it again while burning does not reset the duration;
    /// it only runs one more tick. With fireDamage 3, the full 10 seconds remove about 30 health.
    /// </summary>
    public void MonsterOnFire()
    {
        if (!isDied)
        {
            if (fireEffectStart)
            {
                fireFlameEffect.SetActive(true);
                fireEffectStart = false;
            }

            if (!_monsteronFire)
            {
                _monsteronFire = true;
                GameManager.Instance.isMonstersOnFire = true;
                fireEffectStart = true;

                healthBarAnim.SetBool("Damage_Continous", true);

                fireDamage = PreviewLabs.PlayerPrefs.GetInt("Explosive2Damage", 1);
                fireDuration = 10;
            }
            else
            {
                if (fireDuration > 0 && !turnOffFire)
                {
                    fireDuration -= Time.deltaTime;
                    GameManager.Instance.isMonstersOnFire = true;
                    healthPower -= Time.deltaTime * fireDamage;
                    MonsterHealthBar(Time.deltaTime * fireDamage);
                }
                else if (fireDuration <= 0 || turnOffFire)
                {
                    _monsteronFire = false;

                    GameManager.Instance.isMonstersOnFire = false;

                    fireDuration = 0;

                    healthBarAnim.SetBool("Damage_Continous", false);

                    StartCoroutine(DisableFire());
                }
            }

            // Burn damage bypasses DamageMonster, so death is checked here, and a burn kill makes
            // no multi-kill report.
            if (healthPower <= 0 && !isDied)
            {
                _monsteronFire = false;

                fireDuration = 0;

                MonsterDeath();
            }
        }
    }

    /// <summary>
    /// Triggers the fade, waits 0.3 seconds, then hides the flame; it does nothing if the flame is
    /// already hidden.
    /// </summary>
    IEnumerator DisableFire()
    {
        if (fireFlameEffect.activeInHierarchy)
        {
            fireFlameEffect.GetComponent<Animator>().SetTrigger("FireFadeout");
            yield return new WaitForSeconds(0.3f);
            fireFlameEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Animator speed is reset to 1 in case the monster was frozen, so the death animation can
    /// play. deathSfx_clip needs at least one clip, because the integer Random.Range picks an index
    /// from 0 up to but not including Length.
    /// </summary>
    void MonsterDeath()
    {
        isCoinAnim = true;
        coinScoreText.gameObject.SetActive(true);

        CoinManager.instance.CollectCoins(monsterValue);
        CoinManager.instance.KillCoins(monsterValue);

        isDied = true;
        attacking = false;
        isMoveAllow = false;

        if (monsterType == MonsterTypes.Wasper)
        {
            gameObject.GetComponent<WaypointsMover>().Pause();
        }

        monsterAnim.speed = 1;

        SoundManager.Instance.PlaySoundEffect(deathSfx_clip[Random.Range(0, deathSfx_clip.Length)], deathSfx_volume);

        StartCoroutine(DisableFire());
        GameManager.Instance.isMonstersOnFire = false;

        monsterAnim.SetTrigger("Death");
        GiftCoinAppear();
    }

    /// <summary>
    /// Used by the Hedgehog after its single hit. It marks the monster dead without coins or a
    /// death sound and plays the Attack animation instead.
    /// </summary>
    void MonsterSuicideBlast()
    {
        isDied = true;
        isMoveAllow = false;
        monsterAnim.SetTrigger("Attack");
    }

    /// <summary>
    /// Removes the monster from the spawner's static active list, and a Wasper also from
    /// WeboController's flyingMonsters, before destroying the object.
    /// </summary>
    public void DestroyMonster()
    {
        Monster_Spawner.activeWaveMonsters.Remove(gameObject);

        if (monsterType == MonsterTypes.Wasper)
        {
            if (WeboController.instance != null)
                WeboController.instance.flyingMonsters.Remove(gameObject);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// The loop stops when ship health reaches 0, when attacking is cleared, or when the monster is
    /// frozen. A Snail's branch is chosen once, on entry. Fast Snail and Snail_NoShell hit every
    /// 0.5 seconds for damage/1.4, so attackPower 7 deals 5 per hit, 10 per second, against 7 per
    /// second for the slow loop. Scorpian hits every 0.3 seconds. While spikes are active, each
    /// swing also damages the monster, which can kill it and clear attacking.
    /// </summary>
    public IEnumerator MonsterAttackMode(int _damageAmount)
    {
        if (monsterType == MonsterTypes.Hedgehog)
        {
            Ship_Controller.instance.DamageShip(_damageAmount);
            SoundManager.Instance.PlaySoundEffect(attackSfx_clip, attackSfx_volume);
            MonsterSuicideBlast();
        }
        else if (monsterType == MonsterTypes.Snail)
        {
            if (snailFast)
                while (Ship_Controller.instance.health > 0 && attacking && !freezeMonster)
                {
                    monsterAnim.SetTrigger("FastAttack");
                    SoundManager.Instance.PlaySoundEffect(attackSfx_clip, attackSfx_volume);
                    Ship_Controller.instance.DamageShip(_damageAmount / 1.4f);

                    if (DefenseManager.instance.isSpikesActive)
                    {
                        DamageMonster(PreviewLabs.PlayerPrefs.GetInt("Defence3Damage"));
                    }

                    yield return new WaitForSeconds(0.5f);
                }
            else
                while (Ship_Controller.instance.health > 0 && attacking && !freezeMonster && !snailFast)
                {
                    monsterAnim.SetTrigger("Attack");
                    SoundManager.Instance.PlaySoundEffect(attackSfx_clip, attackSfx_volume);
                    Ship_Controller.instance.DamageShip(_damageAmount);

                    if (DefenseManager.instance.isSpikesActive)
                    {
                        DamageMonster(PreviewLabs.PlayerPrefs.GetInt("Defence3Damage"));
                    }

                    yield return new WaitForSeconds(1);
                }
        }
        else if (monsterType == MonsterTypes.Snail_NoShell)
        {
            while (Ship_Controller.instance.health > 0 && attacking && !freezeMonster)
            {
                monsterAnim.SetTrigger("Attack");
                SoundManager.Instance.PlaySoundEffect(attackSfx_clip, attackSfx_volume);
                Ship_Controller.instance.DamageShip(_damageAmount / 1.4f);

                if (DefenseManager.instance.isSpikesActive)
                {
                    DamageMonster(PreviewLabs.PlayerPrefs.GetInt("Defence3Damage"));
                }

                yield return new WaitForSeconds(0.5f);
            }
        }
        else if (monsterType == MonsterTypes.Scorpian)
        {
            while (Ship_Controller.instance.health > 0 && attacking && !freezeMonster)
            {
                monsterAnim.SetTrigger("Attack");
                SoundManager.Instance.PlaySoundEffect(attackSfx_clip, attackSfx_volume);
                Ship_Controller.instance.DamageShip(_damageAmount);

                if (DefenseManager.instance.isSpikesActive)
                {
                    DamageMonster(PreviewLabs.PlayerPrefs.GetInt("Defence3Damage"));
                }
                yield return new WaitForSeconds(0.3f);
            }
        }
        else
        {
            while (Ship_Controller.instance.health > 0 && attacking && !freezeMonster)
            {
                monsterAnim.SetTrigger("Attack");
                SoundManager.Instance.PlaySoundEffect(attackSfx_clip, attackSfx_volume);
                Ship_Controller.instance.DamageShip(_damageAmount);

                if (DefenseManager.instance.isSpikesActive)
                {
                    DamageMonster(PreviewLabs.PlayerPrefs.GetInt("Defence3Damage"));
                }

                yield return new WaitForSeconds(1);
            }
        }
    }

    /// <summary>
    /// Animator speed 0 stops the animation, and clearing attacking ends any attack loop at its
    /// next check. Dead monsters are ignored.
    /// </summary>
    public void FreezeMe()
    {
        if (!isDied)
        {
            freezeMonster = true;
            attacking = false;
            monsterAnim.speed = 0;

            if (gameObject.GetComponent<WaypointsMover>() != null)
            {
                gameObject.GetComponent<WaypointsMover>().Pause();
            }
        }
    }

    /// <summary>
    /// The attack restarts here only when the animator's "Attack" bool is true. Otherwise attacking
    /// stays false, and MoveMonster restarts the attack on the next frame if the monster is at the
    /// end point.
    /// </summary>
    public void UnFreezeMe()
    {
        if (gameObject.GetComponent<WaypointsMover>() != null)
        {
            gameObject.GetComponent<WaypointsMover>().Resume();
        }

        monsterAnim.speed = 1;

        freezeMonster = false;
        if (monsterAnim.GetBool("Attack"))
        {
            attacking = true;
            StartCoroutine(MonsterAttackMode(attackPower));
        }
    }

    /// <summary>
    /// Linear remap; equal in_min and in_max divide by zero and give an infinite or NaN result.
    /// </summary>
    public float MapValues(float value, float in_min, float in_max, float out_min, float out_max)
    {
        return out_min + (value - in_min) * (out_max - out_min) / (in_max - in_min);
    }

    bool isCoinAnim;
    /// <summary>
    /// The text rises toward local y 4 at 3 units per second and is hidden at y 3 or above, so it
    /// never reaches 4. Its position is not reset here.
    /// </summary>
    private void AnimateCoinScore()
    {
        coinScoreText.text = monsterValue.ToString();
        coinScoreText.transform.localPosition = Vector2.MoveTowards(coinScoreText.transform.localPosition, new Vector2(coinScoreText.transform.localPosition.x, 4), 3 * Time.deltaTime);

        if (coinScoreText.transform.localPosition.y >= 3)
        {
            coinScoreText.gameObject.SetActive(false);
            isCoinAnim = false;
        }
    }

    /// <summary>
    /// A clip is started only when the source is silent, so a clip already playing is not replaced.
    /// Playback stops when the sound setting is off.
    /// </summary>
    void PlayLoopEffect(AudioClip clip, float _volume = 1.0f)
    {
        if (!monsterAudioSource.isPlaying && PreviewLabs.PlayerPrefs.GetBool("Sound"))
        {
            monsterAudioSource.mute = false;
            monsterAudioSource.clip = clip;
            monsterAudioSource.volume = _volume;
            monsterAudioSource.Play();
        }
        else if (monsterAudioSource.isPlaying && !PreviewLabs.PlayerPrefs.GetBool("Sound"))
        {
            monsterAudioSource.Stop();
        }
    }

    private void GiftCoinAppear()
    {
        // The integer Random.Range(1, 100) yields 1 to 99. A probability of 25 therefore drops a
        // coin for 25 of 99 values; 0 never drops one, and 99 or more always does.
        if (Random.Range(1, 100) <= GiftsManager.Instance.coinGenerationProbabilty)
        {
            GiftsManager.Instance.activeGifts.Add(Instantiate(GiftsManager.Instance.coinGift, gameObject.transform.position, Quaternion.identity));
        }
    }
}
