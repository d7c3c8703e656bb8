// Stand-in for the Xbox 360 avatar system (XNA 4.0 AvatarDescription, AvatarRenderer,
// AvatarAnimation). The console's avatar renderer is not rebuilt: descriptions carry a body type
// and height, animations keep time through their length, and the renderer draws nothing.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarBodyType { Female, Male }

    public enum AvatarAnimationPreset
    {
        Stand, Idle, LookAround, Think, TakePicture, Posing, SitTalkBlowKiss,
        Stand3, Celebrate, Clap, Wave, FemaleAngry, MaleAngry,
        FemaleIdleLookAround, FemaleIdleShiftWeight, FemaleIdleCheckNails,
        MaleIdleLookAround, MaleIdleShiftWeight, MaleIdleStretch
    }

    public interface IAvatarAnimation
    {
        TimeSpan Length { get; }
        TimeSpan CurrentPosition { get; }
        void Update(TimeSpan elapsedAnimationTime, bool loop);
    }

    public class AvatarDescription
    {
        public bool IsValid { get; }
        public AvatarBodyType BodyType { get; }
        /// <summary>Height in metres.</summary>
        public float Height { get; }

        AvatarDescription(Random random)
        {
            IsValid = true;
            BodyType = random.Next(2) == 0 ? AvatarBodyType.Female : AvatarBodyType.Male;
            Height = 1.6f + (float)random.NextDouble() * 0.3f;
        }

        public static AvatarDescription CreateRandom() => new AvatarDescription(new Random());

        /// <summary>A gamer's avatar is the same every time it is fetched.</summary>
        public static IAsyncResult BeginGetFromGamer(SignedInGamer gamer, AsyncCallback callback, object state)
        {
            int seed = 0;
            foreach (char c in gamer.Gamertag) seed = seed * 31 + c;
            return AsyncStandIn.Run(() => new AvatarDescription(new Random(seed)), callback, state);
        }

        public static AvatarDescription EndGetFromGamer(IAsyncResult result) => AsyncStandIn.End<AvatarDescription>(result);
    }

    public class AvatarRenderer
    {
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }

        /// <summary>
        /// The description is ignored in this stub, while XNA's renderer builds the avatar it draws
        /// from it.
        /// </summary>
        public AvatarRenderer(AvatarDescription description) { }

        public void Draw(IAvatarAnimation animation) { }
    }

    public class AvatarAnimation : IAvatarAnimation
    {
        public AvatarAnimationPreset Preset { get; }
        /// <summary>
        /// Every preset lasts a fixed two seconds in this stub, whereas XNA's preset animations
        /// each have their own length.
        /// </summary>
        public TimeSpan Length { get; } = TimeSpan.FromSeconds(2);
        public TimeSpan CurrentPosition { get; private set; }

        public AvatarAnimation(AvatarAnimationPreset preset) { Preset = preset; }

        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            CurrentPosition = AdvanceAnimation(CurrentPosition, elapsedAnimationTime, Length, loop);
        }

        internal static TimeSpan AdvanceAnimation(TimeSpan position, TimeSpan elapsed, TimeSpan length, bool loop)
        {
            position += elapsed;
            if (position < length) return position;
            if (!loop || length <= TimeSpan.Zero) return length;
            return TimeSpan.FromTicks(position.Ticks % length.Ticks);
        }
    }
}
