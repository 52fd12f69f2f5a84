/*
 * Runs a level's monster waves. Once readyToSpawn is set, Update starts the current wave, and that
 * wave coroutine starts one coroutine per monster type. Each of those instantiates ground monsters
 * at free start points or flying monsters on waypoint paths. Every spawned monster joins the
 * static activeWaveMonsters list. When that list empties, WaveCompleted either starts the next
 * wave, with gift boxes and one-time tutorials, or runs the victory sequence after the last wave.
 * Start also totals each monster ID's count over all waves for the objective panel, and a slider
 * fills toward the current wave number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using PreviewLabs;

public class Monster_Spawner : MonoBehaviour
{
    public Transform[] spit_Points;

    public static Monster_Spawner instance;
    /// <summary>
    /// Static, so other scripts such as PlayerPowerup_Controller can iterate it without a
    /// reference. Static fields also survive scene reloads, which is why Initialize and
    /// RestartLevel clear it.
    /// </summary>
    public static List<GameObject> activeWaveMonsters = new List<GameObject>();

    /// <summary>
    /// Filled in Initialize from the children of the object tagged "StartPoints". Index 0 is that
    /// parent object itself.
    /// </summary>
    [SerializeField] Transform[] start_Points;

    [SerializeField] Transform[] flying_Points;

    public IDictionary<string, int> MonsterDictionary
    {
        get { return allMonsterOfWave; }
        // Copies the entries into the existing dictionary instead of replacing the reference.
        set
        {
            allMonsterOfWave.CopyFrom(value);
        }
    }

    [HideInInspector]
    public bool lastWaveGift;

    [Header("-------------------------------------------------------------------------"), Space()]
    public Slider waveBar;
    /// <summary>
    /// Public trigger for the first wave. Update reads it once, starts Waves[nextWave] and resets
    /// it.
    /// </summary>
    public bool readyToSpawn;
    private bool isWaveIncrement;
    private bool spawnNextWave;
    private bool waveActivate;

    public bool ifAlreadyBox = false;

    public Animator shipAnimator;
    [Header("Waves")]
    public Wave[] Waves;
    /// <summary>
    /// Running sorting-order counters, one per ground monster layer, advanced in
    /// ControlMonsterLayers.
    /// </summary>
    private int enviro_1_layer, enviro_2_layer, enviro_3_layer, enviro_4_layer, enviro_5_layer;
    private int ripple_1_layer, ripple_2_layer, ripple_3_layer, ripple_4_layer, ripple_5_layer;

    /// <summary>
    /// Gap of sorting orders reserved for each new ground monster.
    /// </summary>
    private int maxSprites = 10;
    public MonsterDictionary allMonsterOfWave;

    public List<GameObject> ActiveListUpdate;

    private int nextWave;
    /// <summary>
    /// Sorting order handed to flying monsters, raised by one per spawn.
    /// </summary>
    private int layerCount;

    // VICTORY/GAME OVER
    public GameObject HUD_Canvas;
    bool victoryPanel_Bool = false;
    bool tempSound = false;

    bool isMute = false;

    /// <summary>
    /// One-based number of the current wave, since nextWave is an array index.
    /// </summary>
    public int NextWave
    {
        get { return nextWave + 1; }
    }

    private void Awake()
    {
        instance = this;

        // Runs before Initialize, so on level 2 and above the NewUser check there always takes the
        // TheLevel.TheWave branch.
        if (TheLevel.LevelNumber >= 2)
        {
            PreviewLabs.PlayerPrefs.SetString("NewUser", "No");
            PreviewLabs.PlayerPrefs.Flush();
        }

        Initialize();
    }

    void Start()
    {
        Time.timeScale = 1;

        waveBar.maxValue = Waves.Length;

        GetWavesData();
    }

    private void Initialize()
    {
        start_Points = GameObject.FindGameObjectWithTag("StartPoints").GetComponentsInChildren<Transform>();

        // Returning players and debug mode use the level's wave data. New users keep the inspector
        // Waves, and giftsAmount 0 stops WaveCompleted from dropping gift boxes.
        if (PreviewLabs.PlayerPrefs.GetString("NewUser") == "No" || GameManager.Instance.isDebugMode)
        {
            Waves = TheLevel.TheWave;
        }
        else
        {
            TheLevel.giftsAmount = 0;
        }

        activeWaveMonsters.Clear();

    }

    private void Update()
    {
        // Public field mirrors the static list so Unity's inspector can show it.
        ActiveListUpdate = activeWaveMonsters;

        if (readyToSpawn)
        {
            // StartCoroutine runs SpawnWave up to its first yield at once. When the first type has
            // monsters, one is already in the list before the emptiness check below runs this
            // frame.
            StartCoroutine(SpawnWave(Waves[nextWave]));

            readyToSpawn = false;
            waveActivate = true;
        }

        // waveActivate stays true after the last wave, so while the list is empty WaveCompleted
        // runs every frame. The one-shot flags in the victory helpers keep their effects from
        // repeating.
        if (waveActivate && activeWaveMonsters.Count == 0)
        {
            WaveCompleted();
        }

        WaveCompletionBar();
    }

    /// <summary>
    /// Sums counts per monster uniqueID over every wave. Example: wave 0 has 5 of ID "01" and wave
    /// 2 has 3, so the entry for "01" ends at 8.
    /// </summary>
    void GetWavesData()
    {
        for (int i = 0; i < Waves.Length; i++)
        {
            for (int j = 0; j < Waves[i].monstersType.Length; j++)
            {
                if (allMonsterOfWave.ContainsKey(Waves[i].monstersType[j].monster.GetComponent<Monster_Controller>().uniqueID))
                {
                    allMonsterOfWave[Waves[i].monstersType[j].monster.GetComponent<Monster_Controller>().uniqueID] += Waves[i].monstersType[j].monsterCount;
                }
                else
                {
                    allMonsterOfWave.Add(Waves[i].monstersType[j].monster.GetComponent<Monster_Controller>().uniqueID, Waves[i].monstersType[j].monsterCount);
                }
            }
        }
    }

    /// <summary>
    /// Types start monsterTypeRate seconds apart, each in its own coroutine, so spawning of
    /// different types overlaps.
    /// </summary>
    private IEnumerator SpawnWave(Wave _wave)
    {
        for (int i = 0; i < _wave.monstersType.Length; i++)
        {
            StartCoroutine(SpawnMonsterType(_wave.monstersType[i]));

            yield return new WaitForSeconds(_wave.monsterTypeRate);
        }
    }

    private IEnumerator SpawnMonsterType(Monster _monstertype)
    {
        for (int i = 0; i < _monstertype.monsterCount; i++)
        {
            // Check if Monster is a Ground type or a Flying type i.e. (_isFlyingMonster == true)
            if (!_monstertype.isFlyingMonster)
            {
                // Instantiate a New Instance of Monster from the list
                InitiateMonster(_monstertype.monster);
            }
            else
            {
                // Instantiate a New Instance of Flying Monster from the list
                InitiateFlyingMonster(_monstertype.monster);
            }

            // Wait for .monsterRate seconds (time between two successful instantiation)
            yield return new WaitForSeconds(_monstertype.monsterRate);
        }
    }

    void InitiateMonster(Transform _monster)
    {

        // Randomise the Start position for Monster
        Transform randomStartPoint = RandomStartPoint();

        // Transform - New Monster Instance
        Transform newMonsterInstance = Instantiate(_monster, randomStartPoint.position, randomStartPoint.rotation);

        // Linking End-Point according to the Start-Point above
        Transform endPoint = randomStartPoint.GetComponent<Monster_StartPoint>().endPointForThisStartPoint.transform;

        // Monster_StartPoint reopens the point two seconds later, so RandomStartPoint skips it
        // until then.
        randomStartPoint.GetComponent<Monster_StartPoint>().isPointFree = false;

        ControlMonsterLayers(newMonsterInstance, randomStartPoint);

        // Sending destination End-Point to the Monster Instance
        newMonsterInstance.GetComponent<Monster_Controller>().EndPoint(endPoint);

        // Monster New Instance added to activeWaveMonsters list
        activeWaveMonsters.Add(newMonsterInstance.gameObject);

    }

    /// <summary>
    /// Clones the chosen flying point and parents the clone under the monster so it travels with
    /// it. The monster's WaypointsMover follows the original point's first-child path.
    /// </summary>
    void InitiateFlyingMonster(Transform _monster)
    {
        Transform flyingPoints = RandomFlyingStartPoint();

        // Flying Points
        Transform newFlyingPoints = Instantiate(flyingPoints, flyingPoints.position, flyingPoints.rotation);

        Transform newMonsterInstance = Instantiate(_monster, flyingPoints.position, flyingPoints.rotation);

        newFlyingPoints.transform.parent = newMonsterInstance.transform;

        // Turn off Movement based on player position
        newMonsterInstance.GetComponent<Monster_Controller>().isMoveAllow = false;

        // ## Set Path for every new Flying Monster
        newMonsterInstance.GetComponent<WaypointsMover>().Path = flyingPoints.GetChild(0).GetComponent<Path_Waypoint>();

        // Sorting comes from the sprite at child 0 of child 0. layerCount++ is a post-increment,
        // so the first flying monster gets order 0 and the next gets 1. The assignment expression
        // passes that same value to SetCurrentLayerNumber.
        newMonsterInstance.GetComponent<Monster_Controller>().GetPointSortingLayer(newMonsterInstance.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingLayerName);
        newMonsterInstance.GetComponent<Monster_Controller>().SetCurrentLayerNumber(newMonsterInstance.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = layerCount++);

        // Run is called between the OUT and IN calls on the shared path, so each flying monster
        // starts while the path's first waypoint is in its OUT state.
        flyingPoints.GetChild(0).GetComponent<Path_Waypoint>().WaypointFirst_OUT();

        newMonsterInstance.GetComponent<WaypointsMover>().Run();

        flyingPoints.GetChild(0).GetComponent<Path_Waypoint>().WaypointFirst_IN();

        activeWaveMonsters.Add(newMonsterInstance.gameObject);

        // WeboController is optional; flying monsters are only registered with it when an instance
        // exists.
        if (WeboController.instance != null)
        {
            WeboController.instance.flyingMonsters.Add(newMonsterInstance.gameObject);
        }
    }

    /// <summary>
    /// Each case raises its layer counter by maxSprites and lowers its ripple counter by one on the
    /// next layer up. Example: from a fresh start, the first MonsterLayer1 monster gets order 10
    /// with a front ripple of -1 on MonsterLayer2, and the second gets 20 and -2. The death ripple
    /// reuses the new order on both layers.
    /// </summary>
    void ControlMonsterLayers(Transform _currentMonster, Transform _startpt)
    {
        string _sortLayerName = _startpt.GetComponent<Monster_StartPoint>().SortingLayerName;

        _currentMonster.GetComponent<Monster_Controller>().GetPointSortingLayer(_sortLayerName);

        switch (_sortLayerName)
        {
            case "MonsterLayer1":
                _currentMonster.GetComponent<Monster_Controller>().SetCurrentLayerNumber(enviro_1_layer += maxSprites);
                _currentMonster.GetComponent<Monster_Controller>().SetMovingFrontRippleLayer("MonsterLayer2", ripple_1_layer -= 1);
                _currentMonster.GetComponent<Monster_Controller>().SetDeathRippleLayer(_sortLayerName, enviro_1_layer, "MonsterLayer2", enviro_1_layer);
                break;

            case "MonsterLayer2":
                _currentMonster.GetComponent<Monster_Controller>().SetCurrentLayerNumber(enviro_2_layer += maxSprites);
                _currentMonster.GetComponent<Monster_Controller>().SetMovingFrontRippleLayer("MonsterLayer3", ripple_2_layer -= 1);
                _currentMonster.GetComponent<Monster_Controller>().SetDeathRippleLayer(_sortLayerName, enviro_2_layer, "MonsterLayer3", enviro_2_layer);
                break;

            case "MonsterLayer3":
                _currentMonster.GetComponent<Monster_Controller>().SetCurrentLayerNumber(enviro_3_layer += maxSprites);
                _currentMonster.GetComponent<Monster_Controller>().SetMovingFrontRippleLayer("MonsterLayer4", ripple_3_layer -= 1);
                _currentMonster.GetComponent<Monster_Controller>().SetDeathRippleLayer(_sortLayerName, enviro_3_layer, "MonsterLayer4", enviro_3_layer);
                break;

            case "MonsterLayer4":
                _currentMonster.GetComponent<Monster_Controller>().SetCurrentLayerNumber(enviro_4_layer += maxSprites);
                _currentMonster.GetComponent<Monster_Controller>().SetMovingFrontRippleLayer("MonsterLayer5", ripple_4_layer -= 1);
                _currentMonster.GetComponent<Monster_Controller>().SetDeathRippleLayer(_sortLayerName, enviro_4_layer, "MonsterLayer5", enviro_4_layer);
                break;

            case "MonsterLayer5":
                _currentMonster.GetComponent<Monster_Controller>().SetCurrentLayerNumber(enviro_5_layer += maxSprites);
                _currentMonster.GetComponent<Monster_Controller>().SetMovingFrontRippleLayer("MonsterLayer6", ripple_5_layer -= 1);
                _currentMonster.GetComponent<Monster_Controller>().SetDeathRippleLayer(_sortLayerName, enviro_5_layer, "MonsterLayer6", enviro_5_layer);
                break;

            // Unknown layer names borrow the layer-1 counter and only set the order, with no
            // ripple layers.
            default:
                enviro_1_layer += maxSprites;
                print("#_BUG_#");
                _currentMonster.GetComponent<Monster_Controller>().SetCurrentLayerNumber(enviro_1_layer);
                break;
        }

    }

    Transform RandomStartPoint()
    {
        // Random.Range with int bounds excludes the maximum, so picks run from 1 to Length-1 and
        // skip the parent at index 0. Picks repeat until a point reports isPointFree.
        Transform startPoint = start_Points[UnityEngine.Random.Range(1, start_Points.Length)];

        while (!startPoint.GetComponent<Monster_StartPoint>().isPointFree)
        {
            startPoint = start_Points[UnityEngine.Random.Range(1, start_Points.Length)];
        }

        return startPoint;
    }

    Transform RandomFlyingStartPoint()
    {
        // Any flying point may be picked, with no free check, so repeats are possible.
        Transform startPoint = flying_Points[UnityEngine.Random.Range(0, flying_Points.Length)];

        return startPoint;
    }

    void WaveCompleted()
    {
        // True once the finished wave was the last index. Example: with 5 waves, nextWave 4 gives
        // 5 > 4. Victory also waits for active gifts to be cleared, and Update re-checks this
        // every frame.
        if (nextWave + 1 > Waves.Length - 1)
        {
            if (GiftsManager.Instance.activeGifts.Count == 0)
            {
                StartCoroutine(Level_Victory());
            }
        }
        else
        {
            // Inching to Next wave Number
            nextWave += 1;

            StartCoroutine(SpawnWave(Waves[nextWave]));

            isWaveIncrement = true;

            // At most one gift box per run, since ifAlreadyBox stays true. When that box falls on
            // the last wave, the inline assignment also sets lastWaveGift.
            if (TheLevel.giftsAmount > 0 && !ifAlreadyBox)
            {
                if (nextWave == Waves.Length - 1)
                {
                    StartCoroutine(GiftsManager.Instance.GenerateGiftBox(false, lastWaveGift = true));
                }
                else
                {
                    StartCoroutine(GiftsManager.Instance.GenerateGiftBox(false,false));
                }

                ifAlreadyBox = true;

            }

            // Each tutorial flag is saved and flushed before the box is shown, so it appears only
            // while the saved flag is 0. nextWave 2 is the third wave.
            if (PreviewLabs.PlayerPrefs.GetInt("DynamiteTutorial", 0) == 0 && TheLevel.LevelNumber == 1 && nextWave == 2)
            {
                PreviewLabs.PlayerPrefs.SetInt("DynamiteTutorial", 1);
                PreviewLabs.PlayerPrefs.Flush();
                StartCoroutine(GiftsManager.Instance.GenerateGiftBox(true, false));
            }

            if (PreviewLabs.PlayerPrefs.GetInt("FreeCoinFirst", 0) == 0 && TheLevel.LevelNumber == 1 && nextWave == 3)
            {
                PreviewLabs.PlayerPrefs.SetInt("FreeCoinFirst", 1);
                PreviewLabs.PlayerPrefs.Flush();
                StartCoroutine(GiftsManager.Instance.GenerateGiftBox(true, false));
            }


            // The level-2 boost tutorial also requires Presto to be idle and to have at least one
            // charge.
            if (PreviewLabs.PlayerPrefs.GetInt("BoostTutorial", 0) == 0 && TheLevel.LevelNumber == 2 && nextWave == 2 && !Presto_Controller.instance.isPrestoStart && Presto_Controller.instance.prestoCount > 0)
            {
                PreviewLabs.PlayerPrefs.SetInt("BoostTutorial", 1);
                PreviewLabs.PlayerPrefs.Flush();
                StartCoroutine(TutorialManager.instance.BoostTutorial());
            }
        }
    }

    void WaveCompletionBar()
    {
        if (TutorialManager.instance.gameStarted)
        {
            // Fills toward nextWave+1 out of maxValue Waves.Length, at 0.3 units per second, so
            // one wave's step takes about 3.3 seconds. It only moves after the game has started.
            if (waveBar.value < nextWave + 1)
            {
                waveBar.value += 0.3f * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Stops this component's spawn coroutines before clearing, so no late instance lands in the
    /// emptied list. Returning players then get the level's waves reloaded.
    /// </summary>
    public void RestartLevel()
    {
        StopAllCoroutines();
        activeWaveMonsters.Clear();
        nextWave = 0;
        waveActivate = false;

        if (PreviewLabs.PlayerPrefs.GetString("NewUser") == "No")
        {
            Waves = TheLevel.TheWave;
        }
    }

    /// <summary>
    /// Locks input and panels, hides the HUD, plays the celebration, and silences the sound. The
    /// victory panel opens four seconds later, at most once because of victoryPanel_Bool.
    /// </summary>
    IEnumerator Level_Victory()
    {
        GamePanelManager.isAnyPanel = true;

        PlayerPowerup_Controller.isFiringAllow = false;

        // Sound Effect
        LevelCompleteCelebrationSoundEffect();

        GamePanelManager.isAnyPanel = true;

        HUD_Canvas.SetActive(false);

        shipAnimator.SetBool("Victory", true);

        ThePlayer_Controller.Instance.VictoryCelebration();

        GamePanelManager.instance.isGameOver = true;

        MuteSound();

        DefenseManager.instance.DisableDefense();

        yield return new WaitForSeconds(4);

        if (!victoryPanel_Bool)
        {
            GamePanelManager.instance.GameOver_Victory();
            victoryPanel_Bool = true;
        }
    }

    void LevelCompleteCelebrationSoundEffect()
    {
        if (!tempSound)
        {
            GameManager.Instance.LevelCelebrationSound(0.8f);
            tempSound = true;
        }
    }

    void MuteSound()
    {
        if (!isMute)
        {
            SoundManager.Instance.MuteGameEffects();
            SoundManager.Instance.MuteGameMusic();
            isMute = true;
        }
    }

    /// <summary>
    /// Destroys and forgets every live monster, then steps nextWave back so WaveCompleted's
    /// increment respawns the same wave. Example: during index 2, nextWave goes 2, then 1, then
    /// back to 2, and Waves[2] spawns again. On the last wave the decrement sends WaveCompleted
    /// into its spawn branch rather than victory.
    /// </summary>
    public void ClearCurrentWave()
    {
        foreach (GameObject _obj in activeWaveMonsters)
        {
            Destroy(_obj);
        }

        activeWaveMonsters.Clear();

        nextWave -= 1;

        WaveCompleted();
    }
}
