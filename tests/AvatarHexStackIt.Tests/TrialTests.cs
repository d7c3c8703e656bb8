/*
 * Tests how trial mode gates buying. In trial mode, the main-menu Y key and the A key on a locked
 * level both print a purchase-failure message and change nothing. In the full game, buying a
 * locked level unlocks it, deducts its cost and writes it to the save file. The tests reach into
 * private game fields by name through GameDriver, so those fields must keep their names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    /// <summary>
    /// Tests in the "Game" collection run one at a time, so changing the shared Console.Out and
    /// Guide.SimulateTrialMode here cannot affect a concurrent test.
    /// </summary>
    [Collection("Game")]
    public class TrialTests
    {
        /// <summary>Starts, gives the player cash, enters level select and moves to level 7, the first locked one (cost 250).</summary>
        static GameDriver AtFirstLockedLevel(int cash)
        {
            var driver = new GameDriver();
            driver.StartAsPlayerOne();
            driver.Press(Keys.B); // Instructions -> main menu
            // The cash goes into both the game field and the save system so the two stay in
            // agreement; the tests later assert that both hold the same amount.
            GameDriver.Set(driver.Game, "userMoney", cash);
            GameDriver.Call(driver.Get<SaveSystem>("saveSystem"), "SetMoney", cash);
            driver.Press(Keys.A); // "Run"
            Assert.Equal(7, driver.State);
            // Seven presses of L move the selection from level 0 to level 7.
            for (int i = 0; i < 7; i++) driver.Press(Keys.L);
            Assert.Equal(7, driver.Get<LevelSelect>("LevelMenu").selectedLevelID);
            // The driver is returned undisposed, so each caller takes ownership with a using
            // declaration.
            return driver;
        }

        static string Output(Action act)
        {
            var console = Console.Out;
            var output = new StringWriter();
            // The finally block restores the console writer even if the action throws, so later
            // tests still write to the real console.
            Console.SetOut(output);
            try { act(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        [Fact]
        public void YOnTheMainMenuInTrialShowsThePurchaseMessage()
        {
            using var driver = new GameDriver();
            driver.StartAsPlayerOne();
            driver.Press(Keys.B);
            Assert.Contains("Purchase: Unable to purchase", Output(() => driver.Press(Keys.Y)));
            Assert.Equal(2, driver.State);
        }

        [Fact]
        public void AOnALockedLevelInTrialShowsThePurchaseMessageAndUnlocksNothing()
        {
            using var driver = AtFirstLockedLevel(1000);
            Assert.Contains("Purchase: Unable to purchase", Output(() => driver.Press(Keys.A)));
            var saveSystem = driver.Get<SaveSystem>("saveSystem");
            Assert.Equal(7, driver.State);
            Assert.True(driver.Get<List<Level>>("GameLevels")[7].Locked);
            // A failed purchase must leave the money untouched in both the game field and the save
            // system.
            Assert.Equal(1000, driver.Get<int>("userMoney"));
            Assert.Equal(1000, saveSystem.GetMoney());
            Assert.False(saveSystem.IsLevelUnlocked(7));
        }

        [Fact]
        public void AOnALockedLevelInTheFullGameUnlocksItTakesItsCostAndSavesIt()
        {
            // The finally block sets trial mode back to true, the state the other tests run under.
            Guide.SimulateTrialMode = false;
            try
            {
                using var driver = AtFirstLockedLevel(1000);
                // An empty capture means the full game printed no purchase message.
                Assert.Equal("", Output(() => driver.Press(Keys.A)));
                var saveSystem = driver.Get<SaveSystem>("saveSystem");
                // The save file is read below, so the test waits for the asynchronous save to
                // finish first.
                driver.WaitFor(() => !saveSystem.Saving);
                Assert.Equal(7, driver.State);
                Assert.False(driver.Get<List<Level>>("GameLevels")[7].Locked);
                // 1000 starting cash minus the level's cost of 250 leaves 750.
                Assert.Equal(750, driver.Get<int>("userMoney"));
                Assert.Equal(750, driver.Get<LevelSelect>("LevelMenu").UserCash);

                string file = SaveTests.SaveFile(driver.Home);
                using var stream = File.OpenRead(file);
                var saved = (SaveData)new XmlSerializer(typeof(SaveData)).Deserialize(stream);
                // Level 7 must be the only entry in the saved unlocked list.
                Assert.Equal(new List<int> { 7 }, saved.LevelsUnlocked);
                Assert.Equal(750, saved.userMoney);
            }
            finally
            {
                Guide.SimulateTrialMode = true;
            }
        }
    }
}
