/*
 * Tests game rules on objects built on their own, without a running game: high-score tables,
 * tournament bookkeeping, stack scoring, XZ circle collision, the spawner's per-colour caps, and
 * the level select's filter and random pick. GameRuleTests covers CalculateMoney and custom
 * levels, which need a started game and so join the Game collection. Colours are numbered 1 to 5,
 * and 5 is the grey that costs points.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace AvatarHexStackIt.Tests
{
    public class RuleTests
    {
        [Fact]
        public void HighScoreTableKeepsOnlyStrictlyHigherScoresImportsAndValidates()
        {
            var table = new HighScoreTable();
            Assert.False(table.Validate(3)); // no table yet: one is built
            Assert.True(table.Validate(3));
            // A size other than the table's count fails validation.
            Assert.False(table.Validate(4));

            // SetScore replaces a score only when the new one is strictly higher, so 50 again or
            // 49 leaves A's 50 in place.
            Assert.True(table.SetScore(1, 50, "A"));
            Assert.False(table.SetScore(1, 50, "B"));
            Assert.False(table.SetScore(1, 49, "B"));
            Assert.Equal((50, "A"), (table.GetHighScoreValue(1), table.GetHighScoreName(1)));
            Assert.True(table.SetScore(5, 0, "C")); // slots 3-5 are added, empty at -1
            Assert.Equal((6, -1, 0), (table.HighScoreCount(), table.GetHighScoreValue(4), table.GetHighScoreValue(5)));

            List<HighScoreItem> Saved(params (int level, int score, string name)[] items) =>
                items.Select(i => new HighScoreItem { LevelNumber = i.level, PlayerScore = i.score, PlayerName = i.name }).ToList();
            // With true, Import keeps an entry only where it beats the table. Here 40 loses to 50,
            // 30 beats level 2's empty -1, and level 9, past the six slots, is dropped without
            // growing the table. With false, the saved score replaces the table's even when it is
            // lower.
            table.Import(Saved((1, 40, "Low"), (2, 30, "New"), (9, 99, "Nowhere")), true);
            Assert.Equal((50, "A"), (table.GetHighScoreValue(1), table.GetHighScoreName(1)));
            Assert.Equal((30, "New"), (table.GetHighScoreValue(2), table.GetHighScoreName(2)));
            Assert.Equal(6, table.HighScoreCount());
            table.Import(Saved((1, 40, "Low")), false);
            Assert.Equal((40, "Low"), (table.GetHighScoreValue(1), table.GetHighScoreName(1)));

            // Empty slots hold -1 and so sort first in the ascending list.
            Assert.Equal(new[] { -1, -1, 0, 0, 30, 40 }, table.SortHighScores().Select(i => i.PlayerScore));
            Assert.Equal((40, 30), (table.GetHighScoreValue(1), table.GetHighScoreValue(2))); // the table keeps its order
            table.ReAlign(3); // levels 3 to 5 fall outside
            Assert.Equal((3, 40, 30), (table.HighScoreCount(), table.GetHighScoreValue(1), table.GetHighScoreValue(2)));
        }

        [Fact]
        public void TournamentKeepsRunningTotalsAndReportsTheLastPlayerAndRound()
        {
            // Three rounds are added, and ResetScore(2) sets up two players. AddScore adds to a
            // player's running total, so player 0 has 10 + 5 = 15.
            var cup = new Tournament(null);
            cup.Initialize(0, "Cup", false, 0);
            for (int i = 0; i < 3; i++) cup.AddRound(new Level());
            Assert.Equal(3, cup.AddRound(null));
            cup.ResetScore(2);
            cup.AddScore(0, 10, "One");
            cup.AddScore(0, 5, "One");
            cup.AddScore(1, 7, "Two");
            Assert.Equal((15, 7), (cup.GetScore(0), cup.GetScore(1)));

            // NextPlayer returns true while it advances and false when it wraps from the last
            // player back to 0. NextRound behaves the same over the three rounds, so its third
            // call wraps.
            Assert.True(cup.NextPlayer(2));
            Assert.False(cup.NextPlayer(2));
            Assert.Equal(0, cup.CurrentPlayer);
            Assert.True(cup.NextRound());
            Assert.True(cup.NextRound());
            Assert.Same(cup.Rounds[2], cup.GetCurrentRound());
            Assert.False(cup.NextRound());
            Assert.Equal(0, cup.CurrentRound);
        }

        [Fact]
        public void PlayerStacksOneColourRestartsOnAnotherLosesAllOnGreyAndBanksOnce()
        {
            var runner = new Player(null) { Velocity = 20 };
            var time = new GameTime();
            // Two shapes of one colour give 5 for the first and 13 for a stack of two. A shape of
            // another colour replaces the stack with a new one of size 1 worth 5, and the old
            // stack's points are lost.
            runner.CollectItem(2, time);
            runner.CollectItem(2, time);
            Assert.Equal((2, 2, 13), (runner.StackSize, runner.StackColour, runner.StackPoints));
            runner.CollectItem(3, time);
            Assert.Equal((1, 3, 5), (runner.StackSize, runner.StackColour, runner.StackPoints));

            // Bank moves StackPoints into Points and empties the stack; a second Bank with nothing
            // stacked returns false and changes nothing.
            Assert.True(runner.Bank());
            Assert.Equal((5, 0, 0, 3), (runner.Points, runner.StackSize, runner.StackPoints, runner.JustBanked));
            Assert.False(runner.Bank());
            Assert.Equal(5, runner.Points);

            // A grey takes 100 from Points and clears the whole stack, colour included: 150 - 100
            // = 50. A second grey at 50 leaves 0 rather than a negative total.
            runner.Points = 150;
            runner.CollectItem(1, time);
            runner.CollectItem(5, time);
            Assert.Equal((50, 0, 0, 0), (runner.Points, runner.StackSize, runner.StackPoints, runner.StackColour));
            runner.CollectItem(5, time);
            Assert.Equal(0, runner.Points);
        }

        /// <summary>
        /// Two circles of radius 0.5 collide only when their centres are less than 1 apart in X and
        /// Z. (0.6, 0.8) is exactly 1 away and misses, while (0.6, 0.79) is about 0.992 away and
        /// hits.
        /// </summary>
        [Theory]
        [InlineData(0.99f, 0f, 0f, true)]
        [InlineData(1f, 0f, 0f, false)]   // touching does not count
        [InlineData(0.6f, 0f, 0.8f, false)]
        [InlineData(0.6f, 0f, 0.79f, true)]
        [InlineData(0f, 9f, 0.5f, true)]  // height is ignored
        public void CollisionIsAStrictOverlapOfCirclesInXZ(float x, float y, float z, bool hit)
        {
            Assert.Equal(hit, new GameLogic(null).CheckCollision(Vector3.Zero, 0.5f, new Vector3(x, y, z), 0.5f));
        }

        [Fact]
        public void SpawnerNeverSpawnsAColourPastItsTarget()
        {
            // Runs the spawner 3000 times against fixed per-colour targets, adds each colour it
            // returns through the matching Add call, and checks that no colour's live count passes
            // its target. SpawnerLogic takes the counts in the order of indexes 2, 1, 3, 4, 5,
            // which are red, green, blue, yellow and grey in the add array.
            var logic = new GameLogic(null);
            int[] target = new int[6];
            (target[2], target[1], target[3], target[4], target[5]) = (2, 1, 3, 4, 0);
            int[] live = new int[6];
            Action<int>[] add = { null, _ => logic.AddGreen(), _ => logic.AddRed(), _ => logic.AddBlue(), _ => logic.AddYellow(), _ => logic.AddGrey() };
            for (int i = 0; i < 3000; i++)
            {
                int colour = logic.SpawnerLogic(target[2], target[1], target[3], target[4], target[5]);
                if (i == 2000) { logic.RemoveItem(3); live[3]--; } // a collected blue may come back
                // A negative return means nothing was spawned on this call.
                if (colour < 0) continue;
                live[colour]++;
                add[colour](colour);
                Assert.True(live[colour] <= target[colour], "colour " + colour + " past its target");
            }
            // After 3000 calls each colour has reached its target exactly, grey's 0 included; with
            // all colours full, the spawner returns -1.
            Assert.Equal(target, live);
            Assert.Equal(-1, logic.SpawnerLogic(target[2], target[1], target[3], target[4], target[5]));
        }

        [Fact]
        public void LevelSelectFilterSkipsOtherDifficultiesAndRandomPickSkipsLockedLevels()
        {
            // Five levels with difficulties 2, 0, 1, 0, 0, of which only level 3 is locked.
            var levels = new[] { (2, false), (0, false), (1, false), (0, true), (0, false) }.Select((l, i) =>
            {
                var level = new Level();
                level.Initialize(i, TimeSpan.FromMinutes(1), "L" + i, 1, false, l.Item1, Color.White, 0, 0, l.Item2, 0);
                return level;
            }).ToList();
            var select = new LevelSelect(null);
            select.SetupMenu(levels, PlayerIndex.One, new List<HighScoreItem>(), 0);
            int Selected() => GameDriver.Get<int>(select, "selectedLevel");
            // Step sets the filter and the selected index directly and then calls the move by
            // name, so each case starts from a known place.
            void Step(string how, int filter, int from)
            {
                GameDriver.Set(select, "DifficultyFilter", filter);
                GameDriver.Set(select, "selectedLevel", from);
                GameDriver.Call(select, how);
            }

            // With filter 0 from level 1, right visits 3 and 4 and then wraps to 1, skipping
            // levels 0 and 2, whose difficulties differ; left from 1 wraps to 4.
            Step("SelectRight", 0, 1);
            Assert.Equal(3, Selected()); // a locked level is still shown, to be bought
            GameDriver.Call(select, "SelectRight");
            Assert.Equal(4, Selected());
            GameDriver.Call(select, "SelectRight");
            Assert.Equal(1, Selected());
            Step("SelectLeft", 0, 1);
            Assert.Equal(4, Selected());

            // For each start, 40 random picks must stay within the unlocked levels of the filter
            // and must move at least once. Filter 0 allows 1 and 4; filter -1 allows every
            // difficulty, so 0, 1, 2 and 4 but not the locked 3.
            foreach (var (filter, from, allowed) in new[] { (0, 1, new[] { 1, 4 }), (-1, 4, new[] { 0, 1, 2, 4 }) })
            {
                var seen = new HashSet<int>();
                Step("RandomLevel", filter, from);
                for (int i = 0; i < 40; i++, GameDriver.Call(select, "RandomLevel")) seen.Add(Selected());
                Assert.Subset(allowed.ToHashSet(), seen);
                Assert.True(seen.Count > 1, "the random pick never moved");
            }
        }
    }

    [Collection("Game")]
    public class GameRuleTests
    {
        /// <summary>
        /// Each case sets GameMode and CurrentLevelIndex and checks the pay (points + song seconds
        /// + 2500 on a new best + 500 × difficulty) / 25. For the custom run, 1000 + 60 + 4 × 500 =
        /// 3060, and 3060 / 25 = 122 after integer division.
        /// </summary>
        [Fact]
        public void CalculateMoneyPaysScoreSongTimeDifficultyAndABestScoreBonusInEachMode()
        {
            using var driver = new GameDriver();
            driver.StartAsPlayerOne();
            var game = driver.Game;
            Run.Runner(driver).Points = 1000;
            var levels = driver.Get<List<Level>>("GameLevels");
            int SongTime(Level level) => (int)level.TotalTime.TotalSeconds; // the played song's time, not the menu song's
            // Level 5's best is set to 2000, so 1000 points earn no bonus there; level 4 has no
            // best yet, so 1000 sets one.
            driver.Get<HighScoreTable>("Scores").SetScore(5, 2000, "Best");
            int money = driver.Get<int>("userMoney");
            int Pay(int mode, int levelIndex)
            {
                GameDriver.Set(game, "GameMode", mode);
                GameDriver.Set(game, "CurrentLevelIndex", levelIndex);
                int cash = game.CalculateMoney();
                // The running total checks that every call adds its pay to userMoney.
                money += cash;
                Assert.Equal(money, driver.Get<int>("userMoney"));
                return cash;
            }

            Assert.Equal((1000 + SongTime(levels[5]) + 3 * 500) / 25, Pay(0, 5)); // below level 5's best (difficulty 3)
            Assert.Equal((1000 + SongTime(levels[4]) + 2500 + 2 * 500) / 25, Pay(0, 4)); // a best on level 4

            var custom = new Level();
            custom.Initialize(32, TimeSpan.FromMinutes(1), "Custom", 11, false, 4, Color.White, 2, 2, false, 0);
            GameDriver.Set(game, "CustomLevel", custom);
            Assert.Equal((1000 + 60 + 4 * 500) / 25, Pay(1, 0)); // no best-score bonus in a custom run

            driver.Get<List<Tournament>>("Tournaments")[0].CurrentRound = 1; // Sunday Cup round 2: level 7, difficulty 1
            Assert.Equal((1000 + SongTime(levels[7]) + 2500 + 1 * 500) / 25, Pay(2, 7));
        }

        [Fact]
        public void CustomLevelLastsTheSongWithATwoSecondStageLadder()
        {
            // Builds a home whose Music folder holds a 9-second song, so the custom setup offers
            // it, and builds a level from the first song listed.
            string home = Directory.CreateTempSubdirectory("hexstack").FullName;
            Directory.CreateDirectory(Path.Combine(home, "Music"));
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "song9s.ogg"), Path.Combine(home, "Music", "song9s.ogg"));
            using var driver = new GameDriver(home);
            driver.WaitFor(() => driver.State == 1);
            var songs = driver.Get<IEnumerable<Song>>("MySongs").ToList(); // the music folder's songs
            var setup = driver.Get<CustomSetup>("CustomSetupMenu");
            GameDriver.Call(setup, "SetupMenu", PlayerIndex.One, driver.Get<object>("MySongs"));

            // BuildLevel is given null here; the level's TotalTime comes out as the song's
            // duration.
            Level level = setup.BuildLevel(null);
            Assert.Equal(songs[0].Duration, level.TotalTime);
            Assert.Equal(9, (int)level.TotalTime.TotalSeconds);
            // (9 - 3) / 2 = 3 segments: an opening stage, stages at 2 s and 4 s, and a last stage at 6 s.
            Assert.Equal(new[] { 0.5, 2, 4, 6 }, level.Stages.Select(s => s.StartTime.TotalSeconds));
            Assert.Equal(10f, level.Stages[^1].SpawnRate);
            Assert.All(level.Stages.Skip(1), s => Assert.Equal((0, 4, 0, 0, 1), (s.RedCount, s.GreenCount, s.BlueCount, s.YellowCount, s.GreyCount)));
        }
    }
}
