/*
 * Plays mostly level 2, with weapons and ammo set in the saved data, and fires with tap and hold
 * commands at world positions. It then checks saved ammo, clip counts, magazine displays, boost
 * timing, monster lanes and damage to the ship. Level2 builds the shared start: a returning player
 * with extra saved pairs, the map opened, level 2 pressed and eight seconds waited so monsters are
 * out. Gun, RoundsShown and BulletFlying read the weapon slots and scene objects that the
 * assertions need.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class ShootingTests
    {
        // A returning player in level 2, whose waves start without the tutorial; after 8 s two
        // monsters swim near (3.4, 0) and (5.5, -2).
        static Session Level2(params object[] saved)
        {
            // The extra pairs go after the defaults, so they are written after them.
            Session game = new Session(new object[] { "NewUser", "No", "Stage1ClearLevel", 3 }.Concat(saved).ToArray()).Start();
            game.Do("wait 2", "press Levels", "wait 2", "press Level2", "wait 8");
            return game;
        }

        /// <summary>
        /// In these tests, index 0 holds the shotgun, 1 the Uzi and 3 the machine gun.
        /// </summary>
        static Weapon_Manager Gun(int index) { return Weapon_Selection.instance.allPossibleWeapons[index]; }

        /// <summary>
        /// Counts the lit round images in a magazine.
        /// </summary>
        static int RoundsShown(Weapon_Manager gun) { return gun.bulletList.Count(round => round.activeSelf); }

        /// <summary>
        /// True while any object in the scene carries a bullet.
        /// </summary>
        static bool BulletFlying() { return Host.Objects().Any(go => go.GetComponent<Bullet_Behaviour>() != null); }

        [Fact]
        public void HoldingTheUziFiresAtItsRateTheShotgunOnceACycleAndOneBlastKillsTwo()
        {
            // Uzi in slot 2 with 40 rounds, and the first weapon's damage raised to 60.
            Session game = Level2("Slot2WeaponId", 2, "Weapon2Ammo", 40, "Weapon2Unlock", true, "Weapon1Damage", 60);
            game.Do("press Uzi", "hold 3.4 0", "wait 1", "release");
            // Ten shots a second, each one saved.
            int fired = 40 - Session.Saved("Weapon2Ammo");
            // Saved ammo drops with each shot, so a one-second hold leaves 9 or 10 fewer rounds,
            // and the shown count matches.
            Assert.InRange(fired, 9, 10);
            Assert.Contains("text UziRounds: " + (40 - fired), game.Do("show"));
            Assert.Contains(Monster_Spawner.activeWaveMonsters, monster => monster.GetComponent<Monster_Controller>().healthPower < 20);

            // Two taps inside one shotgun cycle fire once, taking the clip from 6 to 5. The blast
            // scores a x2 multi-kill and 4 coins, and a second later the clip is back at 6.
            string screen = game.Do("press ShotGun", "tap 3.4 -1", "tap 3.4 -1", "wait 0.2", "show");
            Assert.Contains("text MultiKillCount: x2", screen);
            Assert.Contains("text Coins: 4", screen);
            Assert.Equal(5, ThePlayer_Controller.Instance.currentClip);
            game.Do("wait 1");
            Assert.Equal(6, ThePlayer_Controller.Instance.currentClip);
            game.NoErrors();

            // With no Uzi ammo saved, a tap plays the empty click and creates no bullet.
            Session empty = Level2("Slot2WeaponId", 2, "Weapon2Unlock", true);
            screen = empty.Do("press Uzi", "tap 3.4 0", "show");
            Assert.Contains("last effect emptyWeapon", screen);
            Assert.False(BulletFlying());
            empty.NoErrors();
        }

        [Fact]
        public void TheM16AndMachineGunFireAtTheirRatesOrClickEmpty()
        {
            // An M16 with 30 rounds in slot 2, and a machine gun with no saved ammo in slot 3.
            Session game = Level2("Slot2WeaponId", 3, "Weapon3Ammo", 30, "Slot3WeaponId", 4);
            game.Do("press M16", "hold 3.4 0", "wait 1", "release");
            // A one-second hold fires 8 rounds (30 to 22) and drops the clip to 20, which has
            // refilled to 28 two seconds later.
            Assert.Equal(22, Session.Saved("Weapon3Ammo"));
            Assert.Equal(20, ThePlayer_Controller.Instance.currentClip);
            game.Do("wait 2");
            Assert.Equal(28, ThePlayer_Controller.Instance.currentClip);

            string screen = game.Do("press MachineGun", "tap 3.4 0", "show");
            Assert.Contains("last effect emptyWeapon", screen);
            Assert.False(BulletFlying());
            game.NoErrors();
        }

        [Fact]
        public void TheMagazinesShowTheRoundsLeftAndRefill()
        {
            // ShotClipSize gives the shotgun 8 rounds, with 12 Uzi rounds and 300 machine-gun
            // rounds saved.
            Session game = Level2("Slot2WeaponId", 2, "Weapon2Ammo", 12, "Slot3WeaponId", 4, "Weapon4Ammo", 300, "ShotClipSize", 8);
            Assert.Equal(8, RoundsShown(Gun(0)));
            // Two taps 0.4 s apart both fire, leaving 6 of 8 rounds lit.
            game.Do("tap 0 -3", "wait 0.4", "tap 0 -3");
            Assert.Equal(6, RoundsShown(Gun(0)));
            Assert.Equal(12, RoundsShown(Gun(1)));

            game.Do("press Uzi", "hold 3.4 0", "wait 0.5", "release");
            // Switching to the Uzi hides the shotgun magazine, and the Uzi's lit rounds follow its
            // saved ammo. Pressing the Uzi again leaves its magazine showing.
            Assert.False(Gun(0).weaponMagazine.activeSelf);
            Assert.Equal(Session.Saved("Weapon2Ammo"), RoundsShown(Gun(1)));
            game.Do("press Uzi");
            Assert.True(Gun(1).weaponMagazine.activeSelf);

            string screen = game.Do("press MachineGun", "show");
            // The machine gun shows ammo as a fill of ammo / 1000: 300 rounds give 0.3, and after
            // firing the fill follows the new saved count.
            Assert.Contains("fill MachineGunFill: 0.3", screen);
            game.Do("hold 3.4 0", "wait 0.5", "release");
            Assert.Equal(Session.Saved("Weapon4Ammo") / 1000f, Gun(3).weaponMagazine.transform.GetChild(0).GetComponent<Image>().fillAmount);

            // A second after switching back to the shotgun, its magazine is full again.
            game.Do("press ShotGun", "wait 1");
            Assert.Equal(8, RoundsShown(Gun(0)));
            game.NoErrors();
        }

        [Fact]
        public void TheBoostSpeedsReloadsFor26SecondsAndUsesOneSavedBoost()
        {
            Session game = new Session().Start();
            // Pressing the boost uses one saved boost, leaving 4. The tap's shot is reloaded
            // within 0.3 s, so the clip is back at 6.
            game.Do("wait 6", "press Boost", "tap 0 -2", "wait 0.3");
            Assert.Equal(6, ThePlayer_Controller.Instance.currentClip);
            Assert.Equal(4, Session.Saved("TotalBoost"));
            Assert.Contains("text BoostCount: 4", game.Do("show"));
            // The boost swaps the music. Its countdown turns yellow 6 s in and red at 16 s, then
            // disappears by 26 s, when the game music returns.
            Assert.Equal("prestoMusic", SoundManager.Instance.MusicSource.clip.name);
            Text counter = GameObject.Find("BoostTime").GetComponent<Text>();
            game.Do("wait 6");
            Assert.Equal(Color.yellow, counter.color);
            game.Do("wait 10");
            Assert.Equal(Color.red, counter.color);
            game.Do("wait 10");
            Assert.False(counter.gameObject.activeSelf);
            Assert.Equal("gameMusic", SoundManager.Instance.MusicSource.clip.name);
            game.NoErrors();

            // With no boosts saved, pressing Boost plays the error effect and shows no countdown.
            Session none = new Session("TotalBoost", 0).Start();
            string screen = none.Do("wait 6", "press Boost", "show");
            Assert.Contains("last effect upgradeError", screen);
            Assert.DoesNotContain("BoostTime", screen);
        }

        [Fact]
        public void EachMonsterHoldsItsStartPointTwoSecondsWhileTheOthersAreShotAsTheyCome()
        {
            // Damage of 300 lets taps kill. The loop runs 300 steps of 0.05 s, 15 s in all,
            // tapping the first living monster left of x 7.5 on every fifth step.
            Session game = Level2("Weapon1Damage", 300);
            Monster_StartPoint[] points = Host.Objects().Select(go => go.GetComponent<Monster_StartPoint>()).Where(point => point != null).ToArray();
            // Monsters already out are stamped 0, which puts them past the one-second check below.
            // Later ones are stamped when first listed.
            Dictionary<GameObject, float> seen = Monster_Spawner.activeWaveMonsters.ToDictionary(monster => monster, monster => 0f);
            for (int i = 0; i < 300; i++)
            {
                GameObject near = Monster_Spawner.activeWaveMonsters.FirstOrDefault(monster => monster.transform.position.x < 7.5f && monster.GetComponent<Monster_Controller>().healthPower > 0);
                // InvariantCulture keeps the decimal point a dot in the command text.
                if (near != null && i % 5 == 0) game.Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", near.transform.position.x, near.transform.position.y));
                game.Do("wait 0.05");
                foreach (GameObject monster in Monster_Spawner.activeWaveMonsters)
                {
                    if (!seen.ContainsKey(monster)) seen[monster] = Time.time;
                    // A monster that set out less than a second ago still holds the start point of its lane.
                    if (Time.time - seen[monster] < 1) Assert.False(points.Single(point => point.transform.position.y == monster.transform.position.y).isPointFree);
                }
            }
            // All seven of the level's monsters came.
            Assert.Equal(7, seen.Count);
            game.NoErrors();
        }

        [Fact]
        public void ASnailShotToHalfHealthAtTheShipBitesFasterInsteadOfAsWell()
        {
            // Level 3's first snail bites the ship from 27.5 s; the second reaches it at 29.5 s.
            Session game = new Session("NewUser", "No", "Stage1ClearLevel", 2, "Weapon1Damage", 20).Start();
            // 24 s after Level3 is pressed, the ship is at 95 health.
            game.Do("wait 2", "press Levels", "wait 2", "press Level3", "wait 24");
            Assert.Equal(95, Ship_Controller.instance.health);
            // The tap reaches the monster at (-4, 0), which reports 20 health after the shot.
            Assert.Contains("touch Monster at -4 0, health 20", game.Do("tap -4 0.3", "wait 4", "show"));
            // Out of its shell it bites 5 / 1.4 every half second (eight bites), the other snail 5 a second.
            Assert.Equal(95 - 8 * 5 / 1.4f - 3 * 5, Ship_Controller.instance.health, 1);
            game.NoErrors();
        }
    }
}
