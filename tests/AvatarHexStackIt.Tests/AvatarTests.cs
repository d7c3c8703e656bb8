/*
 * Checks the game's avatars in two ways. One test drives GameMain through GameDriver into a level
 * and reads private fields by reflection, to see that the player's run animation has advanced and
 * that every crowd avatar has loaded. The other calls Avatar.SetIdleAnimation directly and checks
 * which animation number each happiness value gives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CustomAvatarAnimation;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    [Collection("Game")]
    public class AvatarTests
    {
        [Fact]
        public void LevelRunsWithThePlayerRunningAndTheCrowdAnimated()
        {
            using var driver = new GameDriver();
            driver.StartAsPlayerOne();
            driver.Press(Keys.B);
            driver.Press(Keys.A);
            driver.Press(Keys.A);
            // The three presses must leave GameState at 8 before any frames are counted, so the
            // checks below run against the state this path reaches.
            Assert.Equal(8, driver.State);
            // Sixty more frames, each running its queued graphics work, pass before the Loaded
            // flags and the run animation's position are read.
            driver.Frames(60);

            var level = driver.Get<GameLoop>("MainGame");
            var player = GameDriver.Get<Avatar>(GameDriver.Get<Player>(level, "MyPlayer"), "PlayerAvatar");
            Assert.True(player.Loaded);
            Assert.True(GameDriver.Get<AvatarCustomAnimation>(player, "avatarRunAnimation").CurrentPosition > TimeSpan.Zero);
            Assert.All(GameDriver.Get<List<Avatar>>(level, "RandomAvatars"), crowd => Assert.True(crowd.Loaded));
        }

        /// <summary>
        /// Each row gives a happiness value and the inclusive range that the chosen animation
        /// number must fall in; only 0.05 allows a spread, from 1 to 4.
        /// </summary>
        [Theory]
        [InlineData(-1.0f, 7, 7)]
        [InlineData(-0.5f, 7, 7)]
        [InlineData(0.4f, 4, 4)]
        [InlineData(0.9f, 5, 5)]
        [InlineData(0.975f, 6, 6)]
        [InlineData(1.0f, 6, 6)]
        [InlineData(0.05f, 1, 4)]
        public void CrowdMoodPicksTheAnimationOfItsBand(float happiness, int lowest, int highest)
        {
            // The avatar is built with null and is never loaded, so only the number that
            // SetIdleAnimation picks is checked.
            var avatar = new Avatar(null);
            // Each value is tried fifty times, so a pick that differs between calls is still
            // checked many times; none may be 3, even inside the 1-to-4 band.
            for (int i = 0; i < 50; i++)
            {
                avatar.SetIdleAnimation(happiness);
                Assert.InRange(avatar.CurrentAnimationType, lowest, highest);
                Assert.NotEqual(3, avatar.CurrentAnimationType);
            }
        }
    }
}
