/*
 * Tests saving and loading across starts that share a home folder. The first driver plays a level
 * to game over and waits for saving to end; a second driver on the same home then reads the run
 * count, money and best score back. SaveFile gives the save's path inside a home, which other
 * tests fill with bad data or block with a plain file, to check that loading falls back to
 * defaults or the game carries on without storage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    [Collection("Game")]
    public class SaveTests
    {
        internal static string SaveFile(string home) => Path.Combine(home, ".local/share/AvatarHexStackIt/AvatarHexStackItGameData/AvatarHexStackItSaveFile");

        [Fact]
        public void AFinishedLevelsScoreCashAndRunCountAreLoadedByTheNextStart()
        {
            string home;
            int cash, score;
            using (var driver = new GameDriver())
            {
                home = driver.Home;
                driver.StartAsPlayerOne();
                Assert.Equal(3, driver.State); // first start: Instructions
                driver.Press(Keys.B);
                // Level 0 lasts two seconds so the run reaches game over by itself, and 1234
                // points give a score to look for on the next start.
                driver.Get<List<Level>>("GameLevels")[0].TotalTime = TimeSpan.FromSeconds(2);
                driver.Press(Keys.A); // "Run"
                driver.Press(Keys.A); // First Run
                Assert.Equal(8, driver.State);
                GameDriver.Set(GameDriver.Get<object>(driver.Get<GameLoop>("MainGame"), "MyPlayer"), "Points", 1234);
                driver.WaitFor(() => driver.State == 9);
                var saveSystem = driver.Get<SaveSystem>("saveSystem");
                // Cash and score are read only once saving has ended; these are the values the
                // second start should find.
                driver.WaitFor(() => !saveSystem.Saving);
                cash = driver.Get<int>("userMoney");
                score = driver.Get<GameLoop>("MainGame").GetCurrentScore();
                Assert.True(cash > 0 && score >= 1234);
            }

            // A second driver on the same home acts as the game's next start.
            using (var driver = new GameDriver(home))
            {
                driver.StartAsPlayerOne();
                Assert.Equal(2, driver.State); // later start: main menu
                var saveSystem = driver.Get<SaveSystem>("saveSystem");
                Assert.Equal(1, saveSystem.GetRunCount());
                Assert.Equal(cash, saveSystem.GetMoney());
                driver.Press(Keys.A);
                Assert.Equal(7, driver.State);
                var levelSelect = driver.Get<LevelSelect>("LevelMenu");
                Assert.Equal(cash, levelSelect.UserCash);
                Assert.Equal(score, GameDriver.Get<int>(levelSelect, "CurrentHighScoreValue"));
                Assert.Equal("Player One", GameDriver.Get<string>(levelSelect, "CurrentHighScoreName"));
            }
        }

        [Fact]
        public void ASaveFileThatIsNotXmlLeavesTheDefaults()
        {
            string home = Directory.CreateTempSubdirectory("hexstack").FullName;
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFile(home)));
            // Text that is not XML, even though it contains a userMoney tag, must leave every
            // value at its default.
            File.WriteAllText(SaveFile(home), "not a save \0\x01 <userMoney>500");
            using var driver = new GameDriver(home);
            driver.StartAsPlayerOne();
            Assert.Equal(3, driver.State); // no runs: Instructions, as on a first start
            var saveSystem = driver.Get<SaveSystem>("saveSystem");
            Assert.Equal(0, saveSystem.GetMoney());
            Assert.Equal(0, saveSystem.GetRunCount());
            Assert.Equal(0, driver.Get<int>("userMoney"));
            Assert.Equal(33, saveSystem.GetHighScores().Count);
        }

        [Fact]
        public void AContainerThatCannotBeOpenedEndsTheLoadAndTheGameGoesOnWithoutSaving()
        {
            using (var driver = new GameDriver())
            {
                driver.StartAsPlayerOne();
                var saveSystem = driver.Get<SaveSystem>("saveSystem");
                string container = Path.GetDirectoryName(SaveFile(driver.Home));
                // The save folder is replaced by a file of the same name, so the container cannot
                // be opened.
                Directory.Delete(container, true);
                File.WriteAllText(container, "not a folder");
                Assert.True(saveSystem.Load());
                driver.WaitFor(() => !saveSystem.Saving);
                Assert.False(saveSystem.gotStorage); // the next Load asks for storage again
            }

            string home = Directory.CreateTempSubdirectory("hexstack").FullName;
            // A second home is blocked from the start: the container's parent exists, but the
            // container path is a file.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetDirectoryName(SaveFile(home))));
            File.WriteAllText(Path.GetDirectoryName(SaveFile(home)), "not a folder");
            using (var driver = new GameDriver(home))
            {
                driver.StartAsPlayerOne();
                Assert.Equal(2, driver.State);
                // Saving is turned off, yet the menus still work.
                Assert.False(driver.Get<SaveSystem>("saveSystem").Enabled);
                driver.Press(Keys.A);
                Assert.Equal(7, driver.State);
            }
        }

        [Fact]
        public void UnlockLevelRefusesALevelAlreadyUnlocked()
        {
            // A second UnlockLevel call for level 7 returns false and adds no second entry to
            // LevelsUnlocked.
            var saveSystem = new SaveSystem();
            saveSystem.Initialise();
            Assert.True(saveSystem.UnlockLevel(7));
            Assert.False(saveSystem.UnlockLevel(7));
            Assert.True(saveSystem.IsLevelUnlocked(7));
            Assert.Single(GameDriver.Get<SaveData>(saveSystem, "saveData").LevelsUnlocked);
        }
    }
}
