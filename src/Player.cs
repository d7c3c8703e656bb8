using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace AvatarHexStackIt
{
    /// <summary>
    /// The runner: steering, constant forward motion, combo stack, score, crowd rating and timed
    /// vibration.
    /// </summary>
    public class Player : Microsoft.Xna.Framework.DrawableGameComponent
    {
        private Avatar PlayerAvatar;

        //The player's current position
        public Vector3 Position;  

        /// <summary>
        /// MIN_PLAYER_VELOCITY is also the divisor in the stack points formula.
        /// </summary>
        const float MIN_PLAYER_VELOCITY = 10f;
        const float DEFAULT_PLAYER_VELOCITY = 20f;        
        const float MAX_PLAYER_VELOCITY = 30f;

        //The players selected controller
        public PlayerIndex MyIndex = PlayerIndex.One;

        public float Velocity;
        public float EffectiveVelocity;

        //The number of items in the current ban
        public int StackSize = 0;

        //The worth of the current bank in points
        public int StackPoints = 0;

        //The colour of the current stack
        public int StackColour = (int)COLOUR.NONE;  

        //The total combined score for the player
        public int Points = 0;

        //THe crowd rating, how well we're being received by the crowd
        public float CrowdRating = 0;

        public bool MaxSpeedMsg = false;
        public bool MinSpeedMsg = false;

        private GamePadState PreviousPadState;

        //Flags that we just banked, we use this integer to indeicate what colour we banked
        public int JustBanked;

        TimeSpan vibrateTimePrev = new TimeSpan();
        double vibrateTimeDuration = 0;
        bool vibrating = false;

        /// <summary>
        /// Constructor for Player.
        /// </summary>
        /// <param name="game"></param>
        public Player(Game game)
            : base(game)
        {

        }

        /// <summary>
        /// Allows the Player component to perform any initialization it needs to before starting to run.  
        /// This is where it asks any required services for references.
        /// </summary>
        public override void Initialize()
        {
            // calls LoadContent()
            base.Initialize();

            // Initialize all the assets
            PlayerAvatar = new Avatar(Game);
            PlayerAvatar.Initialize();

            PlayerAvatar.CurrentAnimationType = (int)ANIMATION_TYPE.RUN;
            PlayerAvatar.Rotation = 0f;            

            ResetPlayer(MyIndex);
        }

        /// <summary>
        /// Creates a fresh player with all the default values settled
        /// </summary>
        /// <param name="index">Which controller should control this player</param>
        public void ResetPlayer(PlayerIndex index)
        {
            StackSize = 0;
            StackPoints = 0;
            StackColour = (int)COLOUR.NONE;

            Points = 0;

            // Reset velocity
            Velocity = DEFAULT_PLAYER_VELOCITY;
            EffectiveVelocity = DEFAULT_PLAYER_VELOCITY;

            // Set owner as player index specified
            MyIndex = index;

            CrowdRating = 0;
        }

        /// <summary>
        /// Updates the player
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values</param>
        /// <param name="speedModifier">A central point for us to apply a speed modifier.  Could be very useful!</param>
        public void Update(GameTime gameTime, float speedModifier)
        {            
            // Read gamepad state
            GamePadState padState = GamePad.GetState(MyIndex);

            // Cleared every frame, so a bank's colour is visible for one update only.
            JustBanked = -1;

            // Move character                
            if (padState.ThumbSticks.Left.X < -0.3) Position.X -= padState.ThumbSticks.Left.X * (float)gameTime.ElapsedGameTime.TotalSeconds * Velocity * (0.3f + Velocity / 200f);
            if (padState.ThumbSticks.Left.X > 0.3) Position.X -= padState.ThumbSticks.Left.X * (float)gameTime.ElapsedGameTime.TotalSeconds * Velocity * (0.3f + Velocity / 200f);

            // Keeps the runner within X from -3 to 3.
            if (Position.X < -3) Position.X = -3;
            if (Position.X > 3) Position.X = 3;

            MaxSpeedMsg = false;
            MinSpeedMsg = false;
            
            //Calculate our new effective velocity by applying the SpeedModifer
            EffectiveVelocity = Velocity * speedModifier;

            Position.Z += EffectiveVelocity * (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (EffectiveVelocity < 15)
                PlayerAvatar.CurrentAnimationType = (int)ANIMATION_TYPE.WALK;
            else
                PlayerAvatar.CurrentAnimationType = (int)ANIMATION_TYPE.RUN;
            
            PlayerAvatar.Update(gameTime);
            PlayerAvatar.TranslatePosition = Position;

            float vibValue;

            // Bank !!!            
            if (padState.IsButtonDown(Buttons.A) && PreviousPadState.IsButtonUp(Buttons.A))
            {
                int bankedSize = StackSize;
                if (Bank())
                {
                    // Scales with the banked stack's size, read before Bank zeroes it.
                    vibValue = 0.30f + 0.5f*bankedSize/50f;

                    if (vibValue > 1)
                        vibValue = 1;

                    SetVibrate(gameTime, vibValue, 0.3);

                    // Bonus for banking
                    CrowdRating += 0.1f;
                    if (CrowdRating > 1) CrowdRating = 1;
                }
            }

            // Turn off all vibrations after given time                                    
            if (vibrating)
            {
                // Turns vibration off once its duration has passed; a newer SetVibrate restarts
                // the timer.
                if (gameTime.TotalGameTime - vibrateTimePrev > TimeSpan.FromSeconds(vibrateTimeDuration))
                {
                    vibrating = false;
                    GamePad.SetVibration(MyIndex, 0, 0);
                }
            }

            // Set previous pad state
            PreviousPadState = padState;

            // Update base class
            base.Update(gameTime);
        }

        /// <summary>
        /// Banks the current stack
        /// </summary>
        /// <returns>True if we banked successfully</returns>
        public bool Bank()
        {
            //Nothing to bank, exit
            if (StackPoints <= 0)
            {
                StackColour = (int)COLOUR.NONE;
                            
                return false; // No items in stack
            }

            JustBanked = StackColour;                

            // Add points to score               
            Points += StackPoints;
            
            // Everything is cleared after adding to Points, so a second bank returns false.
            StackPoints = 0;
            StackSize = 0;
            StackColour = (int)COLOUR.NONE;

            return true;
        }

        /// <summary>
        /// Draws the player
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values</param>
        /// <param name="world">Matrix contianing the players rotation</param>
        /// <param name="view">The current view matrix</param>
        /// <param name="projection">The projection matrix</param>
        public void Draw(GameTime gameTime, Matrix world, Matrix view, Matrix projection)
        {
            // Nothing is drawn until the avatar has loaded.
            if (PlayerAvatar.Loaded)
                PlayerAvatar.Draw(gameTime, world, view, projection);
        }

        //Sets the player's avatar
        public void SetAvatar(Avatar newAvatar)
        {
            PlayerAvatar = newAvatar;
        }

        /// <summary>
        /// Manages our item collection rules
        /// </summary>
        /// <param name="Col">THe colour of the item collected</param>
        /// <param name="gameTime">Allows us to set a vibration for the collection</param>
        public void CollectItem(int Col, GameTime gameTime)
        {
            //Handle Grey Items
            if(Col == (int)COLOUR.GREY)
            {
                CrowdRating -= 0.5f;
                if (CrowdRating < -1) CrowdRating = -1;
                
                StackSize = 0;
                StackPoints = 0;
                Points = Points - 100;

                if (Points < 0)
                    Points = 0;

                StackColour = (int)COLOUR.NONE;

                SetVibrate(gameTime, 0.8f, 0.4);

                return;
            }

            //First item in stack
            if (Col != StackColour)
            {
                // Starting over => malus
                if (StackColour != (int)COLOUR.NONE)
                {
                    CrowdRating -= 0.225f;
                    if (CrowdRating < -1) CrowdRating = -1;
                }

                StackSize = 1;            
                // At Velocity 20 the first item is worth 3 + 2 = 5.
                StackPoints = 3 + (int)(Velocity * 0.1f);

                SetVibrate(gameTime, 0.4f, 0.2);
            }
            else //further items in the stack
            {
                StackSize++;
                // At Velocity 20 with StackSize 2 this adds 3 + (int)(2.2 * 2.4) = 3 + 5 = 8, so
                // the stack grows to 13.
                StackPoints = StackPoints + 3 + (int)((2+StackSize / MIN_PLAYER_VELOCITY)*(Velocity * 0.1f + (float)StackSize / 5));

                // The 0.8 cap is reached at StackSize 300; the duration then grows to 0.15 + 0.06
                // = 0.21 seconds.
                float vibValue = 0.2f + StackSize / 500f;

                if (vibValue > 0.8f)
                    vibValue = 0.8f;

                SetVibrate(gameTime, vibValue, 0.15 + 0.075 * vibValue);

                // Bonus for getting items
                CrowdRating += 0.01f;
                if (CrowdRating > 1) CrowdRating = 1;
            }

            StackColour = Col;
        }
        
        /// <summary>
        /// Runs both motors at amount and records when this started, for the check in Update.
        /// </summary>
        public void SetVibrate(GameTime gameTime, float amount, double duration)
        {   
            vibrating = true;
            vibrateTimePrev = gameTime.TotalGameTime;
            vibrateTimeDuration = duration;

            GamePad.SetVibration(MyIndex, amount, amount);
        }

        /// <summary>
        /// This is used to return the player's height for use in the item collision detection
        /// </summary>
        /// <returns>Float value of the player's height</returns>
        public float AvatarHeight()
        {
            return PlayerAvatar.avatarDescription.Height;
        }
    }
}
