using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AvatarHexStackIt
{
    /// <summary>
    /// This is the Start screen, which the game begins with.
    /// </summary>
    public class StartScreen : DrawableGameComponent
    {
        /// <summary>
        /// Last state of each pad, indexed by (int)PlayerIndex, so the list must hold all four
        /// entries in order One..Four.
        /// </summary>
        private List<GamePadState> GamePadStates;
        public StartScreen(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            GamePadStates = new List<GamePadState>();
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                GamePadState intialGamePadState = GamePad.GetState(i);
                GamePadStates.Add(intialGamePadState);
            }
        }

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <returns>Return the game state that the game should be in</returns>
        public int  Update(GameTime gameTime)
        {
            for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
            {
                GamePadState intialGamePadState = GamePad.GetState(i);
                if ((intialGamePadState.Buttons.Start == ButtonState.Released) &&
                    (GamePadStates[(int)i].Buttons.Start == ButtonState.Pressed))
                        //Start button !
                {
                    return (int)i;
                }
                // On an early return the remaining pads keep last frame's state.
                GamePadStates[(int)i] = intialGamePadState;
            }
            return -1;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
        }
    }
}
