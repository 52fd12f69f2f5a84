// The "Game" scene: the river with its five lanes, the ship and the player, the managers, the HUD
// (coins, wave bar, health, weapons, explosives, boost, pause) and the objective, pause, settings,
// revive and victory panels. The world is laid out in screen units: monsters come from x = 8 and
// attack at x = -4; the shooting area covers the river, the GUI area the bands above and below it.
using Assets.Plugins.Smart2DWaypoints.Scripts;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the Game scene. Each helper makes one group of objects and hands them to manager
    /// fields, and Build calls the helpers in the order those links need.
    /// </summary>
    static class GameScene
    {
        /// <summary>
        /// Layer 8 is the shooting area's and layer 5, Unity's UI layer, belongs to the GUI bands.
        /// The weapons' touch mask takes both layers.
        /// </summary>
        public const int ShootingLayer = 8, GuiLayer = 5;

        public static void Build()
        {
            // One GameManagers object holds GameManager, an AudioSource, CoinManager and
            // PopupAnimation.
            GameObject managers = Make.Obj("GameManagers");
            GameManager game = managers.AddComponent<GameManager>();
            managers.AddComponent<AudioSource>();
            game.fireEffect = Make.Sound("fire");
            game.FreezingEffect = Make.Sound("freezing");
            game.bubbleCoin = Make.Sound("bubbleCoin");
            game.boxFlying = Make.Sound("boxFlying");
            game.mysteryGift = Make.Sound("mysteryGift");
            game.giftReached = Make.Sound("giftReached");
            game.coinReached = Make.Sound("coinReached");
            game.levelComplete = Make.Sound("levelComplete");
            CoinManager coins = managers.AddComponent<CoinManager>();
            managers.AddComponent<PopupAnimation>();

            // The HUD is a root UI object, and most widgets made later are put under it.
            GameObject hud = Make.Ui("HUD", null);
            coins.coin_Text = Make.Label("Coins", hud.transform, "0", -8, 4.5f);
            // The multi-kill display starts hidden, with its count and value labels as children.
            game.multiKillText = Make.Ui("MultiKill", hud.transform, active: false);
            game.multiCount = Make.Label("MultiKillCount", game.multiKillText.transform);
            game.multiVlaueTxt = Make.Label("MultiKillValue", game.multiKillText.transform);

            // River must run first, because it fills endPoints and the start points below take
            // them lane by lane.
            River(out Transform[] endPoints);
            GameObject startPoints = Make.Obj("StartPoints");
            startPoints.tag = "StartPoints";
            for (int lane = 0; lane < 5; lane++)
            {
                // Lane k (0 to 4) starts at (8, 1 - k), so the lanes run from y = 1 down to y =
                // -3. For example, lane 2 starts at y = -1, with sorting layer MonsterLayer3 and
                // EndPoint3 at (-4, -1).
                Monster_StartPoint point = Make.Obj("StartPoint" + (lane + 1), startPoints.transform, 8, 1 - lane).AddComponent<Monster_StartPoint>();
                point.SortingLayerName = "MonsterLayer" + (lane + 1);
                point.endPointForThisStartPoint = endPoints[lane];
            }

            Monster_Spawner spawner = Make.Obj("MonsterSpawner").AddComponent<Monster_Spawner>();
            spawner.Waves = Levels.Waves(1);
            spawner.waveBar = Make.Ui("WaveBar", hud.transform, 0, 4.5f).AddComponent<Slider>();
            spawner.HUD_Canvas = hud;
            // Two spit points sit on the left, at y = 0.5 and y = -1.5.
            spawner.spit_Points = new[] { Make.Obj("SpitPoint1", null, -6.5f, 0.5f).transform, Make.Obj("SpitPoint2", null, -6.5f, -1.5f).transform };
            // flying_Points is set by its name as a string and gets two paths, at heights 3 and 2.
            Make.Set(spawner, "flying_Points", new[] { FlyingPoint(1, 3f), FlyingPoint(2, 2f) });

            // The panel manager is made before Objectives, which stores its panel in it.
            GamePanelManager panels = Make.Obj("GamePanels").AddComponent<GamePanelManager>();
            TutorialManager tutorial = Tutorials(hud.transform);
            Objectives(hud.transform, panels);

            // The defences come before the ship: the ship reads the lifebuoy when it starts.
            Defences();
            GameObject ship = Make.Obj("Ship", null, -7, -0.5f);
            // The ship's Animator goes to the spawner, which already exists at this point.
            spawner.shipAnimator = ship.AddComponent<Animator>();
            Ship_Controller shipController = ship.AddComponent<Ship_Controller>();
            shipController.healthBar = Make.Ui("Health", hud.transform, -7, 3.5f).AddComponent<Slider>();
            // The fill image is a child of the health slider.
            shipController.fillImage = Make.Img("HealthFill", shipController.healthBar.transform);

            // The gifts come before the player: a tap that finds no gift lets the player fire that frame.
            Gifts(hud.transform, coins.coin_Text.transform);
            // Returns the Character child, whose Animator the boost uses, and hands back the left
            // hand for the explosives.
            GameObject character = PlayerAndWeapons(hud.transform, out GameObject leftHand);
            Presto_Controller presto = Make.Obj("Presto").AddComponent<Presto_Controller>();
            Make.Set(presto, "playerAnimator", character.GetComponent<Animator>());
            Make.Set(presto, "counterText", Make.Label("BoostTime", hud.transform, active: false));
            // The boost button is given presto and the name of TurnonPresto. Its count label is
            // the button's child.
            Button boost = Make.Button("Boost", hud.transform, presto, nameof(Presto_Controller.TurnonPresto), null, 8, -4.5f);
            presto.prestoCountTxt = Make.Label("BoostCount", boost.transform);

            // Comes after PlayerAndWeapons because it needs leftHand.
            Explosives(hud.transform, leftHand);
            // Panels fills the panel manager's remaining fields, and the pause button then goes to
            // the top right at (8.5, 4.5).
            Panels(panels, hud.transform);
            Make.Button("Pause", hud.transform, panels, nameof(GamePanelManager.PauseGame), null, 8.5f, 4.5f);
        }

        // Five lanes of water, each a trigger tagged Wave on its sorting layer (the gasoline can takes
        // the lane it lands on): a thin strip along the lane, so the can's detector is never in two
        // lanes at once; the shooting area over them and the GUI bands above and below.
        static void River(out Transform[] endPoints)
        {
            endPoints = new Transform[5];
            for (int lane = 0; lane < 5; lane++)
            {
                // Lane k's water is centred at (2, 1 - k). The strip is 14 wide, spanning x = -5
                // to 9, and 0.3 high, against 1 unit between lane centres.
                GameObject water = Make.Obj("Wave" + (lane + 1), null, 2, 1 - lane);
                water.tag = "Wave";
                // Each lane uses the same sorting layer as its start point.
                water.AddComponent<SpriteRenderer>().sortingLayerName = "MonsterLayer" + (lane + 1);
                BoxCollider2D strip = water.AddComponent<BoxCollider2D>();
                strip.size = new Vector2(14, 0.3f);
                strip.isTrigger = true;
                endPoints[lane] = Make.Obj("EndPoint" + (lane + 1), null, -4, 1 - lane).transform;
            }
            // The shooting area is centred at (2.5, -0.5) and is 15 by 6, so it covers x = -5 to
            // 10 and y = -3.5 to 2.5. The GUI bands are 20 by 1.5 at y = 4.25 and y = -4.25,
            // covering 3.5 to 5 and -5 to -3.5.
            Area("ShootingArea", 2.5f, -0.5f, 15, 6, ShootingLayer);
            Area("GUIArea", 0, 4.25f, 20, 1.5f, GuiLayer);
            Area("GUIArea", 0, -4.25f, 20, 1.5f, GuiLayer);
        }

        /// <summary>
        /// The tag doubles as the object's name, so both GUI bands share the GUIArea tag.
        /// </summary>
        static void Area(string tag, float x, float y, float width, float height, int layer)
        {
            GameObject area = Make.Obj(tag, null, x, y);
            area.tag = tag;
            area.layer = layer;
            // The GUI bands lie nearer the camera, so a tap on them never reaches the river.
            area.transform.localPosition = new Vector3(x, y, layer == GuiLayer ? -1 : 0);
            // The box gets the given width and height and is a trigger.
            BoxCollider2D box = area.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = true;
        }

        // A flying point off screen and its path: a wasp appears there and circles the waypoints, random
        // waypoints each drawn as its ellipse.
        static Transform FlyingPoint(int number, float height)
        {
            // The point sits at x = 9, one unit right of the monsters' start at x = 8.
            GameObject point = Make.Obj("FlyingPoint" + number, null, 9, height);
            GameObject path = Make.Obj("Path", point.transform);
            path.AddComponent<Path_Waypoint>();
            // There are five waypoints; height 3 gives (9, 3), (3, 3), (0, 2), (2, 1) and (4, 2).
            // The path dips two units below the height and comes back up.
            float[,] waypoints = { { 9, height }, { 3, height }, { 0, height - 1 }, { 2, height - 2 }, { 4, height - 1 } };
            for (int i = 0; i < waypoints.GetLength(0); i++)
            {
                GameObject waypoint = Make.Obj("Waypoint" + (i + 1), path.transform);
                // Sets the world position after parenting, so the path's own position doesn't
                // shift the waypoint.
                waypoint.transform.position = new Vector3(waypoints[i, 0], waypoints[i, 1], 0);
                waypoint.AddComponent<RandomWaypointRenderer>();
            }
            return point.transform;
        }

        // Level 1's three targets; a bullet through a target's trigger takes it off the list.
        static TutorialManager Tutorials(Transform hud)
        {
            TutorialManager tutorial = Make.Obj("Tutorial").AddComponent<TutorialManager>();
            for (int i = 0; i < 3; i++)
            {
                // Target i sits at (1 + 2i, 1 - i), giving (1, 1), (3, 0) and (5, -1), one per
                // lane of the first three. Each target starts hidden.
                GameObject target = Make.Obj("Target" + (i + 1), null, 1 + 2 * i, 1 - i, active: false);
                GameObject hit = Make.Obj("TargetHit", target.transform);
                // The tagged trigger is the TargetHit child, while the target itself goes on the
                // list.
                hit.tag = "Tutorial";
                hit.AddComponent<CircleCollider2D>().isTrigger = true;
                tutorial.tutorialObjects.Add(target);
            }
            // All three hints start hidden, each with its label as a child.
            tutorial.first_Tutorial = Make.Ui("ShootTheTargetsHint", hud, active: false);
            Make.Label("ShootHint", tutorial.first_Tutorial.transform, "Tap the targets to shoot them");
            tutorial.second_Tutorial = Make.Ui("DynamiteHint", hud, active: false);
            Make.Label("DynamiteHintText", tutorial.second_Tutorial.transform, "Drag the dynamite onto the monsters");
            tutorial.third_Tutorial = Make.Ui("BoostHint", hud, active: false);
            Make.Label("BoostHintText", tutorial.third_Tutorial.transform, "Press Boost to reload faster");
            return tutorial;
        }

        // The objective panel lists the level's monsters ("01" to "08", each with its own icon) and the
        // equipped guns; its animation lets play start as it ends.
        static void Objectives(Transform hud, GamePanelManager panels)
        {
            // The panel starts hidden and is stored in the panel manager.
            GameObject panel = Make.Ui("ObjectivePanel", hud, active: false);
            panels.objectivePanel = panel;
            Objective_Manager objectives = panel.AddComponent<Objective_Manager>();
            // A 3.5 s clip ends by calling ObjectPanel_Close on the panel's Objective_Manager.
            panel.AddComponent<Animator>().AddClip(null, 3.5f, Make.Event(3.5f, nameof(Objective_Manager.ObjectPanel_Close)));
            objectives.stageNum = Make.Label("Stage", panel.transform);
            objectives.levelNum = Make.Label("Level", panel.transform);
            objectives.monstersArray = new GameObject[8];
            for (int i = 0; i < 8; i++)
            {
                // Icon names pad with a leading "0", so i = 7 gives 08 and Monster08Count.
                // monstersArray[i] holds icon i + 1, and the names stay two digits while there are
                // at most nine icons.
                GameObject icon = Make.Img("0" + (i + 1), panel.transform, active: false).gameObject;
                Make.Label("Monster0" + (i + 1) + "Count", icon.transform);
                objectives.monstersArray[i] = icon;
            }
            // weaponArray uses the same gun order as PlayerAndWeapons.
            string[] guns = { "ShotGun", "Uzi", "M16", "MachineGun" };
            objectives.weaponArray = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                GameObject gun = Make.Ui("Objective" + guns[i], panel.transform, active: false);
                Make.Img(guns[i] + "Icon", gun.transform);
                Make.Label(guns[i] + "Ammo", gun.transform);
                objectives.weaponArray[i] = gun;
            }
        }

        // The lifebuoy, Webo and the spikes (and the metal guard of a later stage) under one child,
        // which the level's end hides.
        static void Defences()
        {
            DefenseManager defense = Make.Obj("Defences").AddComponent<DefenseManager>();
            Transform holder = Make.Obj("DefenceHolder", defense.transform).transform;
            defense.Lifebuoy = Make.Obj("Lifebuoy", holder, -6, -2);
            defense.Spike = Make.Obj("Spikes", holder, -4.5f, -1);
            // MetalGuard alone starts inactive.
            defense.MetalGuard = Make.Obj("MetalGuard", holder, -5, 0, active: false);
            defense.Webo = Make.Obj("Webo", holder, -3, 2.5f);
            WeboController webo = defense.Webo.AddComponent<WeboController>();
            webo.spitBullet = Levels.SpitPrefab();
            // spitSfx_clip is set by its name as a string.
            Make.Set(webo, "spitSfx_clip", Make.Sound("weboSpit"));
        }

        // The player, the four guns' buttons with their magazines, the arm with the fire point and
        // the bullets.
        static GameObject PlayerAndWeapons(Transform hud, out GameObject leftHand)
        {
            string[] names = { "ShotGun", "Uzi", "M16", "MachineGun" };
            // Fire rates follow the order of names: ShotGun 0, Uzi 10, M16 8, MachineGun 15.
            float[] rates = { 0, 10, 8, 15 };
            Weapon_Selection selection = Make.Obj("WeaponSelection").AddComponent<Weapon_Selection>();
            Make.Set(selection, "switchingSfx_clip", Make.Sound("switchWeapon"));
            selection.allPossibleWeapons = new Weapon_Manager[4];
            for (int i = 0; i < 4; i++)
            {
                // The buttons start inactive and are spaced 1.2 apart from x = -8: ShotGun at -8,
                // Uzi -6.8, M16 -5.6, MachineGun -4.4.
                Button button = Make.Button(names[i], hud, selection, nameof(Weapon_Selection.CurrentSelectedWeapon), null, -8 + 1.2f * i, -4.5f, active: false);
                button.spriteState = new SpriteState { pressedSprite = Make.Sprite(names[i] + "Pressed"), disabledSprite = Make.Sprite(names[i] + "Idle") };
                Weapon_Manager weapon = button.gameObject.AddComponent<Weapon_Manager>();
                // AllWeapons runs one ahead of the loop index: i = 0 (ShotGun) gives value 1.
                weapon.selectedWeapon = (Weapon_Manager.AllWeapons)(i + 1);
                weapon.fireRate = rates[i];
                weapon.bulletAngle = 0.05f;
                // The mask of layers 8 and 5 is 256 | 32 = 288.
                weapon.whatToTouch = (1 << ShootingLayer) | (1 << GuiLayer);
                weapon.fireShot_Sound = Make.Sound(names[i] + "Shot");
                weapon.reload_Sound = Make.Sound(names[i] + "Reload");
                weapon.bulletCountText = Make.Label(names[i] + "Rounds", button.transform);
                // Each magazine is a hidden HUD object at (-8, -3.5), and all four share that
                // spot.
                weapon.weaponMagazine = Make.Ui(names[i] + "Magazine", hud, -8, -3.5f, active: false);
                // The machine gun's magazine gets a fill image. The other three each get one
                // hidden Round object with an image.
                if (i == 3)
                {
                    Make.Img("MachineGunFill", weapon.weaponMagazine.transform);
                }
                else
                {
                    GameObject round = Make.Ui(names[i] + "Round", weapon.weaponMagazine.transform, active: false);
                    Make.Img("Round", round.transform);
                }
                selection.allPossibleWeapons[i] = weapon;
            }

            GameObject player = Make.Obj("Player", null, -6.5f, 0);
            GameObject character = Make.Obj("Character", player.transform);
            Animator animator = character.AddComponent<Animator>();
            // The Fire clip lasts 0.35 s and ends with GunFireCompleted. The reload clips last 0.5
            // s for the shotgun and 2 s each for the Uzi and M16.
            animator.AddClip("Fire", 0.35f, Make.Event(0.35f, nameof(Monster_AnimEvents.GunFireCompleted)));
            Reload(animator, "isFullMagazine_Shotgun", 0.5f, nameof(Monster_AnimEvents.ShotGunReload));
            Reload(animator, "isFullMagazine_Uzi", 2f, nameof(Monster_AnimEvents.UziGunReload));
            Reload(animator, "isFullMagazine_M16", 2f, nameof(Monster_AnimEvents.M16GunReload));
            // Monster_AnimEvents receives these events on the Character object, beside its
            // Animator.
            character.AddComponent<Monster_AnimEvents>();
            GameObject arm = Make.Obj("Arm", player.transform, 0.3f, 0.4f);
            arm.AddComponent<ArmRotation>();
            // FirePoint sits 0.8 along the arm, so it moves and turns with the arm. Its trigger is
            // tagged FirePoint.
            GameObject firePoint = Make.Obj("FirePoint", arm.transform, 0.8f, 0);
            firePoint.tag = "FirePoint";
            firePoint.AddComponent<BoxCollider2D>().isTrigger = true;
            leftHand = Make.Obj("LeftHand", player.transform, 0.2f, 0.2f);
            // ThePlayer_Controller is added after its parts exist, then given the gun sparks'
            // Animator and the character's.
            ThePlayer_Controller controller = player.AddComponent<ThePlayer_Controller>();
            controller.weapon_Anim = Make.Obj("GunSparks", arm.transform).AddComponent<Animator>();
            controller.character_Anim = animator;

            BulletSpawn spawn = Make.Obj("BulletSpawn").AddComponent<BulletSpawn>();
            spawn.firePoint = firePoint.transform;
            // The default and gun bullets reach 0.6, while the shotgun's reaches 1.5 and is
            // flagged as a shotgun bullet.
            spawn.deafult_BulletPrefab = GamePrefabs.Bullet("Bullet", 0.6f, false);
            spawn.shortGun_BulletPrefab = GamePrefabs.Bullet("ShotGunBullet", 1.5f, true);
            spawn.UziM16Machine_BulletPrefab = GamePrefabs.Bullet("GunBullet", 0.6f, false);
            return character;
        }

        // A reload clip repeats while the gun's magazine is not full; the boost speeds it up.
        static void Reload(Animator animator, string parameter, float length, string reload)
        {
            // Each reload event fires at the clip's last moment, for example at 2 s for the Uzi.
            AnimationClip clip = animator.AddClip(parameter, length, Make.Event(length, reload));
            clip.value = false;
            clip.loop = true;
            clip.speedParameter = "ReloadSpeed";
        }

        // The explosives' slots (held down to drag one out) and what the throws leave behind.
        static void Explosives(Transform hud, GameObject leftHand)
        {
            // Explosives spawn at the player's left hand. The iceberg lands at (2, -0.5), at the
            // shooting area's middle height.
            PlayerPowerup_Controller powerups = Make.Obj("Powerups").AddComponent<PlayerPowerup_Controller>();
            powerups.spawnPosition = leftHand;
            powerups.iceburgLandingPosition = Make.Obj("IceburgLanding", null, 2, -0.5f).transform;
            powerups.iceburgEffect = GamePrefabs.Iceburg();
            powerups.dynamiteEffect = GamePrefabs.Blast();
            PowerUp_Selection selection = Make.Obj("PowerupSelection").AddComponent<PowerUp_Selection>();
            selection.allPossiblePowerUps = new Powerup_GameObject[4];
            Text[] counts = new Text[4];
            for (int i = 0; i < 4; i++)
            {
                // kind takes the enum values 0 to 3 in turn, and the count labels are assigned by
                // index below. The enum's order must therefore be dynamite, molotov, iceberg,
                // gasoline.
                Powerup_GameObject.AllPowerups kind = (Powerup_GameObject.AllPowerups)i;
                // The slots start hidden at x = 2, 3.2, 4.4 and 5.6. Each slot's name is added to
                // Player.holdButtons.
                Button slot = Make.Button(kind.ToString(), hud, powerups, nameof(PlayerPowerup_Controller.SelectPowerUpX), null, 2 + 1.2f * i, -4.5f, active: false);
                Player.holdButtons.Add(kind.ToString());
                Powerup_GameObject powerup = slot.gameObject.AddComponent<Powerup_GameObject>();
                powerup.selectedPowerup = kind;
                // Each slot builds its own Explosive prefab, so only the gasoline slot makes a
                // can.
                powerup.powerupObject = GamePrefabs.Explosive(kind);
                counts[i] = Make.Label(kind + "Count", slot.transform);
                selection.allPossiblePowerUps[i] = powerup;
            }
            powerups.dynamiteCountTxt = counts[0];
            powerups.molotovCountTxt = counts[1];
            powerups.iceburgCountTxt = counts[2];
            powerups.gasolineCountTxt = counts[3];
        }

        static void Gifts(Transform hud, Transform coinBar)
        {
            GiftsManager gifts = Make.Obj("Gifts").AddComponent<GiftsManager>();
            // coinBar is the transform of the HUD's coin label.
            gifts.coinBar = coinBar;
            gifts.coinGift = GamePrefabs.CoinGift();
            gifts.bubbleCoinGift = GamePrefabs.BubbleCoin();
            // Bubbles come at (0, 2) or (5, 1).
            gifts.spawningPoints = new[] { Make.Obj("BubblePoint1", null, 0, 2).transform, Make.Obj("BubblePoint2", null, 5, 1).transform };
            gifts.giftBox = GamePrefabs.GiftBox();
        }

        static void Panels(GamePanelManager panels, Transform hud)
        {
            // Most panel fields are set by name through Make.Set, so renaming one in
            // GamePanelManager won't be caught when compiling. The public fields are set directly.
            Make.Set(panels, "stageNumber", Make.Label("StageNumber", hud));
            Make.Set(panels, "currentLevel", Make.Label("CurrentLevel", hud));
            Make.Set(panels, "failScore", Make.Label("FailScore", hud, active: false));
            Make.Set(panels, "levelCompleteSfx_clip", Make.Sound("levelCompleteJingle"));
            Make.Set(panels, "levelFailSfx_clip", Make.Sound("levelFail"));
            Make.Set(panels, "countdownSfx_clip", Make.Sound("countdown"));

            // A root panel that starts hidden, with its four buttons as children.
            GameObject pause = Make.Ui("PausePanel", null, active: false);
            Make.Set(panels, "pausePanel", pause);
            Make.Button("Resume", pause.transform, panels, nameof(GamePanelManager.ResumeGame));
            Make.Button("Restart", pause.transform, panels, nameof(GamePanelManager.RestartCurrentLevel_Pause));
            // Only the level-map button is kept in a field.
            Make.Set(panels, "pauseMapBtn", Make.Button("LevelMap", pause.transform, panels, nameof(GamePanelManager.GoToLevelMenu_Pause)).gameObject);
            Make.Button("PauseSettings", pause.transform, panels, nameof(GamePanelManager.SoundSetting));

            GameObject settings = Make.Ui("SettingsPanel", null, active: false);
            Make.Set(panels, "settingPanel", settings);
            // The settings panel reuses MainMenuScene's sound buttons on its own SoundSettings.
            MainMenuScene.AddSoundButtons(settings.AddComponent<SoundSettings>(), settings.transform);
            Make.Button("SettingsBack", settings.transform, panels, nameof(GamePanelManager.BackFromSetting));

            // The revive panel holds the potion count, the countdown label and the Revive button.
            GameObject revive = Make.Ui("RevivePanel", null, active: false);
            Make.Set(panels, "revivePanel", revive);
            Make.Set(panels, "reviveCount", Make.Label("Potions", revive.transform));
            Make.Set(panels, "reviveCountdownTxt", Make.Label("ReviveCountdown", revive.transform));
            Make.Button("Revive", revive.transform, panels, nameof(GamePanelManager.ReviveOK));

            // The victory (or fail) panel fills its bars through its animation's events, on real
            // time, as the game is paused under it.
            GameObject result = Make.Ui("ResultPanel", null, active: false);
            Make.Set(panels, "victoryNFailedPanel", result);
            Make.Img("ResultBanner", result.transform);
            Make.Set(panels, "victorySprite", Make.Sprite("Victory"));
            Make.Set(panels, "failedSprite", Make.Sprite("Failed"));
            Animator bars = result.AddComponent<Animator>();
            // The events come every 0.5 s from 0.5 to 2.5 s: kills, loot, multi-kill, health, then
            // double. They go to The_AnimEvents on the same object, and UnscaledTime keeps them
            // running while Time.timeScale is 0.
            bars.updateMode = AnimatorUpdateMode.UnscaledTime;
            bars.AddClip(null, 2.5f,
                Make.Event(0.5f, nameof(The_AnimEvents.KillScore_Event)), Make.Event(1f, nameof(The_AnimEvents.LootScore_Event)),
                Make.Event(1.5f, nameof(The_AnimEvents.MultiScore_Event)), Make.Event(2f, nameof(The_AnimEvents.HealthScore_Event)),
                Make.Event(2.5f, nameof(The_AnimEvents.DoubleScore_Event)));
            result.AddComponent<The_AnimEvents>();
            Make.Set(panels, "victoryLevel", Make.Label("ResultLevel", result.transform));
            Make.Set(panels, "victoryScore", Make.Label("TotalScore", result.transform));
            Make.Set(panels, "killTxt", Make.Label("KillScore", result.transform));
            Make.Set(panels, "lootText", Make.Label("LootScore", result.transform));
            Make.Set(panels, "multiText", Make.Label("MultiKillScore", result.transform));
            Make.Set(panels, "healthText", Make.Label("HealthScore", result.transform));
            Make.Set(panels, "doubleText", Make.Label("DoubleScore", result.transform));
            Make.Set(panels, "barIcon", Make.Img("BarIcon", result.transform));
            Make.Set(panels, "doubleIcon", Make.Sprite("DoubleIcon"));
            // DoubleCoins shows at once, while Replay, Next and Map start hidden.
            panels.doubleCoinButton = Make.Button("DoubleCoins", result.transform, panels, nameof(GamePanelManager.DoubleCoinRewardButton));
            panels.replyBtn = Make.Button("Replay", result.transform, panels, nameof(GamePanelManager.RestartCurrentLevel), active: false).gameObject;
            panels.nextBtn = Make.Button("Next", result.transform, panels, nameof(GamePanelManager.NextButton), active: false).gameObject;
            panels.mapBtn = Make.Button("Map", result.transform, panels, nameof(GamePanelManager.GoToLevelMenu), active: false).gameObject;
        }
    }
}
