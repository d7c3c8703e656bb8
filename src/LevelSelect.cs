/*
 * Runs the level selection screen. SetupMenu hands in the level list, controller, high scores and
 * cash. Update is then called each frame: it moves the selected index, looks up the selected
 * level's best score, and returns a STATE value telling the caller whether to stay, start a game
 * or go back to the menu. Draw shows the selected level using the selection, filter and score that
 * Update left behind. The caller can read UserCash and requestLevelUnlock back after a purchase.
 * Every index lookup assumes Levels is not empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AvatarHexStackIt
{
    public class LevelSelect : DrawableGameComponent
    {
        /// <summary>
        /// Index into Levels of the level on screen; every helper below moves or reads it, and it
        /// must stay within 0 to Levels.Count - 1.
        /// </summary>
        int selectedLevel;
        public int selectedLevelID;
        /// <summary>
        /// True only for the frame whose Update unlocked a level, because Update clears it at the
        /// start of each call.
        /// </summary>
        public bool requestLevelUnlock;
        


        List<Level> Levels;
        PlayerIndex MyIndex;
        /// <summary>
        /// Last frame's pad state; button actions fire on the frame a button goes from pressed to
        /// released.
        /// </summary>
        GamePadState prevPadState;
        /// <summary>
        /// Game time of the last thumbstick move, used to limit stick moves to one every 0.4
        /// seconds.
        /// </summary>
        TimeSpan prevPadTime;
        TextFunctions txt;

        List<HighScoreItem> HighScores;
        /// <summary>
        /// -1 shows all levels; 0 to 4 makes movement stop only on levels whose Difficulty equals
        /// it.
        /// </summary>
        int DifficultyFilter;
        public int UserCash;

        int CurrentHighScoreValue;
        string CurrentHighScoreName;

        public LevelSelect(Game game)
        : base(game)
        {
        }



        public override void Initialize()
        {
            Levels = new List<Level>();
            txt = new TextFunctions(Game);
            txt.Initialize();
            HighScores = new List<HighScoreItem>();
            DifficultyFilter = -1;
            base.Initialize();
        }

        public void SetupMenu(List<Level> levels, PlayerIndex index, List<HighScoreItem> scores, int cash)
        {
            Levels = levels;
            MyIndex = index;
            // Reading the pad now means a button still held from the previous screen is not taken
            // as a fresh release on the first Update.
            prevPadState = GamePad.GetState(MyIndex);
            HighScores = scores;
            UserCash = cash;
        }

        public int Update(GameTime gameTime)
        {
            requestLevelUnlock = false;
            GamePadState padState = GamePad.GetState(MyIndex);


            // Holding the stick repeats the move rather than firing once: it moves one level every
            // 0.4 seconds, since each move resets prevPadTime.
            if (gameTime.TotalGameTime - prevPadTime > TimeSpan.FromSeconds(0.4))
            {
                if (padState.ThumbSticks.Left.X < -0.3)
                {
                    prevPadTime = gameTime.TotalGameTime;
                    SelectLeft();
                }
                if (padState.ThumbSticks.Left.X > 0.3)
                {
                    prevPadTime = gameTime.TotalGameTime;
                    SelectRight();
                }
            }

            // Read after any stick move, so the ID and the best-score lookup below match the level
            // drawn this frame.
            selectedLevelID = Levels[selectedLevel].ID;
            // Scans the whole list, so the last matching entry wins. If none matches, the level
            // shows no record.
            CurrentHighScoreValue = 0;
            CurrentHighScoreName = "None";
            for (int i = 0; i < HighScores.Count; i++)
            {
                if (HighScores[i].LevelNumber == selectedLevelID)
                {
                    CurrentHighScoreValue = HighScores[i].PlayerScore;
                    CurrentHighScoreName = HighScores[i].PlayerName;
                }
            }


            if (prevPadState.DPad.Left == ButtonState.Pressed && padState.DPad.Left == ButtonState.Released)
            {
                SelectLeft();
            }
            if (prevPadState.DPad.Right == ButtonState.Pressed && padState.DPad.Right == ButtonState.Released)
            {
                SelectRight();
            }
            // A on an unlocked level starts it. On a locked level it tries to unlock or buy
            // instead and the screen stays, so a second A press is needed to play.
            if (padState.Buttons.A == ButtonState.Released && prevPadState.Buttons.A == ButtonState.Pressed)
            {
                if (!Levels[selectedLevel].Locked)
                    return (int)STATE.GAME;

                RequestUnlock();
            }
            if (padState.Buttons.Y == ButtonState.Released && prevPadState.Buttons.Y == ButtonState.Pressed)
            {
                RandomLevel();
            }
            if (padState.Buttons.B == ButtonState.Released && prevPadState.Buttons.B == ButtonState.Pressed)
            {
                return (int)STATE.MENU;
            }

            // Must run before prevPadState is overwritten, since it compares X against last
            // frame's state.
            FilterCheck(padState);
            prevPadState = padState;
            base.Update(gameTime);
            return (int)STATE.LEVELSELECT;
        }

        /// <summary>
        /// Steps one level back, wrapping from 0 to the last index; with a filter active it keeps
        /// stepping until it reaches a level of that difficulty. Example with 5 levels: from index
        /// 0 the index becomes -1 and wraps to 4.
        /// </summary>
        private void SelectLeft()
        {
            int temp;
            if (DifficultyFilter >= 0)
            {
                
                temp = --selectedLevel;
                if (temp < 0)
                    selectedLevel = Levels.Count - 1;
                while (Levels[selectedLevel].Difficulty != DifficultyFilter)
                {
                    temp = --selectedLevel;
                    if (temp < 0)
                        selectedLevel = Levels.Count - 1;
                }
            }
            else
            {
                temp = --selectedLevel;
                if (temp < 0)
                    selectedLevel = Levels.Count - 1;
            }
        }

        /// <summary>
        /// Mirror of SelectLeft: steps forward and wraps past the last index to 0, e.g. from index
        /// 4 of 5 levels to 0.
        /// </summary>
        private void SelectRight()
        {
            int temp;
            if (DifficultyFilter >= 0)
            {
                temp = ++selectedLevel;
                if (temp >= Levels.Count)
                    selectedLevel = 0;
                while (Levels[selectedLevel].Difficulty != DifficultyFilter)
                {
                    temp = ++selectedLevel;
                    if (temp >= Levels.Count)
                        selectedLevel = 0;
                }
            }
            else
            {
                temp = ++selectedLevel;
                if (temp >= Levels.Count)
                    selectedLevel = 0;
            }
        }

        /// <summary>
        /// In trial mode this opens the marketplace; if that throws, it shows an error message box
        /// and ignores any further failure. Otherwise it unlocks the selected level only when the
        /// level is still locked and UserCash covers its Cost, deducting the cost and raising
        /// requestLevelUnlock. The result is true only in that case.
        /// </summary>
        private bool RequestUnlock()
        {
            if (Guide.IsTrialMode)
            {
                try
                {
                    Guide.ShowMarketplace(MyIndex);
                }
                catch
                {
                    try
                    {
                        Guide.BeginShowMessageBox("Purchase", "Unable to purchase Avatar Runner with your current Profile. Maybe your main Profile is signed in on another controller?\n\nTry signing in with a Profile that can purchase games before attempting to buy the game.", new string[] { "OK" }, 0, MessageBoxIcon.Error, null, null);
                    }
                    catch { }
                }
            }
            else
            {

                // Cash equal to the cost is enough: 500 cash buys a 500 level and leaves 0.
                if (UserCash >= Levels[selectedLevel].Cost)
                {
                    if (Levels[selectedLevel].Locked)
                    {
                        requestLevelUnlock = true;
                        Levels[selectedLevel].Locked = false;
                        UserCash -= Levels[selectedLevel].Cost;
                        return true;


                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Each X release advances the filter through -1, 0, 1, 2, 3, 4 and back to -1. When it
        /// lands on a difficulty, the selection moves backwards with wrap-around until it reaches
        /// that difficulty, so the loop ends only if some level in the list has it.
        /// </summary>
        public void FilterCheck(GamePadState curPadState)
        {
            
            if (curPadState.Buttons.X == ButtonState.Released && prevPadState.Buttons.X == ButtonState.Pressed)
            {
                DifficultyFilter++;
                if (DifficultyFilter > 4)
                    DifficultyFilter = -1;
                else
                {
                    while (Levels[selectedLevel].Difficulty != DifficultyFilter)
                    {
                        if (--selectedLevel < 0)
                            selectedLevel = Levels.Count - 1;
                    }
                }
            }
        }




        /// <summary>
        /// Tries up to 25 random indices and takes the first one that is unlocked, differs from the
        /// current selection and, with a filter on, matches the filter's difficulty. Setting c to
        /// 50 ends the loop after the c++ below. If all 25 tries fail, the selection stays where it
        /// was.
        /// </summary>
        private void RandomLevel()
        {
            Random r = new Random();
            bool success = false;
            int c = 0;
            int rand = -1;
            while (c < 25)
            {
                rand = r.Next(Levels.Count);
                if (DifficultyFilter >= 0)
                {
                    if (Levels[rand].Difficulty == DifficultyFilter)
                        if (!Levels[rand].Locked)
                            if (rand != selectedLevel)
                            {
                                success = true;
                                c = 50;
                            }
                }
                else
                {
                    if (!Levels[rand].Locked)
                        if (rand != selectedLevel)
                        {
                            success = true;
                            c = 50;
                        }
                }
                c++;
            }
            if (success)
            {
                selectedLevel = rand;
            }
        }


        /// <summary>
        /// Draws from the state Update left behind: the selected level's name, song, difficulty,
        /// best score and lock status, plus the filter, random and cash labels.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont fntMain, SpriteFont fntTitle, Texture2D btnA, Texture2D btnX, Texture2D btnY)
        {
            Color TitleFontColor = Color.Orange;
            Color FontColor = Color.LightCyan;
            Color FontColor2 = Color.LightGray;

            // Levels flagged DarkText get a dark grey for the LOCKED and BUY GAME messages, which
            // are the only uses of FontColor2.
            if (Levels[selectedLevel].DarkText)
            {
                FontColor2 = new Color(32,32,32);
            }
            
            txt.DrawCenteredText(spriteBatch, fntTitle, TitleFontColor, new Vector2(GraphicsDevice.Viewport.Width/2,60), Levels[selectedLevel].LevelName);


            // Song and difficulty codes outside the listed enum values show as Unknown; a filter
            // of -1 falls through its switch and shows All.
            string song = "Unknown";
            switch (Levels[selectedLevel].LevelSong)
            {
                case (int)SONG.CHILL: song = "Chill"; break;
                case (int)SONG.SYNTH5: song = "Synth5"; break;
                case (int)SONG.GEETBEAT: song = "GeetBeat"; break;
                case (int)SONG.BLAZEON: song = "Blaze On"; break;
                case (int)SONG.CHIPPER: song = "Chipper Lad"; break;
                case (int)SONG.SYNTHELATE: song = "Synthelate"; break;
                case (int)SONG.LUNARCAP: song = "Lunar Cap"; break;
                case (int)SONG.ORANGERAZOR: song = "Orange Razor"; break;
                case (int)SONG.SPORTSSHOP: song = "Sports Shop"; break;
                case (int)SONG.DIRTYBLONDE: song = "Dirty Blonde"; break;

            }


            string dif = "Unknown";
            switch (Levels[selectedLevel].Difficulty)
            {
                case (int)DIFFICULTY.JOG: dif = "Jog"; break;
                case (int)DIFFICULTY.RUN: dif = "Run"; break;
                case (int)DIFFICULTY.SPRINT: dif = "Sprint"; break;
                case (int)DIFFICULTY.STROLL: dif = "Stroll"; break;
                case (int)DIFFICULTY.INTENSE: dif = "Intense"; break;
            }

            string filter = "All";
            switch (DifficultyFilter)
            {
                case (int)DIFFICULTY.JOG: filter = "Jog"; break;
                case (int)DIFFICULTY.RUN: filter = "Run"; break;
                case (int)DIFFICULTY.SPRINT: filter = "Sprint"; break;
                case (int)DIFFICULTY.STROLL: filter = "Stroll"; break;
                case (int)DIFFICULTY.INTENSE: filter = "Intense"; break;
            }

            // Centres the button icon on the text beside it: the icon's top sits half the icon
            // height above 60 plus half the text height. For example, a 40 px icon beside 20 px
            // text has its top at 50 and its centre at 70.
            spriteBatch.Draw(btnX, new Vector2(60, 60 - (btnX.Height) / 2 + fntMain.MeasureString(filter).Y / 2), Color.White);
            txt.DrawLeftText(spriteBatch, fntMain, FontColor, new Vector2(70 + btnX.Width, 60), filter);

            spriteBatch.Draw(btnY, new Vector2(60, 90 - (btnY.Height) / 2 + fntMain.MeasureString("Random").Y / 2), Color.White);
            txt.DrawLeftText(spriteBatch, fntMain, FontColor, new Vector2(70 + btnY.Width, 90), "Random");


            txt.DrawRightText(spriteBatch, fntMain, FontColor, new Vector2(GraphicsDevice.Viewport.Width - 60, 60), "Cash: " + UserCash.ToString());


            txt.DrawCenteredText(spriteBatch, fntMain, FontColor, new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 150), song);

            txt.DrawCenteredText(spriteBatch, fntMain, FontColor, new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 110), dif);


            if (!Levels[selectedLevel].Locked)
            {
                String localHS = "Best Score: " + CurrentHighScoreValue.ToString() + " (" + CurrentHighScoreName + ")";
                txt.DrawCenteredText(spriteBatch, fntMain, FontColor, new Vector2(GraphicsDevice.Viewport.Width / 2, 120), localHS);

                // The A icon sits 60 px in from the bottom-right corner. The label is anchored 10
                // px left of the icon, with its y set so the text's middle lines up with the
                // icon's centre.
                spriteBatch.Draw(btnA, new Vector2(GraphicsDevice.Viewport.Width - 60 - btnA.Width, GraphicsDevice.Viewport.Height - 60 - btnA.Height), Color.White);
                txt.DrawRightText(spriteBatch, fntMain, FontColor, new Vector2(GraphicsDevice.Viewport.Width - 70 - btnA.Width, GraphicsDevice.Viewport.Height - 60 - (btnA.Height / 2) - fntMain.MeasureString("Run").Y / 2), "Run");
            }
            else
            {
                // Trial players always get the Buy Game prompt, matching RequestUnlock's
                // marketplace path.
                if (Guide.IsTrialMode)
                {
                    txt.DrawCenteredText(spriteBatch, fntMain, FontColor2, new Vector2(GraphicsDevice.Viewport.Width / 2, 210), "BUY GAME TO UNLOCK");

                    spriteBatch.Draw(btnA, new Vector2(GraphicsDevice.Viewport.Width - 60 - btnA.Width, GraphicsDevice.Viewport.Height - 60 - btnA.Height), Color.White);
                    txt.DrawRightText(spriteBatch, fntMain, FontColor, new Vector2(GraphicsDevice.Viewport.Width - 70 - btnA.Width, GraphicsDevice.Viewport.Height - 60 - (btnA.Height / 2) - fntMain.MeasureString("Buy Game").Y / 2), "Buy Game");
                }
                else
                {
                    
                    txt.DrawCenteredText(spriteBatch, fntMain, FontColor2, new Vector2(GraphicsDevice.Viewport.Width / 2, 210), "LOCKED");
                    txt.DrawCenteredText(spriteBatch, fntMain, FontColor, new Vector2(GraphicsDevice.Viewport.Width / 2, 120), "Cost: " + Levels[selectedLevel].Cost.ToString());

                    // The Unlock prompt shows only when cash covers the cost, the same test
                    // RequestUnlock makes.
                    if (UserCash >= Levels[selectedLevel].Cost)
                    {
                        spriteBatch.Draw(btnA, new Vector2(GraphicsDevice.Viewport.Width - 60 - btnA.Width, GraphicsDevice.Viewport.Height - 60 - btnA.Height), Color.White);
                        txt.DrawRightText(spriteBatch, fntMain, FontColor, new Vector2(GraphicsDevice.Viewport.Width - 70 - btnA.Width, GraphicsDevice.Viewport.Height - 60 - (btnA.Height / 2) - fntMain.MeasureString("Unlock").Y / 2), "Unlock");
                    }
                }
            }

            


        }

    }
}
