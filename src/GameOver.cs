/*
 * Shows the end-of-run summary for one gamepad: the score, an animated reward count, the best
 * score for normal levels, and a three-item menu. SetCurrentLevelDetails must be called on each
 * entry before Update or Draw. It sets the pad, the Level that Draw reads, and the baseline pad
 * state and time. Update counts the displayed reward up to the money earned, moves the menu
 * highlight and returns the next game state, while Draw renders these fields. For custom runs the
 * title is CustomSongName and the best-score line is left out.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AvatarHexStackIt
{
    /// <summary>
    /// This is a game component that handles the Game Over Screen.
    /// </summary>
    internal class GameOver : DrawableGameComponent
    {
        /// <summary>
        /// Public title for custom runs; Initialize leaves it as Unknown until it is set.
        /// </summary>
        public string CustomSongName;
        private int HighScoreValue;
        private string HighScoreName;
        private int MoneyRun;
        private int MoneyTotal;
        private int CurrentScore;
        /// <summary>
        /// Reward figure currently shown; it climbs toward MoneyRun in Update to animate the count.
        /// </summary>
        private int DisplayReward;
        private string CurrentName;
        private Level CurrentLevel;
        private TextFunctions txt;
        private PlayerIndex MyIndex;
        private GamePadState prevPadState;
        /// <summary>
        /// Time of the last menu move, which limits stick repeats to one per 0.4 seconds.
        /// </summary>
        private TimeSpan prevPadTime;
        /// <summary>
        /// Highlighted menu item: 0 Play Again, 1 level or song select, 2 Menu.
        /// </summary>
        private int selected;
        private bool IsCustom;
        Random rnd;

        public GameOver(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Fills placeholder values that SetCurrentLevelDetails replaces. CurrentLevel stays null
        /// until that call, so Draw must not run first.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            CustomSongName = "Unknown";
            HighScoreName = "Unknown";
            HighScoreValue = 123;
            MoneyRun = 123;
            MoneyTotal = 123;
            DisplayReward = 0;
            txt = new TextFunctions(Game);
            txt.Initialize();
            rnd = new Random();
        }

        /// <summary>
        /// Returns GAMEOVER to stay on this screen. With A: GAME play again, LEVELSELECT level/song
        /// select, MENU menu. X returns LEVELSELECT.
        /// </summary>
        public int Update(GameTime gameTime)
        {
            // Adds 4 to 9 per Update until it reaches MoneyRun, then snaps to it exactly. Example:
            // a reward of 100 takes between 12 and 25 Updates.
            if (DisplayReward < MoneyRun)
                DisplayReward += rnd.Next(4, 10);
            else
                DisplayReward = MoneyRun;


            GamePadState padState = GamePad.GetState(MyIndex);

            //check time elapsed since last update
            if (gameTime.TotalGameTime - prevPadTime > TimeSpan.FromSeconds(0.4))
            {
                // The stick moves the highlight with wraparound at both ends, at most once per 0.4
                // seconds.
                if (padState.ThumbSticks.Left.Y > 0.3)
                {
                    prevPadTime = gameTime.TotalGameTime;
                    selected--;
                    if (selected < 0)
                        selected = 2;
                }
                if (padState.ThumbSticks.Left.Y < -0.3)
                {
                    prevPadTime = gameTime.TotalGameTime;
                    selected++;
                    if (selected >= 3)
                        selected = 0;
                }
            }
            if ((prevPadState.DPad.Up == ButtonState.Pressed) &&
                    (padState.DPad.Up == ButtonState.Released))
            {
                // D-pad moves also restart the stick timer, so a stick held at the same time does
                // not add an immediate second move.
                prevPadTime = gameTime.TotalGameTime;
                selected--;
                if (selected < 0)
                    selected = 2;
            }
            if ((prevPadState.DPad.Down == ButtonState.Pressed) &&
                    (padState.DPad.Down == ButtonState.Released))
            {
                prevPadTime = gameTime.TotalGameTime;
                selected++;
                if (selected >= 3)
                    selected = 0;
            }
            // The first A release while the count is running only completes it; a later release
            // acts on the highlighted item.
            if ((prevPadState.Buttons.A == ButtonState.Pressed) &&
                    (padState.Buttons.A == ButtonState.Released))
            {
                //if score count is finished, then select
                if (DisplayReward < MoneyRun)
                {
                    DisplayReward = MoneyRun;
                }
                else
                {
                    switch (selected)
                    {
                        case 0:
                            return (int)STATE.GAME;
                        case 1:
                            return (int)STATE.LEVELSELECT;
                        case 2:
                            return (int)STATE.MENU;
                    }
                }
            }
            // X leaves even while the reward is still counting.
            if ((prevPadState.Buttons.X == ButtonState.Pressed) &&
                    (padState.Buttons.X == ButtonState.Released))
            {
                //Replay next level
                return (int)STATE.LEVELSELECT;
            }
            else
            {
                // Not reached after any of the returns above, so prevPadState keeps the pressed
                // state until SetCurrentLevelDetails reads the pad again.
                prevPadState = padState;
                base.Update(gameTime);
                return (int)STATE.GAMEOVER;
            }
        }

        /// <summary>
        /// Call on each entry. Besides storing the results, it seeds the edge detection with the
        /// current pad, starts the stick timer at the present time and restarts the reward count
        /// from 0.
        /// </summary>
        public void SetCurrentLevelDetails(int currentscore, string currentname,
            int highscorevalue, string highscorename, int moneyearnt,
            int totalmoney, Level level, PlayerIndex index, bool custom,
            GameTime gameTime)
        {
            IsCustom = custom;
            HighScoreName = highscorename;
            HighScoreValue = highscorevalue;
            CurrentScore = currentscore;
            CurrentName = currentname;
            CurrentLevel = level;
            MyIndex = index;
            MoneyRun = moneyearnt;
            MoneyTotal = totalmoney;
            prevPadState = GamePad.GetState(MyIndex);
            prevPadTime = gameTime.TotalGameTime;
            DisplayReward = 0;
        }
        
        public void Draw(SpriteBatch spriteBatch, SpriteFont fntMain,
            SpriteFont fntTitle, Texture2D btnA)
        {
            Color txtTitle = Color.Orange;
            Color txtScore = Color.LightCyan;
            Color txtSet = new Color(255, 180, 16);
            Color txtSrcH = Color.Goldenrod;
            Color txtNrmH = Color.PaleGoldenrod;

            // Dark-text levels draw the reward label and figure in a dark colour instead of the
            // default one.
            if (CurrentLevel.DarkText)
            {
                txtSet = new Color(42, 42, 24);
            }

            if (IsCustom)
            {
                txt.DrawCenteredText(spriteBatch, fntTitle, txtTitle,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, 50),
                    CustomSongName);
            }
            else
            {
                txt.DrawCenteredText(spriteBatch, fntTitle, txtTitle,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, 50),
                    CurrentLevel.LevelName);
            }

            txt.DrawCenteredText(spriteBatch, fntMain, txtScore,
                new Vector2(GraphicsDevice.Viewport.Width / 2, 110),
                "Your Score: " + CurrentScore.ToString());

            txt.DrawCenteredText(spriteBatch, fntMain, txtSet,
                new Vector2(GraphicsDevice.Viewport.Width / 2, 165),
                "Reward");
            txt.DrawCenteredText(spriteBatch, fntMain, txtSet,
                new Vector2(GraphicsDevice.Viewport.Width / 2, 190),
                DisplayReward.ToString());

            if (!IsCustom)
            {
                // The test is strictly greater, so a tie with the stored best shows New Best
                // Score.
                if (HighScoreValue > CurrentScore)
                {
                    txt.DrawCenteredText(spriteBatch, fntMain, txtScore,
                        new Vector2(GraphicsDevice.Viewport.Width / 2, 320),
                        "Best Score: " + HighScoreValue.ToString() + " (" + HighScoreName + ")");
                }
                else
                {
                    txt.DrawCenteredText(spriteBatch, fntMain, txtScore,
                        new Vector2(GraphicsDevice.Viewport.Width / 2, 320),
                        "New Best Score!");
                }
            }

            // Places the A icon 100 pixels left of centre beside the highlighted item. Rows sit 30
            // pixels apart, so the offset (2 - selected) * 30 lifts it from the Menu row: selected
            // 0 gives height minus 114 and selected 2 gives minus 54. The last two terms then
            // shift it by half the icon height minus half the text height.
            spriteBatch.Draw(btnA,
                new Vector2(GraphicsDevice.Viewport.Width / 2 - 100,
                    GraphicsDevice.Viewport.Height - 54 - (2 - selected) * 30 + 
                        btnA.Height / 2 - fntMain.MeasureString("Ay").Y / 2),
                Color.White);

            // The highlighted item is drawn in goldenrod and the others in pale goldenrod.
            if (selected == 0)
                txt.DrawCenteredText(spriteBatch, fntMain, txtSrcH,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 110),
                    "Play Again");
            else
                txt.DrawCenteredText(spriteBatch, fntMain, txtNrmH,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 110),
                    "Play Again");

            // The middle item reads Song Select for custom runs.
            string slstr = "Level Select";
            if (IsCustom) slstr = "Song Select";
            if (selected == 1)
                txt.DrawCenteredText(spriteBatch, fntMain, txtSrcH,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 80),
                    slstr);
            else
                txt.DrawCenteredText(spriteBatch, fntMain, txtNrmH,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 80),
                    slstr);

            if (selected == 2)
                txt.DrawCenteredText(spriteBatch, fntMain, txtSrcH,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 50),
                    "Menu");
            else
                txt.DrawCenteredText(spriteBatch, fntMain, txtNrmH,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 50),
                    "Menu");
        }
    }
}
