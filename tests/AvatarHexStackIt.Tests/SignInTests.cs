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
        }
    }
}
