/*
 * Checks the daily reward and the prize wheel by writing their saved stamps before a start, then
 * claiming, spinning and starting again. RewardLastGiven and WheelTimerStarted build the saved
 * state the game reads when it starts. SpinAndCheckThePrize works out the expected prize from
 * where the wheel's physics left it, then compares every total, both shown and on disk. Stamps are
 * written after a Session is built, because its constructor resets static state, and before Start
 * runs the player.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RewardTests
    {
        // The saved stamp of the last daily reward, as DailyReward writes it.
        static void RewardLastGiven(DateTime day)
        {
            // Date and Day both take the day of the month.
            PreviewLabs.PlayerPrefs.SetString("Time", day.ToString("yyyy-MM-dd HH:mm:ss"));
            PreviewLabs.PlayerPrefs.SetInt("Date", day.Day);
            PreviewLabs.PlayerPrefs.SetInt("Day", day.Day);
            PreviewLabs.PlayerPrefs.SetInt("Month", day.Month);
            PreviewLabs.PlayerPrefs.SetInt("Year", day.Year);
            // Flushed so that a start reading the data folder, such as Restart, finds the stamp.
            PreviewLabs.PlayerPrefs.Flush();
        }

        // What a returning player's data holds when the wheel's timer started some minutes ago.
        static object[] WheelTimerStarted(int minutesAgo)
        {
            // Hour, minute and second are joined without padding (for example 9:5:3), while the
            // binary form keeps the full date and its kind.
            DateTime spun = DateTime.Now.AddMinutes(-minutesAgo);
            // Passed directly to Session's params constructor, the array is read as key and value
            // pairs, not as one argument.
            return new object[] { "NewUser", "No", "WheelTimer", "ON", "SpinTime", spun.Hour + ":" + spun.Minute + ":" + spun.Second, "SpinTimeBinary", spun.ToBinary().ToString() };
        }

        // Spins once the ad has played and checks the prize is the one under the pointer where the
        // wheel stopped, lit, shown and added to the total the wheel showed, saved on disk.
        static ItemType.RewardType SpinAndCheckThePrize(Session game)
        {
            // Keys follow the same order as the reward types used for won below, so index i pairs
            // a total with its prize.
            string[] totals = { "TotalCoins", "Explosive1Ammo", "TotalBoost", "TotalPotions" };
            int[] before = totals.Select(Session.Saved).ToArray();
            WheelSpinScript wheel = Session.Find<WheelSpinScript>();
            // The boost and potion baselines come from the wheel's own counters, which matters
            // when those totals were never saved. Coins and dynamite use the saved values.
            int[] shown = { before[0], before[1], int.Parse(wheel.prestoCount.text), int.Parse(wheel.reviverCount.text) };
            game.Do("press Spin", "wait 3");
            // Three seconds in, the wheel is still turning. Nine seconds later Halt has run and
            // the wheel has stopped.
            Assert.NotEqual(0f, wheel.GetComponent<Rigidbody2D>().angularVelocity);
            game.Do("wait 9");
            Assert.True(wheel.HaltCalled);
            Assert.Equal(0f, wheel.GetComponent<Rigidbody2D>().angularVelocity);
            Vector3 pointer = GameObject.Find("Pointer").transform.position;
            // The prize is the slice nearest the pointer, whose sprite must be lit and whose count
            // the reward text names.
            GameObject slice = wheel.sliceArray.OrderBy(s => Vector2.Distance(s.transform.position, pointer)).First();
            ItemType prize = slice.GetComponent<ItemType>();
            Assert.True(slice.GetComponent<SpriteRenderer>().enabled);
            Assert.Contains("text RewardText: You've won " + prize.GiveThisCount + " ", game.Do("show"));
            // won is -1 for any other reward type, in which case every total must stay as it was.
            int won = Array.IndexOf(new[] { ItemType.RewardType.Coins, ItemType.RewardType.Dynamite, ItemType.RewardType.Presto, ItemType.RewardType.Reviver }, prize.rewardType);
            for (int i = 0; i < totals.Length; i++)
            {
                // Read from the file on disk, where a key never written counts as 0. Example:
                // shown potions 5 plus a prize count of 2 gives 7 on disk.
                Assert.Equal(i == won ? shown[i] + prize.GiveThisCount : before[i], int.Parse(game.SavedOnDisk(totals[i]) ?? "0"));
            }
            return prize.rewardType;
        }

        [Fact]
        public void TheDailyRewardGivesDayOneThenDayTwoAndTwoSpinsStartTheWheelTimer()
        {
            // A new player sees day 1, and claiming it gives 100 coins.
            Session game = new Session("NewUser", "No").Start();
            Assert.Contains("can't be pressed: Day1", game.Do("wait 2", "show"));
            Assert.DoesNotContain("Claim", game.Do("press Claim", "wait 3", "show"));
            Assert.Equal(100, Session.Saved("TotalCoins"));
            game.Do("quit");

            // A stamp one day old brings day 2, whose claim takes coins from 100 to 300.
            RewardLastGiven(DateTime.Now.AddDays(-1));
            game = game.Restart();
            Assert.Contains("can't be pressed: Day2", game.Do("wait 2", "show"));
            game.Do("press Claim", "wait 3");
            Assert.Equal(300, Session.Saved("TotalCoins"));

            // Dice under which the wheel stops on a boost, then on a potion, with neither total saved.
            game.Do("press Spinner");
            // Fixed seeds make the stop position repeatable.
            UnityEngine.Random.InitState(4242);
            Assert.Equal(ItemType.RewardType.Presto, SpinAndCheckThePrize(game));
            UnityEngine.Random.InitState(4096);
            Assert.Equal(ItemType.RewardType.Reviver, SpinAndCheckThePrize(game));
            string screen = game.Do("show");
            // After two spins the timer starts. Its text reads 10 : 00, or 09 : 5x if a second has
            // passed, and Spin is disabled.
            Assert.Matches("text WheelTimer: (10 : 00|09 : 5)", screen);
            Assert.Contains("can't be pressed: Spin", screen);
            Assert.Equal("ON", game.SavedOnDisk("WheelTimer"));
            game.NoErrors();
        }

        [Fact]
        public void OfflineTheDailyRewardStaysClosedAndSpinAsksForTheInternet()
        {
            // Started offline, no claim is offered, and Spin shows the connect message without
            // counting a click.
            Session game = new Session("NewUser", "No").Start(online: false);
            Assert.DoesNotContain("Claim", game.Do("wait 2", "show"));
            Assert.Contains("text RewardPanelText: Connect to Internet", game.Do("press Spinner", "press Spin", "show"));
            Assert.Equal(0, Session.Saved("ButtonClick"));
            game.NoErrors();
        }

        [Fact]
        public void WithNoRewardedAdReadySpinSaysSoAndDoesNotTurn()
        {
            Session game = new Session("NewUser", "No").Start(online: false);
            // The network returns after the start, but Spin still finds no rewarded ad, so no ad
            // plays and the wheel gets no turn.
            string wheel = game.Do("wait 2", "press Spinner", "net on", "press Spin", "wait 1", "show");
            Assert.Contains("text RewardPanelText: No Video Ad Available", wheel);
            Assert.DoesNotContain("Ad shown", wheel);
            Assert.Equal(0f, Session.Find<WheelSpinScript>().GetComponent<Rigidbody2D>().angularVelocity);
            game.NoErrors();
        }

        [Fact]
        public void OnTheSameDayTheDailyRewardStaysClosed()
        {
            // Built without starting, so the stamp below is written after the constructor's reset
            // and before the player starts.
            Session game = new Session("NewUser", "No", "WeekDay", 3, "Week", 1);
            RewardLastGiven(DateTime.Now);
            Assert.DoesNotContain("Claim", game.Start().Do("wait 2", "show"));
            // A stamp from today leaves the week day at 3.
            Assert.Equal(3, Session.Saved("WeekDay"));
            game.NoErrors();
        }

        [Fact]
        public void DaySevenGivesTheEndingWeeksItemAndTheCycleStartsAgain()
        {
            Session game = new Session("NewUser", "No", "WeekDay", 7, "Week", 4);
            RewardLastGiven(DateTime.Now.AddDays(-1));
            game.Start().Do("wait 2", "press Claim", "wait 3");
            // The new save's five potions plus three for day seven of week four make 8, and week
            // and day both return to 1.
            Assert.Equal(5 + 3, Session.Saved("TotalPotions"));
            Assert.Equal(1, Session.Saved("WeekDay"));
            Assert.Equal(1, Session.Saved("Week"));
            game.NoErrors();
        }

        [Fact]
        public void ALaterDayOfAnEarlierMonthStillCountsAsPassed()
        {
            Session game = new Session("NewUser", "No", "WeekDay", 4, "Week", 2);
            // A later day of the month in the previous month still counts as a new day: the claim
            // is offered with Day4 marked.
            RewardLastGiven(DateTime.Now.AddMonths(-1).AddDays(1));
            string screen = game.Start().Do("wait 2", "show");
            Assert.Contains("Claim", screen);
            Assert.Contains("can't be pressed: Day4", screen);
        }

        [Theory]
        [InlineData(2, false)]
        [InlineData(11, true)]
        public void ANewStartFreesTheWheelOnlyOnceItsTimeHasPassed(int minutesAgo, bool free)
        {
            // Eleven minutes is past the ten-minute timer, so the start turns it OFF and offers
            // Spin. Two minutes keeps it ON, and the countdown shows.
            Session game = new Session(WheelTimerStarted(minutesAgo)).Start();
            string wheel = game.Do("wait 2", "press Spinner", "show");
            Assert.Equal(free, wheel.Contains("buttons: Spin,"));
            Assert.Equal(!free, wheel.Contains("text WheelTimer: "));
            Assert.Equal(free ? "OFF" : "ON", PreviewLabs.PlayerPrefs.GetString("WheelTimer"));
            game.NoErrors();
        }

        [Fact]
        public void TheSpinnerStopsWhileOfflineOrWhileTheWheelTimerRuns()
        {
            Session game = new Session("NewUser", "No").Start();
            game.Do("wait 2");
            Animator spinner = Session.Find<MainMenuManager>().spinnerAnim;
            Assert.True(spinner.enabled);
            game.Do("net off");
            // Losing the network stops the menu's spinner animation and hides its second child.
            Assert.False(spinner.enabled);
            Assert.False(spinner.transform.GetChild(1).gameObject.activeSelf);

            // A running wheel timer also keeps the map's spinner animation off.
            game = new Session(WheelTimerStarted(2)).Start();
            game.Do("wait 2", "press Levels", "wait 2");
            Assert.False(Session.Find<LevelManager>().spinnerAnim.enabled);
            game.NoErrors();
        }
    }
}
