using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    [Collection("Game")]
    public class SignInTests
    {
        [Fact]
        public void StartSignsPlayerOneInAndBackOnTheMenuReturnsToPressStart()
        {
            using var driver = new GameDriver();
            driver.StartAsPlayerOne();
            Assert.Equal(3, driver.State); // first run: the Instructions
            Assert.Equal("Player One", driver.Get<string>("MyPlayerName"));

            driver.Press(Keys.B);
            Assert.Equal(2, driver.State);
            Assert.Equal("Player One", driver.Get<Menu>("MainMenu").PlayerName);

            driver.Press(Keys.Escape);
            driver.WaitFor(() => driver.State == 1);

            // The menu's own update must not put the main menu back over the reset. That was a
            // race with the reset's thread, so it is tried again and again.
            for (int i = 0; i < 8; i++)
            {
                driver.Press(Keys.Enter);
                driver.WaitFor(() => driver.State == 3 && !driver.Get<bool>("initialising") && !driver.Get<SaveSystem>("saveSystem").Saving);
                driver.Press(Keys.B);
                Assert.Equal(2, driver.State);
                driver.Press(Keys.Escape);
                driver.WaitFor(() => driver.State == 1, 60);
            }
        }
    }
}
