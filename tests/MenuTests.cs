/*
 * Drives the menus through Session, which resets the game's static state, writes the player's
 * saved data and runs typed commands whose screen dumps the tests search as text. Each test starts
 * one or more sessions and waits out scene loads with "wait" commands. It then checks the dump,
 * the saved values and the live components that Session.Find reaches. Most tests end with
 * NoErrors, so an error the host logged fails them.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class MenuTests
    {
        [Fact]
        public void ANewPlayerLandsInLevelOneAndAReturningOneOpensLevelFourFromTheMap()
        {
            // With nothing saved, the first start plays the story movie and goes straight into
            // level 1 with the first explosive slot equipped.
            Session first = new Session().Start();
            first.Do("wait 2");
            Assert.Contains("Movie: StartStory.mp4", first.Output);
            Assert.Equal("Game", Host.ActiveSceneName);
            Assert.Equal(1, TheLevel.LevelNumber);
            Assert.True(PreviewLabs.PlayerPrefs.GetBool("ExplosiveSlot1Equip"));

            // A player who has cleared level 3 skips the movie, and on the map level 4 is the last
            // button that can be pressed.
            Session game = new Session("NewUser", "No", "Stage1ClearLevel", 3).Start();
            string map = game.Do("wait 2", "press Levels", "wait 2", "show");
            Assert.DoesNotContain("StartStory", game.Output);
            Assert.Contains("buttons: Level1, Level2, Level3, Level4, ", map);
            Assert.Contains("can't be pressed: Level5, ", map);
            // Captured while the map is up, so its wave and gift count can be compared with what
            // the level received once the Game scene has loaded.
            LevelSystem level4 = GameObject.Find("Level4").GetComponent<LevelSystem>();
            Assert.Contains("Level5 can't be pressed now", game.Do("press Level5"));
            // Choosing a level shows an interstitial ad before the Game scene loads.
            game.Do("press Level4", "wait 2");
            Assert.Contains("Ad shown: AdMob interstitial", game.Output);
            Assert.Equal("Game", Host.ActiveSceneName);
            Assert.Equal(4, TheLevel.LevelNumber);
            // Same rather than Equal: the level runs the very wave object that the map's button
            // holds.
            Assert.Same(level4.levelWave, TheLevel.TheWave);
            Assert.Equal(level4.giftsQuantity, TheLevel.giftsAmount);
            string objectives = game.Do("show");
            Assert.Contains("text Level: 04", objectives);
            // The objectives panel lists counts for the monster types the test expects in level 4,
            // and none for type 08.
            Assert.Contains("text Monster01Count: x", objectives);
            Assert.Contains("text Monster05Count: x", objectives);
            Assert.DoesNotContain("Monster08Count", objectives);
            game.NoErrors();
        }

        [Theory]
        [InlineData(0, 1, 0f)]
        [InlineData(10, 11, 0.417f)]
        [InlineData(25, 20, 0.988f)]
        public void LevelsUpToTheClearedOneOpenTheNextAnimatesAndTheMapScrollsToIt(int cleared, int open, float scroll)
        {
            // Example: cleared 10 makes buttons 0 to 10 pressable (11 open), only button 10
            // animates, and the scrollbar sits at 0.417 to three places. Cleared 25 opens all 20
            // buttons and animates only the last.
            Session game = new Session("NewUser", "No", "Stage1ClearLevel", cleared).Start();
            game.Do("wait 2", "press Levels", "wait 2");
            LevelManager map = Session.Find<LevelManager>();
            for (int i = 0; i < 20; i++)
            {
                Assert.Equal(i < open, map.allLevels[i].interactable);
                Assert.Equal(i == open - 1, map.allLevels[i].GetComponent<Animator>().enabled);
            }
            Assert.Equal(scroll, map.levelMap.horizontalScrollbar.value, 3);
            // A player with no potions saved ends up with five saved.
            Assert.Equal(5, Session.Saved("TotalPotions"));
            game.NoErrors();
        }

        [Theory]
        [InlineData(6, true)]
        [InlineData(4, false)]
        [InlineData(-3, false)]
        public void TheMapAsksForARatingWhenRateUsIsAMultipleOfThreeAboveOne(int rateUs, bool asks)
        {
            // 6 is a multiple of three above one, so the map asks. 4 is not a multiple, and -3 is
            // a multiple but not above one, so neither shows the RateNow panel.
            Session game = new Session("NewUser", "No", "RateUs", rateUs).Start();
            string map = game.Do("wait 2", "press Levels", "wait 2", "show");
            Assert.Equal(asks, map.Contains("RateNow"));
        }

        [Fact]
        public void LaterOnTheMapAsksAgainAndRateUsInTheMenuOpensTheStorePageForGood()
        {
            Session game = new Session("NewUser", "No", "RateUs", 3).Start();
            // RateLater on the map's panel saves the counter as 1 and hides the panel.
            game.Do("wait 2", "press Levels", "wait 2", "press RateLater");
            Assert.Equal(1, Session.Saved("RateUs"));
            Assert.False(Session.Find<LevelManager>().rateUsPanel.activeSelf);

            // The menu's RateUs button opens this app's store page and saves -1, which is neither
            // above one nor a multiple of three.
            Assert.Contains("Open URL: market://details?id=" + Application.identifier, game.Do("press Back", "wait 2", "press RateUs"));
            Assert.Equal(-1, Session.Saved("RateUs"));
            game.NoErrors();
        }

        [Fact]
        public void TheBackKeyAsksToQuitOnlyFromTheMainCanvas()
        {
            Session game = new Session("NewUser", "No").Start();
            // Back on the wheel canvas does not raise the quit dialog, while back on the main
            // canvas does.
            Assert.DoesNotContain("QuitYes", game.Do("wait 2", "press Spinner", "back", "show"));
            Assert.Contains("QuitYes", game.Do("press WheelBack", "back", "show"));
            string closed = game.Do("press QuitNo", "show");
            // Declining the quit closes the dialog and shows an ad.
            Assert.Contains("Ad shown", closed);
            Assert.DoesNotContain("QuitYes", closed);
            game.Do("back", "press QuitYes");
            // QuitYes ends in a quit request recorded by the host.
            Assert.True(Host.QuitRequested);
            game.NoErrors();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ASceneChangeShowsTheLoadingCanvasWithTheNameFirstAndATipLater(bool sound)
        {
            Session game = new Session("NewUser", "No", "Sound", sound).Start();
            // Before any wait, the loading canvas shows the game name and no tip, and its sound
            // plays only when the saved Sound flag is true.
            string first = game.Do("show");
            Assert.Contains("text GameName", first);
            Assert.DoesNotContain("TipText", first);
            Assert.Equal(sound, first.Contains("playing loadingSound"));

            // Just past a second into loading the map, the name has given way to a tip, and the
            // bar's fill matches 0.1 up to below 0.8.
            string later = game.Do("wait 2", "press Levels", "wait 1.01", "show");
            Assert.Contains("text TipText", later);
            Assert.Matches("fill LoadingBar: 0\\.[1-7]", later);
            Assert.DoesNotContain("GameName", later);
            // A tenth of a second later the map scene is up, and the loading bar and its sound are
            // gone.
            string map = game.Do("wait 0.1", "show");
            Assert.Contains("scene LevelSelection", map);
            Assert.DoesNotContain("LoadingBar", map);
            Assert.DoesNotContain("playing loadingSound", map);
            game.NoErrors();
        }

        [Fact]
        public void TheCreditsScrollRoundADragPausesThemAndHomeGoesBackToTheSettings()
        {
            Session game = new Session("NewUser", "No").Start();
            // Ten seconds after the credits open, the scrollbar reads 0.8 to two places.
            game.Do("wait 2", "press Settings", "press Credits", "wait 10");
            Scrollbar credits = Session.Find<MainMenuManager>().creditSlider;
            Assert.Equal(0.8f, credits.value, 2);
            // Five seconds after the drag, the credits sit 0.1 below where the drag left them, and
            // eleven seconds later they are above 0.95.
            game.Do("drag CreditScroll -0.5");
            float dragged = credits.value;
            game.Do("wait 5");
            Assert.Equal(dragged - 0.1f, credits.value, 2);
            game.Do("wait 11");
            Assert.True(credits.value > 0.95f);
            // CreditsHome returns to the settings panel, whose MusicOn control shows. Closing
            // settings then shows an ad and no credits.
            Assert.Contains("MusicOn", game.Do("press CreditsHome", "show"));
            string closed = game.Do("press SettingsBack", "show");
            Assert.Contains("Ad shown", closed);
            Assert.DoesNotContain("Credits", closed);
            game.NoErrors();
        }

        [Fact]
        public void AnOfferOpensOverTheMainCanvasAndClosingItLandsOnTheWheel()
        {
            Session game = new Session("NewUser", "No").Start();
            // The offer opens over the main canvas, whose Levels button is still in the dump.
            string offer = game.Do("wait 2", "press PotionOffer", "show");
            Assert.Contains("Potion pack", offer);
            Assert.Contains("Levels", offer);
            // Closing the offer lands on the wheel canvas, not the main canvas.
            string wheel = game.Do("press ClosePotionOffer", "show");
            Assert.Contains("Spin, WheelBack", wheel);
            Assert.DoesNotContain("Levels", wheel);
            game.NoErrors();
        }

        [Fact]
        public void TheMapsSpinnerOpensTheMenuOnTheWheelOnceAndBothShopButtonsOpenTheShop()
        {
            // A returning player has played level 1, which put the dynamite in explosive slot 1.
            Session game = new Session("NewUser", "No", "Slot1ExplosiveId", 1).Start();
            // From the map, the spinner button opens the menu scene on the wheel canvas.
            Assert.Contains("buttons: Spin, WheelBack", game.Do("wait 2", "press Levels", "wait 2", "press Spinner", "wait 2", "show"));
            // Going back to the map and pressing Back there shows an ad and lands on the main
            // canvas, not the wheel.
            string menu = game.Do("press WheelBack", "press Levels", "wait 2", "press Back", "wait 2", "show");
            Assert.Contains("Ad shown", menu);
            Assert.Contains("buttons: Shop, Levels", menu);
            Assert.Contains("scene ShopMenu", game.Do("press Shop", "wait 2", "show"));
            game.NoErrors();
            // A second session checks the map's own Shop button, which the first run never
            // pressed.
            game = new Session("NewUser", "No", "Slot1ExplosiveId", 1).Start();
            Assert.Contains("scene ShopMenu", game.Do("wait 2", "press Levels", "wait 2", "press Shop", "wait 2", "show"));
            game.NoErrors();
        }
    }
}
