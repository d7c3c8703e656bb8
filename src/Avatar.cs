/*
 * Wraps an avatar as a game component. It builds an AvatarRenderer from a gamer's description or a
 * random one, loads twelve preset animations plus two custom clips, and plays whichever clip
 * CurrentAnimationType selects. Initialize must run first so the clips exist. LoadAvatar or
 * CreateRandomAvatar then sets Loaded, which Draw checks before touching the renderer. Update and
 * Draw pick the same clip, choosing the female or male variant of idle and angry clips from the
 * description's body type.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using CustomAvatarAnimation;

namespace AvatarHexStackIt
{
    public class Avatar : DrawableGameComponent
    {
        /// <summary>
        /// Replaced on every LoadAvatar or CreateRandomAvatar call, even when the new description
        /// turns out invalid.
        /// </summary>
        public AvatarDescription avatarDescription;
        AvatarRenderer avatarRenderer;
        /// <summary>
        /// True only after a valid description has produced a renderer; Draw clears it again if
        /// drawing throws.
        /// </summary>
        public bool Loaded = false;

        /// <summary>
        /// Each clip instance keeps its own playback position, so switching away and back resumes a
        /// clip rather than restarting it.
        /// </summary>
        AvatarAnimation avatarStandAnimation;
        AvatarAnimation avatarMaleIdle1Animation;
        AvatarAnimation avatarMaleIdle2Animation;
        AvatarAnimation avatarMaleIdle3Animation;
        AvatarAnimation avatarFemaleIdle1Animation;
        AvatarAnimation avatarFemaleIdle2Animation;
        AvatarAnimation avatarFemaleIdle3Animation;
        AvatarAnimation avatarMaleAngryAnimation;
        AvatarAnimation avatarFemaleAngryAnimation;
        AvatarAnimation avatarClapAnimation;
        AvatarAnimation avatarCelebrateAnimation;
        AvatarAnimation avatarWaveAnimation;
        AvatarCustomAnimation avatarRunAnimation;
        AvatarCustomAnimation avatarWalkAnimation;

        /// <summary>
        /// Stored as an int cast from ANIMATION_TYPE so SetIdleAnimation can assign raw numbers. A
        /// value matching no case advances nothing in Update and is drawn as the standing clip.
        /// </summary>
        public int CurrentAnimationType;

        /// <summary>
        /// Overwrites the translation part of the world matrix in Draw, so this is an absolute
        /// position rather than an offset.
        /// </summary>
        public Vector3 TranslatePosition;
        /// <summary>
        /// Radians about the Y axis, applied after the caller's world matrix.
        /// </summary>
        public float Rotation;

        public Avatar(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            CurrentAnimationType = (int)ANIMATION_TYPE.STAND;

            // Load our assets now.
            LoadContent();

            TranslatePosition = Vector3.Zero;

            Rotation = 0.0f;
        }

        /// <summary>
        /// This is a new public method rather than an override, so the framework's own LoadContent
        /// call during base.Initialize does not reach it, and Initialize calls it directly. It
        /// needs Game.Content ready, because the run and walk clips are loaded as content assets.
        /// </summary>
        public void LoadContent()
        {
            // Load all 12 animations
            avatarStandAnimation = new AvatarAnimation(AvatarAnimationPreset.Stand3);
            avatarFemaleAngryAnimation = new AvatarAnimation(AvatarAnimationPreset.FemaleAngry);
            avatarMaleAngryAnimation = new AvatarAnimation(AvatarAnimationPreset.MaleAngry);
            avatarMaleIdle1Animation = new AvatarAnimation(AvatarAnimationPreset.MaleIdleLookAround);
            avatarMaleIdle2Animation = new AvatarAnimation(AvatarAnimationPreset.MaleIdleShiftWeight);
            avatarMaleIdle3Animation = new AvatarAnimation(AvatarAnimationPreset.MaleIdleStretch);
            avatarFemaleIdle1Animation = new AvatarAnimation(AvatarAnimationPreset.FemaleIdleLookAround);
            avatarFemaleIdle2Animation = new AvatarAnimation(AvatarAnimationPreset.FemaleIdleShiftWeight);
            avatarFemaleIdle3Animation = new AvatarAnimation(AvatarAnimationPreset.FemaleIdleCheckNails);
            avatarCelebrateAnimation = new AvatarAnimation(AvatarAnimationPreset.Celebrate);
            avatarWaveAnimation = new AvatarAnimation(AvatarAnimationPreset.Wave);
            avatarClapAnimation = new AvatarAnimation(AvatarAnimationPreset.Clap);
            // Custom animations
            CustomAvatarAnimationData runData = this.Game.Content.Load<CustomAvatarAnimationData>("anm_run");
            avatarRunAnimation = new AvatarCustomAnimation(runData);

            CustomAvatarAnimationData walkData = this.Game.Content.Load<CustomAvatarAnimationData>("anm_walk");
            avatarWalkAnimation = new AvatarCustomAnimation(walkData);

        }

        /// <summary>
        /// The result must come from AvatarDescription.BeginGetFromGamer. If the returned
        /// description is not valid, a random avatar is built instead, so this returns false only
        /// when that fallback also fails.
        /// </summary>
        public bool LoadAvatar(IAsyncResult result)
        {
            // Cleared first so Draw stays skipped if EndGetFromGamer throws before a new renderer
            // exists.
            Loaded = false;

            avatarDescription = AvatarDescription.EndGetFromGamer(result);

            if (avatarDescription.IsValid)
            {
                avatarRenderer = new AvatarRenderer(avatarDescription);

                Loaded = true;
            }
            else
            {
                Loaded = CreateRandomAvatar();
            }

            return Loaded;
            
        }

        /// <summary>
        /// When the random description is invalid, any earlier renderer is left in place but
        /// hidden, because Loaded stays false.
        /// </summary>
        public bool CreateRandomAvatar()
        {
            Loaded = false;

            avatarDescription = AvatarDescription.CreateRandom();

            if (avatarDescription.IsValid)
            {
                avatarRenderer = new AvatarRenderer(avatarDescription);

                Loaded = true;
            }

            return Loaded;
        }

        public override void Update(GameTime gameTime)
        {
            // Update does not check Loaded, so the body-type cases can read a null
            // avatarDescription. The catch discards that exception or any other, and base.Update
            // still runs.
            try
            {
                // Only the selected clip advances, by this frame's elapsed time, with looping on.
                switch (CurrentAnimationType)
                {
                    case (int)ANIMATION_TYPE.STAND:
                        avatarStandAnimation.Update(gameTime.ElapsedGameTime, true);
                        break;
                    case (int)ANIMATION_TYPE.IDLE1:
                        if (avatarDescription.BodyType == AvatarBodyType.Female)
                            avatarFemaleIdle1Animation.Update(gameTime.ElapsedGameTime, true);
                        else
                            avatarMaleIdle1Animation.Update(gameTime.ElapsedGameTime, true);
                        break;
                    case (int)ANIMATION_TYPE.IDLE2:
                        if (avatarDescription.BodyType == AvatarBodyType.Female)
                            avatarFemaleIdle2Animation.Update(gameTime.ElapsedGameTime, true);
                        else
                            avatarMaleIdle2Animation.Update(gameTime.ElapsedGameTime, true);

                        break;
                    case (int)ANIMATION_TYPE.IDLE3:
                        if (avatarDescription.BodyType == AvatarBodyType.Female)
                            avatarFemaleIdle3Animation.Update(gameTime.ElapsedGameTime, true);
                        else
                            avatarMaleIdle3Animation.Update(gameTime.ElapsedGameTime, true);

                        break;
                    case (int)ANIMATION_TYPE.ANGRY:
                        if (avatarDescription.BodyType == AvatarBodyType.Female)
                            avatarFemaleAngryAnimation.Update(gameTime.ElapsedGameTime, true);
                        else
                            avatarMaleAngryAnimation.Update(gameTime.ElapsedGameTime, true);
                        break;
                    case (int)ANIMATION_TYPE.WAVE:
                        avatarWaveAnimation.Update(gameTime.ElapsedGameTime, true);
                        break;
                    case (int)ANIMATION_TYPE.CELEBRATE:
                        avatarCelebrateAnimation.Update(gameTime.ElapsedGameTime, true);
                        break;
                    case (int)ANIMATION_TYPE.CLAP:
                        avatarClapAnimation.Update(gameTime.ElapsedGameTime, true);
                        break;
                    case (int)ANIMATION_TYPE.RUN:
                        avatarRunAnimation.Update(gameTime.ElapsedGameTime, true);
                        break;
                    case (int)ANIMATION_TYPE.WALK:
                        avatarWalkAnimation.Update(gameTime.ElapsedGameTime, true);
                        break;
                        

                }
            }
            catch { }
            
            base.Update(gameTime);
        }

        /// <summary>
        /// Requests an idle animation from one of the available options, randomly.
        /// </summary>
        /// <param name="Happiness">Value up to 1 where 1 is really happy and negative values are pretty unhappy.</param>
        public void SetIdleAnimation(float Happiness)
        {
            Random randnum = new Random();
            // Gives 0 to 2. This default survives only for NaN, since every band below covers the
            // rest of the float range and all comparisons with NaN are false.
            int res = randnum.Next(0, 3);

            if (Happiness <= -0.5f) res = 7;
            // Next(4) gives 0 to 3, so half the time the result is 7 and otherwise it is 0 to 2.
            if (Happiness > -0.5f && Happiness < 0.0f)
            {
                int unsure = randnum.Next(4);
                if (unsure < 2)
                    res = 7;
                else
                    res = randnum.Next(0, 3);
            }
            // Next(5) gives 0 to 4, so 2 calls in 5 give 4 and the rest give 1 or 2.
            if (Happiness >= 0.0f && Happiness < 0.15f)
            {
                int unsure = randnum.Next(5);
                if (unsure < 2)
                    res = 4;
                else
                    res = randnum.Next(1, 3);
            }
            // The upper bound of Next is exclusive. For example, 0.2 gives 2, 3 or 4; 0.5 always
            // gives 4; 0.7 gives 4 or 5; and 0.95 always gives 5.
            if (Happiness >= 0.15f && Happiness < 0.25f)
            { res = randnum.Next(2, 5); }
            if (Happiness >= 0.25f && Happiness < 0.35f)
            { res = randnum.Next(3, 5); }
            if (Happiness >= 0.35f && Happiness < 0.6f)
            { res = randnum.Next(4, 5); }
            if (Happiness >= 0.6f && Happiness < 0.9f)
            { res = randnum.Next(4, 6); }
            if (Happiness >= 0.9f && Happiness < 0.975f)
            { res = randnum.Next(5, 6); }
            if (Happiness >= 0.975f) 
            { res = 6; }

            CurrentAnimationType = res;
        }

        public void Draw(GameTime gameTime, Matrix world, Matrix view, Matrix projection)
        {
            Draw(world, view, projection);
        }

        /// <summary>
        /// Any exception while drawing clears Loaded, so later calls draw nothing until LoadAvatar
        /// or CreateRandomAvatar succeeds again.
        /// </summary>
        public void Draw(Matrix world, Matrix view, Matrix projection)
        {
            if (Loaded == true)
            {
                try
                {
                    // With XNA's row-vector matrices, the caller's world transform is applied
                    // first and the Y rotation second, about the origin.
                    Matrix myWorld = world * Matrix.CreateRotationY(Rotation);

                    // Any translation in world is discarded. A world of CreateTranslation(5, 0, 0)
                    // with TranslatePosition at zero still draws the avatar at the origin.
                    myWorld.Translation = TranslatePosition;
                    avatarRenderer.World = myWorld;

                    avatarRenderer.View = view;
                    avatarRenderer.Projection = projection;

                    switch (CurrentAnimationType)
                    {
                        case (int)ANIMATION_TYPE.STAND:
                            avatarRenderer.Draw(avatarStandAnimation);
                            break;
                        case (int)ANIMATION_TYPE.IDLE1:
                            if (avatarDescription.BodyType == AvatarBodyType.Female)
                                avatarRenderer.Draw(avatarFemaleIdle1Animation);
                            else
                                avatarRenderer.Draw(avatarMaleIdle1Animation);

                            break;
                        case (int)ANIMATION_TYPE.IDLE2:
                            if (avatarDescription.BodyType == AvatarBodyType.Female)
                                avatarRenderer.Draw(avatarFemaleIdle2Animation);
                            else
                                avatarRenderer.Draw(avatarMaleIdle2Animation);

                            break;
                        case (int)ANIMATION_TYPE.IDLE3:
                            if (avatarDescription.BodyType == AvatarBodyType.Female)
                                avatarRenderer.Draw(avatarFemaleIdle3Animation);
                            else
                                avatarRenderer.Draw(avatarMaleIdle3Animation);

                            break;
                        case (int)ANIMATION_TYPE.ANGRY:
                            if (avatarDescription.BodyType == AvatarBodyType.Female)
                                avatarRenderer.Draw(avatarFemaleAngryAnimation);
                            else
                                avatarRenderer.Draw(avatarMaleAngryAnimation);
                            break;
                        case (int)ANIMATION_TYPE.WAVE:
                            avatarRenderer.Draw(avatarWaveAnimation);
                            break;
                        case (int)ANIMATION_TYPE.CELEBRATE:
                            avatarRenderer.Draw(avatarCelebrateAnimation);
                            break;
                        case (int)ANIMATION_TYPE.CLAP:
                            avatarRenderer.Draw(avatarClapAnimation);
                            break;
                        case (int)ANIMATION_TYPE.RUN:
                            avatarRenderer.Draw(avatarRunAnimation);
                            break;
                        case (int)ANIMATION_TYPE.WALK:
                            avatarRenderer.Draw(avatarWalkAnimation);
                            break;
                        default:
                            avatarRenderer.Draw(avatarStandAnimation);
                            break;
                    }
                }
                catch { this.Loaded = false; }
            }
        }
    }
}
