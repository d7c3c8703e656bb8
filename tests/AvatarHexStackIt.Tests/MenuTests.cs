/*
 * Checks the menus around play. AtMainMenu starts a game as player one, leaves the first-run
 * Instructions with B and returns a driver on the main menu (state 2), which the other test
 * classes build on. The tests move selections with K (down) and I (up), confirm with A, and follow
 * the menus through SelectedItem and SelectedMenuState.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    [Collection("Game")]
    public class MenuTests
    {
        /// <summary>Starts, leaves the first-run Instructions with B and stands on the main menu.</summary>
        internal static GameDriver AtMainMenu()
        {
            var driver = new GameDriver();
            driver.StartAsPlayerOne();
            driver.Press(Keys.B);
            Assert.Equal(2, driver.State);
            return driver;
        }

        [Fact]
        public void MainMenuWrapsThroughItsSixItemsAndQuitEndsTheGame()
        {
            using var driver = AtMainMenu();
            var menu = driver.Get<Menu>("MainMenu");
            int Selected() => GameDriver.Get<int>(menu, "SelectedItem");

            for (int item = 1; item <= 5; item++)
            {
                driver.Press(Keys.K, 2);
                Assert.Equal(item, Selected());
            }
            driver.Press(Keys.K, 2);
            Assert.Equal(0, Selected());
            driver.Press(Keys.I, 2);
            Assert.Equal(5, Selected());
            Assert.Equal(2, driver.State);

            driver.Press(Keys.A);
            Assert.Equal(4, driver.State);
            // _isExiting on the platform object shows that the game asked to exit, beyond the
            // change of state.
            Assert.True(GameDriver.Get<int>(driver.Get<object>("Platform"), "_isExiting") > 0, "Exit was not called");
        }

        [Fact]
        public void InstructionsPageWithAAndShouldersAndBReturnsToTheMenu()
        {
            using var driver = new GameDriver();
            driver.StartAsPlayerOne();
            Assert.Equal(3, driver.State);
            var instructions = driver.Get<Instructions>("InstructionsMenu");
            int Page() => GameDriver.Get<int>(instructions, "SelectedMenuState");

            // A and E both step forward through the three pages, and E wraps from 2 to 0; Q steps
            // back and wraps from 0 to 2. Paging keeps the game in state 3.
            driver.Press(Keys.A);
            Assert.Equal(1, Page());
            driver.Press(Keys.E);
            Assert.Equal(2, Page());
            driver.Press(Keys.E);
            Assert.Equal(0, Page());
            driver.Press(Keys.Q);
            Assert.Equal(2, Page());
            driver.Press(Keys.Q);
            Assert.Equal(1, Page());
            Assert.Equal(3, driver.State);

            driver.Press(Keys.B);
            Assert.Equal(2, driver.State);
        }

        [Fact]
        public void CreditsFromTheMenuAndBBack()
        {
            using var driver = AtMainMenu();
            // Four presses of K reach item 4, Credits.
            for (int i = 0; i < 4; i++) driver.Press(Keys.K, 2);
            driver.Press(Keys.A);
            Assert.Equal(5, driver.State);

            driver.Press(Keys.B);
            Assert.Equal(2, driver.State);
        }
    }
}
