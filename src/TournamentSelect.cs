/*
 * Runs the tournament selection screen. SetupMenu supplies the list, controller index and cash.
 * Update then runs each frame to move the selection, handle unlocks and return the next STATE, and
 * Draw shows the selected entry. Buttons act on the transition from pressed to released between
 * the previous and current pad state. An unlock changes Locked and the local cash, and the caller
 * learns of it through requestTournamentUnlock and selectedTournamentID.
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
    public class TournamentSelect : DrawableGameComponent
    {
        private int selectedTournament;
        /// <summary>
        /// Set on every Update call, so it is always current after Update returns.
        /// </summary>
        public int selectedTournamentID;
        /// <summary>
        /// True only for the Update in which an unlock happened, and reset on the next call, so the
        /// caller must check it straight after each Update.
        /// </summary>
        public bool requestTournamentUnlock = false;
        private List<Tournament> Tournaments;
        private PlayerIndex MyIndex;
        private GamePadState prevPadState;
        private TimeSpan prevPadTime;
        private TextFunctions txt;
        /// <summary>
        /// Overwritten from the caller's value at every Update, so the local deduction lasts one
        /// frame unless the caller applies the cost as well.
        /// </summary>
        private int UserCash;

        private string TourneyDifficulty;

        public TournamentSelect(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            Tournaments = new List<Tournament>();

            txt = new TextFunctions(this.Game);
            txt.Initialize();

            base.Initialize();
        }

        /// <summary>
        /// selectedTournament keeps its index from any earlier list. The list needs at least one
        /// entry because Update and Draw index it directly.
        /// </summary>
        public void SetupMenu(List<Tournament> tournaments, PlayerIndex index, int cash)
        {
            Tournaments = tournaments;
            MyIndex = index;
            prevPadState = GamePad.GetState(MyIndex);
            UserCash = cash;
        }

        public int Update(GameTime gameTime, int cash)
        {
            UserCash = cash;
            GamePadState padState = GamePad.GetState(MyIndex);

            // The stick moves the selection at most once per 0.4 seconds of game time, counted
            // from the last stick move.
            if (gameTime.TotalGameTime - prevPadTime > TimeSpan.FromSeconds(0.4))
            {
                if (padState.ThumbSticks.Left.X < -0.3)
                {
                    prevPadTime = gameTime.TotalGameTime;
                    
                    selectedTournament--;

                    // Wraps around: left from the first tournament selects the last.
                    if (selectedTournament < 0)
                        selectedTournament = Tournaments.Count - 1;
                }

                if (padState.ThumbSticks.Left.X > 0.3)
                {
                    prevPadTime = gameTime.TotalGameTime;

                    selectedTournament++;

                    if (selectedTournament >= Tournaments.Count())
                        selectedTournament = 0;
                }
            }

            // The D-pad acts once per press on release, with no repeat delay.
            if (prevPadState.DPad.Up == ButtonState.Pressed && padState.DPad.Up == ButtonState.Released)
            {
                selectedTournament--;

                if (selectedTournament < 0)
                    selectedTournament = Tournaments.Count - 1;
            }

            if (prevPadState.DPad.Down == ButtonState.Pressed && padState.DPad.Down == ButtonState.Released)
            {
                selectedTournament++;

                if (selectedTournament >= Tournaments.Count())
                    selectedTournament = 0;
            }

            selectedTournamentID = Tournaments[selectedTournament].ID;
            requestTournamentUnlock = false;

            // Eh, press Y and A to unlock I guess.
            if (padState.Buttons.Y == ButtonState.Released && prevPadState.Buttons.Y == ButtonState.Pressed)
            {
                // Y and A unlock only a locked tournament the player can afford. For example, cash
                // 500 and cost 300 leaves 200 displayed.
                if (UserCash >= Tournaments[selectedTournament].Cost && Tournaments[selectedTournament].Locked == true)
                {
                    requestTournamentUnlock = true;
                    Tournaments[selectedTournament].Locked = false;
                    UserCash -= Tournaments[selectedTournament].Cost;
                }
            }

            // B is checked first, so when B and A are both released in one frame, MENU is
            // returned.
            if (padState.Buttons.B == ButtonState.Released && prevPadState.Buttons.B == ButtonState.Pressed)
            {
                return (int)STATE.MENU;      // We're moving back to the main menu
            }
            else
            {
                // A on a locked tournament unlocks it if affordable but does not start it; a
                // second A press then returns GAME.
                if (padState.Buttons.A == ButtonState.Released && prevPadState.Buttons.A == ButtonState.Pressed)
                {
                    // We're a go, well almost, preview it first.

                    if (Tournaments[selectedTournament].Locked == false)
                        return (int)STATE.GAME;
                    else if (UserCash >= Tournaments[selectedTournament].Cost && Tournaments[selectedTournament].Locked == true)
                    {
                        requestTournamentUnlock = true;
                        Tournaments[selectedTournament].Locked = false;
                        UserCash -= Tournaments[selectedTournament].Cost;
                    }
                }


                float TourneyRating = 0.0f;

                // Round difficulties are summed and divided by 3 whatever the round count.
                // Difficulties 2, 3 and 4 give 3.0, which passes 2.5 but not 3.3, so the label is
                // Medium.
                for (int i = 0; i < Tournaments[selectedTournament].Rounds.Count; i++)
                {
                    TourneyRating += Tournaments[selectedTournament].Rounds[i].Difficulty;
                }

                TourneyRating /= 3.0f;

                // Each later threshold overwrites the label, so the highest one passed wins.
                TourneyDifficulty = "Very Easy";

                if (TourneyRating > 1.5) TourneyDifficulty = "Easy";
                if (TourneyRating > 2.5) TourneyDifficulty = "Medium";
                if (TourneyRating > 3.3) TourneyDifficulty = "Hard";
                if (TourneyRating > 4.3) TourneyDifficulty = "Insane";

                // prevPadState is only saved on this path; the early returns MENU and GAME skip it and
                // the base update.
                prevPadState = padState;
                base.Update(gameTime);
                return (int)STATE.TOURNAMENTSETUP;              // Just sit here drawing, don't do anything
            }
        }

        /// <summary>
        /// TourneyDifficulty is null until the first Update, and DrawCenteredText draws nothing for
        /// it until then.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont fntMain, SpriteFont fntTitle, Texture2D btnA)
        {
            Color titleColourBase = Color.Orange;
            Color fontColourBase = Color.LightCyan;

            txt.DrawCenteredText(spriteBatch, fntTitle, titleColourBase,
                new Vector2(GraphicsDevice.Viewport.Width / 2, 60), Tournaments[selectedTournament].Name);

            txt.DrawCenteredText(spriteBatch, fntMain, fontColourBase,
                new Vector2(GraphicsDevice.Viewport.Width / 2, 120), TourneyDifficulty);

            txt.DrawRightText(spriteBatch, fntMain, fontColourBase,
                new Vector2(GraphicsDevice.Viewport.Width - 60, 60), "Cash: " + UserCash.ToString());

            if (Tournaments[selectedTournament].Locked == true)
            {
                txt.DrawCenteredText(spriteBatch, fntMain, fontColourBase,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 150), "LOCKED");

                txt.DrawCenteredText(spriteBatch, fntMain, fontColourBase,
                    new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 100), "Cost: " + Tournaments[selectedTournament].Cost.ToString()); 
                
                // The Unlock prompt appears only when cash covers the cost, the same test Update
                // applies.
                if (UserCash >= Tournaments[selectedTournament].Cost)
                {
                    // The A button image sits 60 pixels in from the bottom-right corner. Its label
                    // is right-aligned 10 pixels to its left and centred vertically on the button.
                    spriteBatch.Draw(btnA, new Vector2(
                        GraphicsDevice.Viewport.Width - 60 - btnA.Width,
                        GraphicsDevice.Viewport.Height - 60 - btnA.Height), Color.White);

                    txt.DrawRightText(spriteBatch, fntMain, fontColourBase,
                        new Vector2(GraphicsDevice.Viewport.Width - 70 - btnA.Width,
                        GraphicsDevice.Viewport.Height - 60 - btnA.Height / 2 - fntMain.MeasureString("Unlock").Y / 2), "Unlock");
                }
            }
            else
            {
                // Round names are stacked 40 pixels apart, starting 160 above the bottom, so three
                // rounds sit 160, 120 and 80 above it.
                for (int i = 0; i < Tournaments[selectedTournament].Rounds.Count; i++)
                {
                    txt.DrawCenteredText(spriteBatch, fntMain, fontColourBase,
                        new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 160 + (40 * i)), Tournaments[selectedTournament].Rounds[i].LevelName);
                }

                spriteBatch.Draw(btnA, new Vector2(
                    GraphicsDevice.Viewport.Width - 60 - btnA.Width,
                    GraphicsDevice.Viewport.Height - 60 - btnA.Height), Color.White);

                txt.DrawRightText(spriteBatch, fntMain, fontColourBase,
                    new Vector2(GraphicsDevice.Viewport.Width - 70 - btnA.Width,
                    GraphicsDevice.Viewport.Height - 60 - btnA.Height / 2 - fntMain.MeasureString("Play").Y / 2), "Play");

            }
        }
    }
}
