/*
 * Runs a two-page credits screen: one page lists the developer, art and music contributors beside
 * two portrait images, and the other lists music tracks against their artists. SetupMenu must run
 * on entry to bind the controlling pad and start the page timer. Update then flips the page on
 * button releases or after 30 idle seconds, and reports whether to stay or go back to the menu.
 * Draw renders the selected page along with two button prompts in the lower right corner.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace AvatarHexStackIt
{
    class Credits : DrawableGameComponent
    {
        #region Variables
        PlayerIndex MainPlayerIndex;
        /// <summary>
        /// Pad state from the previous Update. Comparing it with the current state makes each
        /// action fire once, on the frame a button is released.
        /// </summary>
        GamePadState prevMainState;
        /// <summary>
        /// Page index, only ever 0 (contributors) or 1 (track list); every toggle uses 1 - value to
        /// flip between them.
        /// </summary>
        int SelectedMenuState;
        TextFunctions txt;

        string title = "Credits";

        string developed = "Developed by";
        string developer = "Sample Studio (samplestudio.example)";

        string art = "Additional art by Alex Sample";

        string musiccredits = "Music Credits";
        string dst = "Artist One (artistone.example)";
        string brabedor = "Artist Two (artisttwo.example)";
        string recluse = "Artist Three (artistthree.example)";


        string musictitle = "Music Credits";
        /// <summary>
        /// Newline-separated list drawn as one block. Line n here pairs with line n of musicartist,
        /// so both strings must keep the same count and order (ten entries each).
        /// </summary>
        string musictracks = "Blaze On\nChill\nChipper Lad\nDirty Blonde\nGeetBeat\nLunar Cap\nOrange Razor\nSports Shop\nSynth5\nSynthelate";
        string musicartist = "Artist One\nSample Studio\nSample Studio\nArtist Three\nSample Studio\nSample Studio\nArtist One\nArtist Two\nArtist One\nSample Studio";


        /// <summary>
        /// Game time of the last page change, manual or automatic; the 30 second auto flip is
        /// measured from it.
        /// </summary>
        TimeSpan menuToggle;

        Texture2D DeveloperPortrait;
        Texture2D ArtistPortrait;
        #endregion

        public Credits(Game game)
            : base(game)
        {
        }

        #region Set Up
        public override void Initialize()
        {
            base.Initialize();

            txt = new TextFunctions(Game);
            txt.Initialize();

            DeveloperPortrait = Game.Content.Load<Texture2D>("spr_avatar_branerio");
            ArtistPortrait = Game.Content.Load<Texture2D>("spr_avatar_valvitix");
        }

        /// <summary>
        /// Reading the pad here stops a button still held from the previous screen from counting as
        /// a fresh release on the first Update. Resetting the page and timer makes each visit start
        /// on the contributors page.
        /// </summary>
        public void SetupMenu(PlayerIndex main, GameTime gameTime)
        {
            MainPlayerIndex = main;
            prevMainState = GamePad.GetState(MainPlayerIndex);

            SelectedMenuState = 0;
            menuToggle = gameTime.TotalGameTime;
        }
        #endregion

        #region Update
        /// <summary>
        /// Returns CREDITS to stay on this screen and MENU to go to the menu.
        /// </summary>
        public int Update(GameTime gameTime)
        {
            GamePadState PadState = GamePad.GetState(MainPlayerIndex);

            // Auto flip: with menuToggle at 100 s, the page changes on the first frame after 130
            // s, and the timer restarts from that frame.
            if (gameTime.TotalGameTime - menuToggle > TimeSpan.FromSeconds(30))
            {
                SelectedMenuState = 1 - SelectedMenuState;
                menuToggle = gameTime.TotalGameTime;
            }
            // Right shoulder, left shoulder and A all flip the page and restart the auto timer.
            // Releasing two of them in one frame flips twice, which leaves the page as it was.
            if (PadState.Buttons.RightShoulder == ButtonState.Released && prevMainState.Buttons.RightShoulder == ButtonState.Pressed)
            {
                SelectedMenuState = 1 - SelectedMenuState;
                menuToggle = gameTime.TotalGameTime;
            }
            if (PadState.Buttons.LeftShoulder == ButtonState.Released && prevMainState.Buttons.LeftShoulder == ButtonState.Pressed)
            {
                SelectedMenuState = 1 - SelectedMenuState;
                menuToggle = gameTime.TotalGameTime;
            }
            if (PadState.Buttons.A == ButtonState.Released && prevMainState.Buttons.A == ButtonState.Pressed)
            {
                SelectedMenuState = 1 - SelectedMenuState;
                menuToggle = gameTime.TotalGameTime;
            }

            // B returns before prevMainState is stored; SetupMenu refreshes that state when the
            // screen is entered again.
            if (PadState.Buttons.B == ButtonState.Released && prevMainState.Buttons.B == ButtonState.Pressed)
            {
                return (int)STATE.MENU;
            }

            prevMainState = PadState;
            return (int)STATE.CREDITS;
        }
        #endregion

        #region Draw
        public void Draw(SpriteBatch spriteBatch, SpriteFont fntTitle, SpriteFont fntMain, Texture2D texA, Texture2D texB)
        {
            Color cTitle = Color.Orange;
            Color cMain = Color.Aqua;

            if (SelectedMenuState == 0)
            {
                txt.DrawCenteredText(spriteBatch, fntTitle, cTitle, new Vector2(GraphicsDevice.Viewport.Width / 2, 45), title);

                spriteBatch.Draw(DeveloperPortrait, new Vector2(40, 75), Color.White);
                // Right-aligns the second portrait with a 40 pixel margin, mirroring the first
                // portrait's 40 pixel left margin.
                spriteBatch.Draw(ArtistPortrait, new Vector2(GraphicsDevice.Viewport.Width - 40 - ArtistPortrait.Width, 75), Color.White);

                txt.DrawCenteredText(spriteBatch, fntMain, cMain, new Vector2(GraphicsDevice.Viewport.Width / 2, 110), developed);
                txt.DrawCenteredText(spriteBatch, fntMain, cMain, new Vector2(GraphicsDevice.Viewport.Width / 2, 140), developer);

                txt.DrawCenteredText(spriteBatch, fntMain, cMain, new Vector2(GraphicsDevice.Viewport.Width / 2, 180), art);

                txt.DrawCenteredText(spriteBatch, fntTitle, cTitle, new Vector2(GraphicsDevice.Viewport.Width / 2, 230), musiccredits);
                txt.DrawCenteredText(spriteBatch, fntMain, cMain, new Vector2(GraphicsDevice.Viewport.Width / 2, 280), "Sample Studio");
                txt.DrawCenteredText(spriteBatch, fntMain, cMain, new Vector2(GraphicsDevice.Viewport.Width / 2, 310), dst);
                txt.DrawCenteredText(spriteBatch, fntMain, cMain, new Vector2(GraphicsDevice.Viewport.Width / 2, 340), brabedor);
                txt.DrawCenteredText(spriteBatch, fntMain, cMain, new Vector2(GraphicsDevice.Viewport.Width / 2, 370), recluse);

                // texA sits directly above texB, both 60 pixels from the right edge. Its label
                // names the page that a flip would show.
                spriteBatch.Draw(texA, 
                    new Vector2(GraphicsDevice.Viewport.Width - 60 - texA.Width, 
                        GraphicsDevice.Viewport.Height - 55 - texA.Height - texB.Height),
                    Color.White);
                // The label is right-aligned 10 pixels left of the icon and centred on it
                // vertically: icon top, plus half the icon height, minus half the text height.
                txt.DrawRightText(spriteBatch, fntMain, cMain, 
                    new Vector2(GraphicsDevice.Viewport.Width - 70 - texA.Width, 
                        GraphicsDevice.Viewport.Height - 55 - texA.Height / 2 - texB.Height - fntMain.MeasureString("Tracks").Y/2),
                    "Tracks");
            }
            else
            {
                txt.DrawCenteredText(spriteBatch, fntTitle, cTitle, new Vector2(GraphicsDevice.Viewport.Width / 2, 45), musictitle);
                
                // Track titles are left-aligned at x 150 and artists right-aligned 150 pixels from
                // the right edge, so matching lines form two columns.
                txt.DrawLeftText(spriteBatch, fntMain, cMain, new Vector2(150, 110), musictracks);
                txt.DrawRightText(spriteBatch, fntMain, cMain, new Vector2(GraphicsDevice.Viewport.Width - 150, 110), musicartist);

                spriteBatch.Draw(texA, 
                    new Vector2(GraphicsDevice.Viewport.Width - 60 - texA.Width, 
                        GraphicsDevice.Viewport.Height - 55 - texA.Height - texB.Height),
                    Color.White);
                txt.DrawRightText(spriteBatch, fntMain, cMain, 
                    new Vector2(GraphicsDevice.Viewport.Width - 70 - texA.Width, 
                        GraphicsDevice.Viewport.Height - 55 - texA.Height / 2 - texB.Height - fntMain.MeasureString("Main Credits").Y/2),
                    "Main Credits");
            }

            // texB and its Menu label appear on both pages. With a 720 pixel viewport and a 40
            // pixel icon, the icon top is at 625 and the label is centred on 645.
            spriteBatch.Draw(texB, 
                new Vector2(GraphicsDevice.Viewport.Width - 60 - texB.Width,
                    GraphicsDevice.Viewport.Height - 55 - texB.Height),
                Color.White);
            txt.DrawRightText(spriteBatch, fntMain, cMain, 
                new Vector2(GraphicsDevice.Viewport.Width - 70 - texB.Width,
                    GraphicsDevice.Viewport.Height - 55 - texB.Height / 2 - fntMain.MeasureString("Menu").Y/2),
                "Menu");
        }
        #endregion
    }
}
