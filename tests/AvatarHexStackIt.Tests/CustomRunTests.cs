using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    /// <summary>A home folder whose music folder holds songs made with sox.</summary>
    static class MusicHome
    {
        /// <summary>songs: file name and length; a loud one is white noise, a quiet one silence.</summary>
        public static string Create(params (string file, int seconds, bool loud)[] songs)
        {
            string home = Directory.CreateTempSubdirectory("hexstack").FullName;
            string music = Directory.CreateDirectory(Path.Combine(home, "Music")).FullName;
            foreach (var (file, seconds, loud) in songs)
            {
                string effect = loud ? "synth " + seconds + " whitenoise" : "trim 0 " + seconds;
                using var sox = Process.Start("sox", ["-n", "-r", "44100", "-c", "2", Path.Combine(music, file), .. effect.Split(' ')]);
                sox.WaitForExit();
                Assert.Equal(0, sox.ExitCode);
            }
            return home;
        }

        /// <summary>
        /// From the main menu with Custom selected: A, `right` presses on the song line, then A.
        /// It first lets the song playing end: MonoGame 3.8.3 stops a newly played song after
        /// 0.5 s when the previous one was stopped after its last buffer was read.
        /// </summary>
        public static void StartCustomRun(GameDriver driver, int right)
        {
            driver.WaitFor(() => MediaPlayer.State != MediaState.Playing);
            driver.Press(Keys.A);
            Assert.Equal(10, driver.State);
            for (int i = 0; i < right; i++) driver.Press(Keys.L);
            driver.Press(Keys.A);
            Assert.Equal(8, driver.State);
        }
    }

    [Collection("Game")]
    public class CustomRunTests
    {
        [Fact]
        public void CustomRunLastsItsSongAndSongSelectReturnsToTheSetup()
        {
            using var driver = new GameDriver(MusicHome.Create(("a first.ogg", 6, true), ("b second.ogg", 7, true)));
            driver.StartAsPlayerOne();
            driver.Press(Keys.B);

            driver.Press(Keys.K);
            MusicHome.StartCustomRun(driver, 1);
            TimeSpan start = GameDriver.Get<TimeSpan>(driver.Get<GameLoop>("MainGame"), "LeveLStartTime");
            Assert.Equal("b second", MediaPlayer.Queue.ActiveSong.Name);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal(TimeSpan.FromSeconds(7), driver.Get<Level>("CustomLevel").TotalTime);

            driver.WaitFor(() => driver.State == 9, 600);
            Assert.InRange((GameDriver.Get<GameTime>(driver.Game, "_gameTime").TotalGameTime - start).TotalSeconds, 7, 7.5);
            var gameOver = driver.Get<object>("GameOverMenu");
            Assert.Equal("b second", GameDriver.Get<string>(gameOver, "CustomSongName"));

            driver.WaitFor(() => GameDriver.Get<int>(gameOver, "DisplayReward") == GameDriver.Get<int>(gameOver, "MoneyRun"));
            driver.Press(Keys.K);
            driver.Press(Keys.A);
            Assert.Equal(10, driver.State);
            Assert.Equal(1, driver.Get<CustomSetup>("CustomSetupMenu").CurrentSongID);
        }

        [Fact]
        public void CustomWithNoSongsStaysOnTheMainMenuUntilSongsAreAdded()
        {
            string home = MusicHome.Create();
            using var driver = new GameDriver(home);
            driver.StartAsPlayerOne();
            driver.Press(Keys.B);

            driver.Press(Keys.K);
            driver.Press(Keys.A);
            driver.Frames(10);
            Assert.Equal(2, driver.State);

            // The main menu looks at the music folder again on each Custom with no songs.
            File.Move(Path.Combine(MusicHome.Create(("new.ogg", 5, true)), "Music", "new.ogg"), Path.Combine(home, "Music", "new.ogg"));
            driver.Press(Keys.A);
            driver.Press(Keys.A);
            Assert.Equal(10, driver.State);
            driver.Press(Keys.A);
            Assert.Equal("new", MediaPlayer.Queue.ActiveSong.Name);

            // An empty library handed to the setup screen shows no song.
            File.Delete(Path.Combine(home, "Music", "new.ogg"));
            var setup = driver.Get<CustomSetup>("CustomSetupMenu");
            var library = typeof(CustomSetup).Assembly.GetType("Microsoft.Xna.Framework.Media.MediaLibrary"); // the game's own
            GameDriver.Call(setup, "SetupMenu", PlayerIndex.One, library.GetProperty("Songs").GetValue(Activator.CreateInstance(library)));
            GameDriver.Set(driver.Game, "GameState", 10);
            driver.Frames(2);
            Assert.Equal((10, -1), (driver.State, setup.CurrentSongID));
        }
    }
}
