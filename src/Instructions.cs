/*
 * Runs a three-page instructions screen as a game component. Initialize builds the text helper,
 * the visualiser background, a running avatar and the 3D matrices, and SetupMenu later binds the
 * controller and swaps in the caller's avatar. Each frame Update reads the pad, turns button
 * releases into page changes, a return to the menu or a new-song request, and returns a STATE
 * value naming the screen that should run next. Draw renders the page chosen by SelectedMenuState
 * and the button prompts, drawing the avatar through the shared world, view and projection
 * matrices that SetPosition, SetRotation and SetViewTarget rewrite.
 */
using System;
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
    public class Instructions : Microsoft.Xna.Framework.DrawableGameComponent
    {
        TextFunctions txt;    //Used for drawing text
        /// <summary>
        /// Holds the pad state from the previous frame. Every button check compares it with the
        /// current state, so an action fires once, on the frame the button is released.
        /// </summary>
        GamePadState prevPadState = new GamePadState();

        /// <summary>
        /// Game time of the last page change. The ten-second check in Update and the
        /// shoulder-button handlers restamp it.
        /// </summary>
        TimeSpan menuToggle = new TimeSpan();

        /// <summary>
        /// True only for the frame in which Y was released. Update clears it first, so a caller
        /// must read it after that Update call.
        /// </summary>
        public bool RequestNewSong = false;

        //MyIndex is set when the menu is set up
        private PlayerIndex MyIndex = PlayerIndex.One;

        /// <summary>
        /// Current page: 0 is the overview, 1 the controls and 2 the items, matching the switch in
        /// Draw. MaxSelectedMenuState is the last page index, which gives three pages.
        /// </summary>
        private int SelectedMenuState = 0;
        private int MaxSelectedMenuState = 2;

        private Rectangle visRect = new Rectangle();

        private Avatar PlayerAvatar;

        // Matrices which give us world, view, projection (for 3D) and cameraRotation for first person camera (rotation from input) 
        private Matrix world;
        private Matrix view;
        private Matrix projection;
        private Matrix cameraRotation;

        private BasicEffect effect;
        private Vector3 CameraPosition;

        VisualisationBackground visMenu;

        /// <summary>
        /// Constructor for Instructions.
        /// </summary>
        /// <param name="game"></param>
        public Instructions(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Allows the Instructions to perform any initialization it needs to before starting to run.  
        /// This is where it asks any required services for references.
        /// </summary>
        public override void Initialize()
        {
            txt = new TextFunctions(Game);
            txt.Initialize();

            //The background to the menu's with the visualiser
            visMenu = new VisualisationBackground(Game);
            visMenu.Initialize(20, 20, new Color(128, 0, 64, 255), new Color(40, 0, 64, 255));

            visRect = new Rectangle(490, 140, 260, 305);

            // calls LoadContent()
            base.Initialize();

            // These avatar settings last only until SetupMenu, which replaces PlayerAvatar with
            // the caller's avatar and resets only its animation.
            PlayerAvatar = new Avatar(Game);
            PlayerAvatar.Initialize();
            PlayerAvatar.CurrentAnimationType = (int)ANIMATION_TYPE.RUN;
            PlayerAvatar.Rotation = 4.3982296f;
            // Overwritten on every Update, which moves the avatar to (-1.5, 0, 1).
            PlayerAvatar.TranslatePosition = new Vector3(-1.0f, 0, 3);

            // A pitch and a roll of half a turn each combine into one half turn about the vertical
            // axis, so the avatar is drawn turned half around.
            world = Matrix.CreateFromYawPitchRoll(0f, 3.1415927f, 3.1415927f);
            // This starting view lasts only until the first Update, which calls SetViewTarget and
            // rebuilds view.
            view = Matrix.CreateLookAt(new Vector3(0, 2.5f, -5), new Vector3(0,1,10), Vector3.Up);
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Game.GraphicsDevice.Viewport.AspectRatio, 0.01f, 250f);
            // cameraRotation starts as a copy of world. SetRotation replaces it, and SetViewTarget
            // reads it only when rotate is true.
            cameraRotation = world;

            effect = new BasicEffect(Game.GraphicsDevice);
            // The effect gets its own projection with a 1 to 130 clip range, separate from the
            // projection field used for the avatar.
            effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Game.GraphicsDevice.Viewport.AspectRatio, 1.0f, 130.0f);
            effect.View = view;
            effect.EnableDefaultLighting();
            effect.DirectionalLight0.Enabled = false;

            effect.SpecularColor = Color.White.ToVector3();
            effect.SpecularPower = 2f;
            effect.PreferPerPixelLighting = true;
        }

        public void SetupMenu(PlayerIndex index, Avatar newAvatar)
        {
            MyIndex = index;
            // Seeding prevPadState with the pad as it is now makes the first Update compare
            // against the state at entry. A button already held at entry still counts as a release
            // when it is let go.
            prevPadState = GamePad.GetState(index);
            PlayerAvatar = newAvatar;
            PlayerAvatar.CurrentAnimationType = (int)ANIMATION_TYPE.RUN;
        }

        /// <summary>
        /// Allows the Instructions to run logic.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public int Update(GameTime gameTime)
        {
            RequestNewSong = false;

            GamePadState padState = GamePad.GetState(MyIndex);

            if (gameTime.TotalGameTime - menuToggle > TimeSpan.FromSeconds(10))
            {
                menuToggle = gameTime.TotalGameTime;

                if(SelectedMenuState > MaxSelectedMenuState)
                    SelectedMenuState = 0;
            }

            // A release on the last page leaves the screen, and on earlier pages it advances one
            // page. Both early returns skip the rest of Update, so prevPadState, the visualiser
            // and the avatar are not updated on that frame.
            if (padState.Buttons.A == ButtonState.Released && prevPadState.Buttons.A == ButtonState.Pressed)
            {
                if(SelectedMenuState == MaxSelectedMenuState)
                    return (int)STATE.MENU;

                SelectedMenuState++;            
            }

            if (padState.Buttons.B == ButtonState.Released && prevPadState.Buttons.B == ButtonState.Pressed)
            {
                return (int)STATE.MENU;
            }

            // The shoulder buttons cycle through the pages and wrap around: RB on page 2 goes to
            // 0, and LB on page 0 goes to 2.
            if (padState.Buttons.RightShoulder == ButtonState.Released && prevPadState.Buttons.RightShoulder == ButtonState.Pressed)
            {
                SelectedMenuState++;
                if (SelectedMenuState > MaxSelectedMenuState)
                    SelectedMenuState = 0;
                menuToggle = gameTime.TotalGameTime;
            }

            if (padState.Buttons.LeftShoulder == ButtonState.Released && prevPadState.Buttons.LeftShoulder == ButtonState.Pressed)
            {
                SelectedMenuState--;
                if (SelectedMenuState < 0)
                    SelectedMenuState = MaxSelectedMenuState;
                    menuToggle = gameTime.TotalGameTime;
            }

            // Update the background visualiser
            visMenu.Update(gameTime);

            if (padState.Buttons.Y == ButtonState.Released && prevPadState.Buttons.Y == ButtonState.Pressed)
            {
                RequestNewSong = true;
            }

            // Stored after every check, so the next frame sees this frame's buttons as the
            // previous state.
            prevPadState = padState;

            PlayerAvatar.Update(gameTime);

            PlayerAvatar.TranslatePosition = new Vector3(-1.5f, 0, 1);

            // Rebuilds view for a player at the origin with no rotation. CameraPosition becomes
            // (0, 1.8, 5) and the target (0, 1, 1), so the camera looks along -Z toward the avatar
            // at (-1.5, 0, 1).
            SetViewTarget(new Vector3(0, 0, 0), false);

            base.Update(gameTime);

            // Staying on this screen is reported as HELP.
            return (int)STATE.HELP;
        }

        /// <summary>
        /// Draws the Instructions.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, SpriteFont fntTitle, SpriteFont fntMain, Texture2D btnA, Texture2D btnB, Texture2D btnRB,  Texture2D btnLB)
        {
            Color colHighlightMain = Color.Aqua;

            txt.DrawCenteredText(spriteBatch, fntTitle, colHighlightMain, new Vector2(GraphicsDevice.Viewport.Width / 2, 60), "Instructions");

            // Any out-of-range page falls back to the overview.
            switch (SelectedMenuState)
            {
                case 0:
                    DrawMenuOverview(spriteBatch, fntMain, colHighlightMain);
                    break;
                case 1:
                    DrawMenuControls(spriteBatch, fntMain, colHighlightMain);
                    break;
                case 2:
                    DrawMenuItems(spriteBatch, fntMain, colHighlightMain);
                    break;
                default:
                    DrawMenuOverview(spriteBatch, fntMain, colHighlightMain);
                    break;
            }

            spriteBatch.Draw(btnLB, new Vector2(60, 70), Color.White);
            spriteBatch.Draw(btnRB, new Vector2(GraphicsDevice.Viewport.Width - 60 - btnRB.Width, 70), Color.White);

            // Prompt text is right-aligned 10 pixels left of its button. Subtracting half the
            // button height and half the text height centres the text on the button vertically.
            spriteBatch.Draw(btnA, new Vector2(GraphicsDevice.Viewport.Width - 60 - btnA.Width, GraphicsDevice.Viewport.Height - 80 - btnA.Height), Color.White);

            // On the last page the A prompt reads "Menu", since A then returns MENU.
            if(SelectedMenuState == MaxSelectedMenuState)
                txt.DrawRightText(spriteBatch, fntMain, colHighlightMain, new Vector2(GraphicsDevice.Viewport.Width - 70 - btnA.Width, GraphicsDevice.Viewport.Height - 80 - btnA.Height / 2 - fntMain.MeasureString("Menu").Y / 2), "Menu");
            else 
                txt.DrawRightText(spriteBatch, fntMain, colHighlightMain, new Vector2(GraphicsDevice.Viewport.Width - 70 - btnA.Width, GraphicsDevice.Viewport.Height - 80 - btnA.Height / 2 - fntMain.MeasureString("Menu").Y / 2), "Next");

            // The B button sits 30 pixels below A. It is placed using btnA's width and height, so
            // its prompt lines up in the same column as the A prompt.
            spriteBatch.Draw(btnB, new Vector2(GraphicsDevice.Viewport.Width - 60 - btnA.Width, GraphicsDevice.Viewport.Height - 50 - btnA.Height), Color.White);
            txt.DrawRightText(spriteBatch, fntMain, colHighlightMain, new Vector2(GraphicsDevice.Viewport.Width - 70 - btnA.Width, GraphicsDevice.Viewport.Height - 50 - btnA.Height / 2 - fntMain.MeasureString("Menu").Y / 2), "Menu");
        }

        private void DrawMenuOverview(SpriteBatch spriteBatch, SpriteFont fnt, Color col)
        {
            // Uses the same world, view and projection as DrawMenuControls and DrawAvatar, so
            // SetPosition and SetViewTarget also move the avatar on these pages.
            PlayerAvatar.Draw(world, view, projection);
            txt.DrawLeftText(spriteBatch, fnt, col, new Vector2(Game.GraphicsDevice.Viewport.Width / 3, 140), "Collect items of the same colour to build\nup your combo. The larger your combo,\nthe more points you earn for each item.\n\nYour combo is added to your score when\nyou bank but don't bank too early as you\nwon't earn the best score possible.");
        }

        private void DrawMenuControls(SpriteBatch spriteBatch, SpriteFont fnt, Color col)
        {
            PlayerAvatar.Draw(world, view, projection);
            txt.DrawLeftText(spriteBatch, fnt, col, new Vector2(Game.GraphicsDevice.Viewport.Width / 3, 140), "Use the left stick to move\n\nPress A to bank your combo");
        }

        /// <summary>
        /// The items page shows only text and does not draw the avatar.
        /// </summary>
        private void DrawMenuItems(SpriteBatch spriteBatch, SpriteFont fnt, Color col)
        {
            txt.DrawLeftText(spriteBatch, fnt, col, new Vector2(Game.GraphicsDevice.Viewport.Width / 3, 140), "All items are worth equal points but the\npoints increases with your combo size\nand speed.  Be sure to stick to one\ncolour until you bank though!\n\nAvoid greys at all costs!");
        }

        /// <summary>
        /// Draws the Avatar
        /// </summary>
        public void DrawAvatar()
        {
            PlayerAvatar.Draw(world, view, projection);
        }

        /// <summary>
        /// Changes the position of the player
        /// </summary>
        /// <param name="NewPosition">Vector3 for the new position of the player</param>
        public void SetPosition(Vector3 NewPosition)
        {
            // Only the translation of world changes. The half-turn rotation set in Initialize is
            // kept.
            world.Translation = NewPosition;
        }

        /// <summary>
        /// Sets the rotation of the player
        /// </summary>
        /// <param name="Velocity">The current velocity of the pkayer which determine's our roatation direction</param>
        public void SetRotation(Vector2 Velocity)
        {
            // Yaw is the angle of the velocity measured from +Y toward +X, plus half a turn. For
            // example, velocity (0, 1) gives Atan2(0, 1) = 0, so yaw = π and cameraRotation
            // becomes a half turn about the vertical axis.
            float yaw = (float)Math.Atan2(Velocity.X, Velocity.Y) + 3.14159265f;
            cameraRotation.Forward.Normalize();
            cameraRotation = Matrix.CreateRotationX(0) * Matrix.CreateRotationY((float)(yaw)) * Matrix.CreateFromAxisAngle(cameraRotation.Forward, 0);
        }

        /// <summary>
        /// Sets the game camera's rotation and target
        /// </summary>
        /// <param name="NewPosition">Vector3 of the current position of the player</param>
        public void SetViewTarget(Vector3 NewPosition, bool rotate)
        {
            Vector3 cameraOffset;

            // With rotate, a point just above and slightly behind the player is turned by
            // cameraRotation. After a yaw of π, (0, 1, -0.05) becomes (0, 1, 0.05). Without
            // rotate, the camera sits 1.8 units up and 5 units along +Z.
            if(rotate)
                cameraOffset = Vector3.Transform(new Vector3(0, 1.0f, -0.05f), cameraRotation);
            else
                cameraOffset = new Vector3(0, 1.8f, 5);

            CameraPosition = NewPosition + cameraOffset;
            // The target is always one unit further along +Z at height 1, whatever the rotation.
            // rotate therefore moves the camera but not the point it aims at.
            Vector3 cameraTarget = new Vector3(NewPosition.X, 1, NewPosition.Z + 1);
            view = Matrix.CreateLookAt(CameraPosition, cameraTarget, Vector3.Up);
        }
    }
}
