/*
 * Drives the running game through whole levels. Run reads the loop, runner and level that GameMain
 * holds, places shapes in the runner's way and shortens a level so that it ends soon. The tests
 * chain these helpers from the main menu (state 2) through the level select (7) into a running
 * level (8) and on to game over (9). InFirstLevel empties the track, so only later Collect calls
 * decide the stack. Levels end through TotalTime, which EndIn sets relative to the level's start,
 * so a test that plays the same level again must put TotalTime back first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    /// <summary>Reads and steers the level GameMain runs in its GameLoop (MainGame).</summary>
    internal static class Run
    {
        /// <summary>
        /// Every accessor looks its object up again on each call, so values read after a restart or
        /// a change of player come from the loop's current state.
        /// </summary>
        public static GameLoop Loop(GameDriver d) => d.Get<GameLoop>("MainGame");
        public static Player Runner(GameDriver d) => GameDriver.Get<Player>(Loop(d), "MyPlayer");
        public static Level CurrentLevel(GameDriver d) => GameDriver.Get<Level>(Loop(d), "currentLevel");
        /// <summary>
        /// The loop's list of shapes on the track. Collect adds to it and takes an item's removal
        /// from it as the sign that the runner picked the item up.
        /// </summary>
        static List<CollectibleItem> Items(GameDriver d) => GameDriver.Get<List<CollectibleItem>>(Loop(d), "CollectibleItems");

        /// <summary>Drops the level's random shapes so that only placed ones are met.</summary>
        public static void ClearTrack(GameDriver d) => Items(d).Clear();

        /// <summary>Puts a shape just ahead of the runner, in its lane, and runs until it is collected.</summary>
        public static void Collect(GameDriver d, int colour)
        {
            // The shape goes at the runner's X, so it lies in the runner's lane, 1.2 units ahead
            // in Z and at height 0.75.
            var item = new CollectibleItem(d.Game);
            Vector3 p = Runner(d).Position;
            item.Initialize(new Vector3(p.X, 0.75f, p.Z + 1.2f));
            item.ItemColour = colour;
            Items(d).Add(item);
            // Waits until the loop has taken the item out of the list, which is when collecting it
            // has changed the stack; 60 is the limit passed to WaitFor.
            d.WaitFor(() => !Items(d).Contains(item), 60);
        }

        /// <summary>Makes the running level end after the given seconds of game time.</summary>
        public static void EndIn(GameDriver d, double seconds)
        {
            // TotalTime counts from LeveLStartTime, so it is set to the time already played plus
            // the wanted seconds. With 40 s played and seconds 0.1, TotalTime becomes 40.1 s, and
            // the level ends 0.1 s of game time from now.
            TimeSpan now = GameDriver.Get<GameTime>(d.Game, "_gameTime").TotalGameTime;
            CurrentLevel(d).TotalTime = now - GameDriver.Get<TimeSpan>(Loop(d), "LeveLStartTime") + TimeSpan.FromSeconds(seconds);
        }

        /// <summary>Main menu → Run → the level select's current level.</summary>
        public static GameDriver InFirstLevel()
        {
            // A from the main menu opens the level select and a second A starts the level it
            // shows, which is level 0 and unlocked on a new save.
            var driver = MenuTests.AtMainMenu();
            driver.Press(Keys.A);
            Assert.Equal(7, driver.State);
            driver.Press(Keys.A);
            Assert.Equal(8, driver.State);
            // The track is emptied after the level has started, so random shapes cannot change the
            // stack the tests build.
            ClearTrack(driver);
            return driver;
        }
    }

    /// <summary>
    /// Sharing the Game collection with the other game-driving classes makes xUnit run them one
    /// after another, not in parallel.
    /// </summary>
    [Collection("Game")]
    public class LevelTests
    {
        [Fact]
        public void LevelSelectBrowsesFiltersPicksAtRandomAndStartsAnUnlockedLevel()
        {
            using var driver = MenuTests.AtMainMenu();
            driver.Press(Keys.A);
            Assert.Equal(7, driver.State);
            var select = driver.Get<LevelSelect>("LevelMenu");
            var levels = driver.Get<List<Level>>("GameLevels");
            // Runs a frame before reading selectedLevelID, so the menu's update has seen the last
            // key.
            int Shown() { driver.Frames(); return select.selectedLevelID; }

            // Unlocked levels (0-6) come first, then the locked ones (7-31).
            Assert.Equal(0, Shown());
            driver.Press(Keys.L, 2);
            Assert.Equal(1, Shown());
            driver.Press(Keys.J, 2);
            driver.Press(Keys.J, 2);
            Assert.Equal(31, Shown());

            // X: "Stroll" (0) has one level, so browsing stays on it; then "Jog" (1).
            driver.Press(Keys.X, 2);
            Assert.Equal(1, Shown());
            driver.Press(Keys.L, 2);
            Assert.Equal(1, Shown());
            driver.Press(Keys.X, 2);
            int jog = Shown();
            Assert.Equal(1, levels[jog].Difficulty);
            Assert.True(levels[jog].Locked); // browsing backwards from level 1 reaches the locked Jog levels first
            driver.Press(Keys.A);
            Assert.Equal(7, driver.State); // A on a locked level does not start it

            // Y picks another unlocked Jog level (2 or 3).
            for (int i = 0; i < 30 && Shown() == jog; i++) driver.Press(Keys.Y, 2);
            int picked = Shown();
            Assert.Contains(picked, new[] { 2, 3 });

            driver.Press(Keys.A);
            Assert.Equal(8, driver.State);
            // Assert.Same checks that the started level is the very object held in GameLevels.
            Assert.Same(levels[picked], Run.CurrentLevel(driver));
        }

        [Fact]
        public void ALevelGrowsTheComboBreaksItOnGreyBanksWithAAndEndsAtItsTotalTime()
        {
            using var driver = Run.InFirstLevel();
            var runner = Run.Runner(driver);

            Run.Collect(driver, 2);
            Assert.Equal((1, 2, 5), (runner.StackSize, runner.StackColour, runner.StackPoints));
            // Each further shape of the same colour adds one to StackSize and raises StackPoints.
            for (int size = 2; size <= 10; size++)
            {
                int before = runner.StackPoints;
                Run.Collect(driver, 2);
                Assert.Equal(size, runner.StackSize);
                Assert.True(runner.StackPoints > before);
            }
            int stack = runner.StackPoints;
            // The stack must be worth over 100 so that the grey penalty checked below shows as an
            // exact subtraction rather than a stop at zero.
            Assert.True(stack > 100);
            Assert.Equal(0, runner.Points);

            // A banks the stack: its points move into Points and the stack empties.
            driver.Press(Keys.A, 2);
            Assert.Equal((stack, 0, 0), (runner.Points, runner.StackSize, runner.StackPoints));

            // A new stack of colour 2, then a grey (5): the grey drops the stack without banking
            // it and takes 100 from Points.
            Run.Collect(driver, 2);
            Run.Collect(driver, 5);
            Assert.Equal((0, 0), (runner.StackSize, runner.StackPoints));
            Assert.Equal(stack - 100, runner.Points);

            // The end, by GameLoop.Update at the level's TotalTime (it banks the stack first).
            Run.Collect(driver, 3);
            // The expected total is the banked points plus the open stack, which the loop banks
            // when the level ends.
            int points = runner.Points + runner.StackPoints;
            var loop = Run.Loop(driver);
            var audio = driver.Get<AudioSystem>("audioSystem");
            TimeSpan end = GameDriver.Get<TimeSpan>(loop, "LeveLStartTime") + Run.CurrentLevel(driver).TotalTime;
            TimeSpan frame = TimeSpan.FromSeconds(1 / 60.0);
            // Update is called directly with game times one frame either side of LeveLStartTime +
            // TotalTime. It returns 8 one frame before the end and 9 at the end.
            Assert.Equal(8, loop.Update(new GameTime(end - frame, frame), audio));
            Assert.Equal(9, loop.Update(new GameTime(end, frame), audio));
            Assert.Equal(points, runner.Points);

            // A TotalTime of zero makes the game's own loop end the level at once, so the driver
            // reaches game over and the menu receives the score.
            Run.CurrentLevel(driver).TotalTime = TimeSpan.Zero;
            driver.Frames(2);
            Assert.Equal(9, driver.State);
            Assert.Equal(points, GameDriver.Get<int>(driver.Get<GameOver>("GameOverMenu"), "CurrentScore"));
        }

        /// <summary>
        /// Two shapes of one colour give 13 points, and ending the level pays MoneyRun and records
        /// 13 as the level's new best under Player One. Each game-over choice is then taken in
        /// turn: Play Again restarts the same level, Level Select returns to state 7, and Menu
        /// returns to state 2.
        /// </summary>
        [Fact]
        public void GameOverPaysCalculateMoneyKeepsANewBestAndEachChoiceLeadsWhereItSays()
        {
            using var driver = Run.InFirstLevel();
            var level = Run.CurrentLevel(driver);
            var scores = driver.Get<HighScoreTable>("Scores");
            var gameOver = driver.Get<GameOver>("GameOverMenu");
            Assert.Equal(0, scores.GetHighScoreValue(level.ID));
            int moneyBefore = driver.Get<int>("userMoney");

            Run.Collect(driver, 2);
            Run.Collect(driver, 2);
            Run.EndIn(driver, 0.1);
            driver.WaitFor(() => driver.State == 9, 60);

            int reward = GameDriver.Get<int>(gameOver, "MoneyRun");
            double song = driver.Get<Microsoft.Xna.Framework.Media.Song>("msMain").Duration.TotalSeconds;
            // The pay is (score + song seconds + 2500 for a new best + 500 × difficulty) / 25,
            // using integer division. With a 120-second song on difficulty 0 that is (13 + 120 +
            // 2500) / 25 = 105.
            Assert.Equal((13 + (int)song + 2500 + level.Difficulty * 500) / 25, reward);
            Assert.Equal(moneyBefore + reward, driver.Get<int>("userMoney"));
            Assert.Equal((13, "Player One"), (scores.GetHighScoreValue(level.ID), scores.GetHighScoreName(level.ID)));
            Assert.Equal(13, GameDriver.Get<int>(gameOver, "HighScoreValue"));

            void Choose(int downs)
            {
                driver.WaitFor(() => GameDriver.Get<int>(gameOver, "DisplayReward") >= reward, 300);
                for (int i = 0; i < downs; i++) driver.Press(Keys.K, 2);
                // TotalTime goes back to a minute because EndIn shortened it and the next run
                // reuses the same level object.
                level.TotalTime = TimeSpan.FromMinutes(1);
                driver.Press(Keys.A);
            }

            Choose(0); // Play Again
            Assert.Equal(8, driver.State);
            Assert.Same(level, Run.CurrentLevel(driver));
            Assert.Equal(0, Run.Runner(driver).Points);
            Run.EndIn(driver, 0.1);
            driver.WaitFor(() => driver.State == 9, 60); // a score of 0 keeps the best of 13
            Assert.Equal(13, scores.GetHighScoreValue(level.ID));
            // Each game-over screen sets its own MoneyRun, so reward is read again before the next
            // Choose waits for it.
            reward = GameDriver.Get<int>(gameOver, "MoneyRun");

            Choose(1); // Level Select
            Assert.Equal(7, driver.State);
            driver.Press(Keys.A);
            Assert.Same(level, Run.CurrentLevel(driver));
            Run.EndIn(driver, 0.1);
            driver.WaitFor(() => driver.State == 9, 60);
            reward = GameDriver.Get<int>(gameOver, "MoneyRun");

            Choose(1); // the choice stays on Level Select: one down is Menu
            Assert.Equal(2, driver.State);
        }

        [Fact]
        public void TheGroundIsDrawnAtItsOwnAlpha()
        {
            using var driver = Run.InFirstLevel();
            driver.Frames();
            Assert.Equal(0.5f, GameDriver.Get<Microsoft.Xna.Framework.Graphics.BasicEffect>(Run.Loop(driver), "GroundEffect").Alpha);
        }

        [Fact]
        public void ANewLevelPutsTheGroundBackUnderTheStart()
        {
            using var driver = Run.InFirstLevel();
            var ground = GameDriver.Get<List<MyModelItem>>(Run.Loop(driver), "GameGround");
            // The runner is put far down the track and left there for five frames, then Escape, A,
            // A leave and start a level again; the nearest ground piece must be back at Z 0.
            Run.Runner(driver).Position.Z = 5000;
            driver.Frames(5);
            driver.Press(Keys.Escape);
            driver.Press(Keys.A);
            driver.Press(Keys.A);
            Assert.Equal(8, driver.State);
            Assert.Equal(0, ground.Min(g => g.Position.Z));
        }
    }
}
