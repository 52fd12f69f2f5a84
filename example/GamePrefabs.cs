// The Game scene's prefabs: bullets and their spark, the explosives to drag and what they leave
// (blast, iceberg, gasoline can), the monster's coin, the bubble coin and the gift box with its
// mystery gifts.
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Makes the Game scene's prefab objects through Host.Prefab and wires up their components. The
    /// scene code stores the objects returned here in its managers' fields.
    /// </summary>
    static class GamePrefabs
    {
        // The fire point's trigger pushes a bullet off; it bursts where it passes the touched point.
        public static GameObject Bullet(string name, float damageRadius, bool shotGun)
        {
            // The body is a trigger circle of radius 0.1, so the bullet reports overlaps rather
            // than bouncing off what it meets.
            GameObject bullet = Host.Prefab(name);
            bullet.AddComponent<SpriteRenderer>();
            bullet.AddComponent<Rigidbody2D>();
            CircleCollider2D body = bullet.AddComponent<CircleCollider2D>();
            body.radius = 0.1f;
            body.isTrigger = true;
            Bullet_Behaviour behaviour = bullet.AddComponent<Bullet_Behaviour>();
            // The scene passes 0.6 here for the default and gun bullets and 1.5 for the shotgun's.
            behaviour.damageRadius = damageRadius;
            // isShotGun is set through Make.Set by its name as a string, so renaming that field
            // won't be caught when compiling.
            Make.Set(behaviour, "isShotGun", shotGun);
            // Each bullet prefab gets its own 0.3 s spark prefab, and the bullet keeps only the
            // spark's ParticleSystem.
            behaviour.destroySpark = Effect("Spark", 0.3f).GetComponent<ParticleSystem>();
            return bullet;
        }

        /// <summary>
        /// Makes a particle prefab of the given duration with DestroyParticle beside it. Blast uses
        /// it for the 1 s dynamite blast, and Bullet uses it for the 0.3 s spark.
        /// </summary>
        static GameObject Effect(string name, float duration)
        {
            GameObject effect = Host.Prefab(name);
            effect.AddComponent<ParticleSystem>().duration = duration;
            effect.AddComponent<DestroyParticle>();
            return effect;
        }

        public static GameObject Blast() { return Effect("DynamiteBlast", 1f); }

        /// <summary>
        /// The iceberg that a throw leaves behind: a sprite with an Animator and no collider.
        /// </summary>
        public static GameObject Iceburg()
        {
            GameObject ice = Host.Prefab("Iceberg");
            ice.AddComponent<SpriteRenderer>();
            ice.AddComponent<Animator>();
            return ice;
        }

        // Dynamite, molotov and gasoline are thrown from the hand in an arc; the iceberg drops from above.
        public static GameObject Explosive(Powerup_GameObject.AllPowerups kind)
        {
            // The prefab name is the enum member's name plus "Drag", so Molotov gives MolotovDrag.
            // The blast sound below is found the same way, as MolotovBlast.
            GameObject explosive = Host.Prefab(kind + "Drag");
            explosive.AddComponent<SpriteRenderer>();
            explosive.AddComponent<Rigidbody2D>();
            CircleCollider2D body = explosive.AddComponent<CircleCollider2D>();
            body.radius = 0.3f;
            body.isTrigger = true;
            PowerUp_Manager manager = explosive.AddComponent<PowerUp_Manager>();
            // PowerUp_Manager's enum runs one ahead of Powerup_GameObject's: a kind with value 0
            // becomes value 1 there. The two enums must therefore keep their members in the same
            // order.
            manager.selectedPowerup = (PowerUp_Manager.AllPowerups)((int)kind + 1);
            manager.throwAnimation = kind != Powerup_GameObject.AllPowerups.Iceburg;
            // Only the gasoline kind carries a can prefab; the others leave gasolineCan unset.
            if (kind == Powerup_GameObject.AllPowerups.Gasoline) manager.gasolineCan = GasolineCan();
            Dragging_Controller drag = explosive.AddComponent<Dragging_Controller>();
            // Molotov reaches 2.5 units and every other kind 2.
            drag.damageRadius = kind == Powerup_GameObject.AllPowerups.Molotov ? 2.5f : 2f;
            Make.Set(drag, "throwSfx_clip", Make.Sound("throw"));
            Make.Set(drag, "powerBlastSfx_clip", Make.Sound(kind + "Blast"));
            // The Detector child carries its own 0.3 trigger with CollisionDetection2D on that
            // child.
            GameObject detector = Make.Obj("Detector", explosive.transform);
            detector.AddComponent<CollisionDetection2D>();
            CircleCollider2D sense = detector.AddComponent<CircleCollider2D>();
            sense.radius = 0.3f;
            sense.isTrigger = true;
            return explosive;
        }

        /// <summary>
        /// Tagged Gasoline, with a box trigger. Explosive builds it only for the gasoline kind.
        /// </summary>
        static GameObject GasolineCan()
        {
            GameObject can = Host.Prefab("GasolineCan");
            can.tag = "Gasoline";
            can.AddComponent<SpriteRenderer>();
            can.AddComponent<BoxCollider2D>().isTrigger = true;
            can.AddComponent<GasolineController>();
            return can;
        }

        // A dead monster's coin: the tapped child flies its parent to the coin bar.
        public static GameObject CoinGift()
        {
            // The tag, the collider and CoinGiftManager sit on the Coin child, and the root is
            // only its parent. The collider is a 3D BoxCollider, which 2D physics queries don't
            // see.
            GameObject gift = Host.Prefab("CoinGift");
            GameObject coin = Make.Obj("Coin", gift.transform);
            coin.tag = "CoinGift";
            coin.AddComponent<SpriteRenderer>();
            coin.AddComponent<BoxCollider>();
            coin.AddComponent<CoinGiftManager>();
            return gift;
        }

        // The bubble floats by and is gone in 8 s, before the next one comes (10 s at the soonest);
        // its collect animation sends the coin flying, then removes the bubble.
        public static GameObject BubbleCoin()
        {
            GameObject bubble = Host.Prefab("BubbleCoin");
            // The Collect clip lasts 0.6 s. ReadyToFly fires at 0.3 s and DestroyBubbleCoin at 0.6
            // s, so the coin starts flying halfway through.
            bubble.AddComponent<Animator>().AddClip("Collect", 0.6f, Make.Event(0.3f, nameof(Monster_AnimEvents.ReadyToFly)), Make.Event(0.6f, nameof(Monster_AnimEvents.DestroyBubbleCoin)));
            // The second clip, given no name, ends at 8 s with the same DestroyBubbleCoin event.
            bubble.GetComponent<Animator>().AddClip(null, 8f, Make.Event(8f, nameof(Monster_AnimEvents.DestroyBubbleCoin)));
            // Monster_AnimEvents goes on the root beside the Animator, which is where Unity sends
            // the clips' events.
            bubble.AddComponent<Monster_AnimEvents>();
            GameObject coin = Make.Obj("Coin", bubble.transform);
            coin.tag = "BubbleCoin";
            coin.AddComponent<SpriteRenderer>();
            coin.AddComponent<BoxCollider>();
            // Like the monster coin, this child has a 3D BoxCollider and its own tag, BubbleCoin.
            coin.AddComponent<BubbleCoin>();
            return bubble;
        }

        // The box flies in (its collider turns on as it lands); a tap opens it and its gift flies off.
        public static GameObject GiftBox()
        {
            GameObject box = Host.Prefab("GiftBox");
            // The box is placed at (3, 1, 0) in its parent's space.
            box.transform.localPosition = new Vector3(3, 1, 0);
            Animator animator = box.AddComponent<Animator>();
            // The unnamed clip runs 1 s and calls ActivateCollider, named as a plain string. The
            // Collect clip calls GiftFlyEvent at 0.5 s.
            animator.AddClip(null, 1f, Make.Event(1f, "ActivateCollider"));
            animator.AddClip("Collect", 0.5f, Make.Event(0.5f, nameof(GiftBoxManager.GiftFlyEvent)));
            GameObject lid = Make.Obj("Box", box.transform);
            lid.tag = "GiftBox";
            lid.AddComponent<SpriteRenderer>();
            lid.AddComponent<BoxCollider>().enabled = false;
            GiftBoxManager manager = box.AddComponent<GiftBoxManager>();
            // Opened gifts go under GiftHolder, a child of the box.
            manager.mysteryGiftParent = Make.Obj("GiftHolder", box.transform).transform;
            // There are three pools: one coin gift worth 50, three ammo gifts and four explosive
            // gifts. Each gift's number becomes its countValue.
            manager.CoinGift = new[] { MysteryGift("CoinsGift", global::MysteryGift.AllMysteryGifts.Coin, 50) };
            manager.WeaponGifts = new[]
            {
                MysteryGift("UziAmmoGift", global::MysteryGift.AllMysteryGifts.Uzi, 30),
                MysteryGift("M16AmmoGift", global::MysteryGift.AllMysteryGifts.M16, 28),
                MysteryGift("MachineGunAmmoGift", global::MysteryGift.AllMysteryGifts.M16, 100),
            };
            manager.PowerupGifts = new[]
            {
                MysteryGift("DynamiteGift", global::MysteryGift.AllMysteryGifts.Dynamite, 2),
                MysteryGift("MolotovGift", global::MysteryGift.AllMysteryGifts.Molotov, 2),
                MysteryGift("IcebergGift", global::MysteryGift.AllMysteryGifts.Iceburg, 1),
                MysteryGift("GasolineGift", global::MysteryGift.AllMysteryGifts.Molotov, 1),
            };
            return box;
        }

        /// <summary>
        /// Builds one gift prefab of the given kind and count. global:: tells the MysteryGift type
        /// apart from this method of the same name.
        /// </summary>
        static GameObject MysteryGift(string name, global::MysteryGift.AllMysteryGifts kind, int count)
        {
            GameObject gift = Host.Prefab(name);
            MysteryGift content = gift.AddComponent<global::MysteryGift>();
            content.mysteryGift = kind;
            content.countValue = count;
            Make.Obj("Icon", gift.transform).AddComponent<SpriteRenderer>();
            GameObject label = Make.Obj("Count", gift.transform);
            // The count shows in a TextMesh on the Count child, which also gets a MeshRenderer so
            // the text is drawn.
            content.countTxt = label.AddComponent<TextMesh>();
            label.AddComponent<MeshRenderer>();
            return gift;
        }
    }
}
