/*
 * Checks that custom stages built from music differ between a loud and a silent track, and that
 * the audio system limits how many sounds can play at once.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    [Collection("Game")]
    public class VisualisationTests
    {
        [Fact]
        public void CustomStagesAreRetunedFromTheMusic()
        {
            using var driver = new GameDriver(MusicHome.Create(("a loud.ogg", 6, true), ("b silent.ogg", 6, false)));
            driver.StartAsPlayerOne();
            driver.Press(Keys.B);
            driver.Press(Keys.K);

            var stages = new List<Stage>();
            for (int song = 0; song < 2; song++)
            {
                MusicHome.StartCustomRun(driver, song);
                // The test waits until the game loop reaches stage 1 so that this stage exists
                // before it is read.
                driver.WaitFor(() => GameDriver.Get<int>(driver.Get<GameLoop>("MainGame"), "currentStage") == 1);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                stages.Add(driver.Get<Level>("CustomLevel").Stages[1]);
                // Escape leaves the run and returns to state 2, ready for the next song.
                driver.Press(Keys.Escape);
                Assert.Equal(2, driver.State);
            }

            // The setup's first scenery (2) spawns green and yellow shapes only.
            foreach (var s in stages) Assert.Equal((0, true, 0, true), (s.RedCount, s.GreenCount > 0, s.BlueCount, s.YellowCount > 0));
            Stage loud = stages[0], silent = stages[1];
            // Both stages share the same colour pattern, so these differences must come from the
            // music.
            Assert.NotEqual(silent.SpawnRate, loud.SpawnRate);
            Assert.NotEqual(silent.GreenCount, loud.GreenCount);
            Assert.NotEqual(silent.SpeedModifier, loud.SpeedModifier);
        }

        [Fact]
        public void NoMoreThanSixSoundsPlayAtOnceAndVolumeZeroPlaysNone()
        {
            using var driver = new GameDriver();
            driver.StartAsPlayerOne();
            var audio = driver.Get<AudioSystem>("audioSystem");
            // The system is updated once with empty visualisation data before any sound is played.
            audio.Update(new VisualizationData());

            audio.sndVolume = 0;
            Assert.False(audio.PlaySound(0));

            audio.sndVolume = 0.5f;
            // Six different sounds start successfully; the seventh call returns false because six
            // are already playing.
            for (int i = 0; i < 6; i++) Assert.True(audio.PlaySound(i));
            Assert.False(audio.PlaySound(3));
        }
    }
}
