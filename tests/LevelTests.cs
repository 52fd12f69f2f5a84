/*
 * Plays whole levels through Session to check the waves, losing, reviving, the result panel and
 * the buttons on the pause and fail panels. Until is the shared driver: it repeats show-and-tap
 * rounds until a predicate on the screen dump holds or 400 rounds pass. Bar reads one score line
 * from the result panel. The first test checks a returning player's loss and then a separate new
 * player's win, whose total score must match the coins saved to disk.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LevelTests
    {
        // Lets the game run until the screen is done; taps what `show` lists with one of the tags
        // (monsters first, then gifts and targets) as a player would, or only waits.
        static string Until(Session game, System.Func<string, bool> done, string tags = "none")
        {
            string screen = game.Do("show");
            // Gives up after 400 rounds and returns the last screen either way, so a caller that
            // needs the condition must assert on the result.
            for (int i = 0; i < 400 && !done(screen); i++)
            {
                // A monster line is taken first.
                Match target = Regex.Match(screen, @"touch (Monster) at (\S+) ([-\d.]+)");
                // If there is no monster line, or the tags pattern does not match "Monster", the
                // first line with any of the tags is used instead. With the default "none", no
                // such line appears, so the loop only waits.
                if (!target.Success || !Regex.IsMatch("Monster", tags)) target = Regex.Match(screen, "touch (" + tags + @") at (\S+) ([-\d.]+)");
                // Each tap gets 1.5 s to play out before the next half-second wait and show.
                if (target.Success) game.Do("tap " + target.Groups[2] + " " + target.Groups[3], "wait 1.5");
                screen = game.Do("wait 0.5", "show");
            }
            return screen;
        }

        /// <summary>
        /// A "-" score counts as 0, so "text LootScore: -" gives 0 and "text KillScore: 18" gives
        /// 18. A missing line leaves an empty group, which int.Parse rejects.
        /// </summary>
        static int Bar(string screen, string name) { return int.Parse(Regex.Match(screen, "text " + name + @"Score: (-|\d+)").Groups[1].Value.Replace("-", "0")); }

        [Fact]
        public void LevelTwoIsLostOnceRevivedThenANewPlayerWinsLevelOne()
        {
            Session game = new Session("NewUser", "No", "Stage1ClearLevel", 3).Start();
            game.Do("wait 2", "press Levels", "wait 2", "press Level2", "wait 25");
            // A returning player's pause panel is expected to list LevelMap; Resume restores play
            // before the next check.
            Assert.Contains("LevelMap", game.Do("press Pause", "show", "press Resume"));
            // After 25 s without taps, the ship must be hurt but still alive.
            Assert.InRange(Ship_Controller.instance.health, 1, 99);
            string screen = Until(game, s => s.Contains("Revive"));
            // The countdown reads 5 or 6 when the panel opens and 3 or 4 two seconds later, so it
            // keeps counting even though timeScale is 0.
            Assert.Matches("text ReviveCountdown: [56]", screen);
            Assert.Matches("text ReviveCountdown: [34]", game.Do("wait 2", "show"));
            Assert.Equal(0, Time.timeScale);

            screen = game.Do("press Revive", "show");
            // The revive spends one of the five default potions, so 4 are saved.
            Assert.Equal(4, Session.Saved("TotalPotions"));
            Assert.Contains("bar Health: 100 of 100", screen);
            // No monster may be left at x -4 near the ship, and one must be listed at x
            // 7.9-something.
            Assert.DoesNotContain("touch Monster at -4", screen);
            Assert.Matches(@"touch Monster at 7\.9\d", screen);
            Assert.Equal(1, Time.timeScale);

            Until(game, s => s.Contains("Revive"));
            // Left alone for 10 s, the second revive panel gives way to the result panel for level
            // 02, with a Failed banner and no further potion spent.
            screen = game.Do("wait 10", "show");
            Assert.Contains("text ResultLevel: 02", screen);
            Assert.Contains("Replay, Next, Map", screen);
            Assert.Equal("Failed", GameObject.Find("ResultBanner").GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal(4, Session.Saved("TotalPotions"));
            game.NoErrors();

            Session newPlayer = new Session().Start();
            // The new player taps monsters, tutorial targets, gift boxes and coins until the
            // result panel appears.
            screen = Until(newPlayer, s => s.Contains("ResultLevel"), "Monster|Tutorial|GiftBox|BubbleCoin|CoinGift");
            Assert.Contains("text ResultLevel: 01", screen);
            screen = newPlayer.Do("wait 3", "show");
            Assert.Contains("text KillScore: 18", screen);
            Assert.Contains("text HealthScore: 100", screen);
            // The total must equal the sum of the four bars. Kills 18, loot 40, multi-kill "-" (0)
            // and health 100 give 158, which must also be the TotalCoins on disk.
            int total = Bar(screen, "Kill") + Bar(screen, "Loot") + Bar(screen, "MultiKill") + Bar(screen, "Health");
            Assert.Contains("text TotalScore: " + total, screen);
            Assert.Equal(total.ToString(), newPlayer.SavedOnDisk("TotalCoins"));
            Assert.Equal("1", newPlayer.SavedOnDisk("Stage1ClearLevel"));
            Assert.Contains("Next", screen);
            newPlayer.NoErrors();
        }

        [Fact]
        public void WavesComeOneAfterAnotherAndTheVictoryWaitsForTheGiftsLeft()
        {
            Session game = new Session().Start();
            string screen = game.Do("wait 10", "show");
            // In a new player's first 10 s, no monster is listed yet and the wave bar reads 0 of
            // 4.
            Assert.DoesNotContain("touch Monster", screen);
            Assert.Contains("bar WaveBar: 0 of 4", screen);

            // Tapping only the tutorial targets lets the first monsters in.
            Until(game, s => s.Contains("touch Monster"), "Tutorial");
            screen = game.Do("wait 8", "show");
            // Eight seconds later, exactly two monsters are listed and the bar reads 1 of 4.
            Assert.Equal(2, Regex.Matches(screen, "touch Monster").Count);
            Assert.Contains("bar WaveBar: 1 of 4", screen);

            // Plays on until all four waves are counted and no monster is listed, without ever
            // tapping gift boxes, so one is still waiting.
            screen = Until(game, s => s.Contains("WaveBar: 4 of 4") && !s.Contains("touch Monster"), "Monster|BubbleCoin|CoinGift");
            Assert.Contains("touch GiftBox", screen);
            // While the box is untouched, the result panel must not appear for 5 s; tapping the
            // gifts then brings it.
            Assert.DoesNotContain("ResultLevel", game.Do("wait 5", "show"));
            Assert.Contains("text ResultLevel: 01", Until(game, s => s.Contains("ResultLevel"), "GiftBox|BubbleCoin|CoinGift"));
            game.NoErrors();
        }

        [Fact]
        public void ReviveSpendsOneOfTheFivePotionsShownAndWithNoneLeftPlaysTheErrorSound()
        {
            Session game = new Session().Start();
            Until(game, s => s.Contains("touch Monster"), "Tutorial");
            // A new player's first revive panel shows 5 potions.
            Assert.Contains("text Potions: 5", Until(game, s => s.Contains("Revive")));
            game.Do("press Revive");
            Assert.Equal(4, Session.Saved("TotalPotions"));

            Session noPotion = new Session("NewUser", "No", "Stage1ClearLevel", 3, "TotalPotions", 0).Start();
            noPotion.Do("wait 2", "press Levels", "wait 2", "press Level2");
            Assert.Contains("text Potions: 0", Until(noPotion, s => s.Contains("Revive")));
            string screen = noPotion.Do("press Revive", "show");
            // The error clip must be the last one-shot played on the game effects source. The
            // panel stays up at health 0 and no potion is spent.
            Assert.Equal("upgradeError", SoundManager.Instance.GameEffectsSource.lastOneShot.name);
            Assert.Contains("Revive", screen);
            Assert.Contains("bar Health: 0", screen);
            Assert.Equal(0, Session.Saved("TotalPotions"));
            noPotion.NoErrors();
        }

        [Fact]
        public void ANewPlayersPauseAndFailPanelsOfferNoMap()
        {
            Session game = new Session().Start();
            string screen = game.Do("wait 6", "press Pause", "show", "press Resume");
            Assert.Contains("Resume, Restart, PauseSettings", screen);
            Assert.DoesNotContain("LevelMap", screen);
            Until(game, s => s.Contains("touch Monster"), "Tutorial");
            Until(game, s => s.Contains("Revive"));
            screen = game.Do("wait 10", "show");
            Assert.Contains("Replay, Next", screen);
            Assert.DoesNotContain("Map", screen);
            game.NoErrors();
        }

        [Fact]
        public void ARestartWhileAWaveSetsOutAddsNoMoreMonstersToTheLevelLeft()
        {
            // A new player's first wave sets out a monster at 8.3 s and the next two seconds later.
            Session game = new Session().Start();
            // The restart comes 6 + 1 + 1 + 1.4 = 9.4 s in, between the first monster at 8.3 s and
            // the next at about 10.3 s.
            game.Do("wait 6", "tap 1 1", "wait 1", "tap 3 0", "wait 1", "tap 5 -1", "wait 1.4", "press Pause", "press Restart", "wait 1");
            // Right after the restart, the static active-wave list must be empty, so no monster
            // from the aborted wave carries over.
            Assert.Empty(Monster_Spawner.activeWaveMonsters);
            // The restarted level begins again with the tutorial targets.
            Assert.Contains("touch Tutorial", game.Do("wait 1", "show"));
            game.NoErrors();
        }
    }
}
