/*
 * Checks that the settings toggles act on the SoundManager audio sources and persist. Music
 * switched off in the main menu stays off after a restart. In a level, pause stops the music and a
 * monster's footsteps. Sound off mutes the effect sources, the GameManager source and monsters
 * spawned later.
 */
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
            // Music off mutes the source at once and writes Music as False to disk, which the
            // restarted session reads back.
            Assert.Equal("False", game.SavedOnDisk("Music"));
            game.Do("quit");

            Session again = game.Restart();
            string screen = again.Do("wait 2", "press Settings", "show");
            Assert.True(SoundManager.Instance.MusicSource.mute);
            // After the restart the settings offer only the off toggle.
            Assert.Contains("MusicOff", screen);
            Assert.DoesNotContain("MusicOn", screen);

            again.Do("press MusicOff");
            // Switching music back on plays the menu clip unmuted.
            Assert.Equal("menuMusic", SoundManager.Instance.MusicSource.clip.name);
            Assert.True(SoundManager.Instance.MusicSource.isPlaying && !SoundManager.Instance.MusicSource.mute);
            again.NoErrors();
        }

        [Fact]
        public void InALevelPauseStopsTheSoundsAndSoundOffMutesTheEffectsAndNewMonsters()
        {
            Session game = new Session("NewUser", "No", "Stage1ClearLevel", 3).Start();
            // The twelve-second wait lets a monster appear with its footsteps playing.
            game.Do("wait 2", "press Levels", "wait 3", "press Level2", "wait 12");
            AudioSource music = SoundManager.Instance.MusicSource;
            Monster_Controller walker = Session.Find<Monster_Controller>();
            AudioSource steps = walker.GetComponent<AudioSource>();
            Assert.True(music.isPlaying && steps.isPlaying);

            game.Do("press Pause");
            Assert.False(music.isPlaying || steps.isPlaying);
            game.Do("press Resume");
            Assert.True(music.isPlaying && steps.isPlaying);

            // Music is switched off and back on, so it ends up playing while sound stays off.
            game.Do("press Pause", "press PauseSettings", "press SoundOn", "press MusicOn", "press MusicOff");
            Assert.True(SoundManager.Instance.GameEffectsSource.mute && SoundManager.Instance.MenuEffectsSource.mute);
            Assert.True(GameManager.Instance.GetComponent<AudioSource>().mute);
            Assert.Equal("gameMusic", music.clip.name);
            Assert.True(music.isPlaying && !music.mute);

            // The first monster found after the restart spawned under sound off and is muted too.
            game.Do("press SettingsBack", "press Restart", "wait 8");
            Monster_Controller newcomer = Session.Find<Monster_Controller>();
            Assert.True(newcomer.GetComponent<AudioSource>().mute);
            Assert.True(GameManager.Instance.GetComponent<AudioSource>().mute);
            game.NoErrors();
        }
    }
}
