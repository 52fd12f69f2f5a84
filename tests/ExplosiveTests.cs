/*
 * Plays level 2 or 3 with saved explosive slots, ammo, damage and defence settings. It drags
 * explosives with press, move and release and checks their effect on the monsters, the ship's
 * health, the on-screen counters and the saved ammo. Level2 builds the returning-player session
 * shared by four of the tests, Monsters reads the current wave from the spawner's static list, and
 * MoveTo formats drag targets. Drags let go in the wrong place, cut short by a panel, or made from
 * an empty slot are expected to leave the ammo unchanged.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ExplosiveTests
    {
        // A returning player in level 2, where the waves start without the tutorial.
        static Session Level2(params object[] saved)
        {
            // The caller's pairs follow the defaults in one array; the slot test relies on its
            // later DynamiteTutorial 0 taking effect over the default 2.
            Session game = new Session(new object[] { "NewUser", "No", "Stage1ClearLevel", 1, "DynamiteTutorial", 2 }.Concat(saved).ToArray()).Start();
            // The 6 s wait after pressing Level2 lets the first wave arrive before any drag
            // starts.
            game.Do("wait 2", "press Levels", "wait 3", "press Level2", "wait 6");
            return game;
        }

        /// <summary>
        /// Maps each GameObject in the spawner's static active-wave list to its Monster_Controller,
        /// as a snapshot taken at the time of the call.
        /// </summary>
        static Monster_Controller[] Monsters() { return Monster_Spawner.activeWaveMonsters.Select(m => m.GetComponent<Monster_Controller>()).ToArray(); }

        /// <summary>
        /// Invariant culture keeps a dot as the decimal point whatever the machine's locale, so
        /// MoveTo(2.5f, -1f) gives "move 2.5 -1".
        /// </summary>
        static string MoveTo(float x, float y) { return string.Format(CultureInfo.InvariantCulture, "move {0} {1}", x, y); }

        [Fact]
        public void DynamiteHurtsAGroupTheIcebergFreezesAllAndTheDefencesGuardTheShip()
        {
            Session game = Level2("Explosive1Ammo", 2, "Slot1ExplosiveId", 1, "Explosive1Damage", 9, "Explosive3Ammo", 1, "Slot2ExplosiveId", 3,
                "Explosive3Damage", 4, "Defence1Unlock", true, "Defence3Unlock", true, "Defence3Damage", 4);
            string screen = game.Do("show");
            // With these saved settings, the ship is expected to start at 150 of 150 health.
            Assert.Contains("bar Health: 150 of 150", screen);
            Assert.Contains("text DynamiteCount: 2", screen);

            // The iceberg goes first so that the two monsters stand still, and their positions
            // become the reference for the freeze.
            game.Do("press Iceburg", "move 3 0", "wait 0.1", "release", "wait 1.5");
            Monster_Controller[] monsters = Monsters();
            Vector3[] frozen = monsters.Select(m => m.transform.position).ToArray();
            Assert.Equal(2, monsters.Length);
            // Aiming at the midpoint checks that one blast reaches both monsters. Monsters at (4,
            // 1) and (6, -1) give a drop at (5, 0).
            Vector3 middle = (frozen[0] + frozen[1]) / 2;
            game.Do("press Dynamite", MoveTo(middle.x, middle.y), "wait 0.1", "release", "wait 2");
            // With Explosive1Damage 9, each monster must fall below the 20 health it starts with.
            Assert.All(monsters, m => Assert.True(m.healthPower < 20));
            // The positions must not change, so the blast does not end the freeze.
            Assert.Equal(frozen, monsters.Select(m => m.transform.position));
            Assert.Contains(Host.Objects(), o => o.name == "DynamiteBlast(Clone)");
            Assert.Contains("text DynamiteCount: 1", game.Do("show"));
            // SavedOnDisk reads the stored value, so the spent dynamite must already be written as
            // "1".
            Assert.Equal("1", game.SavedOnDisk("Explosive1Ammo"));

            // A drop at y -4.3, near the ship's line, is expected to be refused: no drag object
            // remains, no blast appears and the count stays at 1.
            game.Do("press Dynamite", "move 0 -4.3", "wait 0.1", "release", "wait 1");
            Assert.Null(Session.Find<Dragging_Controller>());
            Assert.DoesNotContain(Host.Objects(), o => o.name == "DynamiteBlast(Clone)");
            Assert.Contains("text DynamiteCount: 1", game.Do("show"));
            Assert.Equal("1", game.SavedOnDisk("Explosive1Ammo"));

            game.Do("wait 2");
            // Once the freeze wears off, both monsters move on toward smaller x.
            Assert.True(monsters[0].transform.position.x < frozen[0].x && monsters[1].transform.position.x < frozen[1].x);
            float hurt = monsters[0].healthPower;
            // Eight more seconds without any drops should let the monsters hurt the ship, while
            // monster 0 keeps losing health.
            Assert.DoesNotContain("bar Health: 150 of 150", game.Do("wait 8", "show"));
            Assert.True(monsters[0].healthPower < hurt);
            game.NoErrors();
        }

        [Fact]
        public void AnExplosiveLetGoOutsideTheShootingAreaOrCutShortByAPanelIsRemovedAndCostsNothing()
        {
            Session game = Level2("Explosive1Ammo", 2, "Slot1ExplosiveId", 1);
            // The drag starts inside and is let go at y 3, which is expected to count as outside
            // the shooting area.
            game.Do("press Dynamite", "move 2 -2", "move 2 3", "wait 0.1", "release", "wait 2");
            Assert.Null(Session.Find<Dragging_Controller>());

            // Opening the pause panel in the middle of a drag is expected to remove the drag
            // object at once.
            game.Do("press Dynamite", "move 2 -2", "wait 0.1", "press Pause");
            Assert.Null(Session.Find<Dragging_Controller>());
            // Releasing after Resume must neither bring the drag back nor spend ammo.
            game.Do("press Resume", "release", "wait 2");
            Assert.Null(Session.Find<Dragging_Controller>());
            Assert.Contains("text DynamiteCount: 2", game.Do("show"));
            Assert.Equal(2, Session.Saved("Explosive1Ammo"));
            // Every monster keeps its full 20 health, so nothing went off.
            Assert.All(Monsters(), m => Assert.Equal(20, m.healthPower));
            game.NoErrors();
        }

        [Fact]
        public void SlotOneHoldsDynamiteUntilItsTutorialIsDoneAndASlotWithNoneOrAFreezeOnMakesNothing()
        {
            Session game = Level2("DynamiteTutorial", 0, "Slot1ExplosiveId", 3, "Slot2ExplosiveId", 2, "Slot3ExplosiveId", 3,
                "Explosive1Ammo", 1, "Explosive2Ammo", 0, "Explosive3Ammo", 4);
            string screen = game.Do("show");
            // Slot1ExplosiveId 3 gives way to Dynamite while DynamiteTutorial is 0, so the slots
            // are expected to read Dynamite, Molotov, Iceburg.
            Assert.Contains("buttons: ShotGun, Boost, Dynamite, Molotov, Iceburg, Pause", screen);
            Assert.Contains("text DynamiteCount: 1", screen);
            Assert.Contains("text MolotovCount: 0", screen);
            Assert.Contains("text IceburgCount: 4", screen);

            // Explosive2Ammo is 0, so pressing Molotov must create no drag object.
            game.Do("press Molotov", "move 3 0");
            Assert.Null(Session.Find<Dragging_Controller>());
            // The second iceberg is pressed while the first freeze is still on and must create
            // nothing, so only one is spent: 4 becomes 3.
            game.Do("release", "press Iceburg", "move 3 0", "wait 0.1", "release", "wait 1.5", "press Iceburg", "move 3 0");
            Assert.Null(Session.Find<Dragging_Controller>());
            screen = game.Do("release", "wait 1", "show");
            Assert.Contains("text MolotovCount: 0", screen);
            Assert.Contains("text IceburgCount: 3", screen);
            Assert.Equal(3, Session.Saved("Explosive3Ammo"));
            game.NoErrors();
        }

        [Fact]
        public void AShotCanSetsTheMonstersAlightTheIcePutsTheFireOutAndAMolotovEndsTheFreeze()
        {
            Session game = Level2("Explosive2Ammo", 1, "Explosive3Ammo", 1, "Explosive4Ammo", 1, "Slot1ExplosiveId", 4, "Slot2ExplosiveId", 3,
                "Slot3ExplosiveId", 2, "Explosive3Damage", 10);
            // The can is dragged in small steps up to (6, -1). The next asserts expect it to rest
            // exactly there, on MonsterLayer3, with its one can spent.
            game.Do("press Gasoline", "move 6 -4", "move 6 -3.5", "move 6 -3", "move 6 -2.5", "move 6 -2", "move 6 -1.5", "move 6 -1", "wait 0.1", "release", "wait 2");
            GasolineController can = Session.Find<GasolineController>();
            Assert.Equal(new Vector3(6, -1, 0), can.transform.position);
            Assert.Equal("MonsterLayer3", can.GetComponent<SpriteRenderer>().sortingLayerName);
            Assert.Equal(0, Session.Saved("Explosive4Ammo"));
            Monster_Controller[] monsters = Monsters();
            // Tapping the can where it stands should set every monster alight and play the fire
            // sound.
            Assert.Contains("sound GameManagers: playing fire", game.Do("tap 6 -1", "wait 0.5", "show"));
            Assert.All(monsters, m => Assert.True(m.fireFlameEffect.activeSelf));

            // The iceberg's freeze is expected to put out the fire on every monster.
            game.Do("press Iceburg", "move 3 0", "wait 0.1", "release", "wait 1.5");
            Vector3[] frozen = monsters.Select(m => m.transform.position).ToArray();
            Assert.Contains("sound GameManagers: playing freezing", game.Do("wait 0.5", "show"));
            Assert.All(monsters, m => Assert.False(m.fireFlameEffect.activeSelf));
            // A molotov dropped on the first frozen monster should relight it and end its freeze,
            // which shows as a move toward smaller x.
            game.Do("press Molotov", MoveTo(frozen[0].x, frozen[0].y), "wait 0.1", "release", "wait 3");
            Assert.True(monsters[0].fireFlameEffect.activeSelf);
            Assert.True(monsters[0].transform.position.x < frozen[0].x);
            Assert.Contains("sound GameManagers: playing fire", game.Do("show"));
            game.NoErrors();
        }

        [Fact]
        public void WeboSpitsAtAWaspInRange()
        {
            // Level 3 is reached through Stage1ClearLevel 2. The five dynamite at 300 damage are
            // meant for the walkers, and Webo is unlocked at damage 7.
            Session game = new Session("NewUser", "No", "Stage1ClearLevel", 2, "DynamiteTutorial", 2, "Explosive1Ammo", 5, "Slot1ExplosiveId", 1,
                "Explosive1Damage", 300, "Defence2Unlock", true, "Defence2Damage", 7).Start();
            game.Do("wait 2", "press Levels", "wait 3", "press Level3", "wait 8");
            foreach (Monster_Controller walker in Monsters())
            {
                // Aims 1.4 × speed to the left of each walker. A walker at x 5 with speed 2 gets
                // the drop at x 2.2.
                game.Do("press Dynamite", MoveTo(walker.transform.position.x - 1.4f * walker.speed, walker.transform.position.y), "wait 0.1", "release", "wait 1.5");
            }
            game.Do("wait 10");
            // Exactly one wasp must remain in the wave, and it should be left at 13 health.
            Monster_Controller wasp = Monsters().Single(m => m.monsterType == Monster_Controller.MonsterTypes.Wasper);
            Assert.Equal(13, wasp.healthPower);
            game.NoErrors();
        }
    }
}
