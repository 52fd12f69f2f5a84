/*
 * Checks small game components, mostly by adding them to a running Session and reading their state
 * or the screen dump after a short wait. The tests cover the time-ago wording, which GetId becomes
 * the instance, the waypoint ellipses drawn as lines, and the removal of a spark effect. Only the
 * time-ago wording test calls code without a running game.
 */
using System;
using System.Text.RegularExpressions;
using Assets.Plugins.Smart2DWaypoints.Scripts;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ComponentTests
    {
        [Fact]
        public void TempScriptPrintsTheTimeTenMinutesAgoAtStart()
        {
            Session game = new Session("NewUser", "No").Start();
            game.Do("wait 2");
            new GameObject("Temp").AddComponent<tempScript>();
            // The component is expected to print its text within 0.1 s of being added.
            Assert.Contains("about 10 minutes ago", game.Do("wait 0.1"));
            game.NoErrors();
        }

        [Fact]
        public void TimeAgoWordsEachSpanAsWritten()
        {
            Assert.Equal("just now", tempScript.TimeAgo(DateTime.Now.AddSeconds(-3)));
            Assert.Equal("about 30 seconds ago", tempScript.TimeAgo(DateTime.Now.AddSeconds(-30)));
            Assert.Equal("about 1 minute ago", tempScript.TimeAgo(DateTime.Now.AddMinutes(-1)));
            Assert.Equal("about 3 hours ago", tempScript.TimeAgo(DateTime.Now.AddHours(-3)));
            Assert.Equal("about 1 day ago", tempScript.TimeAgo(DateTime.Now.AddDays(-1)));
            // Both of these are expected above the plain whole count: 45 days should read as 2
            // months and 400 days as 2 years.
            Assert.Equal("about 2 months ago", tempScript.TimeAgo(DateTime.Now.AddDays(-45)));
            Assert.Equal("about 2 years ago", tempScript.TimeAgo(DateTime.Now.AddDays(-400)));
        }

        [Fact]
        public void TheLastEnabledGetIdIsTheInstance()
        {
            Session game = new Session("NewUser", "No").Start();
            game.Do("wait 2");
            new GameObject("First").AddComponent<GetId>().Id = 1;
            GameObject second = new GameObject("Second");
            second.SetActive(false);
            second.AddComponent<GetId>().Id = 2;
            game.Do("wait 0.1");
            // The second object is inactive, so its GetId does not take over yet.
            Assert.Equal(1, GetId.Instance.Id);
            second.SetActive(true);
            game.Do("wait 0.1");
            // Activating the second object makes its GetId the instance, because it was enabled
            // last.
            Assert.Equal(2, GetId.Instance.Id);
            game.NoErrors();
        }

        [Fact]
        public void TheWaspsRandomWaypointsAreDrawnAsTheirEllipses()
        {
            Session game = new Session().Start();
            string screen = game.Do("wait 4", "show");
            RandomWaypointRenderer renderer = Session.Find<RandomWaypointRenderer>();
            LineRenderer line = renderer.GetComponent<LineRenderer>();
            // The line must hold exactly the points that the ellipse code returns, compared
            // element by element.
            Assert.Equal(renderer.GetComponent<RandomWaypoint>().GetEllipsePoints(), line.positions);
            // Ten waypoint lines are expected in the dump, each with the same point count as this
            // one.
            Assert.Equal(10, Regex.Matches(screen, @"line Waypoint\d: " + line.positions.Length + " points").Count);
            Assert.Equal(10, line.sortingOrder);
            game.NoErrors();
        }

        [Fact]
        public void ASparkIsRemovedOnceItEndsAndALoopingOneEndsWhenItsLoopingIsCancelled()
        {
            Session game = new Session().Start();
            Assert.Contains("effect Spark", game.Do("wait 8", "tap 3 0", "wait 0.25", "show"));
            ParticleSystem spark = Session.Find<ParticleSystem>();
            // Forcing the spark to loop keeps it alive past its normal end, which the assert after
            // the one-second wait checks.
            spark.loop = true;
            game.Do("wait 1");
            Assert.True(spark);
            // After CancelLooping, the spark must end and its object must be destroyed within 0.35
            // s. The destroyed object then converts to false.
            spark.GetComponent<DestroyParticle>().CancelLooping();
            Assert.DoesNotContain("effect Spark", game.Do("wait 0.35", "show"));
            Assert.False(spark);
            game.NoErrors();
        }
    }
}
