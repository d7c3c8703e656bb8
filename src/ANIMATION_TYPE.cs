/*
 * Names ten animation kinds: standing, three idles, waving, clapping, celebrating, anger, walking
 * and running.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;

namespace AvatarHexStackIt
{
    internal enum ANIMATION_TYPE
    {
        STAND,
        IDLE1,
        IDLE2,
        IDLE3,
        WAVE,
        CLAP,
        CELEBRATE,
        ANGRY,
        WALK,
        RUN
    }
}
