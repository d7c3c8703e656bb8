/*
 * Runs the setup screen for a custom run, where one gamepad picks a song from a supplied
 * collection, a difficulty and a background, and then turns them into a Level. SetupMenu comes
 * first and binds the pad and the songs. Each Update then reads the pad, moves the highlighted row
 * or changes its value through the Select helpers, and returns the next game state. Draw renders
 * the three rows, with the highlighted one in its own colour. BuildLevel picks the ground settings
 * through DecideLevelColors and fills the shared Level with timed stages worked out from the song
 * length and the difficulty.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;

namespace AvatarHexStackIt
{
    /// <summary>
    /// This is the basic class for handling the Custom Levels RUN.
    /// </summary>
    public class CustomSetup : DrawableGameComponent
    {
        /// <summary>
        /// The current settings
        /// </summary>
        public int selectedLevel;
        /// <summary>
        /// One Level instance reused by every BuildLevel call; Initialize gives it a one-minute
        /// placeholder setup until BuildLevel re-initializes it with the chosen song.
        /// </summary>
        private Level MyLevel;
        /// <summary>
        /// Index into MySongs, or -1 when SetupMenu received an empty collection; moving left or
        /// right wraps it over the collection.
        /// </summary>
        public int CurrentSongID;
        /// <summary>
        /// Ranges 0 to 4 and wraps at both ends; Draw maps it to a label through the DIFFICULTY
        /// values.
        /// </summary>
        private int CurrentDifficulty;
        /// <summary>
        /// Ranges 0 to 5 and stops at both ends; it selects both the label in Draw and the ground
        /// settings in DecideLevelColors.
        /// </summary>
        public int CurrentBackground;
        private SongCollection MySongs;
        private PlayerIndex MyIndex;
        /// <summary>
        /// Pad state from the previous Update, used to act on buttons when they are released rather
        /// than while they are held.
        /// </summary>
        private GamePadState prevPadState;
        /// <summary>
        /// Game time of the last thumbstick-driven move; stick moves repeat only once
        /// controllerTickInterval seconds have passed since it.
        /// </summary>
        private TimeSpan prevPadTime;
        private TextFunctions txt;
        /// <summary>
        /// Seconds between thumbstick repeats, adjusted while waiting between repeats: it shrinks
        /// toward 0.1 while the stick is held sideways and rises back to 0.4 while the stick is
        /// centred.
        /// </summary>
        private float controllerTickInterval;
        /// <summary>
        /// Highlighted row: 0 song, 1 difficulty, 2 background.
        /// </summary>
        private int selectedItem;
        private Random rnd;
        /// <summary>
        /// Ground colour, ground index and text darkness, chosen by DecideLevelColors and passed
        /// into Level.Initialize by BuildLevel.
        /// </summary>
        private Color colGround;
        private int CurrentGround;
        private bool DarkText;

        public CustomSetup(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            //Set the default difficulty
            CurrentBackground = 2;
            CurrentDifficulty = 2;
            MyLevel = new Level();
            // Starts MyLevel as a one-minute custom level with white ground and background 2;
            // BuildLevel overwrites all of these.
            MyLevel.Initialize((int)LEVELID.CUSTOM, new TimeSpan(0, 1, 0), "Custom", (int)SONG.CUSTOM,
                             false, CurrentDifficulty, Color.White, 2, 2, false, 0);
            txt = new TextFunctions(Game);
            txt.Initialize();
            CurrentSongID = 0;
            // Initial repeat interval; SetupMenu lowers it to 0.75, and Update clamps it to 0.4 on
            // the first centred-stick frame during a wait.
            controllerTickInterval = 1.0f;
            rnd = new Random();
            colGround = Color.White;
            DarkText = false;
            base.Initialize();
        }

        /// <summary>
        /// Must be called before Update or Draw, since those read MySongs and MyIndex. With an
        /// empty collection CurrentSongID is set to -1 and MySongs is emptied too; songs found
        /// later start again from the first.
        /// </summary>
        public void SetupMenu(PlayerIndex index, SongCollection songs)
        {
            // Resets the stick repeat delay on each entry; Update caps it at 0.4 once the stick
            // rests centred during a wait.
            controllerTickInterval = 0.75f;
            MyIndex = index;
            // Seeds the edge detection with the pad as it is on entry, so the first Update
            // compares against this visit's state rather than one left from an earlier visit.
            prevPadState = GamePad.GetState(MyIndex);
            if (songs.Count == 0)
            {
                //Not ready to run
                CurrentSongID = -1;
                MySongs = songs;
            }
            else
            {
                MySongs = songs;
                // Restores index 0 when an earlier empty call left -1; otherwise the previous
                // choice is kept.
                if (CurrentSongID < 0) CurrentSongID = 0;
            }
        }

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <returns>Return the game state that the game should be in</returns>
        public int Update(GameTime gameTime)
        {
            GamePadState padState = GamePad.GetState(MyIndex);

            //check time elapsed since last update
            if (gameTime.TotalGameTime - prevPadTime >
                    TimeSpan.FromSeconds(controllerTickInterval))
            {
                // Each stick direction is tested on its own, so a diagonal can move the row and
                // change its value in the same tick; every move restarts the repeat timer.
                if (padState.ThumbSticks.Left.Y > 0.4)
                {
                    prevPadTime = gameTime.TotalGameTime;                    
                    SelectUp();
                }
                if (padState.ThumbSticks.Left.Y < -0.4)
                {
                    prevPadTime = gameTime.TotalGameTime;
                    SelectDown();
                }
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
            else
            {
                // Between repeats the interval follows only the horizontal axis. When the stick is
                // centred, the interval grows by 0.03 per Update, up to 0.4. When it is pushed
                // sideways, the interval shrinks by one hundredth of the deflection per Update,
                // down to 0.1. Example: held fully right from 0.4, it loses 0.01 on each waiting
                // Update and reaches the 0.1 floor after 30 of them.
                if ((padState.ThumbSticks.Left.X > -0.3) && (padState.ThumbSticks.Left.X < 0.3))
                {
                    controllerTickInterval += 0.03f;
                    if (controllerTickInterval > 0.4f) controllerTickInterval = 0.4f;
                }
                else
                {
                    if (padState.ThumbSticks.Left.X < -0.3)
                    {
                        // X is negative here, so adding it also shortens the interval; both
                        // directions speed the repeat up equally.
                        controllerTickInterval += padState.ThumbSticks.Left.X / 100;
                    }
                    if (padState.ThumbSticks.Left.X > 0.3)
                    {
                        controllerTickInterval -= padState.ThumbSticks.Left.X / 100;
                    }
                    if (controllerTickInterval < 0.1f) controllerTickInterval = 0.1f;
                }
            }

            // D-pad presses act on release, once per press, and the stick timer does not throttle
            // them.
            if ((prevPadState.DPad.Up == ButtonState.Pressed) &&
                    (padState.DPad.Up == ButtonState.Released))
            {
                SelectUp();
            }
            if ((prevPadState.DPad.Down == ButtonState.Pressed) &&
                    (padState.DPad.Down == ButtonState.Released))
            {
                SelectDown();
            }
            if ((prevPadState.DPad.Left == ButtonState.Pressed) &&
                    (padState.DPad.Left == ButtonState.Released))
            {
                SelectLeft();
            }
            if ((prevPadState.DPad.Right == ButtonState.Pressed) &&
                    (padState.DPad.Right == ButtonState.Released))
            {
                SelectRight();
            }
            if ((padState.Buttons.Y == ButtonState.Released) &&
                    (prevPadState.Buttons.Y == ButtonState.Pressed))
            {
                // Picks a random song; Random.Next(Count) yields a value from 0 to Count - 1.
                CurrentSongID = rnd.Next(MySongs.Count);
            }
            // A is tested before B, so releasing both in the same Update starts the game.
            if ((padState.Buttons.A == ButtonState.Released) &&
                    (prevPadState.Buttons.A == ButtonState.Pressed))
            {
                //Go back into the game
                //Call BuildLevel() to build this level based on
                //the selected song + difficulty + background
                //to pass back into main
                return (int)STATE.GAME;
            }
            else if ((padState.Buttons.B == ButtonState.Released) &&
                    (prevPadState.Buttons.B == ButtonState.Pressed))
            {
                //Go back to menus
                return (int)STATE.MENU;
            }
            else
            {
                // prevPadState only advances on this path. After returning GAME or MENU it still holds
                // the pressed state, which SetupMenu refreshes on the next entry.
                prevPadState = padState;
                base.Update(gameTime);
                return (int)STATE.CUSTOMSETUP;
            }
            
        }

        /// <summary>
        /// Moves the highlight up one row, stopping at row 0 rather than wrapping.
        /// </summary>
        private void SelectUp()
        {
            selectedItem--;
            if (selectedItem < 0)
                selectedItem = 0;
        }
        /// <summary>
        /// Moves the highlight down one row, stopping at the background row, 2.
        /// </summary>
        private void SelectDown()
        {
            selectedItem++;
            if (selectedItem > 2)
                selectedItem = 2;
        }
        /// <summary>
        /// Decreases the highlighted value: the song index wraps to the last song, the difficulty
        /// wraps from 0 to 4, and the background stops at 0.
        /// </summary>
        private void SelectLeft()
        {
            switch (selectedItem)
            {
                case 0:
                    CurrentSongID--;
                    if (CurrentSongID < 0)
                        CurrentSongID = MySongs.Count - 1;
                    break;

                case 1:
                    CurrentDifficulty--;
                    if (CurrentDifficulty < 0)
                        CurrentDifficulty = 4;
                    break;

                case 2:
                    CurrentBackground--;
                    if (CurrentBackground < 0)
                        CurrentBackground = 0;
                    break;
            }
            
        }
        /// <summary>
        /// Increases the highlighted value: the song index wraps to 0 past the last song, the
        /// difficulty wraps from 4 to 0, and the background stops at 5.
        /// </summary>
        private void SelectRight()
        {
            switch (selectedItem)
            {
                case 0:
                    CurrentSongID++;
                    if (CurrentSongID >= MySongs.Count)
                        CurrentSongID = 0;
                    break;

                case 1:
                    CurrentDifficulty++;
                    if (CurrentDifficulty > 4)
                        CurrentDifficulty = 0;
                    break;

                case 2:
                    CurrentBackground++;
                    if (CurrentBackground > 5)
                        CurrentBackground = 5;
                    break;
            }
            
        }

        /// <summary>
        /// Reads MySongs, so SetupMenu must have run first. Rows are placed up from the viewport
        /// bottom: song at height minus 160, difficulty at minus 120, background at minus 80. The
        /// highlighted row is drawn in yellow and the others in cyan.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont fntMain,
                            SpriteFont fntTitle, Texture2D btnA, Texture2D btnY)
        {
            Color txtTitle = Color.Orange;
            Color txtSong = Color.Yellow;
            Color txtSet = Color.Cyan;

            txt.DrawCenteredText(spriteBatch, fntTitle, txtTitle,
                new Vector2(GraphicsDevice.Viewport.Width / 2, 80),
                "Custom Run");

            // Shows Unknown when no songs are present, so an empty collection is never indexed
            // here.
            string current_song = "Unknown";
            if (MySongs.Count > 0)
            {
                current_song = MySongs[CurrentSongID].Artist + " - " +
                    MySongs[CurrentSongID].Name;
            }

            string current_setting = "Unknown";
            switch (CurrentBackground)
            {
                case 0:
                    current_setting = "Beach";
                    break;
                case 1:
                    current_setting = "Desert";
                    break;
                case 2:
                    current_setting = "Green Grid";
                    break;
                case 3:
                    current_setting = "Purple";
                    break;
                case 4:
                    current_setting = "Red";
                    break;
                case 5:
                    current_setting = "Trick";
                    break;
            }

            // Any value without a matching DIFFICULTY case stays Unknown.
            string current_difficulty = "Unknown";
            switch (CurrentDifficulty)
            {
                case (int)DIFFICULTY.JOG:
                    current_difficulty = "Easy";
                    break;
                case (int)DIFFICULTY.RUN:
                    current_difficulty = "Medium";
                    break;
                case (int)DIFFICULTY.SPRINT:
                    current_difficulty = "Hard";
                    break;
                case (int)DIFFICULTY.STROLL:
                    current_difficulty = "Relaxing";
                    break;
                case (int)DIFFICULTY.INTENSE:
                    current_difficulty = "Intense";
                    break;
            }

            if (selectedItem == 0)
                txt.DrawCenteredText(spriteBatch, fntMain, txtSong,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, 
                        GraphicsDevice.Viewport.Height - 160),
                    current_song);
            else
                txt.DrawCenteredText(spriteBatch, fntMain, txtSet,
                        new Vector2(GraphicsDevice.Viewport.Width / 2, 
                            GraphicsDevice.Viewport.Height - 160),
                current_song);
            // Places the Y icon 20 pixels right of the centred song text, whose right edge lies
            // half its measured width past the centre, and 5 pixels above the song row.
            spriteBatch.Draw(btnY, new Vector2(GraphicsDevice.Viewport.Width / 2 +
                20 + fntMain.MeasureString(current_song).X / 2, GraphicsDevice.Viewport.Height - 165),
                Color.White);

            if (selectedItem == 1)
            txt.DrawCenteredText(spriteBatch, fntMain, txtSong,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, 
                        GraphicsDevice.Viewport.Height - 120),
                current_difficulty);
            else
                txt.DrawCenteredText(spriteBatch, fntMain, txtSet,
                    new Vector2(GraphicsDevice.Viewport.Width / 2,
                        GraphicsDevice.Viewport.Height - 120),
                current_difficulty);

            if (selectedItem == 2)
                txt.DrawCenteredText(spriteBatch, fntMain, txtSong,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, 
                        GraphicsDevice.Viewport.Height - 80),
                    current_setting);
            else
                txt.DrawCenteredText(spriteBatch, fntMain, txtSet,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, 
                        GraphicsDevice.Viewport.Height - 80),
                    current_setting);

            // The A icon sits 60 pixels in from the bottom-right corner. Run is right-aligned 10
            // pixels left of the icon and vertically centred on it by subtracting half the text
            // height from the icon's middle.
            spriteBatch.Draw(btnA, new Vector2(GraphicsDevice.Viewport.Width-60-btnA.Width,
                GraphicsDevice.Viewport.Height - 60 - btnA.Height),
                Color.White);
            txt.DrawRightText(spriteBatch, fntMain, txtSet,
                new Vector2(GraphicsDevice.Viewport.Width - 70 - btnA.Width,
                    GraphicsDevice.Viewport.Height - 60 - btnA.Height/2 - 
                    fntMain.MeasureString("Run").Y / 2), "Run");
        }

        /// <summary>
        /// Returns null when no song is selected, and otherwise the shared MyLevel. returnLevel is
        /// a plain value parameter, so setting it does not reach the caller; only the return value
        /// carries the result.
        /// </summary>
        public Level BuildLevel(Level returnLevel)
        {
            if ((CurrentSongID < 0) || (MySongs.Count < 0))
            {
                returnLevel = null;
                return null;
            }

            Song mySong = MySongs[CurrentSongID];

            // Must run before the Initialize call below, which reads the colour, ground index and
            // DarkText that it sets.
            DecideLevelColors();
            MyLevel.Initialize((int)LEVELID.CUSTOM, mySong.Duration, "Custom", (int)SONG.CUSTOM,
                            DarkText, CurrentDifficulty, colGround,
                            CurrentBackground, CurrentGround, false, 0);
            
            //Work out size of sections, using background change every 2 seconds
            //Then work out the level change by dividing the time into intervals depending on difficulty
            int seg_size = 2;
            double song_seconds = mySong.Duration.TotalSeconds;
            // Number of 2-second stages after reserving 3 seconds, using integer division.
            // Example: a 180-second song gives (180 - 3) / 2 = 88.
            int NoSegs = ((int)song_seconds - 3) / seg_size;
            // Maps difficulty 0 to 4 onto 0, 0.25, 0.5, 0.75 or 1; this offset is added to every
            // stage value and subtracted from every tempo multiplier.
            float Addition = CurrentDifficulty / 4.0F;
            // Per-stage step that makes the stage value rise by 1 in total across NoSegs stages;
            // it is 1/88, about 0.0114, in the 180-second example.
            float ChangeToAdd = 1.0f / NoSegs;
            //Start with a smaller square as adjustment is abrupt
            int counter = 0;
            float TempoMultiplier = 2.0f - Addition;
            if (TempoMultiplier < 1.5f - Addition)
                TempoMultiplier = 1.5f - Addition;
            // The first stage starts at half a second with value 0.25 + Addition and multiplier 2
            // - Addition.
            MyLevel.AddStage(new TimeSpan(0, 0, 0, 0, 500),
                0.25F + Addition, 1, 1, 1, 1, 1,
                TempoMultiplier);
            counter = 1;
            // Stages 1 to NoSegs - 1 start every 2 seconds; none run when NoSegs is 1 or less.
            for (; counter < NoSegs; counter++)
            {
                // The multiplier falls by ChangeToAdd / 2 per stage, and counter * ChangeToAdd
                // stays below 1 inside the loop. Example with difficulty 2 and NoSegs 88: stage 44
                // starts at 88 seconds with value 0.5 + 0.5 + 0.5 = 1.5 and multiplier 2 - 0.5 -
                // 0.25 = 1.25.
                TempoMultiplier = 2.0f - Addition - counter * ChangeToAdd / seg_size;
                if (TempoMultiplier < 1.5f - Addition)
                    TempoMultiplier = 1.5f - Addition;
                MyLevel.AddStage(new TimeSpan(0, 0, counter * seg_size), 0.5F + counter * ChangeToAdd 
                    + Addition,
                    0, 4, 0, 0, 1, 
                    TempoMultiplier);
            }
            //Make the last stage sticky!
            MyLevel.AddStage(new TimeSpan(0, 0, counter * seg_size), 0.5F + counter * ChangeToAdd + Addition,
                    0, 4, 0, 0, 1,
                    10.0f);

            // By this point MyLevel also holds the final stage. It starts at NoSegs * 2 seconds,
            // which is 176 in the 180-second example, with value 1.5 + Addition.
            returnLevel = MyLevel;
            return MyLevel;
        }

        /// <summary>
        /// Sets the ground colour, ground index and text darkness for the current background. Only
        /// background 0 uses dark text, and background 2's colour is half transparent. Values
        /// outside 0 to 5 leave the previous settings in place.
        /// </summary>
        private void DecideLevelColors()
        {
            switch (CurrentBackground)
            {
                case 0:
                    colGround = new Color(255, 220, 180, 255);
                    CurrentGround = 6;
                    DarkText = true;
                    break;

                case 2:
                    colGround = new Color(8, 64, 12, 128);
                    CurrentGround = 0;
                    DarkText = false;
                    break;

                case 3:
                    colGround = new Color(96, 0, 128, 255);
                    CurrentGround = 3;
                    DarkText = false;
                    break;

                case 4:
                    colGround = new Color(128, 0, 0, 255);
                    CurrentGround = 4;
                    DarkText = false;
                    break;

                case 5:
                    colGround = new Color(58, 64, 62, 255);
                    CurrentGround = 1;
                    DarkText = false;
                    break;

                case 1:
                    colGround = new Color(255, 220, 180, 255);
                    CurrentGround = 5;
                    DarkText = false;
                    break;
            }
        }
    }
}
