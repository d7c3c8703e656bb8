/*
 * Shows the screens between and after rounds of a tournament played by several gamers on their own
 * controllers. SetupMenu records the previous, next and main gamers, the last score and the
 * tournament. StageMenuUpdate then runs each frame: it rebuilds the text fields and the NextRound
 * index that DrawStage reads, and returns GAME when play should go on. FinishMenuUpdate and
 * DrawFinish handle the final results screen, which leaves for the menu on A or B. Draw's stage
 * flag picks which of the two screens is drawn.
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
    class TournamentStageScreen : DrawableGameComponent
    {
        // Menu input
        public int NextRound = 0;

        SignedInGamer MainGamer, NextGamer, PrevGamer;
        int TotalPlayers = 0;
        PlayerIndex MainPlayerIndex;
        GamePadState prevMainState, prevNextPlayerState;
        Tournament currentTournament;

        int LatestScore;

        /// <summary>
        /// Display strings built by StageMenuUpdate and drawn by DrawStage, so they keep their
        /// initial text until the first update.
        /// </summary>
        string cont = "Press A to continue";
        string score = "Unkown: 0";
        string nextround = "huh";
        string upnext = "No one";
        TextFunctions txt;

        public TournamentStageScreen(Game game)
        : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            txt = new TextFunctions(Game);
            txt.Initialize();
            LatestScore = 666;
        }




        public void SetupMenu(SignedInGamer prev, SignedInGamer next, SignedInGamer main, int score, Tournament tourney, int players)
        {
            PrevGamer = prev;
            NextGamer = next;
            MainGamer = main;
            MainPlayerIndex = MainGamer.PlayerIndex;
            LatestScore = score;

            // Both pads are read now, so a button still held when the screen opens does not count
            // as a release.
            prevMainState = GamePad.GetState(MainPlayerIndex);
            prevNextPlayerState = GamePad.GetState(NextGamer.PlayerIndex);

            currentTournament = tourney;
            TotalPlayers = players;
        }


        /// <summary>
        /// A or B released by the main player returns MENU. Otherwise the stored state is updated
        /// and CurrentState is passed back unchanged.
        /// </summary>
        public int FinishMenuUpdate(GameTime gameTime, int CurrentState)
        {
            GamePadState padState = GamePad.GetState(MainPlayerIndex);
            if (padState.Buttons.A == ButtonState.Released && prevMainState.Buttons.A == ButtonState.Pressed)
            {
                return (int)STATE.MENU;
            }
            if (padState.Buttons.B == ButtonState.Released && prevMainState.Buttons.B == ButtonState.Pressed)
            {
                return (int)STATE.MENU;
            }

            prevMainState = padState;
            return CurrentState;
        }

        /// <summary>
        /// Returns GAME to start the next turn, or CurrentState to stay. Near its end it sets
        /// NextRound: with 3 players, CurrentPlayer 1 gives 1 + 1 &lt; 3, so the next player stays
        /// in CurrentRound; CurrentPlayer 2 gives 3 &lt; 3, which is false, so NextRound becomes
        /// CurrentRound + 1.
        /// </summary>
        public int StageMenuUpdate(GameTime gameTime, int CurrentState)
        {

            GamePadState padState = GamePad.GetState(MainPlayerIndex);
            GamePadState nextPlayerState = GamePad.GetState(NextGamer.PlayerIndex);

            // The next player's A release starts a game only while rounds remain. This check uses
            // NextRound from the previous frame, because NextRound is recomputed at the end of
            // this method.
            if (NextRound < currentTournament.Rounds.Count && nextPlayerState.Buttons.A == ButtonState.Released && prevNextPlayerState.Buttons.A == ButtonState.Pressed)
            {
                // Both stored states are saved before returning, so the same release is not seen
                // again.
                prevNextPlayerState = nextPlayerState;
                prevMainState = padState;
                return (int)STATE.GAME;
            }

            // The score line always names the player who just finished, whatever round comes next.
            score = PrevGamer.Gamertag + " :   " + LatestScore.ToString();
            if (NextRound < currentTournament.Rounds.Count)
            {
                nextround = "Next Round (" + (NextRound+1).ToString() + "/" + currentTournament.Rounds.Count + "): " + currentTournament.Rounds[NextRound].LevelName;
                upnext = NextGamer.Gamertag;
                cont = "Press A to continue " + upnext;
            }
            else
            {
                // Once every round is done, only the main player's A release returns GAME.
                if (padState.Buttons.A == ButtonState.Released && prevMainState.Buttons.A == ButtonState.Pressed)
                {
                    prevNextPlayerState = nextPlayerState;
                    prevMainState = padState;
                    return (int)STATE.GAME;
                }
                // At the last round. 
                //   next person up needs to be the first person again
                upnext = MainGamer.Gamertag;
                cont = "Press A to continue " + upnext;
            }


            // We need to know what round the next player is on.
            if ((currentTournament.CurrentPlayer + 1) < TotalPlayers)
                NextRound = currentTournament.CurrentRound;
            else
                NextRound = currentTournament.CurrentRound + 1;
            
            prevNextPlayerState = nextPlayerState;
            prevMainState = padState;
            return CurrentState;
        }




        private void DrawStage(SpriteBatch spriteBatch, SpriteFont fntTitle, SpriteFont fntMain)
        {
            Color TitleFontColor = Color.Orange;
            Color FontColor = Color.LightCyan;
            Color NextRoundColor = Color.LightCyan;
            Color ScoreColor = Color.Aqua;

            // The next round's DarkText picks a dark purple for the round text. Past the last
            // round, the flag of Rounds[NextRound - 1], the final round, is used instead.
            if (NextRound < currentTournament.Rounds.Count)
            {
                if (currentTournament.Rounds[NextRound].DarkText)
                {
                    NextRoundColor = new Color(96, 0, 128);
                }
            }
            else
            {
                if (currentTournament.Rounds[NextRound-1].DarkText)
                {
                    NextRoundColor = Color.DarkViolet;
                }
            }
        

            txt.DrawCenteredText(spriteBatch, fntTitle, TitleFontColor, new Vector2(GraphicsDevice.Viewport.Width/2, 60), currentTournament.Name);
            txt.DrawCenteredText(spriteBatch, fntMain, FontColor, new Vector2(GraphicsDevice.Viewport.Width/2, 165), score);
            if (NextRound < currentTournament.Rounds.Count)
            {
                nextround = "Next Round (" + (NextRound+1).ToString() + "/" + currentTournament.Rounds.Count + "): " + currentTournament.Rounds[NextRound].LevelName;

                txt.DrawOutlineText(spriteBatch, nextround, Color.Black, NextRoundColor, 1, 0, new Vector2(GraphicsDevice.Viewport.Width / 2, 210), fntMain, true);
                txt.DrawOutlineText(spriteBatch, cont, Color.Black, NextRoundColor, 1, 0, new Vector2(GraphicsDevice.Viewport.Width / 2, 270), fntMain, true);

                // Standings are hidden while the final round is next: with 3 rounds the table
                // shows when NextRound is 0 or 1, and a message replaces it when NextRound is 2.
                if (NextRound < currentTournament.Rounds.Count-1)
                {
                    HighScoreTable scores = currentTournament.Scores;
                    List<HighScoreItem> hs = scores.SortHighScores();
                    // Sorting ascending and looping from the end puts the highest score at the
                    // top. Row i is drawn at Height - 60 - 30i, so with 3 entries the best (i = 2)
                    // lands at Height - 120 and the lowest at Height - 60. Zero scores are skipped
                    // but keep their row slot, which stays blank.
                    hs = hs.OrderBy(HighScoreItem => HighScoreItem.PlayerScore).ToList();
                    for (int i = hs.Count() - 1; i >= 0; i--)
                    {
                        if (hs[i].PlayerScore > 0)
                        {
                            txt.DrawLeftText(spriteBatch, fntMain, ScoreColor, new Vector2(GraphicsDevice.Viewport.Width / 4, GraphicsDevice.Viewport.Height - 60 - (i * 30)), hs[i].PlayerName);
                            txt.DrawRightText(spriteBatch, fntMain, ScoreColor, new Vector2(3 * GraphicsDevice.Viewport.Width / 4, GraphicsDevice.Viewport.Height - 60 - (i * 30)), hs[i].PlayerScore.ToString());
                        }
                    }
                }
                else
                {
                    txt.DrawCenteredText(spriteBatch, fntMain, FontColor, new Vector2(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height - 120), "Scores will be shown after final round");        
                }
            }
            else
            {
                txt.DrawOutlineText(spriteBatch, cont, Color.Black, NextRoundColor, 1, 0, new Vector2(GraphicsDevice.Viewport.Width / 2, 270), fntMain, true);
            }
        }

        /// <summary>
        /// Lists every stored score, highest first. Rank 1 is drawn in gold at a third of the
        /// screen height and each later rank 30 px lower. hs[0] is read directly, so the table
        /// needs at least one entry. OrderByDescending is stable, so tied scores keep the order
        /// SortHighScores gave them.
        /// </summary>
        private void DrawFinish(SpriteBatch spriteBatch, SpriteFont fntTitle, SpriteFont fntMain)
        {
            Color TitleFontColor = Color.Orange;
            Color First = Color.Gold;
            Color Second = Color.Aqua;

            txt.DrawCenteredText(spriteBatch, fntTitle, TitleFontColor, new Vector2(GraphicsDevice.Viewport.Width / 2, 80), currentTournament.Name);
            
            
            HighScoreTable scores = currentTournament.Scores;
            List<HighScoreItem> hs = scores.SortHighScores();
            
            hs = hs.OrderByDescending(HighScoreItem => HighScoreItem.PlayerScore).ToList();

            txt.DrawLeftText(spriteBatch, fntMain, First, new Vector2(GraphicsDevice.Viewport.Width / 4, GraphicsDevice.Viewport.Height/3), "1. " + hs[0].PlayerName);
            txt.DrawRightText(spriteBatch, fntMain, First, new Vector2(3 * GraphicsDevice.Viewport.Width / 4, GraphicsDevice.Viewport.Height/3), hs[0].PlayerScore.ToString());

            for (int i = 1; i < hs.Count(); i++)
            {
                // Ranks are list positions plus one, so tied scores still get different rank
                // numbers.
                txt.DrawLeftText(spriteBatch, fntMain, Second, new Vector2(GraphicsDevice.Viewport.Width / 4, (GraphicsDevice.Viewport.Height/3) + (i * 30)), (i + 1).ToString() + ". " + hs[i].PlayerName);
                txt.DrawRightText(spriteBatch, fntMain, Second, new Vector2(3 * GraphicsDevice.Viewport.Width / 4, (GraphicsDevice.Viewport.Height/3) + (i * 30)), hs[i].PlayerScore.ToString());
            }
        }

       


        public void Draw(SpriteBatch spriteBatch, SpriteFont fntTitle, SpriteFont fntMain, bool stage)
        {
            if (stage)
                DrawStage(spriteBatch, fntTitle, fntMain);
            else
                DrawFinish(spriteBatch, fntTitle, fntMain);
            
        }



    }
}
