/*
 * Plays the first tournament with two players through to its finish. Player one uses the keyboard
 * and player two a virtual joystick attached through GamerServicesComponent, whose button 0 is
 * pressed and released with frames in between. Each of the three rounds is played once per player,
 * and the stage screen (state 12) between turns names who is next. Player one collects one shape a
 * round and player two two of one colour, so the totals are 3 × 5 = 15 and 3 × 13 = 39, and the
 * cup's table must rank them in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    [Collection("Game")]
    public class TournamentTests
    {
        [Fact]
        public void TwoProfilesTakeEveryRoundInTurnAndTheFinishRanksThemByTotal()
        {
            using var driver = MenuTests.AtMainMenu();
            IntPtr two = GamerServicesComponent.AttachVirtualController();
            driver.Frames(2);
            void PressA(PlayerIndex who)
            {
                if (who == PlayerIndex.One) { driver.Press(Keys.A); return; }
                GamerServicesComponent.SDL_JoystickSetVirtualButton(two, 0, 1);
                // Four frames held and four released, so the game sees both the press and the
                // release.
                driver.Frames(4);
                GamerServicesComponent.SDL_JoystickSetVirtualButton(two, 0, 0);
                driver.Frames(4);
            }

            // Two presses of K from the main menu reach the tournament item.
            driver.Press(Keys.K, 2);
            driver.Press(Keys.K, 2);
            driver.Press(Keys.A);
            Assert.Equal(11, driver.State);
            var cup = driver.Get<List<Tournament>>("Tournaments")[0];

            var stage = driver.Get<object>("TournamentStageMenu");
            var totals = new Dictionary<PlayerIndex, int> { [PlayerIndex.One] = 0, [PlayerIndex.Two] = 0 };
            PressA(PlayerIndex.One);
            for (int round = 0; round < 3; round++)
                foreach (var player in new[] { PlayerIndex.One, PlayerIndex.Two })
                {
                    Assert.Equal(8, driver.State);
                    Assert.Equal(player, Run.Runner(driver).MyIndex);
                    Assert.Same(cup.Rounds[round], Run.CurrentLevel(driver));
                    // EndIn comes before ClearTrack, so the round ends one second from here
                    // whatever the track held.
                    Run.EndIn(driver, 1); // a round lasts a second from here
                    Run.ClearTrack(driver);
                    Run.Collect(driver, 2);
                    if (player == PlayerIndex.Two) Run.Collect(driver, 2); // 13 a round against 5
                    driver.WaitFor(() => driver.State == 12, 120);
                    totals[player] += Run.Runner(driver).Points;

                    driver.Frames();
                    var next = player == PlayerIndex.One ? PlayerIndex.Two : PlayerIndex.One;
                    Assert.Equal(next == PlayerIndex.One ? "Player One" : "Player Two", GameDriver.Get<string>(stage, "upnext"));
                    // EndIn shortened this round's TotalTime and the level object is reused, so it
                    // is reset to a minute before the next player starts it.
                    cup.Rounds[round].TotalTime = TimeSpan.FromMinutes(1);
                    PressA(next);
                }

            Assert.Equal(13, driver.State);
            Assert.Equal((15, 39), (totals[PlayerIndex.One], totals[PlayerIndex.Two]));
            var table = cup.Scores;
            var ranking = Enumerable.Range(0, table.HighScoreCount())
                .Select(i => (name: table.GetHighScoreName(i), score: table.GetHighScoreValue(i)))
                .OrderByDescending(r => r.score).ToList();
            Assert.Equal(new[] { ("Player Two", 39), ("Player One", 15) }, ranking);

            driver.Press(Keys.A);
            Assert.Equal(2, driver.State);
        }
    }
}
