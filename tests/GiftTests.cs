using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class GiftTests
    {
        static int Count(string screen, string name)
        {
            Match m = Regex.Match(screen, "text " + name + ": (\\d+)");
            return m.Success ? int.Parse(m.Groups[1].Value) : -1;
        }

        static string Touch(string screen, string tag)
        {
            Match m = Regex.Match(screen, "touch " + tag + " at ([^,\\n]+)");
            return m.Success ? m.Groups[1].Value : null;
        }

        // Half a second of play: the targets are shot, and the living monsters once they are past the
        // middle.
        static string Play(Session game)
        {
            string screen = game.Do("wait 0.5", "show");
            foreach (Match m in Regex.Matches(screen, "touch (Monster|Tutorial) at (\\S+) ([^,\\n]+)(, health 0\\n)?"))
            {
                bool ahead = m.Groups[1].Value == "Tutorial" || float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) < 0;
                if (ahead && !m.Groups[4].Success) game.Do("tap " + m.Groups[2].Value + " " + m.Groups[3].Value);
            }
            return screen;
        }

        // A gift box comes at once, as the spawner brings the tutorial's.
        static void GiftBox(Session game)
        {
            GiftsManager.Instance.StartCoroutine(GiftsManager.Instance.GenerateGiftBox(true));
            game.Do("wait 1.5");
        }

        [Fact]
        public void OnLevel2GiftBoxesBubbleCoinsAndMonsterCoinsAddToTheirCounters()
        {
            Session game = new Session("NewUser", "No", "Stage1ClearLevel", 1, "MoreGifts", true, "Slot2WeaponId", 2, "Slot1ExplosiveId", 1, "DynamiteTutorial", 2, "FreeCoinFirst", 2).Start();
            game.Do("wait 2", "press Levels", "wait 2", "press Level2", "wait 3");
            Assert.Equal(3, TheLevel.giftsAmount);
            bool bubble = false, drop = false, coins = false, ammo = false, explosive = false, coinsSaved = false;
            int shown = 0, saved = 0;
            for (int i = 0; i < 2000 && !(bubble && drop && ammo && explosive && coinsSaved); i++)
            {
                string screen = Play(game), box = Touch(screen, "GiftBox"), bubbleAt = Touch(screen, "BubbleCoin"), dropAt = Touch(screen, "CoinGift");
                int before = Count(screen, "Coins"), uzi = Count(screen, "UziRounds"), dynamite = Count(screen, "DynamiteCount");
                shown = before < 0 ? shown : before;
                if (screen.Contains("Replay"))
                {
                    // The level's coins are saved as it ends, and the level is played again.
                    Assert.True(Session.Saved("TotalCoins") >= saved + shown);
                    saved = Session.Saved("TotalCoins");
                    coinsSaved = coins;
                    game.Do("press Replay", "wait 3");
                }
                else if (box != null)
                {
                    string after = game.Do("tap " + box, "wait 2", "show");
                    if (Count(after, "UziRounds") != uzi)
                    {
                        Assert.Equal(uzi + 30, Count(after, "UziRounds"));
                        Assert.Equal(uzi + 30, Session.Saved("Weapon2Ammo"));
                        ammo = true;
                    }
                    else if (Count(after, "DynamiteCount") != dynamite)
                    {
                        Assert.Equal(dynamite + 2, Count(after, "DynamiteCount"));
                        Assert.Equal((dynamite + 2).ToString(), game.SavedOnDisk("Explosive1Ammo"));
                        explosive = true;
                    }
                    else
                    {
                        Assert.True(Count(after, "Coins") >= before + 50);
                        coins = true;
                    }
                }
                else if (bubbleAt != null && !bubble)
                {
                    // Once its coin flies off, the bubble has nothing left to tap.
                    Assert.Null(Touch(game.Do("tap " + bubbleAt, "wait 0.5", "show"), "BubbleCoin"));
                    Assert.Equal(before + 10, Count(game.Do("wait 1.5", "show"), "Coins"));
                    bubble = true;
                }
                else if (dropAt != null && !drop)
                {
                    // Left alone, a monster's coin flies to the coin bar after 5 s.
                    Assert.Equal(dropAt, Touch(game.Do("wait 4", "show"), "CoinGift"));
                    string later = game.Do("wait 2", "show");
                    Assert.Null(Touch(later, "CoinGift"));
                    Assert.Equal(before + 10, Count(later, "Coins"));
                    drop = true;
                }
            }
            Assert.True(bubble && drop && ammo && explosive && coinsSaved);
            game.NoErrors();
        }

        // The gift shows an explosive held in a slot other than its own number's (the fourth): it goes
        // to that explosive; a second tap while it flies does not open the box again; the next box
        // does not give the same explosive again but coins.
        [Fact]
        public void AnExplosiveGiftGoesToTheExplosiveItShowsOnceAndIsNotGivenTwiceInARow()
        {
            Session game = new Session("NewUser", "No", "Stage1ClearLevel", 1, "Slot4ExplosiveId", 3, "DynamiteTutorial", 2, "FreeCoinFirst", 2, "LastGift", "Coin").Start();
            game.Do("wait 2", "press Levels", "wait 2", "press Level2", "wait 3");
            GiftBox(game);
            string screen = game.Do("tap 3 1", "wait 0.6", "tap 3 1", "wait 2", "show");
            Assert.Equal(1, Count(screen, "IceburgCount"));
            Assert.Equal(1, Session.Saved("Explosive3Ammo"));
            Assert.Equal(0, Session.Saved("Explosive1Ammo"));
            Assert.Equal(0, Count(screen, "Coins"));
            Assert.Equal("P_0", PreviewLabs.PlayerPrefs.GetString("LastGift"));

            GiftBox(game);
            screen = game.Do("tap 3 1", "wait 2", "show");
            Assert.Equal(1, Count(screen, "IceburgCount"));
            Assert.Equal(50, Count(screen, "Coins"));
            Assert.Equal("Coin", PreviewLabs.PlayerPrefs.GetString("LastGift"));
            game.NoErrors();
        }

        // With two guns besides the shotgun, a gift brings ammo for one or the other (by chance,
        // re-seeded here), and each gun's own counter takes it.
        [Fact]
        public void AGunGiftGivesItsAmmoToTheGunItShows()
        {
            Session game = new Session("NewUser", "No", "Stage1ClearLevel", 1, "Slot2WeaponId", 2, "Slot3WeaponId", 4, "DynamiteTutorial", 2, "FreeCoinFirst", 2, "LastGift", "Coin").Start();
            game.Do("wait 2", "press Levels", "wait 2", "press Level2", "wait 3");
            GiftBox(game);
            UnityEngine.Random.InitState(2);
            string screen = game.Do("tap 3 1", "wait 2", "show");
            Assert.Equal(100, Count(screen, "MachineGunRounds"));
            Assert.Equal(0, Count(screen, "UziRounds"));
            Assert.Equal(100, Session.Saved("Weapon4Ammo"));

            GiftBox(game);
            UnityEngine.Random.InitState(26);
            screen = game.Do("tap 3 1", "wait 2", "show");
            Assert.Equal(100, Count(screen, "MachineGunRounds"));
            Assert.Equal(30, Count(screen, "UziRounds"));
            Assert.Equal(30, Session.Saved("Weapon2Ammo"));
            game.NoErrors();
        }

        // Level 1 as a new player: the dynamite gift on wave 3 opens the dynamite hint as it arrives,
        // the free coins on wave 4 bring 500.
        [Fact]
        public void Level1sTutorialGiftsBringDynamiteWithItsHintThen500Coins()
        {
            Session game = new Session().Start();
            bool dynamite = false, freeCoins = false;
            for (int i = 0; i < 400 && !freeCoins; i++)
            {
                string screen = Play(game), box = Touch(screen, "GiftBox");
                if (box == null) continue;
                int before = Count(screen, "Coins");
                string after = game.Do("tap " + box, "wait 2", "show");
                if (!dynamite)
                {
                    Assert.Equal(2, Count(after, "DynamiteCount"));
                    Assert.Contains("Drag the dynamite onto the monsters", after);
                    Assert.Equal(2, Session.Saved("DynamiteTutorial"));
                    dynamite = true;
                }
                else
                {
                    Assert.True(Count(after, "Coins") >= before + 500);
                    Assert.Equal(2, Session.Saved("FreeCoinFirst"));
                    freeCoins = true;
                }
            }
            Assert.True(freeCoins);
            game.NoErrors();
        }
    }
}
