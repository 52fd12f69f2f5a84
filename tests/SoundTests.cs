using UnityEngine;
using Xunit;

namespace Tests
{
    public class SoundTests
    {
        [Fact]
        public void MusicTurnedOffInTheMainMenuStaysOffAfterANewStart()
        {
            Session game = new Session("NewUser", "No").Start();
            game.Do("wait 2", "press Settings", "press MusicOn");
            Assert.True(SoundManager.Instance.MusicSource.mute);
            Assert.Equal("False", game.SavedOnDisk("Music"));
            game.Do("quit");

            Session again = game.Restart();
            string screen = again.Do("wait 2", "press Settings", "show");
            Assert.True(SoundManager.Instance.MusicSource.mute);
            Assert.Contains("MusicOff", screen);
            Assert.DoesNotContain("MusicOn", screen);
            again.NoErrors();
        }
    }
}
