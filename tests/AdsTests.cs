/*
 * Runs whole game sessions from saved key/value pairs, sends them text commands through Do, and
 * checks the printed "Ad shown:" lines. The tests cover which ad a menu move shows, the order in
 * which the networks are tried for interstitials and rewarded videos, and how the double-coin and
 * spin buttons change the saved coins or start the wheel. Shown pulls the ad names out of the
 * output in order. WinLevel plays level 1 to its end. Every test ends by asserting NoErrors.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    public class AdsTests
    {
        [Fact]
        public void LeavingTheMapShowsAnInterstitialAndTheDoubleCoinVideoDoublesTheWinOnlyOnline()
        {
            Session game = new Session("NewUser", "No").Start();
            // Leaving the level map for the menu is expected to show a Unity Ads video.
            Assert.Contains("Ad shown: Unity Ads video", game.Do("wait 2", "press Levels", "wait 2", "press Back", "wait 2"));

            Assert.Contains("Ad shown: AdMob interstitial", game.Do("press Levels", "wait 2", "press Level1"));
            WinLevel(game);
            // The win is already stored in TotalCoins, so this saved value is the base that the
            // double-coin video must double.
            int saved = Session.Saved("TotalCoins");
            Assert.True(saved > 0);
            game.Do("press DoubleCoins", "wait 2");
            Assert.Equal(2 * saved, Session.Saved("TotalCoins"));
            // After one use, DoubleCoins can no longer be pressed.
            Assert.Contains("can't be pressed: DoubleCoins", game.Do("show"));

            // Offline, a fresh win leaves DoubleCoins unpressable from the start.
            game.Do("net off", "press Replay");
            WinLevel(game);
            Assert.Contains("can't be pressed: DoubleCoins", game.Do("show"));

            // Pressed while the connection is gone, the button shows nothing; the Tapjoy
            // interstitial seen later in the menu doubles nothing either.
            game.Do("net on", "press Replay");
            WinLevel(game);
            saved = Session.Saved("TotalCoins");
            // DoubleCoins is pressed while offline, and the connection comes back before the menu
            // is reached.
            game.Do("net off", "press DoubleCoins", "net on", "press Next", "wait 2", "press MainMenu", "wait 2");
            string output = "";
            // Three exit-and-cancel rounds give the interstitial rotation enough turns to reach
            // Tapjoy. Only the shown list and the unchanged coins are checked.
            for (int i = 0; i < 3; i++) output += game.Do("press Exit", "press QuitNo");
            Assert.Contains("Tapjoy InterstitialAdTapjoy", Shown(output));
            Assert.Equal(saved, Session.Saved("TotalCoins"));
            game.NoErrors();
        }

        // Level 1: the tutorial targets first, then every monster, gift and coin, until the victory
        // panel has filled its bars.
        static void WinLevel(Session game)
        {
            game.Do("wait 3");
            // Stops after 200 rounds or as soon as an object of type The_AnimEvents can be found,
            // whichever comes first.
            for (int i = 0; i < 200 && Session.Find<The_AnimEvents>() == null; i++)
            {
                // Each touch line in the dump becomes one tap at its coordinates. The group keeps
                // the x token and a signed decimal y, so "touch Monster at 3.5 -1.2" becomes "tap
                // 3.5 -1.2".
                foreach (Match at in Regex.Matches(game.Do("show"), @"touch \w+ at (\S+ -?[\d.]+)")) game.Do("tap " + at.Groups[1]);
                game.Do("wait 0.5");
            }
            game.Do("wait 3");
        }

        static string[] Shown(string output)
        {
            // Keeps the text after every "Ad shown: " line, trimmed and in output order, so
            // Assert.Equal can compare whole sequences.
            return Regex.Matches(output, "Ad shown: (.*)").Select(m => m.Groups[1].Value.Trim()).ToArray();
        }

        [Fact]
        public void InterstitialsFallThroughTheNetworksInTheWrittenOrderAndAreRequestedAgain()
        {
            Session game = new Session("NewUser", "No").Start();
            game.Do("wait 2");
            // Seven exit presses per round are expected to yield only these six ads, in exactly
            // this order.
            string[] order = { "Unity Ads video", "ironSource interstitial", "Tapjoy InterstitialAdTapjoy", "AdMob interstitial", "Heyzap interstitial (default)", "Heyzap video (default)" };
            for (int round = 0; round < 2; round++)
            {
                string output = "";
                for (int i = 0; i < 7; i++) output += game.Do("press Exit", "press QuitNo");
                Assert.Equal(order, Shown(output));
                // After a 1.1 s pause the same order is expected again, so every network has an ad
                // ready once more.
                game.Do("wait 1.1");
            }
            game.NoErrors();
        }

        [Fact]
        public void RemoveAdsShowsNoInterstitial()
        {
            Session game = new Session("NewUser", "No", "RemoveAds", 1).Start();
            Assert.Empty(Shown(game.Do("wait 2", "press Settings", "press SettingsBack")));
            game.NoErrors();
        }

        // Each shown video runs the reward once (StartSpin prints YES). With RemoveAds there is no
        // Unity Ads or AdMob; started offline, Tapjoy is not connected.
        [Theory]
        [InlineData(0, true, new[] { "Unity Ads rewardedVideo", "Tapjoy RewardedAdTapjoy", "AdMob rewarded video", "ironSource rewarded video", "Heyzap incentivized (default)" })]
        [InlineData(1, true, new[] { "Tapjoy RewardedAdTapjoy", "ironSource rewarded video", "Heyzap incentivized (default)" })]
        [InlineData(0, false, new[] { "Unity Ads rewardedVideo", "ironSource rewarded video" })]
        public void RewardedVideosFallThroughTheNetworksAndTheLastOneStillStartsTheWheel(int removeAds, bool online, string[] order)
        {
            Session game = new Session("NewUser", "No", "RemoveAds", removeAds).Start(online);
            // The connection is turned on only after the spinner is open.
            game.Do("wait 2", "press Spinner", "net on", "wait 2");
            // Marks where the output stands, so only the lines printed from here on are checked.
            int from = game.Output.Length;
            // Makes one call fewer than the expected number of ads; the Spin press supplies the
            // last. With five expected ads, four direct calls plus the press should give five "Ad
            // shown" lines and five YES lines.
            for (int i = 1; i < order.Length; i++) AdsManager.Instance.ShowAnyRewardedAd("Spin");
            string screen = game.Do("press Spin", "show");
            string output = game.Output.Substring(from);
            Assert.Equal(order, Shown(output));
            // Counts the lines that start with YES, one for each time the reward runs.
            Assert.Equal(order.Length, Regex.Matches(output, "^YES", RegexOptions.Multiline).Count);
            Assert.Contains("Now it's all about your Luck...", screen);
            // Every ready rewarded video has been used, so none is left ready.
            Assert.False(AdsManager.Instance.IsRewardedAdsReady());
            game.NoErrors();
        }
    }
}
