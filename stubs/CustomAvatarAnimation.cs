// Stand-in for the custom avatar animation content type (run and walk) of the Xbox avatar
// system: the data (a name, a length and keyframes), its content reader, and an animation that
// keeps time through the data's length. Nothing is rendered (see Avatars.cs).
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace CustomAvatarAnimation
{
    public class AvatarKeyFrame
    {
        public int Bone;
        public TimeSpan Time;
        public Matrix Transform;
    }

    public class CustomAvatarAnimationData
    {
        public string Name { get; }
        public TimeSpan Length { get; }
        public List<AvatarKeyFrame> Keyframes { get; }

        public CustomAvatarAnimationData(string name, TimeSpan length, List<AvatarKeyFrame> keyframes)
        {
            Name = name;
            Length = length;
            Keyframes = keyframes;
        }
    }

    /// <summary>
    /// Reads: string name, Int64 length ticks, Int32 keyframe count, then per keyframe Int32
    /// bone, Int64 time ticks and a Matrix.
    /// </summary>
    public class CustomAvatarAnimationDataReader : ContentTypeReader<CustomAvatarAnimationData>
    {
        protected override CustomAvatarAnimationData Read(ContentReader input, CustomAvatarAnimationData existingInstance)
        {
            string name = input.ReadString();
            TimeSpan length = TimeSpan.FromTicks(input.ReadInt64());
            int count = input.ReadInt32();
            var keyframes = new List<AvatarKeyFrame>(count);
            for (int i = 0; i < count; i++)
                keyframes.Add(new AvatarKeyFrame { Bone = input.ReadInt32(), Time = TimeSpan.FromTicks(input.ReadInt64()), Transform = input.ReadMatrix() });
            return new CustomAvatarAnimationData(name, length, keyframes);
        }
    }

    public class AvatarCustomAnimation : IAvatarAnimation
    {
        readonly CustomAvatarAnimationData data;
        public TimeSpan Length => data.Length;
        public TimeSpan CurrentPosition { get; private set; }

        public AvatarCustomAnimation(CustomAvatarAnimationData data) { this.data = data; }

        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            CurrentPosition = AvatarAnimation.AdvanceAnimation(CurrentPosition, elapsedAnimationTime, Length, loop);
        }
    }
}
