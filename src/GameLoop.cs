/*
 * Runs one level of a lane-based runner: the player moves forward along Z, picks up coloured items
 * that spawn ahead in three lanes, and the level ends when its total time runs out. Initialize
 * builds the long-lived objects once. InitiateLevel resets per-level state and must be called
 * after SetLevel and before Update. Each Update then moves the player, resolves pickups, recycles
 * scenery that falls behind the player, spawns items on a timer and advances stages, returning
 * GAME or GAMEOVER. Draw renders the same lists that Update maintains, and the gameLogic colour
 * counters are raised in CreateCollectibleItem and lowered whenever an item leaves
 * CollectibleItems.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;

namespace AvatarHexStackIt
{
    /// <summary>
    /// Update(GameTime, AudioSystem) and Draw(GameTime, SpriteBatch) are new overloads, not
    /// overrides of the component's own methods, so the owning game has to call them directly; the
    /// framework's Update(GameTime) does not run this level logic.
    /// </summary>
    public class GameLoop : Microsoft.Xna.Framework.GameComponent
    {
        #region Fields
        public PlayerIndex MyPlayerIndex;
        private Player MyPlayer;
        /// <summary>
        /// Crowd avatars at the track sides; Update moves each one ahead once it drops behind the
        /// player, so this fixed set is reused for the whole level.
        /// </summary>
        private List<Avatar> RandomAvatars;
        /// <summary>
        /// Items still on the track. Each entry matches one count added in gameLogic, and every
        /// removal from this list is paired with gameLogic.RemoveItem.
        /// </summary>
        private List<CollectibleItem> CollectibleItems;
        /// <summary>
        /// Short-lived pieces thrown off on pickup. Its initial capacity of 20 acts as the cap,
        /// because Update adds a piece only while Count is below Capacity, so the list never has to
        /// grow.
        /// </summary>
        private List<CollectibleItem> CollectedItems;

        /// <summary>
        /// world, view and projection are passed to every 3D draw; view is rebuilt each frame by
        /// SetViewTarget.
        /// </summary>
        private Matrix world, view, projection, cameraRotation;
        private BasicEffect effect;
        private Vector3 CameraPosition;

        private Model GroundModel;
        private Model ItemModelHex;
        private Model ItemModelSphere;
        private Model ItemModelDiamond;
        private Model ItemModelSquare;
        private Model ItemModelTriangle;
        private Texture2D ItemRedTex;

        private GameLogic gameLogic;
        private GameHUD gameHUD;

        private Level currentLevel;
        /// <summary>
        /// Index into currentLevel.Stages; the spawner, speed and timers all read the stage at this
        /// index.
        /// </summary>
        private int currentStage;
        /// <summary>
        /// Game time at which InitiateLevel ran; stage start times and the level's total time are
        /// measured from it.
        /// </summary>
        private TimeSpan LeveLStartTime;
        /// <summary>
        /// Last time a spawn created its first item; Update spawns again once the stage's SpawnRate
        /// in seconds has passed since then.
        /// </summary>
        private TimeSpan PreviousSpawnTime;

        private Random rnd;

        private List<MyModelItem> GameGround;
        private BasicEffect GroundEffect;

        private Skybox skybox;
        private List<Skybox> GroundSkyBoxes;
        /// <summary>
        /// Passed to every ground Skybox on construction; AddGroundBox then applies texGround to
        /// it.
        /// </summary>
        private TextureCube skyboxWind;

        /// <summary>
        /// Filled from the media player while music plays and shared by the audio system and
        /// AdjustStage.
        /// </summary>
        private VisualizationData visualizationData;

        private TempoSystem leftTempo;
        private TempoSystem rightTempo;

        private Texture2D texBackground;
        private Texture2D texGround;
        #endregion
        #region Initializers
        public override void Initialize()
        {
            MyPlayer = new Player(this.Game);
            MyPlayer.Initialize();

            visualizationData = new VisualizationData();

            // Together the two loops below add ten crowd avatars.
            RandomAvatars = new List<Avatar>(15);
            CollectibleItems = new List<CollectibleItem>();
            CollectedItems = new List<CollectibleItem>(20);

            for (int i = 0; i < 5; i++)
            {
                Avatar Temp = new Avatar(this.Game);
                Temp.Initialize();
                Temp.CreateRandomAvatar();
                RandomAvatars.Add(Temp);
            }

            for (int i = 0; i < 5; i++)
            {
                Avatar Temp = new Avatar(this.Game);
                Temp.Initialize();
                Temp.CreateRandomAvatar();
                RandomAvatars.Add(Temp);
            }

            gameLogic = new GameLogic(this.Game);
            gameLogic.Initialize();

            gameHUD = new GameHUD(this.Game);
            gameHUD.Initialize();

            // Update reads Stages[currentStage], so whatever level is in use needs at least one
            // stage.
            currentLevel = new Level();
            currentLevel.Initialize(0, new TimeSpan(1, 0, 0), "Unknown", 0, false, 0, Color.White, 0, 0, true, 0);


            // Pitch and roll by pi together equal a half-turn about Y, which negates X and Z, so
            // models drawn with world face the opposite way along Z.
            world = Matrix.CreateFromYawPitchRoll(0f, (float)Math.PI, (float)Math.PI);
            // Starting camera only; SetViewTarget replaces view on every Update that does not end
            // the level.
            view = Matrix.CreateLookAt(new Vector3(0.0f, 2.5f, -5.0f),
                new Vector3(0f, 1f, 10f), Vector3.Up);
            // Shared projection with a far plane of 250, passed to the ground, crowd, player,
            // tempo and item draws.
            projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4,
                Game.GraphicsDevice.Viewport.AspectRatio, 0.01f, 250f);

            cameraRotation = world;

            ItemModelDiamond = Game.Content.Load<Model>("mdl_Diamond");
            ItemModelHex = Game.Content.Load<Model>("mdl_Hex");
            ItemModelSphere = Game.Content.Load<Model>("mdl_Sphere");
            ItemModelSquare = Game.Content.Load<Model>("mdl_Square");
            ItemModelTriangle = Game.Content.Load<Model>("mdl_Triangle");
            effect = new BasicEffect(Game.GraphicsDevice);
            // This effect has its own near 1 and far 100 planes; with fog running from 65 to 100,
            // surfaces reach the full fog colour at the far plane.
            effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Game.GraphicsDevice.Viewport.AspectRatio, 1f, 100f);
            effect.View = view;
            effect.EnableDefaultLighting();
            // Turning off the first default light leaves the other two default lights active.
            effect.DirectionalLight0.Enabled = false;
            effect.SpecularColor = Color.White.ToVector3();
            effect.SpecularPower = 2f;
            effect.PreferPerPixelLighting = true;
            effect.FogColor = Color.Black.ToVector3();
            effect.FogEnabled = true;
            effect.FogStart = 65;
            effect.FogEnd = 100;

            ItemRedTex = Game.Content.Load<Texture2D>("spr_temp");

            rnd = new Random();
            // Twenty ground tiles 100 apart cover Z 0 to 1900. Update moves a tile forward by
            // Count × 100 = 2000 once it is 100 behind the player, so a tile at 0 jumps to 2000
            // when the player passes Z 100.
            GameGround = new List<MyModelItem>(20);

            GroundModel = Game.Content.Load<Model>("ground");
            for (int i = 0; i < 20; i++)
            {
                MyModelItem newgp = new MyModelItem(this.Game);
                newgp.Initialize(ItemRedTex, GroundModel, Color.Pink, 0.5f, new Vector3(0, 0, i * 100), Vector3.Zero);
                GameGround.Add(newgp);
            }
            GroundEffect = new BasicEffect(Game.GraphicsDevice);
            // Ground tiles use a separate effect with a far plane of 105 and no fog.
            GroundEffect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Game.GraphicsDevice.Viewport.AspectRatio, 1f, 105f);
            GroundEffect.View = view;
            GroundEffect.EnableDefaultLighting();
            GroundEffect.DirectionalLight0.Enabled = false;
            GroundEffect.SpecularColor = Vector3.Zero;

            // texBackground is only assigned in InitiateLevel, which then gives this skybox its
            // real texture through ApplyTexture.
            skybox = new Skybox(texBackground, Game.Content);
            GroundSkyBoxes = new List<Skybox>();

            // Two tempo objects, placed in Update on either side of the track at X ±7.25.
            leftTempo = new TempoSystem(this.Game);
            leftTempo.Initialize(1, Color.Aqua, ItemModelSphere);
            rightTempo = new TempoSystem(this.Game);
            rightTempo.Initialize(1, Color.Aqua, ItemModelSphere);
        }
        /// <summary>
        /// Draws each ground tile with the fogless GroundEffect.
        /// </summary>
        public void DrawTexturedModels(GameTime gameTime)
        {
            for (int i = 0; i < GameGround.Count; i++)
            {
                GameGround[i].Draw(world, view, projection, GroundEffect);
            }
        }
        /// <summary>
        /// The Z expression lands below player Z + 10 for any player Z above -20000, so the clamp
        /// nearly always fires. At Z = 500 it gives 500 − 10.5 = 489.5, which is raised to 510. X
        /// follows the player and Y is fixed at 9.5.
        /// </summary>
        public void DrawSkybox()
        {
            Vector3 Pos = MyPlayer.Position;
            Pos.Z = Pos.Z - (10 + MyPlayer.Position.Z / 1000);
            if (Pos.Z < MyPlayer.Position.Z + 10)
                Pos.Z = MyPlayer.Position.Z + 10;
            Pos.X = MyPlayer.Position.X;
            Pos.Y = 9.5f;

            skybox.Draw(view, projection, Pos, Color.Red, GroundEffect);
        }

        /// <summary>
        /// The order below is the paint order: ground boxes, tiles, tempo, crowd, free items,
        /// player and stack pieces. The HUD goes last through the SpriteBatch so it overlays the 3D
        /// scene.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draw All Ground SkyBoxes
            for (int i = GroundSkyBoxes.Count - 1; i >= 0; i--)
                GroundSkyBoxes[i].Draw(view, projection, GroundSkyBoxes[i].Position, Color.White, GroundEffect);

            DrawTexturedModels(gameTime);

            leftTempo.Draw(world, view, projection, effect);
            rightTempo.Draw(world, view, projection, effect);

            for (int i = 0; i < RandomAvatars.Count; i++)
            {
                RandomAvatars[i].Draw(gameTime, world, view, projection);
            }

            // Draw any free items first
            for (int i = CollectibleItems.Count - 1; i >= 0; i--)
            {
                DrawCollectibleItem(CollectibleItems[i], world, view, projection, effect);
            }

            // Draw Player Avatar
            MyPlayer.Draw(gameTime, world, view, projection);

            // Draw any stack items second
            for (int i = CollectedItems.Count - 1; i >= 0; i--)
            {
                DrawCollectibleItem(CollectedItems[i], world, view, projection, effect);
            }

            gameHUD.Draw(gameTime, spriteBatch);
        }
        /// <summary>
        /// Maps colour to model: blue uses the hex, green the sphere, red the diamond and yellow
        /// the triangle. Any other value, grey included, uses the square.
        /// </summary>
        private void DrawCollectibleItem(CollectibleItem item, Matrix mworld, Matrix view, Matrix projection, BasicEffect be)
        {
            switch (item.ItemColour)
            {
                case (int)COLOUR.BLUE:
                    item.Draw(ItemModelHex, mworld, view, projection, be);
                    break;
                case (int)COLOUR.GREEN:
                    item.Draw(ItemModelSphere, mworld, view, projection, be);
                    break;
                case (int)COLOUR.RED:
                    item.Draw(ItemModelDiamond, mworld, view, projection, be);
                    break;
                case (int)COLOUR.YELLOW:
                    item.Draw(ItemModelTriangle, mworld, view, projection, be);
                    break;
                default:
                    item.Draw(ItemModelSquare, mworld, view, projection, be);
                    break;
            }
        }

        /// <summary>
        /// Multiplies a bone's transform by each ancestor's transform up to the root, giving
        /// bone-to-model space. It is recomputed on every call, so the cost grows with bone depth.
        /// </summary>
        private Matrix GetParentTransform(Model m, ModelBone mb)
        {
            return (mb == m.Root) ? mb.Transform : mb.Transform * GetParentTransform(m, mb.Parent);
        }

        /// <summary>
        /// Sets World for each mesh part to its bone's model-space transform followed by mworld. It
        /// applies only pass 0 of the current technique, then issues an indexed triangle-list draw
        /// from the part's own vertex and index buffers.
        /// </summary>
        private void DrawModel(Model m, Matrix mworld, BasicEffect be)
        {
            foreach (ModelMesh mm in m.Meshes)
            {
                foreach (ModelMeshPart mmp in mm.MeshParts)
                {
                    be.World = GetParentTransform(m, mm.ParentBone) * mworld;
                    Game.GraphicsDevice.SetVertexBuffer(mmp.VertexBuffer, mmp.VertexOffset);
                    Game.GraphicsDevice.Indices = mmp.IndexBuffer;

                    be.CurrentTechnique.Passes[0].Apply();
                    Game.GraphicsDevice.DrawIndexedPrimitives(
                       PrimitiveType.TriangleList, 0, 0,
                       mmp.NumVertices, mmp.StartIndex,
                       mmp.PrimitiveCount);
                }
            }
        }

        /// <summary>
        /// Routine spawns place the row 100 units ahead of the player.
        /// </summary>
        private void SpawnCollectibleItem(GameTime gameTime)
        {
            SpawnCollectibleItem(gameTime, MyPlayer.Position.Z + 100);
        }

        /// <summary>
        /// The colour only picks which gameLogic counter is raised; every branch sets up the item
        /// the same way. Colours outside blue, green, red and yellow are counted as grey, but
        /// ItemColour still keeps the raw value.
        /// </summary>
        void CreateCollectibleItem(int desiredCol, float XPos, float BaseZPos)
        {
            CollectibleItem temp = new CollectibleItem(this.Game);
            // Spawned items start 0.75 above the ground at the requested lane X and row Z.
            Vector3 Position = new Vector3(XPos, 0.75f, BaseZPos);
            switch (desiredCol)
            {
                case (int)COLOUR.BLUE:
                    gameLogic.AddBlue();
                    temp.Initialize(Position);

                    break;
                case (int)COLOUR.GREEN:
                    gameLogic.AddGreen();
                    temp.Initialize(Position);

                    break;
                case (int)COLOUR.RED:
                    gameLogic.AddRed();
                    temp.Initialize(Position);

                    break;
                case (int)COLOUR.YELLOW:
                    gameLogic.AddYellow();
                    temp.Initialize(Position);

                    break;
                default:
                    gameLogic.AddGrey();
                    temp.Initialize(Position);

                    break;
            }
            temp.ItemColour = desiredCol;
            CollectibleItems.Add(temp);
        }

        /// <summary>
        /// Builds one row of up to three items in different lanes and colours. Each extra item has
        /// a chance that grows with the level's Difficulty.
        /// </summary>
        void SpawnCollectibleItem(GameTime gameTime, float BaseZ)
        {
            int i = 0;
            // rnd.Next(-1, 2) returns -1, 0 or 1, so the three lanes are X = -1.5, 0 and 1.5.
            float Pos = rnd.Next(-1, 2) * 1.5f;

            // SpawnerLogic is given the current stage's five colour counts and returns a colour;
            // the code treats values of 0 or below as no item.
            int desiredCol = gameLogic.SpawnerLogic(currentLevel.Stages[currentStage].RedCount,
                                                       currentLevel.Stages[currentStage].GreenCount,
                                                       currentLevel.Stages[currentStage].BlueCount,
                                                       currentLevel.Stages[currentStage].YellowCount,
                                                       currentLevel.Stages[currentStage].GreyCount);

            // Up to ten retries while the result is negative. A result of 0 stops the retries but
            // still creates nothing.
            while (i < 10 && desiredCol < 0)
            {
                desiredCol = gameLogic.SpawnerLogic(currentLevel.Stages[currentStage].RedCount,
                     currentLevel.Stages[currentStage].GreenCount, currentLevel.Stages[currentStage].BlueCount,
                     currentLevel.Stages[currentStage].YellowCount, currentLevel.Stages[currentStage].GreyCount);
                i++;
            }

            // PreviousSpawnTime moves only when this first item is made. If nothing is spawned,
            // Update calls again on the next frame instead of waiting a full SpawnRate.
            if (desiredCol > 0)
            {
                CreateCollectibleItem(desiredCol, Pos, BaseZ);
                PreviousSpawnTime = gameTime.TotalGameTime;
            }

            // Chance of a second item is 20 × (Difficulty + 1) percent, so Difficulty 0 gives 20%,
            // 2 gives 60% and 4 or more gives 100%. This runs whether or not the first item was
            // created.
            if (rnd.Next(100) < 20 * (currentLevel.Difficulty + 1))
            {
                i = 0;
                float Pos2 = Pos;
                // Up to four lane draws looking for a lane other than the first; if all four
                // repeat it, no second item is made.
                while (i < 4 && Pos2 == Pos)
                {
                    Pos2 = rnd.Next(-1, 2) * 1.5f;
                    i++;
                }
                if (Pos2 != Pos)
                {
                    int desiredCol2 = -1;

                    i = 0;
                    // Up to six draws for a positive colour that differs from the first item's.
                    while (i < 6 && (desiredCol2 <= 0 || desiredCol2 == desiredCol))
                    {
                        desiredCol2 = gameLogic.SpawnerLogic(currentLevel.Stages[currentStage].RedCount, currentLevel.Stages[currentStage].GreenCount,
                                                   currentLevel.Stages[currentStage].BlueCount, currentLevel.Stages[currentStage].YellowCount,
                                                   currentLevel.Stages[currentStage].GreyCount);
                        i++;
                    }
                    if (desiredCol2 > 0 && desiredCol2 != desiredCol)
                    {
                        CreateCollectibleItem(desiredCol2, Pos2, BaseZ);

                        // Chance of a third item is 25 × Difficulty percent, so Difficulty 0 never
                        // adds one and 2 gives 50%. With only three lanes, Pos3 can only be the
                        // one lane left.
                        if (rnd.Next(100) < 25 * currentLevel.Difficulty)
                        {
                            i = 0;
                            float Pos3 = Pos;
                            while (i < 4 && (Pos3 == Pos || Pos3 == Pos2))
                            {
                                Pos3 = rnd.Next(-1, 2) * 1.5f;
                                i++;
                            }
                            if (Pos3 != Pos && Pos3 != Pos2)
                            { 
                                int desiredCol3 = -1;

                                i = 0;
                                // Only two draws are allowed here, so a distinct third colour is
                                // found less often than the second.
                                while (i < 2 && (desiredCol3 <= 0 || desiredCol3 == desiredCol || desiredCol3 == desiredCol2))
                                {
                                    desiredCol3 = gameLogic.SpawnerLogic(currentLevel.Stages[currentStage].RedCount, currentLevel.Stages[currentStage].GreenCount,
                                                               currentLevel.Stages[currentStage].BlueCount, currentLevel.Stages[currentStage].YellowCount,
                                                               currentLevel.Stages[currentStage].GreyCount);
                                    i++;
                                }
                                if (desiredCol3 > 0 && desiredCol3 != desiredCol && desiredCol3 != desiredCol2)
                                {
                                    CreateCollectibleItem(desiredCol3, Pos3, BaseZ);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns GAME while the level runs and GAMEOVER on the frame its total time is reached; the
        /// player's stack is banked at that point.
        /// </summary>
        public int Update(GameTime gameTime, AudioSystem myAudioSystem)
        {
            // Taken before the player updates, so the tip choice below uses the stack size from
            // before any bank this frame.
            int i = 0;
            int oldStackSize = MyPlayer.StackSize;

            MyPlayer.Update(gameTime, currentLevel.Stages[currentStage].SpeedModifier);
            // The crowd rating drifts down by 0.001 per second until it is no longer above -0.25.
            if (MyPlayer.CrowdRating > -0.25f)
                MyPlayer.CrowdRating -= 0.001f * (float)gameTime.ElapsedGameTime.TotalSeconds;

            // A value above -1 marks a bank this frame. The same value is forwarded to the HUD
            // message.
            if (MyPlayer.JustBanked > -1)
            {
                if (currentLevel.ID == 0 || currentLevel.ID == 1)
                {
                    // numTips is at least 15, so roll 0 shows nothing, 1–5 shows the
                    // banking-frequency tip, 6–10 shows the combo tip and the rest show BANK. With
                    // a stack of 5 the roll covers 0–14, so BANK has 4 chances in 15. With a stack
                    // of 30, BANK has 19 in 30, so bigger stacks mostly see BANK.
                    int numTips = oldStackSize;
                    if (numTips < 15)
                        numTips = 15;
                    switch (rnd.Next(numTips))
                    {
                        case 0:
                            // No Message
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                        case 5:
                            gameHUD.ShowHudMessage("Tip: Don't bank too often!", MyPlayer.JustBanked);
                            break;
                        case 6:
                        case 7:
                        case 8:
                            gameHUD.ShowHudMessage("Tip: Banking resets you combo", MyPlayer.JustBanked);
                            break;
                        case 9:
                        case 10:
                            gameHUD.ShowHudMessage("Tip: Banking resets you combo", MyPlayer.JustBanked);
                            break;
                        default:
                            gameHUD.ShowHudMessage("BANK", MyPlayer.JustBanked);
                            break;
                    }
                }
                else
                {
                    gameHUD.ShowHudMessage("BANK", MyPlayer.JustBanked);
                }
                myAudioSystem.PlaySound((int)SOUNDS.BANK);
            }
            if (MyPlayer.MinSpeedMsg)
            {
                gameHUD.ShowHudMessage("Min Speed", Color.Orange, 1.250, true);
            }
            if (MyPlayer.MaxSpeedMsg)
            {
                gameHUD.ShowHudMessage("Max Speed", Color.Orange, 1.250, true);
            }

            // Fresh data is fetched only while music plays; otherwise the audio system gets the
            // last data fetched.
            if (MediaPlayer.State == MediaState.Playing)
            {

                MediaPlayer.GetVisualizationData(visualizationData);
            }
            myAudioSystem.Update(visualizationData);

            // Let Other Avatars Move
            for (i = 0; i < RandomAvatars.Count; i++)
            {
                RandomAvatars[i].Update(gameTime);
                // Once 10 behind the player, an avatar jumps 100 to 124 units forward and picks an
                // idle animation from the crowd rating.
                if (RandomAvatars[i].TranslatePosition.Z < MyPlayer.Position.Z - 10)
                {
                    RandomAvatars[i].TranslatePosition.Z += rnd.Next(100, 125);
                    RandomAvatars[i].SetIdleAnimation(MyPlayer.CrowdRating);
                }
            }

            // Both tempo objects sit 3.25 ahead of the player, one on each side.
            leftTempo.Update(gameTime, new Vector3(-7.25f, 1f, MyPlayer.Position.Z + 3.25f));
            rightTempo.Update(gameTime, new Vector3(7.25f, 1f, MyPlayer.Position.Z + 3.25f));

            for (i = 0; i < CollectibleItems.Count; i++)
            {
                CollectibleItems[i].Update(gameTime);

                // Player and item are both tested with radius 0.5.
                if (gameLogic.CheckCollision(MyPlayer.Position, 0.5f, CollectibleItems[i].ItemPosition, 0.5f))
                {
                    // Re-read for each pickup, so several pickups in one frame each compare
                    // against the stack as it was just before that pickup.
                    oldStackSize = MyPlayer.StackSize;
                    int oldCol = MyPlayer.StackColour;

                    // Collect It;
                    MyPlayer.CollectItem(CollectibleItems[i].ItemColour, gameTime);
                    gameLogic.RemoveItem(CollectibleItems[i].ItemColour);

                    gameHUD.ShowComboMessage(MyPlayer.StackSize, CollectibleItems[i].ItemColour);

                    if ((CollectibleItems[i].ItemColour == (int)COLOUR.GREY) && (currentLevel.ID < 3))
                    {
                        gameHUD.ShowHudMessage("Tip: Avoid greys!", CollectibleItems[i].ItemColour);
                    }

                    if (oldCol != MyPlayer.StackColour)
                    {
                        // The combo tip appears only when the stack colour changed from a real
                        // colour, the new item is not grey, and the level ID is 0 to 2. Rolls work
                        // as in the bank tip: 0 shows nothing, 1–5 and 6–8 show the two tips, and
                        // 9 or above shows the lost-combo line.
                        if ((oldCol != (int)COLOUR.NONE) && CollectibleItems[i].ItemColour != (int)COLOUR.GREY && (currentLevel.ID == 0 || currentLevel.ID == 1 || currentLevel.ID == 2))
                        {
                            // Broken A Combo
                            int numTips = oldStackSize;
                            if (numTips < 15)
                                numTips = 15;
                            switch (rnd.Next(numTips))
                            {
                                case 0:
                                    // No message
                                    break;
                                case 1:
                                case 2:
                                case 3:
                                case 4:
                                case 5:
                                    gameHUD.ShowHudMessage("Tip: Combos must be the same colour", CollectibleItems[i].ItemColour);
                                    break;
                                case 6:
                                case 7:
                                case 8:
                                    gameHUD.ShowHudMessage("Tip: Stick to the same colour or bank", CollectibleItems[i].ItemColour);
                                    break;
                                default:
                                    gameHUD.ShowHudMessage("You just lost your combo!", CollectibleItems[i].ItemColour);
                                    break;
                            }
                        }
                    }
                    switch (CollectibleItems[i].ItemColour)
                    {
                        case (int)COLOUR.BLUE:
                            myAudioSystem.PlaySound((int)SOUNDS.BLUEPICKUP);
                            break;
                        case (int)COLOUR.GREEN:
                            myAudioSystem.PlaySound((int)SOUNDS.GREENPICKUP);
                            break;
                        case (int)COLOUR.RED:
                            myAudioSystem.PlaySound((int)SOUNDS.REDPICKUP);
                            break;
                        case (int)COLOUR.GREY:
                            myAudioSystem.PlaySound((int)SOUNDS.GREYPICKUP);
                            break;
                        case (int)COLOUR.YELLOW:
                            myAudioSystem.PlaySound((int)SOUNDS.YELLOWPICKUP);
                            break;
                        default:
                            break;
                    }

                    // Throws 4 to 7 pieces from the midpoint between item and player. Scales run
                    // 0.2, 0.19 and so on down to 0.14. Forward speed is 1.6 to 2.3 plus the
                    // player's EffectiveVelocity / 15, so the pieces carry on ahead.
                    int NumStackAdds = rnd.Next(4, 8);
                    for (int j = 0; j < NumStackAdds; j++)
                    {
                        if (CollectedItems.Count < CollectedItems.Capacity)
                        {
                            CollectibleItem tempstack = new CollectibleItem(this.Game);
                            tempstack.Initialize((CollectibleItems[i].ItemPosition + MyPlayer.Position) / 2);
                            tempstack.ItemColour = CollectibleItems[i].ItemColour;

                            tempstack.ItemScale = 0.2f - (j * 0.01f);
                            tempstack.ItemPosition.X += rnd.Next(-8, 8) / 50f;
                            tempstack.ItemPosition.Y += rnd.Next(10, 100) / 100f;
                            tempstack.Velocity = new Vector3(rnd.Next(-25, 25) / 30f, rnd.Next(-5, 20) / 60f, rnd.Next(16, 24) / 10f + (MyPlayer.EffectiveVelocity / 15f));
                            CollectedItems.Add(tempstack);
                        }
                    }

                    // The collected item is removed in place; the index steps back so the next
                    // item is not skipped.
                    CollectibleItems.RemoveAt(i);
                    i--;
                }
                else
                {
                    // An item more than 10 behind the player counts as missed. Missing one in the
                    // stack's colour lowers the crowd rating by 0.025 while the rating is above
                    // -0.75.
                    if (CollectibleItems[i].ItemPosition.Z < MyPlayer.Position.Z - 10)
                    {
                        if (CollectibleItems[i].ItemColour == MyPlayer.StackColour && MyPlayer.CrowdRating > -0.75f)
                            MyPlayer.CrowdRating -= 0.025f;
                        gameLogic.RemoveItem(CollectibleItems[i].ItemColour);
                        CollectibleItems.RemoveAt(i);
                        i--;
                    }
                }
            }

            for (i = 0; i < CollectedItems.Count; i++)
            {
                CollectedItems[i].Update(gameTime);
                if (CollectedItems[i].ItemScale > 0f)
                {
                    // Scale drops by half the elapsed seconds each frame, so a piece starting at
                    // 0.2 lasts 0.4 seconds. Its vertical speed falls by 2 per second squared.
                    CollectedItems[i].ItemScale -= (float)(gameTime.ElapsedGameTime.TotalSeconds / 2f);
                    CollectedItems[i].Velocity.Y -= (float)(gameTime.ElapsedGameTime.TotalSeconds * 2);
                    // Pieces are also dropped once they fall 5 behind the player.
                    if (CollectedItems[i].ItemPosition.Z < MyPlayer.Position.Z - 5)
                    {
                        CollectedItems.RemoveAt(i);
                        i--;
                    }
                }
                else
                {
                    CollectedItems.RemoveAt(i);
                    i--;
                }
            }

            for (i = 0; i < GameGround.Count; i++)
            {
                GameGround[i].Update(gameTime);
                if (GameGround[i].Position.Z < MyPlayer.Position.Z - 100)
                {
                    GameGround[i].Position.Z += GameGround.Count * 100;
                }
            }

            // A box 10 behind is replaced by one Count × 50 further on. With five boxes, a box at
            // Z 0 is replaced at 250. Because i is not stepped back, the box that moves into slot
            // i is checked on the next frame.
            for (i = 0; i < GroundSkyBoxes.Count; i++)
            {
                if (GroundSkyBoxes[i].Position.Z < MyPlayer.Position.Z - 10)
                {
                    float newZ = GroundSkyBoxes[i].Position.Z + GroundSkyBoxes.Count * 50;
                    GroundSkyBoxes.RemoveAt(i);
                    AddGroundBox(newZ, 50f);
                }
            }

            // Spawn timing is per stage: SpawnRate is a number of seconds since the last spawn
            // that created an item.
            if (gameTime.TotalGameTime - PreviousSpawnTime >= TimeSpan.FromSeconds(currentLevel.Stages[currentStage].SpawnRate))
            {
                SpawnCollectibleItem(gameTime);
            }

            // Only the next stage's start time is checked, so at most one stage advances per
            // frame. The custom level re-tunes each new stage from the music.
            if (currentStage < currentLevel.Stages.Count - 1)
            {
                if (gameTime.TotalGameTime - LeveLStartTime >= currentLevel.Stages[currentStage + 1].StartTime)
                {
                    currentStage += 1;
                    if (currentLevel.ID == (int)LEVELID.CUSTOM)
                    {
                        AdjustStage();
                    }
                }
            }
            // On the final frame the stack is banked, vibration is set to zero, and the HUD,
            // camera and base update are skipped.
            if (gameTime.TotalGameTime - LeveLStartTime >= currentLevel.TotalTime)
            {
                MyPlayer.Bank();
                MyPlayer.SetVibrate(gameTime, 0f, 0);
                return (int)STATE.GAMEOVER; // Exit Level Gameplay
            }
            else
            {
                // The remaining time passed to the HUD is TotalTime − (now − LeveLStartTime).
                gameHUD.Update(gameTime, MyPlayer.StackPoints, MyPlayer.StackColour, MyPlayer.Points,
                                (int)MyPlayer.EffectiveVelocity, currentLevel.TotalTime - gameTime.TotalGameTime + LeveLStartTime
                                );
                SetViewTarget(MyPlayer.Position, false);
                base.Update(gameTime);
                return (int)STATE.GAME; // Stay in Level
            }
        }
        #endregion
        public GameLoop(Game game) : base(game) { }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool SetPlayerAvatar(Avatar newAvatar)
        {
            MyPlayer.SetAvatar(newAvatar);
            return true;
        }

        public void SetPosition(Vector3 NewPosition)
        {
            // world is shared by every 3D draw, so this moves the whole scene.
            world.Translation = NewPosition;
        }

        /// <summary>
        /// The X rotation and axis-angle factors both use angle 0, so cameraRotation ends up as a
        /// rotation about Y alone. A velocity of (0, 1) gives atan2(0, 1) + pi = pi, which is a
        /// half-turn.
        /// </summary>
        public void SetRotation(Vector2 Velocity)
        {
            float angle = (float)Math.Atan2(
                Velocity.X,
                Velocity.Y) + (float)Math.PI;
            cameraRotation.Forward.Normalize();
            cameraRotation = Matrix.CreateRotationX(0) *
                           Matrix.CreateRotationY(angle) *
                           Matrix.CreateFromAxisAngle(cameraRotation.Forward, 0);
        }

        /// <summary>
        /// Without rotate, the camera sits 3 behind the target and 1.76 + (h − 1.4)/2 up, where h
        /// is the avatar height. It looks at a point 1 ahead and 1 + (h − 1.4)/5 up. For h = 1.8
        /// that gives a camera height of 1.96 and a look height of 1.08, so taller avatars raise
        /// both.
        /// </summary>
        public void SetViewTarget(Vector3 NewPosition, bool rotate)
        {
            Vector3 VectorOffSet;
            if (rotate)
                VectorOffSet = Vector3.Transform(new Vector3(0, 1, -0.05f), cameraRotation);
            else
                VectorOffSet = new Vector3(0f, 1.76f + ((MyPlayer.AvatarHeight() - 1.4f) / 2f), -3f);
            CameraPosition = NewPosition + VectorOffSet;
            Vector3 ViewingPosition = new Vector3(NewPosition.X, 1f + ((MyPlayer.AvatarHeight() - 1.4f) / 5f), NewPosition.Z + 1f);

            view = Matrix.CreateLookAt(CameraPosition, ViewingPosition, Vector3.Up);
        }

        public int GetCurrentScore()
        {
            return MyPlayer.Points;
        }

        /// <summary>
        /// The level is kept by reference. AdjustStage rewrites fields of its stages in place, so
        /// those changes remain on the Level object after the run.
        /// </summary>
        public void SetLevel(Level level)
        {
            currentLevel = level;
        }

        /// <summary>
        /// Reads currentLevel, so SetLevel must come first. currentStage is reset before the
        /// opening spawns because they read the stage's colour counts.
        /// </summary>
        public void InitiateLevel(GameTime gameTime, PlayerIndex NewPlayerIndex, Texture2D bg, Texture2D ground)
        {
            int i = 0;
            gameHUD.Refresh(gameTime, currentLevel.DarkText);

            for (i = 0; i < RandomAvatars.Count; i++)
            {
                if (rnd.Next(2) >= 1)
                {
                    // Crowd avatars go on either side at X ±5, turned a quarter-turn each way to
                    // face the track.
                    RandomAvatars[i].TranslatePosition.X = -5;
                    RandomAvatars[i].Rotation = (float)Math.PI / 2;
                }
                else
                {
                    RandomAvatars[i].TranslatePosition.X = 5;
                    RandomAvatars[i].Rotation = 3 * (float)Math.PI / 2;

                }
                // Avatar i starts between (i+1)×30 and (i+2)×30 ahead, so avatar 0 starts at 30–59
                // and avatar 9 at 300–329.
                RandomAvatars[i].TranslatePosition.Z = rnd.Next((i + 1) * 30, (i + 2) * 30);
            }

            LeveLStartTime = gameTime.TotalGameTime;
            currentStage = 0;
            CollectibleItems.Clear();
            CollectedItems.Clear();

            // The colour counters are reset before the opening spawns add to them again.
            gameLogic.Reset();

            // Four opening rows at fixed distances, so items appear before the spawn timer first
            // fires.
            SpawnCollectibleItem(gameTime, 35f);
            SpawnCollectibleItem(gameTime, 55f);
            SpawnCollectibleItem(gameTime, 70f);
            SpawnCollectibleItem(gameTime, 85f);
            // The player is returned to the origin, matching the tile and ground-box layouts
            // rebuilt below, which also start at Z 0.
            MyPlayer.Position = Vector3.Zero;
            MyPlayer.ResetPlayer(NewPlayerIndex);
            MyPlayerIndex = NewPlayerIndex;
            gameHUD.ShowHudMessage("Start!", Color.Orange, 3.5, true);

            for (i = 0; i < GameGround.Count; i++)
            {
                GameGround[i].itemColour = currentLevel.GroundCol;
                GameGround[i].Position.Z = i * 100;
            }

            texBackground = bg;
            skybox.ApplyTexture(texBackground);
            texGround = ground;

            GroundSkyBoxes.Clear();

            // The ground boxes must be built after texGround is set, because AddGroundBox applies
            // it. Five boxes of size 50 sit at Z 0, 50, 100, 150 and 200.
            for (i = 0; i < 5; i++)
            {
                AddGroundBox(i * 50, 50f);
            }
            leftTempo.SetNewColor(currentLevel.GroundCol);
            rightTempo.SetNewColor(currentLevel.GroundCol);

            ChangeFogColor();
        }

        /// <summary>
        /// Y = -size places the box below the ground plane. Each new box is appended to
        /// GroundSkyBoxes.
        /// </summary>
        private void AddGroundBox(float z, float size)
        {
            Skybox tempCube = new Skybox(skyboxWind, Game.Content);
            tempCube.Position = Vector3.Zero;
            tempCube.Position.Z = z;
            tempCube.Position.Y = -size;
            tempCube.SetSize(size);
            tempCube.ApplyTexture(texGround);
            GroundSkyBoxes.Add(tempCube);
        }

        // Music Stuff
        private void AdjustStage()
        {
            if (MediaPlayer.State == MediaState.Playing)
            {
                int i;
                float value = 0f;

                // The frequency sum is taken twice, so value is double the sum and avg below is
                // twice the mean frequency.
                for (i = 0; i < visualizationData.Frequencies.Count; i++)
                    value += visualizationData.Frequencies[i];

                for (i = 0; i < visualizationData.Frequencies.Count; i++)
                    value += visualizationData.Frequencies[i];

                float whopping = 0;
                // Each sample above 0.6 adds (sample − 0.6) / 125 to the loudness boost.
                for (i = 0; i < visualizationData.Samples.Count; i++)
                {
                    if (visualizationData.Samples[i] > 0.6f)
                        whopping += (visualizationData.Samples[i] - 0.6f) / 125;
                }

                float avg = value / (visualizationData.Frequencies.Count) + whopping;
                if (avg > 1)
                    avg = 1f;
                // temp is Difficulty / 4. temp2 is avg − 0.3, floored at -0.05, multiplied by 17
                // and then clamped to the range -0.3 to 1.6. For example, avg 0.35 gives 0.05 × 17
                // = 0.85.
                float temp = currentLevel.Difficulty / 4f;
                float temp2 = avg - 0.3f;
                if (temp2 < -0.05f)
                    temp2 = -0.05f;
                temp2 *= 17;
                if (temp2 < -0.3f)
                    temp2 = -0.3f;
                if (temp2 > 1.6f)
                    temp2 = 1.6f;

                // At Difficulty 2 with avg 0.35, newspeed is 0.7 + 0.425 + 0.85 = 1.975.
                float newspeed = 0.7f + (temp * 0.85f) + temp2;

                // A jump of more than 0.25 is smoothed by blending three parts new to one part
                // old. An old speed of 1.0 and a new one of 1.975 become (5.925 + 1) / 4 ≈ 1.73.
                if (currentLevel.Stages[currentStage].SpeedModifier - newspeed < -0.25 || currentLevel.Stages[currentStage].SpeedModifier - newspeed > 0.25)
                    currentLevel.Stages[currentStage].SpeedModifier = ((newspeed * 3) + currentLevel.Stages[currentStage].SpeedModifier) / 4;
                else
                    currentLevel.Stages[currentStage].SpeedModifier = newspeed;

                int totalRed = 0;
                int totalGreen = 0;
                int totalBlue = 0;
                int totalYellow = 0;
                int totalGrey = 0;
                int totalWhite = 0;
                int totalGreyItems;
                value = 0;
                // value now sums the signed samples for avgSample, while the bands use magnitudes:
                // 0.02–0.15 counts as grey and 0.20–0.50 as white.
                for (i = 0; i < visualizationData.Samples.Count; i++)
                {
                    value += visualizationData.Samples[i];
                    float sample = visualizationData.Samples[i];
                    if (sample < 0)
                        sample = -sample;
                    if (sample > 0.02f && sample < 0.15f)
                        totalGrey += 1;
                    if (sample > 0.20f && sample < 0.50f)
                        totalWhite += 1;
                }
                float avgSample = value / visualizationData.Samples.Count;

                totalGreyItems = (255 - totalGrey - totalWhite) / 8;

                // The background picks which two colours are used, fed by the grey and white band
                // counts. Each count is 1 + band / (15 − Difficulty), so a band of 60 at
                // Difficulty 3 gives 1 + 60/12 = 6. Unlisted backgrounds leave every colour at
                // zero.
                switch (currentLevel.BackgroundTexId)
                {
                    case 2:
                        totalGreen = 1 + totalGrey / (15 - currentLevel.Difficulty);
                        totalYellow = 1 + totalWhite / (15 - currentLevel.Difficulty);
                        break;
                    case 3:
                        totalGreen = 1 + totalGrey / (15 - currentLevel.Difficulty);
                        totalRed = 1 + totalWhite / (15 - currentLevel.Difficulty);
                        break;
                    case 4:
                        totalBlue = 1 + totalGrey / (15 - currentLevel.Difficulty);
                        totalRed = 1 + totalWhite / (15 - currentLevel.Difficulty);
                        break;
                    case 5:
                        totalGreen = 1 + totalGrey / (15 - currentLevel.Difficulty);
                        totalRed = 1 + totalWhite / (15 - currentLevel.Difficulty);
                        break;
                    case 0:
                        totalYellow = 1 + totalGrey / (15 - currentLevel.Difficulty);
                        totalBlue = 1 + totalWhite / (15 - currentLevel.Difficulty);
                        break;
                    case 1:
                        totalGreen = 1 + totalGrey / (15 - currentLevel.Difficulty);
                        totalBlue = 1 + totalWhite / (15 - currentLevel.Difficulty);
                        break;
                    default:
                        break;
                }
                float totalRed2 = totalRed;
                float totalYellow2 = totalYellow;
                float totalGreen2 = totalGreen;
                float totalBlue2 = totalBlue;
                // Colour counts grow by 1.25 per round while more than 5 grey items remain, with
                // grey recomputed as (255 − colour total) / 8 and truncated. The loop stops once
                // the scaled total passes 207.
                while (totalGreyItems > 5)
                {
                    totalRed2 *= 1.25f;
                    totalYellow2 *= 1.25f;
                    totalGreen2 *= 1.25f;
                    totalBlue2 *= 1.25f;
                    totalGreyItems = (int)((255 - totalRed2 - totalYellow2 - totalGreen2 - totalBlue2) / 8);
                    totalRed = (int)totalRed2;
                    totalGreen = (int)totalGreen2;
                    totalYellow = (int)totalYellow2;
                    totalBlue = (int)totalBlue2;
                }
                // Grey items are then capped at half the coloured total.
                if (totalGreyItems > (totalGreen + totalRed + totalYellow + totalBlue) / 2)
                    totalGreyItems = (totalGreen + totalRed + totalYellow + totalBlue) / 2;

                // The spawn interval shortens with difficulty, with a lower mean sample and with a
                // higher avg. It is floored at 0.2 + (1 − temp)/4.25 and then at 0.2. At
                // Difficulty 2 with avg 0.6 and avgSample 0, the formula gives 1.15 − 0.25 − 0.25
                // − 0.6 = 0.05, which is raised to about 0.318 seconds.
                float temp2b = (1.15f) - (temp / 2f) - ((1 - avgSample) / 4) - ((avg - 0.4f) * 3);
                if (temp2b < (0.2f + ((1f - temp) / 4.25f)))
                    temp2b = 0.2f + ((1f - temp) / 4.25f);
                if (temp2b < 0.2f)
                    temp2b = 0.2f;
                currentLevel.Stages[currentStage].SpawnRate = temp2b;
                currentLevel.Stages[currentStage].RedCount = totalRed;
                currentLevel.Stages[currentStage].GreenCount = totalGreen;
                currentLevel.Stages[currentStage].BlueCount = totalBlue;
                currentLevel.Stages[currentStage].YellowCount = totalYellow;
                currentLevel.Stages[currentStage].GreyCount = totalGreyItems;
            }
        }

        /// <summary>
        /// Sets the fog colour of the item effect from the background ID. Unlisted IDs keep the
        /// previous colour, and the ground effect has no fog, so it is unaffected.
        /// </summary>
        private void ChangeFogColor()
        {
            switch (currentLevel.BackgroundTexId)
            {
                case 2:
                    effect.FogColor = Color.Green.ToVector3();
                    break;
                case 3:
                    effect.FogColor = Color.Purple.ToVector3();
                    break;
                case 4:
                    effect.FogColor = Color.Red.ToVector3();
                    break;
                case 5:
                    effect.FogColor = Color.Black.ToVector3();
                    break;
                case 0:
                    effect.FogColor = Color.Gray.ToVector3();
                    break;
                case 1:
                    effect.FogColor = Color.Gray.ToVector3();
                    break;
                default:
                    break;
            }

        }
    }
}
