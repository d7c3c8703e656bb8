/*
 * Plays short pickup and bank sound effects at a loudness taken from the current music
 * visualization data, with at most six instances playing at once. Initialize loads the six effects
 * and creates the instance list. The game must then pass visualization data through Update before
 * PlaySound runs, because PlaySound reads that data. Update also disposes of and drops finished
 * instances, which frees slots for new sounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace AvatarHexStackIt
{
    public class AudioSystem : DrawableGameComponent
    {
        /// <summary>
        /// Playing instances. Initialize sets the capacity to 6, and that capacity is the
        /// concurrency limit: PlaySound only adds while Count is below Capacity, so the list never
        /// grows past it.
        /// </summary>
        List<SoundEffectInstance> sndEffects;
        SoundEffect sndBank;
        SoundEffect sndBlue;
        SoundEffect sndRed;
        SoundEffect sndGreen;
        SoundEffect sndYellow;
        SoundEffect sndGrey;
        /// <summary>
        /// PlaySound only checks whether this is above zero. Zero or less stops new sounds from
        /// starting, but the value is never applied as a loudness.
        /// </summary>
        public float sndVolume = 0.5f;

        VisualizationData visData;

        public AudioSystem(Game game)
            : base(game)
        {
            
        }

        public override void Initialize()
        {
            LoadContent();
            sndEffects = new List<SoundEffectInstance>(6);
        }

        public void LoadContent()
        {
            sndBank = Game.Content.Load<SoundEffect>("Audio\\sfx_Bank");
            sndBlue = Game.Content.Load<SoundEffect>("Audio\\sfx_Blue");
            sndRed = Game.Content.Load<SoundEffect>("Audio\\sfx_Red");
            sndGreen = Game.Content.Load<SoundEffect>("Audio\\sfx_Green");
            sndGrey = Game.Content.Load<SoundEffect>("Audio\\sfx_Grey");
            sndYellow = Game.Content.Load<SoundEffect>("Audio\\sfx_Yellow");
        }

        public void Update(VisualizationData data)
        {
            visData = data;
            // Walks backwards so that removing an entry does not shift the indices still to be
            // visited.
            for (int sfx = sndEffects.Count - 1; sfx >= 0; sfx--)
            {
                if (sndEffects[sfx].State == SoundState.Stopped)
                {
                    sndEffects[sfx].Dispose();
                    sndEffects.Remove(sndEffects[sfx]);
                }
            }
        }

        public bool PlaySound(int sound)
        {
            if (sndEffects.Count < sndEffects.Capacity && sndVolume > 0)
            {
                int i = 0;
                float vol = 0;
                for (i = 0; i < visData.Frequencies.Count; i++)
                {
                    vol += visData.Frequencies[i];
                }
                // Averages the band levels and scales by 0.35. Visualization frequencies lie in
                // 0..1, so an average of 0.2 gives 0.07, and the result stays within 0..0.35
                // before the floor below.
                float volume = (vol / visData.Frequencies.Count) * 0.35f;
                if (volume < 0.0125f)
                    volume = 0.0125f;

                SoundEffectInstance sfx = null;
                switch (sound)
                {
                    case (int)SOUNDS.BANK:
                        sfx = sndBank.CreateInstance();
                        break;
                    case (int)SOUNDS.BLUEPICKUP:
                        sfx = sndBlue.CreateInstance();
                        break;
                    case (int)SOUNDS.GREENPICKUP:
                        sfx = sndGreen.CreateInstance();
                        break;
                    case (int)SOUNDS.GREYPICKUP:
                        sfx = sndGrey.CreateInstance();
                        break;
                    case (int)SOUNDS.REDPICKUP:
                        sfx = sndRed.CreateInstance();
                        break;
                    case (int)SOUNDS.YELLOWPICKUP:
                        sfx = sndYellow.CreateInstance();
                        // Yellow plays 2.25 times louder: 0.07 becomes 0.1575, and the largest
                        // base of 0.35 gives 0.7875, still within an instance's 0..1 volume range.
                        volume *= 2.25f;
                        break;
                }
                // A sound code that matches no case leaves sfx null, so nothing plays and false is
                // returned, the same result as a full list or a zero sndVolume.
                if (sfx != null)
                {
                    sfx.Volume = volume;
                    sfx.Play();
                    sndEffects.Add(sfx);
                    return true;
                }
                else return false;
            }
            else return false;
        }
    }
}
