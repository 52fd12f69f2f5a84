// The level data of the level map (and of the Game scene's own level 1): each level's waves and
// gifts, and the eight monster prefabs the waves spawn, "01" to "08" ("08" is the boss).
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    static class Levels
    {
        public const int Count = 20;

        sealed class Kind
        {
            public string id;
            public Monster_Controller.MonsterTypes type;
            public float health, speed;
            public int attack, value;
        }

        static readonly Kind[] kinds =
        {
            new Kind { id = "01", type = Monster_Controller.MonsterTypes.Crocodile, health = 20, speed = 1.0f, attack = 4, value = 2 },
            new Kind { id = "02", type = Monster_Controller.MonsterTypes.Snail, health = 40, speed = 0.6f, attack = 5, value = 3 },
            new Kind { id = "03", type = Monster_Controller.MonsterTypes.Snail_NoShell, health = 25, speed = 1.2f, attack = 3, value = 3 },
            new Kind { id = "04", type = Monster_Controller.MonsterTypes.Hedgehog, health = 15, speed = 1.4f, attack = 15, value = 4 },
            new Kind { id = "05", type = Monster_Controller.MonsterTypes.Wasper, health = 20, speed = 0, attack = 4, value = 5 },
            new Kind { id = "06", type = Monster_Controller.MonsterTypes.Scorpian, health = 30, speed = 1.1f, attack = 2, value = 4 },
            new Kind { id = "07", type = Monster_Controller.MonsterTypes.Default, health = 50, speed = 0.8f, attack = 6, value = 5 },
            new Kind { id = "08", type = Monster_Controller.MonsterTypes.Default, health = 400, speed = 0.4f, attack = 15, value = 50 },
        };

        static readonly string[] walkers = { "01", "02", "03", "06", "04", "07" };
        static readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
        static GameObject spit;

        // Level 1 has four waves (its tutorials come with waves 3 and 4); later levels have more and
        // meet more kinds of monster, wasps from level 3 and the boss from level 10.
        public static Wave[] Waves(int level)
        {
            int count = level == 1 ? 4 : 3 + level / 5;
            Wave[] waves = new Wave[count];
            for (int w = 0; w < count; w++)
            {
                List<Monster> types = new List<Monster>();
                string walker = walkers[(level + w) % System.Math.Min(walkers.Length, 1 + level / 3)];
                types.Add(new Monster { monster = MonsterPrefab(walker), monsterCount = 2 + (level + w) / 4, monsterRate = 2f });
                if (level >= 3 && w % 2 == 1) types.Add(new Monster { monster = MonsterPrefab("05"), monsterCount = 1, monsterRate = 3f, isFlyingMonster = true });
                if (level >= 10 && w == count - 1) types.Add(new Monster { monster = MonsterPrefab("08"), monsterCount = 1, monsterRate = 1f });
                waves[w] = new Wave { monstersType = types.ToArray(), monsterTypeRate = 3f };
            }
            return waves;
        }

        public static int Gifts(int level) { return System.Math.Min(4, 1 + level / 5); }

        public static Transform MonsterPrefab(string id)
        {
            if (prefabs.TryGetValue(id, out Transform prefab)) return prefab;
            Kind kind = System.Array.Find(kinds, k => k.id == id);
            GameObject root = Host.Prefab("Monster" + id);
            Monster_Controller monster = root.AddComponent<Monster_Controller>();
            monster.uniqueID = id;
            monster.monsterType = kind.type;
            monster.healthPower = kind.health;
            monster.speed = kind.speed;
            monster.attackPower = kind.attack;
            Make.Set(monster, "monsterValue", kind.value);
            Make.Set(monster, "walkSfx_clip", Make.Sound("walk" + id));
            Make.Set(monster, "attackSfx_clip", Make.Sound("attack" + id));
            Make.Set(monster, "deathSfx_clip", new[] { Make.Sound("death" + id) });
            root.AddComponent<AudioSource>();
            root.tag = "Monster";
            BoxCollider2D body = root.AddComponent<BoxCollider2D>();
            body.isTrigger = true;
            body.size = new Vector2(1, 1);

            // Child 0 carries the animator and its events; its first child holds the sprites.
            GameObject anim = Make.Obj("Body", root.transform);
            Animator animator = anim.AddComponent<Animator>();
            animator.AddClip("Death", 0.8f, Make.Event(0.8f, "DeathEvent"));
            anim.AddComponent<Monster_AnimEvents>();
            GameObject sprites = Make.Obj("Sprites", anim.transform);
            sprites.AddComponent<SpriteRenderer>().sprite = Make.Sprite("monster" + id);
            Make.Obj("Head", sprites.transform).AddComponent<Anima2D.SpriteMeshInstance>();
            Make.Obj("Legs", sprites.transform).AddComponent<Anima2D.SpriteMeshInstance>();
            if (kind.type == Monster_Controller.MonsterTypes.Hedgehog)
            {
                animator.AddClip("Attack", 0.6f, Make.Event(0.6f, "DeathEvent"));
            }
            if (kind.type == Monster_Controller.MonsterTypes.Wasper)
            {
                root.AddComponent<WaypointsMover>();
                animator.AddClip("Attack", 0.4f, Make.Event(0.3f, "SpitEvent"));
                Wasper_Controller wasper = anim.AddComponent<Wasper_Controller>();
                wasper.spitBullet = SpitPrefab();
                wasper.tail = Make.Obj("Tail", anim.transform, -0.5f, 0).transform;
                wasper.speedOfSpit = 6f;
                wasper.attackPower = kind.attack;
                Make.Set(wasper, "spitSfx_clip", Make.Sound("spit"));
            }

            monster.healthBar = Make.Obj("HealthBar", root.transform, 0, 0.8f);
            monster.healthBar.AddComponent<Animator>();
            Make.Obj("Fill", Make.Obj("Back", monster.healthBar.transform).transform).AddComponent<SpriteRenderer>();
            monster.deathRipple = Make.Obj("DeathRipple", root.transform);
            Make.Obj("RippleFront", monster.deathRipple.transform).AddComponent<SpriteRenderer>();
            Make.Obj("RippleBack", monster.deathRipple.transform).AddComponent<SpriteRenderer>();
            monster.movingRipples = Make.Obj("MovingRipples", root.transform);
            Make.Obj("Ripple", monster.movingRipples.transform).AddComponent<SpriteRenderer>();
            monster.fireFlameEffect = Make.Obj("FireFlame", root.transform, active: false);
            monster.fireFlameEffect.AddComponent<Animator>();
            Make.Obj("Flame", monster.fireFlameEffect.transform).AddComponent<SpriteRenderer>();
            monster.coinScoreText = Make.Obj("CoinScore", root.transform, active: false).AddComponent<TextMesh>();

            prefabs[id] = root.transform;
            return root.transform;
        }

        // A wasp's (and Webo's) spit: it flies to its target and splashes; the splash removes it.
        public static GameObject SpitPrefab()
        {
            if (spit != null) return spit;
            spit = Host.Prefab("Spit");
            spit.AddComponent<SpriteRenderer>();
            spit.AddComponent<Spit_Splitting>();
            Make.Set(spit.GetComponent<Spit_Splitting>(), "hittingSfx_clip", Make.Sound("spitHit"));
            spit.AddComponent<Animator>().AddClip("Spit_Splash", 0.3f, Make.Event(0.3f, "DestroySpitSplash"));
            spit.AddComponent<Monster_AnimEvents>();
            return spit;
        }
    }
}
