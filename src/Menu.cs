/*
 * Runs the main menu: six entries over an animated visualization panel, a player avatar whose pose
 * follows the highlighted entry, and a camera placed relative to a target point. SetupMenu must
 * run on entry to bind the controller, swap in the player's avatar and name, and stop vibration.
 * Each Update reads the pad, moves the highlight with wraparound, and returns an entry's state
 * code when A is released. Otherwise it updates the panel, avatar and camera and reports MENU.
 * Draw renders the panel and labels; DrawAvatar is called separately to render the 3D figure.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace AvatarHexStackIt
{
    public class Menu : DrawableGameComponent
    {
        TextFunctions txt;
        GamePadState prevPadState;
        /// <summary>
        /// Game time of the last highlight move; the thumbstick may only move the highlight again
        /// 0.4 seconds later.
        /// </summary>
        TimeSpan prevPadTime;
        PlayerIndex MyIndex;
        /// <summary>
        /// Highlighted entry, kept in 0..5 by wraparound. Drawing, the A handler and
        /// ChangeAvatarAnimation all use it as an index.
        /// </summary>
        int SelectedItem;
        public bool RequestNewSong = false;
        Rectangle visRect;
        
        //Avatar things
        Avatar PlayerAvatar;
        Matrix world;
        Matrix view;
        Matrix projection;
        Matrix cameraRotation;
        BasicEffect effect;
        Vector3 CameraPosition;
        public string PlayerName;

        VisualisationBackground visMenu;

        public Menu(Game game)
            : base(game)
        {

        }

        public override void Initialize()
        {
            txt = new TextFunctions(Game);
            txt.Initialize();
            visMenu = new VisualisationBackground(Game);
            visMenu.Initialize(20, 20, new Color(128, 0, 64), new Color(40, 0, 64));

            // The panel spans x 490 to 750 and y 140 to 445. Entries are centred on its middle at
            // x 620, and the A prompt sits against its right edge.
            visRect = new Rectangle(490, 140, 260, 305);

            base.Initialize();

            //Avatar things
            PlayerAvatar = new Avatar(Game);
            PlayerAvatar.Initialize();
            // SetupMenu replaces this avatar with the one passed in, and Update resets its
            // position to (-1, 0, 1) every frame.
            PlayerAvatar.CurrentAnimationType = (int)AvatarAnimationPreset.Stand;
            PlayerAvatar.Rotation = MathHelper.ToRadians(270);
            PlayerAvatar.TranslatePosition = new Vector3(-1f,0,3f);

            world = Matrix.CreateFromYawPitchRoll(0, MathHelper.Pi, MathHelper.Pi);
            view = Matrix.CreateLookAt(new Vector3(0, 2.5f, -5f), new Vector3(0, 1, 10), Vector3.Up);
            // This projection, with near plane 0.01 and far plane 250, is the one DrawAvatar uses.
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Game.GraphicsDevice.Viewport.AspectRatio, 0.01f, 250f);

            cameraRotation = world;

            effect = new BasicEffect(Game.GraphicsDevice);
            effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Game.GraphicsDevice.Viewport.AspectRatio, 1, 130f);
            effect.View = view;
            effect.EnableDefaultLighting();
            // Default lighting with the first directional light switched off, leaving the
            // remaining default lights and white highlights.
            effect.DirectionalLight0.Enabled = false;
            effect.SpecularColor = Color.White.ToVector3();
            effect.SpecularPower = 2;
            effect.PreferPerPixelLighting = true;
        }

        public void SetupMenu(PlayerIndex index, Avatar newAvatar, string name)
        {
            MyIndex = index;
            // Reading the pad now keeps a button still held from the previous screen from
            // registering as a release on the first Update.
            prevPadState = GamePad.GetState(MyIndex);
            PlayerAvatar = newAvatar;
            GamePad.SetVibration(index, 0f, 0f);
            PlayerName = name;
        }

        /// <summary>
        /// Returns the next screen code: MENU keeps the menu, a selected item returns LEVELSELECT,
        /// CUSTOMSETUP, TOURNAMENTSETUP, HELP, CREDITS or QUIT. RequestNewSong is true only for the frame the X button is released.
        /// </summary>
        public int Update(GameTime gameTime)
        {
            
            RequestNewSong = false;
            
            GamePadState PadState = GamePad.GetState(MyIndex);
            
            // Stick repeat gate: with the last move at 10.0 s and the stick held past 0.2, the
            // next step happens on the first frame after 10.4 s. Holding the stick therefore
            // scrolls at most about two and a half entries per second.
            if (gameTime.TotalGameTime - prevPadTime > TimeSpan.FromSeconds(0.4))
            {
                if (PadState.ThumbSticks.Left.Y > 0.2)
                {
                    prevPadTime = gameTime.TotalGameTime;
                    SelectedItem--;
                    // Moving up from entry 0 wraps to 5 (Quit); moving down from 5 wraps back to
                    // 0.
                    if (SelectedItem < 0) SelectedItem = 5;
                    ChangeAvatarAnimation();
                }
                if (PadState.ThumbSticks.Left.Y < -0.2)
                {
                    prevPadTime = gameTime.TotalGameTime;
                    SelectedItem++;
                    if (SelectedItem > 5) SelectedItem = 0;
                }
            }
            // D-pad moves act once on release with no repeat gate. They also restart the stick
            // timer, so the stick cannot add a second step straight afterwards.
            if (prevPadState.DPad.Up == ButtonState.Pressed && PadState.DPad.Up == ButtonState.Released)
            {
                prevPadTime = gameTime.TotalGameTime;
                SelectedItem--;
                if (SelectedItem < 0) SelectedItem = 5;
                ChangeAvatarAnimation();
            }
            if (prevPadState.DPad.Down == ButtonState.Pressed && PadState.DPad.Down == ButtonState.Released)
            {
                prevPadTime = gameTime.TotalGameTime;
                SelectedItem++;
                if (SelectedItem > 5) SelectedItem = 0;
            }
            // Re-applies the pose for the current entry every frame, so every way of changing
            // SelectedItem ends with the matching animation.
            ChangeAvatarAnimation();
            if (PadState.Buttons.A == ButtonState.Released && prevPadState.Buttons.A == ButtonState.Pressed)
            {
                // A returns at once, so on that frame the stored pad state, panel, avatar and
                // camera are not updated; SetupMenu refreshes the pad state on the next visit.
                switch (SelectedItem)
                {
                    case 0:
                        return (int)STATE.LEVELSELECT;
                    case 1:
                        return (int)STATE.CUSTOMSETUP;
                    case 2:
                        return (int)STATE.TOURNAMENTSETUP;
                    case 3:
                        return (int)STATE.HELP;
                    case 4:
                        return (int)STATE.CREDITS;
                    case 5:
                        return (int)STATE.QUIT;
                }
            }

            visMenu.Update(gameTime);

            if (PadState.Buttons.X == ButtonState.Released && prevPadState.Buttons.X == ButtonState.Pressed)
            {
                RequestNewSong = true;
            }

            if (PadState.Buttons.Y == ButtonState.Released && prevPadState.Buttons.Y == ButtonState.Pressed)
            {
                // Only trial copies react to Y, and only when the system guide is not already
                // open.
                if (Guide.IsTrialMode)
                {
                    if (!Guide.IsVisible)
                    {
                        try
                        {
                            Guide.ShowMarketplace(MyIndex);
                        }
                        catch
                        {
                            // If opening the store throws, a message box is tried instead, and any
                            // error from that is swallowed so the menu keeps running.
                            try
                            {
                                Guide.BeginShowMessageBox("Purchase", "Unable to purchase Avatar Runner with your current Profile. Maybe your main Profile is signed in on another controller?\n\nTry signing in with a Profile that can purchase games before attempting to buy the game.", new string[] { "OK" }, 0, MessageBoxIcon.Error, null, null);
                            }
                            catch { }
                        }
                    }
                }
            }

            prevPadState = PadState;

            PlayerAvatar.Update(gameTime);
            // Placed after the avatar update, so the position is fixed at (-1, 0, 1) every frame,
            // whichever avatar SetupMenu supplied.
            PlayerAvatar.TranslatePosition = new Vector3(-1f, 0, 1f);

            // Without rotation, the camera sits at (0, 1.8, 5), above and behind the origin
            // target, and looks at (0, 1, 1).
            SetViewTarget(new Vector3(0f,0f,0f), false);
            
            base.Update(gameTime);
            return (int)STATE.MENU;
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont fntMain, SpriteFont fntTitle, Texture2D btnA, Texture2D btnY)
        {
            Color cSelected = Color.Aqua;
            Color cUnselected = Color.DarkSeaGreen;

            visMenu.Draw(spriteBatch, visRect, false);
            
            txt.DrawOutlineText(spriteBatch, PlayerName, Color.Black, Color.White, 1f, 0f, new Vector2(200, Game.GraphicsDevice.Viewport.Height - 80), fntMain, false);

            if (SelectedItem == 0) DrawMenuItem(spriteBatch, fntMain, cSelected, 175, "Run");
            else DrawMenuItem(spriteBatch, fntMain, cUnselected, 175, "Run");

            if (SelectedItem == 1) DrawMenuItem(spriteBatch, fntMain, cSelected, 220, "Custom");
            else DrawMenuItem(spriteBatch, fntMain, cUnselected, 220, "Custom");

            if (SelectedItem == 2) DrawMenuItem(spriteBatch, fntMain, cSelected, 265, "Tournament");
            else DrawMenuItem(spriteBatch, fntMain, cUnselected, 265, "Tournament");

            if (SelectedItem == 3) DrawMenuItem(spriteBatch, fntMain, cSelected, 310, "Instructions");
            else DrawMenuItem(spriteBatch, fntMain, cUnselected, 310, "Instructions");
            
            if (SelectedItem == 4) DrawMenuItem(spriteBatch, fntMain, cSelected, 355, "Credits");
            else DrawMenuItem(spriteBatch, fntMain, cUnselected, 355, "Credits");

            if (SelectedItem == 5) DrawMenuItem(spriteBatch, fntMain, cSelected, 400, "Quit");
            else DrawMenuItem(spriteBatch, fntMain, cUnselected, 400, "Quit");



            // Marks the highlighted row with the A prompt. Its base y is 170 + 45 per entry,
            // matching the 45 pixel label spacing that starts at 175; it is shifted up by the text
            // height and down by half the icon height. For entry 2 the base is 260.
            spriteBatch.Draw(btnA,
                new Vector2(visRect.X + visRect.Width - 10 - btnA.Width,
                    170 + SelectedItem * 45 - fntMain.MeasureString("Ay").Y + (btnA.Height / 2)),
                Color.White);
        }

        /// <summary>
        /// Draws one entry at the panel's horizontal centre with a black outline; only the colour
        /// shows selection.
        /// </summary>
        private void DrawMenuItem(SpriteBatch spriteBatch, SpriteFont fnt, Color col, float y, string text)
        {
            txt.DrawOutlineText(spriteBatch, text, Color.Black, col, 1f, 0f, new Vector2(visRect.X + (visRect.Width / 2), y), fnt, true);
        }

        //Avatar related functions
        public void DrawAvatar()
        {
            PlayerAvatar.Draw(world, view, projection);
        }

        /// <summary>
        /// Moves the world matrix that DrawAvatar passes to the avatar.
        /// </summary>
        public void SetPosition(Vector3 NewPosition)
        {
            world.Translation = NewPosition;
        }

        /// <summary>
        /// Builds a rotation about Y alone, because the X and axis-angle factors use angle 0. A
        /// velocity of (0, 1) gives atan2(0, 1) + π = π, half a turn. The result only matters when
        /// SetViewTarget is called with rotate true.
        /// </summary>
        public void SetRotation(Vector2 Velocity)
        {
            //Work out the rotation vector, which is where we want to look.
            float rotationValue = (float)Math.Atan2(Velocity.X, Velocity.Y) + MathHelper.Pi;

            //And finally work out our rotation matrix
            cameraRotation.Forward.Normalize();
            cameraRotation = Matrix.CreateRotationX(0) * Matrix.CreateRotationY(rotationValue) * Matrix.CreateFromAxisAngle(cameraRotation.Forward , 0);
        }

        /// <summary>
        /// With rotate true, the offset (0, 1, -0.05) is turned by cameraRotation. Otherwise a
        /// fixed offset places the camera 1.8 up and 5 along +Z from the target.
        /// </summary>
        public void SetViewTarget(Vector3 NewPosition, bool rotate)
        {

            //Camera positioning is done in reference to the avatar/target position
            Vector3 cameraOffset;
            //First work out where the camera is
            //Transform it by our rotation matrix to get a rotational representation
            //And finally add it to our position to work out the camera's position
            if (rotate)
                cameraOffset = Vector3.Transform(new Vector3(0, 1, -0.05f), cameraRotation);
            else
                cameraOffset = new Vector3(0, 1.8f, 5);

            CameraPosition = NewPosition + cameraOffset;

            // The look-at point is always at height 1 and one unit along +Z from the target,
            // whatever the rotation.
            Vector3 vLookAt = new Vector3(NewPosition.X, 1, NewPosition.Z + 1f);
                
            //And we create our look at position for the camera which is a bit forward of the position, so the camera looks in the right direction.
            view = Matrix.CreateLookAt(CameraPosition, vLookAt, Vector3.Up);
        }

        /// <summary>
        /// Maps each entry to a preset pose; any value outside 0..5 falls back to Idle.
        /// </summary>
        private void ChangeAvatarAnimation()
        {
            switch (SelectedItem)
            {
                case 0:
                    PlayerAvatar.CurrentAnimationType = (int)AvatarAnimationPreset.Stand;
                    break;
                case 1:
                    PlayerAvatar.CurrentAnimationType = (int)AvatarAnimationPreset.TakePicture;
                    break;
                case 2:
                    PlayerAvatar.CurrentAnimationType = (int)AvatarAnimationPreset.Think;
                    break;
                case 3:
                    PlayerAvatar.CurrentAnimationType = (int)AvatarAnimationPreset.LookAround;
                    break;
                case 4:
                    PlayerAvatar.CurrentAnimationType = (int)AvatarAnimationPreset.Posing;
                    break;
                case 5:
                    PlayerAvatar.CurrentAnimationType = (int)AvatarAnimationPreset.SitTalkBlowKiss;
                    break;
                default:
                    PlayerAvatar.CurrentAnimationType = (int)AvatarAnimationPreset.Idle;
                    break;
            }
        }
    }
}
