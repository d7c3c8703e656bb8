/*
 * Checks that a new game shows its loading state (0) first and reaches press start (1) with the
 * main background texture and title font loaded.
 */
using AvatarHexStackIt;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    [Collection("Game")]
    public class StartTests
    {
        [Fact]
        public void StartShowsLoadingThenPressStartWithContentLoaded()
        {
            using var driver = new GameDriver();
            Assert.Equal(0, driver.State);
            driver.WaitFor(() => driver.State == 1);
            Assert.NotNull(driver.Get<Texture2D>("bgMain"));
            Assert.NotNull(driver.Get<SpriteFont>("fntTitle"));
        }
    }
}
