/*
 * Drives the shop through a scripted Session. Each test seeds saved player values and opens the
 * shop, either through InShop or with its own Session. It then issues press, drag and wait
 * commands and checks saved values, the text dump from "show" and a few manager singletons. Drags
 * that must stay held while other commands run use Player.drags with begin, move and end instead
 * of a single drag command. Most tests end with NoErrors after their assertions.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShopTests
    {
        // A returning player who has played the first levels: the Game scene gave the dynamite explosive
        // slot 1, and the shop's tutorial is behind them. The shop is reached from the main menu.
        static Session InShop(int coins, int cleared, params object[] saved)
        {
            // The defaults mark the player as returning, with explosive 1 in slot 1 holding 3 ammo
            // and all six shop tutorial steps saved as done, so no tutorial runs.
            object[] player = { "NewUser", "No", "TotalCoins", coins, "Stage1ClearLevel", cleared, "Slot1ExplosiveId", 1, "Explosive1Ammo", 3, "ShopTutorial", "Done", "ShopTutorial_1", "Done", "ShopTutorial_2", "Done", "ShopTutorial_3", "Done", "ShopTutorial_4", "Done", "ShopTutorial_5", "Done" };
            // Any extra pairs from saved are appended after these defaults, keeping the flat key,
            // value, key, value layout.
            Session game = new Session(player.Concat(saved).ToArray()).Start();
            // The waits let the main menu and then the shop finish opening before the session is
            // handed back.
            game.Do("wait 2", "press Shop", "wait 2.5");
            return game;
        }

        [Fact]
        public void BuyingUpgradingAndAmmoSpendTheCoinsAndAClearedLevelUnlocksItsItem()
        {
            // The coins trace through the test: 1000 minus 400 for the Uzi is 600, minus 100 for
            // one upgrade is 500, minus 30 for one explosive ammo is 470, which cannot pay for the
            // M16.
            Session game = InShop(1000, 2);
            Assert.Contains("text ItemName: Uzi", game.Do("drag WeaponsScroll -500", "show"));
            game.Do("press Buy");
            Assert.Equal(600, Session.Saved("TotalCoins"));
            // The unlock is checked on disk as well as in the store, and the purchase also puts
            // the Uzi icon into the second weapon equip slot.
            Assert.Equal("True", game.SavedOnDisk("Weapon2Unlock"));
            Assert.Equal("Uzi", WeaponsManager.Instance.EquipSlot2_Icon.sprite.name);

            // Dragging back centres weapon 1, whose upgrade raises Weapon1Damage to 25.
            game.Do("drag WeaponsScroll 500", "press Upgrade");
            Assert.Equal(25, Session.Saved("Weapon1Damage"));
            Assert.Equal(500, Session.Saved("TotalCoins"));

            game.Do("press Explosives", "press BuyAmmo");
            Assert.Equal(4, Session.Saved("Explosive1Ammo"));
            Assert.Equal(470, Session.Saved("TotalCoins"));

            // At 470 coins the M16 purchase fails: the coin offer opens and the error effect
            // plays, while the coins and the unlock flag stay unchanged.
            string screen = game.Do("press Weapons", "drag WeaponsScroll -1000", "press Buy", "show");
            Assert.Contains("text ItemName: M16", screen);
            Assert.Contains("CloseCoinOffer", screen);
            Assert.Contains("last effect upgradeError", screen);
            Assert.Equal(470, Session.Saved("TotalCoins"));
            Assert.False(PreviewLabs.PlayerPrefs.GetBool("Weapon3Unlock"));

            // Clearing level 3 in the Game scene saves it; the Molotov unlocks at level 3.
            game.Do("press MainMenu", "wait 3");
            PreviewLabs.PlayerPrefs.SetInt("Stage1ClearLevel", 3);
            // Entering the shop again is what shows the unlock window for the newly reached level.
            screen = game.Do("press Shop", "wait 2.5", "show");
            Assert.Contains("text UnlockTitle: New Explosive Unlocked", screen);
            Assert.Contains("text UnlockName: Molotov", screen);
            // Collect sends iUP to the second explosive equip slot, index 1, and saves id 2 there;
            // a second later the unlock window is gone.
            game.Do("wait 2.5", "press Collect", "wait 1");
            Assert.Equal(ExplosivesManager.Instance.EquipSlots[1].transform.position, ShopUiHandler.Instance.iUP.transform.position);
            Assert.Equal(2, Session.Saved("Slot2ExplosiveId"));
            Assert.DoesNotContain("UnlockName", game.Do("wait 1", "show"));
            game.NoErrors();
        }

        [Fact]
        public void UpgradesAndAmmoStopAtTheirMaximumsAndAShortPurseOpensTheCoinOffer()
        {
            // The 590 coins pay for the last weapon 1 upgrade, the last clip step and the Uzi ammo
            // top-up from 280 to 300, leaving exactly 0.
            Session game = InShop(590, 2, "FirstTime", 1, "Slot1WeaponId", 1, "Weapon1Uplevel", 6, "ShotClipSize", 11, "Weapon2Unlock", true, "Weapon2Uplevel", 1, "Weapon2Ammo", 280);
            // Level 7 and clip size 12 are the maximums here, so both buttons give way to their
            // maximum labels.
            string screen = game.Do("press Upgrade", "press BiggerClip", "show");
            Assert.Equal(7, Session.Saved("Weapon1Uplevel"));
            Assert.Equal(60, Session.Saved("Weapon1Damage"));
            Assert.Equal(12, Session.Saved("ShotClipSize"));
            Assert.Contains("text MaxUpgrade: Fully upgraded", screen);
            Assert.Contains("text MaxClip: Biggest clip", screen);
            // A comma is appended to the dump so the check also catches BiggerClip as the last
            // entry.
            Assert.DoesNotContain("BiggerClip,", screen + ",");

            screen = game.Do("drag WeaponsScroll -500", "press BuyAmmo", "show");
            Assert.Equal(300, Session.Saved("Weapon2Ammo"));
            Assert.Equal(0, Session.Saved("TotalCoins"));
            Assert.Contains("text MaxAmmo: Ammo full", screen);
            // With no coins left the Uzi shows NotEnoughCoinsUpgrade in place of Upgrade; the
            // surrounding commas match only the whole name Upgrade.
            Assert.Contains("NotEnoughCoinsUpgrade", screen);
            Assert.DoesNotContain(", Upgrade,", screen);

            // That button only opens the coin offer; the Uzi stays at level 1.
            Assert.Contains("CloseCoinOffer", game.Do("press NotEnoughCoinsUpgrade", "show"));
            Assert.Equal(1, Session.Saved("Weapon2Uplevel"));
            game.NoErrors();
        }

        // While one finger holds a list, its Upgrade button keeps the price of the item it was on;
        // a second finger's press upgrades the item now centred only if the coins pay for it.
        [Fact]
        public void AnUpgradePressedWhileTheListIsHeldOnADearerItemIsNotGiven()
        {
            Session game = InShop(230, 2, "Explosive4Unlock", true, "Defence1Unlock", true, "Defence3Unlock", true);
            game.Do("press Defence");
            Player.Drag drag = Player.drags["DefenceScroll"];
            // The drag is begun and moved but not ended, so the list stays held and does not snap
            // while the next commands run.
            drag.begin();
            drag.move(-1000);
            // The label still reads 150, the price of the Defence 1 upgrade the drag started on;
            // the later drop from 230 to 80 confirms that price.
            Assert.Contains("text UpgradePrice: 150", game.Do("wait 0.1", "show"));
            game.Do("press Upgrade");
            Assert.Equal(1, Session.Saved("Defence3Uplevel"));
            drag.end();
            // Once the drag has ended and the list is dragged back, the same press upgrades
            // Defence 1 from level 1 to 2.
            game.Do("wait 1", "drag DefenceScroll 1000", "press Upgrade");
            Assert.Equal(2, Session.Saved("Defence1Uplevel"));
            Assert.Equal(80, Session.Saved("TotalCoins"));

            game.Do("press Explosives");
            drag = Player.drags["ExplosivesScroll"];
            drag.begin();
            drag.move(-1500);
            // The second case holds the explosives list on Explosive 4 with 80 coins: no level, no
            // coin change and no upgrade effect.
            string screen = game.Do("wait 0.1", "press Upgrade", "show");
            Assert.Equal(1, Session.Saved("Explosive4Uplevel"));
            Assert.Equal(80, Session.Saved("TotalCoins"));
            Assert.DoesNotContain("last effect shopUpgrade", screen);
            drag.end();
            game.NoErrors();
        }

        [Fact]
        public void BoughtItemsTakeTheFreeSlotsAndEquipRefillsAnEmptiedOne()
        {
            // Owning weapons 2 and 3 already fills equip slots 2 and 3 when the shop opens.
            Session game = InShop(3000, 2, "Weapon2Unlock", true, "Weapon3Unlock", true);
            Assert.Equal(2, Session.Saved("Slot2WeaponId"));
            Assert.Equal(3, Session.Saved("Slot3WeaponId"));

            // Unequipping clears slot 2's equip flag; Equip on the centred Uzi then refills that
            // slot and sets the flag again.
            game.Do("press UnequipWeaponSlot2");
            Assert.False(PreviewLabs.PlayerPrefs.GetBool("WeaponSlot2Equip"));
            game.Do("drag WeaponsScroll -500", "press Equip");
            Assert.Equal(2, Session.Saved("Slot2WeaponId"));
            Assert.True(PreviewLabs.PlayerPrefs.GetBool("WeaponSlot2Equip"));

            // Both free slots taken: a new weapon goes into the last one.
            game.Do("drag WeaponsScroll -1000", "press Buy");
            // 3000 minus 2100 puts weapon 4's price at 900.
            Assert.Equal(4, Session.Saved("Slot3WeaponId"));
            Assert.Equal(2100, Session.Saved("TotalCoins"));

            // The bought explosive fills the free second explosive slot.
            game.Do("press Explosives", "drag ExplosivesScroll -500", "press Buy");
            Assert.Equal(2, Session.Saved("Slot2ExplosiveId"));

            // Only a helper takes a defence slot.
            game.Do("press Defence", "drag DefenceScroll -500", "press Buy");
            Assert.Equal(2, Session.Saved("Slot1DefenceId"));
            // Buying Defence 1 sets its unlock but fills no slot and gives no Equip button; the
            // item shows Mounted instead.
            string screen = game.Do("drag DefenceScroll 500", "press Buy", "show");
            Assert.True(PreviewLabs.PlayerPrefs.GetBool("Defence1Unlock"));
            Assert.False(PreviewLabs.PlayerPrefs.GetBool("DefenceSlot2Equip"));
            Assert.Contains("text Mounted: Mounted", screen);
            Assert.DoesNotContain("Equip,", screen);
            game.NoErrors();
        }

        [Fact]
        public void LockedItemsTellWhereTheyUnlockAndLaterStagesComeSoon()
        {
            // Explosive2Unlock is already true, so the unlock window shown at cleared level 4 is
            // the Uzi's.
            Session game = InShop(1000, 4, "Explosive2Unlock", true);
            string screen = game.Do("show");
            Assert.Contains("text UnlockTitle: New Weapon Unlocked", screen);
            Assert.Contains("text UnlockName: Uzi", screen);
            game.Do("wait 2.5", "press Collect", "wait 1");
            // As with explosives, Collect sends iUP to the second weapon equip slot and saves
            // weapon id 2 there.
            Assert.Equal(WeaponsManager.Instance.EquipSlots[1].transform.position, ShopUiHandler.Instance.iUP.transform.position);
            Assert.Equal(2, Session.Saved("Slot2WeaponId"));

            screen = game.Do("drag WeaponsScroll -500", "show");
            Assert.Contains("text ItemName: M16", screen);
            // A locked item shows the level that unlocks it and its buy price.
            Assert.Contains("text UnlockLevel: 6", screen);
            Assert.Contains("text BuyPrice: 600", screen);

            screen = game.Do("drag WeaponsScroll -1500", "show");
            Assert.Contains("text ItemName: Double Barrel", screen);
            Assert.Contains("text ComingSoon: Coming soon", screen);
            // Items of later stages have no Buy button, only a coming soon label.
            Assert.DoesNotContain("Buy", screen);

            screen = game.Do("press Defence", "drag DefenceScroll -1500", "show");
            Assert.Contains("text ItemName: Metal Guard", screen);
            Assert.Contains("text ComingSoon: Coming soon", screen);
            Assert.DoesNotContain("Buy", screen);
            game.NoErrors();
        }

        [Fact]
        public void ADragHoldsTheSnapAndTheItemsUntilItEnds()
        {
            Session game = InShop(1000, 2);
            Player.Drag drag = Player.drags["WeaponsScroll"];
            // Moving -230 without ending leaves the panel between items; while held it neither
            // snaps nor lets any item button be pressed.
            drag.begin();
            drag.move(-230);
            string screen = game.Do("wait 1", "show");
            Assert.Equal(-230, ScrollViewHandler.instance.MainScrollPanel.anchoredPosition.x, 1);
            Assert.Contains("buttons that can't be pressed: Shotgun, Uzi, M16, MachineGun, Flamethrower, DoubleBarrel", screen);

            drag.end();
            screen = game.Do("wait 1", "show");
            // After the drag ends the panel snaps back to 0, the Shotgun's place; the third
            // argument compares to one decimal place.
            Assert.Equal(0, ScrollViewHandler.instance.MainScrollPanel.anchoredPosition.x, 1);
            Assert.Contains("text ItemName: Shotgun", screen);
            Assert.DoesNotContain("can't be pressed", screen);
        }

        [Fact]
        public void TheTutorialLeadsAPlayerOfLevelOneThroughEachWindowAndSavesEachStep()
        {
            // No tutorial keys are saved, so every step of the shop tutorial runs for this
            // level-one player.
            Session game = new Session("NewUser", "No", "TotalCoins", 300, "Stage1ClearLevel", 1, "Slot1ExplosiveId", 1).Start();
            Assert.Contains("Welcome to the shop!", game.Do("wait 2", "press Shop", "wait 2.5", "show"));
            Assert.Contains("Upgrade your shotgun", game.Do("wait 5", "show"));
            // The first step is saved as done once its second window shows, before Upgrade is
            // pressed.
            Assert.Equal("Done", game.SavedOnDisk("ShopTutorial"));

            Assert.Contains("Now open the Explosives.", game.Do("press Upgrade", "wait 3.5", "show"));
            Assert.Equal("Done", game.SavedOnDisk("ShopTutorial_1"));
            Assert.Contains("Buy more dynamite.", game.Do("press Explosives", "wait 1.5", "show"));
            // Buying ammo completes steps 2 and 3 together.
            Assert.Contains("Have a look at the Defence.", game.Do("press BuyAmmo", "wait 4", "show"));
            Assert.Equal("Done", game.SavedOnDisk("ShopTutorial_2"));
            Assert.Equal("Done", game.SavedOnDisk("ShopTutorial_3"));
            Assert.Contains("And at the Essentials.", game.Do("press Defence", "wait 1.5", "show"));
            Assert.Equal("Done", game.SavedOnDisk("ShopTutorial_4"));

            // After the Essentials window no tutorial text remains, the last step is saved and the
            // map button's FirstTime animator flag is set.
            Assert.DoesNotContain("Tutorial", game.Do("press Essentials", "wait 6", "show"));
            Assert.Equal("Done", game.SavedOnDisk("ShopTutorial_5"));
            Assert.True(ShopUiHandler.Instance.mapButtonAnim.GetBool("FirstTime"));
            game.NoErrors();
        }
    }
}
