// The "ShopMenu" scene: the coin, boost and potion counters, the Weapons, Explosives, Defence and
// Essentials windows with their tabs, the shop tables, the item information panel, the in-app offer
// panels, the shop tutorial and the item-unlock panel. Each item window scrolls its items 500 apart
// round its centre; a drag of "WeaponsScroll", "ExplosivesScroll" or "DefenceScroll" moves them.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    static class ShopScene
    {
        // Weapon 1 keeps its clip size under ShotClipSize and weapon 6 under DoubleShotClipSize; their
        // MaxAmmo is the largest clip. Items of stage 2 are not in the game yet ("coming soon").
        static WeaponUpgrade[] Weapons()
        {
            return new[]
            {
                new WeaponUpgrade { WeaponName = "Shotgun", WeaponDescription = "A pump shotgun: slow, but every shell hits hard.", CoinsForUpgrades = new[] { 100, 150, 200, 300, 400, 500 }, DamageIncreaseByUpgrade = new[] { 25, 30, 35, 40, 50, 60 }, DefaultDamage = 20, CoinsForAmmoAndClips = 50, CoinsForBuyWeapon = 0, AmmoIncrease = 1, MaxAmmo = 12, Unlock_StageNo = 1, Unlock_LevelNo = 0 },
                new WeaponUpgrade { WeaponName = "Uzi", WeaponDescription = "A machine pistol that empties its magazine in a blink.", CoinsForUpgrades = new[] { 80, 120, 160, 240, 320, 400 }, DamageIncreaseByUpgrade = new[] { 7, 9, 11, 13, 15, 18 }, DefaultDamage = 5, CoinsForAmmoAndClips = 40, CoinsForBuyWeapon = 400, AmmoIncrease = 50, MaxAmmo = 300, Unlock_StageNo = 1, Unlock_LevelNo = 4 },
                new WeaponUpgrade { WeaponName = "M16", WeaponDescription = "An assault rifle: quick bursts that reach far.", CoinsForUpgrades = new[] { 120, 180, 240, 320, 420, 520 }, DamageIncreaseByUpgrade = new[] { 8, 11, 14, 17, 20, 24 }, DefaultDamage = 5, CoinsForAmmoAndClips = 60, CoinsForBuyWeapon = 600, AmmoIncrease = 40, MaxAmmo = 240, Unlock_StageNo = 1, Unlock_LevelNo = 6 },
                new WeaponUpgrade { WeaponName = "Machine Gun", WeaponDescription = "A heavy machine gun that never stops firing.", CoinsForUpgrades = new[] { 160, 240, 320, 420, 540, 660 }, DamageIncreaseByUpgrade = new[] { 7, 9, 11, 14, 17, 20 }, DefaultDamage = 5, CoinsForAmmoAndClips = 80, CoinsForBuyWeapon = 900, AmmoIncrease = 100, MaxAmmo = 500, Unlock_StageNo = 1, Unlock_LevelNo = 10 },
                new WeaponUpgrade { WeaponName = "Flamethrower", WeaponDescription = "Burns everything in front of the ship.", CoinsForUpgrades = new[] { 200, 300, 400, 500, 600, 700 }, DamageIncreaseByUpgrade = new[] { 12, 14, 16, 18, 20, 24 }, DefaultDamage = 10, CoinsForAmmoAndClips = 100, CoinsForBuyWeapon = 1500, AmmoIncrease = 50, MaxAmmo = 200, Unlock_StageNo = 2, Unlock_LevelNo = 2 },
                new WeaponUpgrade { WeaponName = "Double Barrel", WeaponDescription = "Two shells at once.", CoinsForUpgrades = new[] { 200, 300, 400, 500, 600, 700 }, DamageIncreaseByUpgrade = new[] { 35, 40, 45, 50, 60, 70 }, DefaultDamage = 30, CoinsForAmmoAndClips = 60, CoinsForBuyWeapon = 2000, AmmoIncrease = 1, MaxAmmo = 16, Unlock_StageNo = 2, Unlock_LevelNo = 5 },
            };
        }

        // Explosive 3's damage is the seconds a freeze lasts.
        static ExplosivesUpgrades[] Explosives()
        {
            return new[]
            {
                new ExplosivesUpgrades { ExplosiveName = "Dynamite", ExplosiveDescription = "Drag it onto the monsters and let go: it blows up all that is near.", CoinsForUpgrades = new[] { 60, 90, 120, 180, 240, 300 }, DamageIncreaseByUpgrade = new[] { 120, 140, 160, 190, 220, 260 }, DefaultDamage = 100, CoinsForAmmos = 30, CointForBuyExplosive = 0, AmmoIncrease = 1, MaxAmmo = 10, Unlock_StageNo = 1, Unlock_LevelNo = 0 },
                new ExplosivesUpgrades { ExplosiveName = "Molotov", ExplosiveDescription = "Sets the monsters on fire; they burn for a while.", CoinsForUpgrades = new[] { 80, 120, 160, 220, 280, 340 }, DamageIncreaseByUpgrade = new[] { 3, 4, 5, 6, 7, 8 }, DefaultDamage = 2, CoinsForAmmos = 40, CointForBuyExplosive = 300, AmmoIncrease = 1, MaxAmmo = 10, Unlock_StageNo = 1, Unlock_LevelNo = 3 },
                new ExplosivesUpgrades { ExplosiveName = "Iceberg", ExplosiveDescription = "Freezes the monsters where they stand.", CoinsForUpgrades = new[] { 100, 150, 200, 260, 320, 400 }, DamageIncreaseByUpgrade = new[] { 6, 7, 8, 9, 10, 12 }, DefaultDamage = 5, CoinsForAmmos = 50, CointForBuyExplosive = 450, AmmoIncrease = 1, MaxAmmo = 8, Unlock_StageNo = 1, Unlock_LevelNo = 7 },
                new ExplosivesUpgrades { ExplosiveName = "Gasoline", ExplosiveDescription = "Pour it in their way and set it alight.", CoinsForUpgrades = new[] { 120, 180, 240, 300, 380, 460 }, DamageIncreaseByUpgrade = new[] { 25, 30, 35, 40, 50, 60 }, DefaultDamage = 20, CoinsForAmmos = 60, CointForBuyExplosive = 600, AmmoIncrease = 1, MaxAmmo = 8, Unlock_StageNo = 1, Unlock_LevelNo = 12 },
            };
        }

        // Defence 1 adds to the ship's health; only helpers take an equip slot.
        static DefenceUpgrades[] Defences()
        {
            return new[]
            {
                new DefenceUpgrades { DefenceName = "Lifebuoy", DefenceDescription = "Rings round the ship: more health for it.", CoinsForUpgrades = new[] { 150, 250, 400, 600 }, DamageIncreaseByUpgrade = new[] { 75, 100, 130, 170 }, DefaultDamage = 50, CoinsForBuyDefence = 500, Unlock_StageNo = 1, Unlock_LevelNo = 5, NumberOfUpgrades = 5 },
                new DefenceUpgrades { DefenceName = "Webo", DefenceDescription = "A spider friend that spits at the monsters.", CoinsForUpgrades = new[] { 200, 300, 450 }, DamageIncreaseByUpgrade = new[] { 15, 20, 30 }, DefaultDamage = 10, CoinsForBuyDefence = 700, Unlock_StageNo = 1, Unlock_LevelNo = 8, NumberOfUpgrades = 4, isHelper = true },
                new DefenceUpgrades { DefenceName = "Spikes", DefenceDescription = "Spikes in the water hurt every monster that walks over them.", CoinsForUpgrades = new[] { 250, 400 }, DamageIncreaseByUpgrade = new[] { 15, 25 }, DefaultDamage = 10, CoinsForBuyDefence = 800, Unlock_StageNo = 1, Unlock_LevelNo = 15, NumberOfUpgrades = 3 },
                new DefenceUpgrades { DefenceName = "Metal Guard", DefenceDescription = "Armour plates for the ship.", CoinsForUpgrades = new[] { 300, 500 }, DamageIncreaseByUpgrade = new[] { 150, 200 }, DefaultDamage = 100, CoinsForBuyDefence = 1200, Unlock_StageNo = 2, Unlock_LevelNo = 3, NumberOfUpgrades = 3 },
            };
        }

        public static void Build()
        {
            MainShopManager main = Make.Obj("MainShopManager").AddComponent<MainShopManager>();
            main.WeaponsUpgrades = Weapons();
            main.ExplosivesUpgrades = Explosives();
            main.DefenceUpgrades = Defences();
            main.numberOfTotalweapons = main.WeaponsUpgrades.Length;
            main.numberOfTotalexplosives = main.ExplosivesUpgrades.Length;
            main.numberOfTotalDefence = main.DefenceUpgrades.Length;
            main.numberOfWeaponslots = 3;
            main.numberOfExplosiveslots = 4;
            main.numberofDefenceslots = 2;

            GameObject canvas = Make.Ui("ShopCanvas", null);
            Transform root = canvas.transform;
            ShopUiHandler ui = canvas.AddComponent<ShopUiHandler>();
            ui.TotalCoinsText = Make.Label("Coins", root, "", -600, 500);
            ui.TotalBoostText = Make.Label("Boosts", root, "", -400, 500);
            ui.TotalPotionsText = Make.Label("Potions", root, "", -200, 500);
            Make.Button("MainMenu", root, ui, nameof(ShopUiHandler.MainMenuButtonFn), null, 600, 500);
            ui.mapButtonAnim = Make.Button("Levels", root, ui, nameof(ShopUiHandler.GotoLevelSelection), null, 400, 500).gameObject.AddComponent<Animator>();

            ui.WeaponSelctionImage = Make.Button("Weapons", root, ui, nameof(ShopUiHandler.WindowSelection), "Weapons", -600, 400).GetComponent<Image>();
            ui.ExplosivesSelectionImage = Make.Button("Explosives", root, ui, nameof(ShopUiHandler.WindowSelection), "Explosives", -300, 400).GetComponent<Image>();
            ui.DefenceSelectionImage = Make.Button("Defence", root, ui, nameof(ShopUiHandler.WindowSelection), "Defence", 0, 400).GetComponent<Image>();
            ui.EssentialSelectionImage = Make.Button("Essentials", root, ui, nameof(ShopUiHandler.WindowSelection), "Essentials", 300, 400).GetComponent<Image>();
            ui.WeaponSelectedSprite = Make.Sprite("WeaponsTabSelected");
            ui.WeaponSimpleSprite = Make.Sprite("WeaponsTab");
            ui.ExplosiveSelectedSprite = Make.Sprite("ExplosivesTabSelected");
            ui.ExplosiveSimpleSprite = Make.Sprite("ExplosivesTab");
            ui.DefenceSelectedSprite = Make.Sprite("DefenceTabSelected");
            ui.DefenceSimpleSprite = Make.Sprite("DefenceTab");
            ui.EssentialSelectedSprite = Make.Sprite("EssentialsTabSelected");
            ui.EssentialSimpleSprite = Make.Sprite("EssentialsTab");

            WeaponsManager weapons = WeaponsWindow(root, main, ui);
            ExplosivesManager explosives = ExplosivesWindow(root, main, ui);
            DefenceManager defence = DefenceWindow(root, main, ui);
            ui.WeaponsWindow = weapons.gameObject;
            ui.ExplosivesWindow = explosives.gameObject;
            ui.DefenceWindow = defence.gameObject;

            ui.EssentialsWindow = Make.Ui("EssentialsWindow", root);
            ui.EssentialsWindow.AddComponent<SpecialOfferManager>();
            ui.CoinsInAppPanel = LevelSelectionScene.OfferPanel("CoinOfferPanel", root);
            ui.BoostInAppPanel = LevelSelectionScene.OfferPanel("BoostOfferPanel", root);
            ui.PotionsInAppPanel = LevelSelectionScene.OfferPanel("PotionOfferPanel", root);
            Make.Toggle("CoinOffer", ui.EssentialsWindow.transform, ui.CoinsInAppPanel, true, -300, 0);
            Make.Toggle("BoostOffer", ui.EssentialsWindow.transform, ui.BoostInAppPanel, true, 0, 0);
            Make.Toggle("PotionOffer", ui.EssentialsWindow.transform, ui.PotionsInAppPanel, true, 300, 0);

            // One information panel serves the three item windows; its Close hides it in the inspector.
            GameObject infoBg = Make.Ui("InfoBg", root, active: false);
            GameObject info = Make.Ui("InfoPanel", root, active: false);
            weapons.PanelBg = explosives.PanelBg = defence.PanelBg = infoBg;
            weapons.ItemInfoPanel = explosives.ItemInfoPanel = defence.ItemInfoPanel = info;
            weapons.ItemNameInfoPanelText = explosives.ItemNameInfoPanelText = defence.ItemNameInfoPanelText = Make.Label("InfoName", info.transform);
            weapons.ItemDescriptionText = explosives.ItemDescriptionText = defence.ItemDescriptionText = Make.Label("InfoDescription", info.transform);
            weapons.ItemIcon = explosives.ItemIcon = defence.ItemIcon = Make.Img("InfoIcon", info.transform);
            Button closeInfo = Make.Button("CloseInfo", info.transform, ui, nameof(ShopUiHandler.PlayButtonSound));
            closeInfo.onClick.AddListener(() => { info.SetActive(false); infoBg.SetActive(false); });

            ui.tutorialPanel = Make.Ui("Tutorial", root, active: false);
            ui.tutorialBG = Make.Ui("TutorialBg", ui.tutorialPanel.transform, active: false);
            ui.defaultInstruction = Make.Ui("TutorialInstruction", ui.tutorialPanel.transform, active: false);
            Make.Label("TutorialText", ui.defaultInstruction.transform, "Welcome to the shop! Spend your coins on weapons, explosives and defences.");
            string[] steps = { "Upgrade your shotgun: it will do more damage.", "Now open the Explosives.", "Buy more dynamite.", "Have a look at the Defence.", "And at the Essentials." };
            ui.tutorials = new GameObject[steps.Length];
            for (int i = 0; i < steps.Length; i++)
            {
                ui.tutorials[i] = Make.Ui("TutorialStep" + (i + 1), ui.tutorialPanel.transform, active: false);
                Make.Label("TutorialStepText", ui.tutorials[i].transform, steps[i]);
            }

            // Collect plays the panel's closing clip: at its start the item flies to its slot, at its
            // end the panel closes.
            ui.itemUnlockPanel = Make.Img("ItemUnlockPanel", root, active: false).gameObject;
            ui.itemUnlockPanel.AddComponent<ItemUnlockAnim>();
            Animator closing = ui.itemUnlockPanel.AddComponent<Animator>();
            closing.AddClip("Close", 1.5f, Make.Event(0f, nameof(ItemUnlockAnim.CloseUnlockItemPanel)), Make.Event(1.5f, nameof(ItemUnlockAnim.CloseItem)));
            ui.itemUnlockTitle = Make.Label("UnlockTitle", ui.itemUnlockPanel.transform, "", 0, 200);
            ui.itemUnlockName = Make.Label("UnlockName", ui.itemUnlockPanel.transform, "", 0, -100);
            ui.iUP = Make.Img("UnlockedItem", ui.itemUnlockPanel.transform, 0, 50).gameObject;
            Make.Button("Collect", ui.itemUnlockPanel.transform, closing, nameof(Animator.SetTrigger), "Close", 0, -250);
        }

        static WeaponsManager WeaponsWindow(Transform root, MainShopManager main, ShopUiHandler ui)
        {
            GameObject window = Make.Ui("WeaponsWindow", root);
            Transform w = window.transform;
            WeaponsManager weapons = window.AddComponent<WeaponsManager>();
            weapons.main = main;
            string[] items = { "Shotgun", "Uzi", "M16", "MachineGun", "Flamethrower", "DoubleBarrel" };
            weapons.Scrollview = Scroll("WeaponsScroll", w, ScrollViewHandler.WindowType.WeaponManager, weapons, items);
            weapons.LockWeaponsSprite = new Sprite[items.Length - 1];
            weapons.UnlockWeaponsSprite = new Sprite[items.Length - 1];
            for (int i = 1; i < items.Length; i++)
            {
                weapons.LockWeaponsSprite[i - 1] = Make.Sprite(items[i] + "Locked");
                weapons.UnlockWeaponsSprite[i - 1] = Make.Sprite(items[i]);
            }

            ItemDetails(weapons, w, ui);
            AmmoAndUpgradeBar(weapons, w, ui);

            weapons.BuyWeaponText = Priced("Buy", w, weapons, nameof(WeaponsManager.BuyWeaponButtonFn), -300);
            weapons.BuyWeaponButton = weapons.BuyWeaponText.transform.parent.gameObject;
            weapons.UpgradeText = Priced("Upgrade", w, weapons, nameof(WeaponsManager.UpgradeButtonOnEachWeapon), -300);
            weapons.UpgradeButton = weapons.UpgradeText.transform.parent.gameObject;
            weapons.BuyAmmoText = Priced("BuyAmmo", w, weapons, nameof(WeaponsManager.BuyAmmoButtonOnEachWeapon), 0);
            weapons.BuyAmmoButton = weapons.BuyAmmoText.transform.parent.gameObject;
            weapons.BiggerClipText = Priced("BiggerClip", w, weapons, nameof(WeaponsManager.BuyAmmoButtonOnEachWeapon), 0);
            weapons.BiggerClipButton = weapons.BiggerClipText.transform.parent.gameObject;
            weapons.NoEnoughCoinsBiggerClipText = Priced("NotEnoughCoinsClip", w, ui, nameof(ShopUiHandler.ActivateInAppCoinPanel), 0);
            weapons.NoEnoughCoinsBiggerClipButton = weapons.NoEnoughCoinsBiggerClipText.transform.parent.gameObject;
            weapons.MaxClipButton = Make.Label("MaxClip", w, "Biggest clip", 0, -200).gameObject;

            weapons.EquipSlot1_Icon = Slot("WeaponSlot1", w, -300, null);
            weapons.EquipSlot2_Icon = Slot("WeaponSlot2", w, 0, () => weapons.EquipSlotCloseBtn(1));
            weapons.EquipSlot3_Icon = Slot("WeaponSlot3", w, 300, () => weapons.EquipSlotCloseBtn(2));
            weapons.EquipSlots = new[] { weapons.EquipSlot1_Icon.transform.parent.gameObject, weapons.EquipSlot2_Icon.transform.parent.gameObject, weapons.EquipSlot3_Icon.transform.parent.gameObject };
            return weapons;
        }

        static ExplosivesManager ExplosivesWindow(Transform root, MainShopManager main, ShopUiHandler ui)
        {
            GameObject window = Make.Ui("ExplosivesWindow", root);
            Transform w = window.transform;
            ExplosivesManager explosives = window.AddComponent<ExplosivesManager>();
            explosives.main = main;
            string[] items = { "Dynamite", "Molotov", "Iceberg", "Gasoline" };
            explosives.Scrollview = Scroll("ExplosivesScroll", w, ScrollViewHandler.WindowType.ExplosiveManager, explosives, items);
            explosives.LockExplosivesSprite = new Sprite[items.Length];
            explosives.UnlockExplosivesSprite = new Sprite[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                explosives.LockExplosivesSprite[i] = Make.Sprite(items[i] + "Locked");
                explosives.UnlockExplosivesSprite[i] = Make.Sprite(items[i]);
            }

            ItemDetails(explosives, w, ui);
            AmmoAndUpgradeBar(explosives, w, ui);

            explosives.BuyExplosiveText = Priced("Buy", w, explosives, nameof(ExplosivesManager.BuyExplosiveButtonFn), -300);
            explosives.BuyExplosivesButton = explosives.BuyExplosiveText.transform.parent.gameObject;
            explosives.UpgradeText = Priced("Upgrade", w, explosives, nameof(ExplosivesManager.UpgradeButtonOnEachExplosive), -300);
            explosives.UpgradeButton = explosives.UpgradeText.transform.parent.gameObject;
            explosives.BuyAmmoText = Priced("BuyAmmo", w, explosives, nameof(ExplosivesManager.BuyAmmoButtonOnEachExplosives), 0);
            explosives.BuyAmmoButton = explosives.BuyAmmoText.transform.parent.gameObject;

            explosives.EquipSlot1_Icon = Slot("ExplosiveSlot1", w, -450, () => explosives.EquipSlotCloseBtn(1));
            explosives.EquipSlot2_Icon = Slot("ExplosiveSlot2", w, -150, () => explosives.EquipSlotCloseBtn(2));
            explosives.EquipSlot3_Icon = Slot("ExplosiveSlot3", w, 150, () => explosives.EquipSlotCloseBtn(3));
            explosives.EquiSlot4_Icon = Slot("ExplosiveSlot4", w, 450, () => explosives.EquipSlotCloseBtn(4));
            explosives.EquipSlots = new[] { explosives.EquipSlot1_Icon.transform.parent.gameObject, explosives.EquipSlot2_Icon.transform.parent.gameObject, explosives.EquipSlot3_Icon.transform.parent.gameObject, explosives.EquiSlot4_Icon.transform.parent.gameObject };
            return explosives;
        }

        static DefenceManager DefenceWindow(Transform root, MainShopManager main, ShopUiHandler ui)
        {
            GameObject window = Make.Ui("DefenceWindow", root);
            Transform w = window.transform;
            DefenceManager defence = window.AddComponent<DefenceManager>();
            defence.main = main;
            string[] items = { "Lifebuoy", "Webo", "Spikes", "MetalGuard" };
            defence.Scrollview = Scroll("DefenceScroll", w, ScrollViewHandler.WindowType.DefenceManager, defence, items);
            defence.LockDefenceSprite = new Sprite[items.Length];
            defence.UnlockDefenceSprite = new Sprite[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                defence.LockDefenceSprite[i] = Make.Sprite(items[i] + "Locked");
                defence.UnlockDefenceSprite[i] = Make.Sprite(items[i]);
            }

            ItemDetails(defence, w, ui);
            defence.TickImage = Make.Ui("Tick", w, 0, 100);
            defence.UpgradeBgImageFor3 = Make.Ui("UpgradeBar3", w, 0, -150);
            defence.UpgradeFillImageFor3 = Make.Img("UpgradeFill3", defence.UpgradeBgImageFor3.transform);
            defence.ShowUpgradeAvaialableImageFor3 = Make.Img("UpgradeAvailable3", defence.UpgradeBgImageFor3.transform);
            defence.UpgradeBgImageFor4 = Make.Ui("UpgradeBar4", w, 0, -150);
            defence.UpgradeFillImageFor4 = Make.Img("UpgradeFill4", defence.UpgradeBgImageFor4.transform);
            defence.ShowUpgradeAvaialableImageFor4 = Make.Img("UpgradeAvailable4", defence.UpgradeBgImageFor4.transform);
            defence.UpgradeBgImageFor5 = Make.Ui("UpgradeBar5", w, 0, -150);
            defence.UpgradeFillImageFor5 = Make.Img("UpgradeFill5", defence.UpgradeBgImageFor5.transform);
            defence.ShowUpgradeAvaialableImageFor5 = Make.Img("UpgradeAvailable5", defence.UpgradeBgImageFor5.transform);

            defence.BuyDefenceText = Priced("Buy", w, defence, nameof(DefenceManager.BuyDefenceButtonFn), -300);
            defence.BuyDefenceButton = defence.BuyDefenceText.transform.parent.gameObject;
            defence.UpgradeText = Priced("Upgrade", w, defence, nameof(DefenceManager.UpgradeButtonOnEachDefence), -300);
            defence.UpgradeButton = defence.UpgradeText.transform.parent.gameObject;
            defence.MountedButton = Make.Label("Mounted", w, "Mounted", 0, -200).gameObject;

            defence.EquipSlot1_Icon = Slot("DefenceSlot1", w, -150, () => defence.EquipSlotCloseBtn(1));
            defence.EquipSlot2_Icon = Slot("DefenceSlot2", w, 150, () => defence.EquipSlotCloseBtn(2));
            defence.EquipSlots = new[] { defence.EquipSlot1_Icon.transform.parent.gameObject, defence.EquipSlot2_Icon.transform.parent.gameObject };
            return defence;
        }

        // What the three item windows have alike, set by the fields' names as the inspector does: the
        // centred item's name, background, lock state and unlock level, the not-enough-coins upgrade,
        // equip, coming-soon and fully-upgraded buttons, and the slot sprites.
        static void ItemDetails(Object manager, Transform w, ShopUiHandler ui)
        {
            Make.Set(manager, "ItemNameText", Make.Label("ItemName", w, "", 0, -100));
            Make.Set(manager, "MapBg", Make.Img("ItemBg", w, 0, 100));
            Make.Set(manager, "MapSimpleBg", Make.Sprite("ItemBg"));
            Make.Set(manager, "MapHighlightBg", Make.Sprite("ItemBgHighlight"));
            Make.Set(manager, "LockImage", Make.Ui("Lock", w, 0, 100));
            Make.Set(manager, "UnlockGrungeBg", Make.Ui("UnlockedBg", w));
            Make.Set(manager, "LockGrungBg", Make.Ui("LockedBg", w));
            GameObject unlock = Make.Ui("UnlockInfo", w, 0, -150);
            Make.Set(manager, "ObjectUnlockDescription", unlock);
            Make.Set(manager, "UnlockStageNoText", Make.Label("UnlockStage", unlock.transform));
            Make.Set(manager, "UnlockLevelNoStage", Make.Label("UnlockLevel", unlock.transform));
            Text notEnough = Priced("NotEnoughCoinsUpgrade", w, ui, nameof(ShopUiHandler.ActivateInAppCoinPanel), -300);
            Make.Set(manager, "NoEnoughCoinsUpgradeText", notEnough);
            Make.Set(manager, "NoEnoughCoinsUpgradeButton", notEnough.transform.parent.gameObject);
            Make.Set(manager, "EquipButton", Make.Button("Equip", w, manager, "EquipButtonFn", null, 300, -200).gameObject);
            Make.Set(manager, "CommingSoonButton", Make.Label("ComingSoon", w, "Coming soon", -300, -200).gameObject);
            Make.Set(manager, "MaxUpgradeButton", Make.Label("MaxUpgrade", w, "Fully upgraded", -300, -200).gameObject);
            Make.Set(manager, "equipSprite", Make.Sprite("SlotEquipped"));
            Make.Set(manager, "emptySprite", Make.Sprite("SlotEmpty"));
        }

        // The weapons' and explosives' ammo count, upgrade bar, not-enough-coins ammo button and ammo-full label.
        static void AmmoAndUpgradeBar(Object manager, Transform w, ShopUiHandler ui)
        {
            GameObject bar = Make.Ui("UpgradeBar", w, 0, -150);
            Make.Set(manager, "UpgradeBgImage", bar);
            Make.Set(manager, "UpgradeFillImage", Make.Img("UpgradeFill", bar.transform));
            Make.Set(manager, "ShowUpgradeAvaialableImage", Make.Img("UpgradeAvailable", bar.transform));
            GameObject ammo = Make.Ui("Ammo", w, 300, -100);
            Make.Set(manager, "AmmoCountBg", ammo);
            Make.Set(manager, "AmmoCountText", Make.Label("AmmoCount", ammo.transform));
            Text notEnough = Priced("NotEnoughCoinsAmmo", w, ui, nameof(ShopUiHandler.ActivateInAppCoinPanel), 0);
            Make.Set(manager, "NoEnoughCoinsAmmoText", notEnough);
            Make.Set(manager, "NoEnoughCoinsAmmoButton", notEnough.transform.parent.gameObject);
            Make.Set(manager, "MaxAmmoButton", Make.Label("MaxAmmo", w, "Ammo full", 0, -200).gameObject);
        }

        // The scroll view: its centre, and the items 500 apart on the panel that moves; pressing an
        // item shows the information of the centred one.
        static ScrollViewHandler Scroll(string name, Transform window, ScrollViewHandler.WindowType type, Object manager, string[] items)
        {
            GameObject view = Make.Ui(name, window, 0, 100);
            ScrollViewHandler scroll = view.AddComponent<ScrollViewHandler>();
            scroll.Window = type;
            scroll.CenterOfScrollingPanel = (RectTransform)Make.Ui(name + "Centre", view.transform).transform;
            scroll.MainScrollPanel = (RectTransform)Make.Ui(name + "Items", view.transform).transform;
            scroll.TotalItems = new GameObject[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                Button item = Make.Button(items[i], scroll.MainScrollPanel, manager, "ItemsButtonFn", null, 500 * i, 0);
                Make.Img("Picture", item.transform);
                scroll.TotalItems[i] = item.gameObject;
            }
            Player.drags[name] = new Player.Drag
            {
                begin = scroll.StartDragging,
                move = amount => scroll.MainScrollPanel.anchoredPosition += new Vector2(amount, 0),
                end = scroll.EndDragging,
            };
            return scroll;
        }

        // A button with its price on a label below it.
        static Text Priced(string name, Transform window, Object target, string method, float x)
        {
            Button button = Make.Button(name, window, target, method, null, x, -200);
            return Make.Label(name + "Price", button.transform);
        }

        // An equip slot: its first child is the button that empties it (none on a fixed slot), then
        // the icon of what it holds.
        static Image Slot(string name, Transform window, float x, UnityEngine.Events.UnityAction unequip)
        {
            GameObject slot = Make.Img(name, window, x, -400).gameObject;
            if (unequip != null) Make.Button("Unequip" + name, slot.transform, null, null).onClick.AddListener(unequip);
            return Make.Img(name + "Icon", slot.transform);
        }
    }
}
