/*
 * Holds one stage's start time, speed multiplier, a count for each of five colours and a spawn
 * rate. Initialize copies all eight values in; before that, SpeedModifier is 1.0 and the rest are
 * zero.
 */
using System;

namespace AvatarHexStackIt
{
    public class Stage
    {
        public TimeSpan StartTime;
        public float SpeedModifier = 1.0f;
        public int RedCount;
        public int GreenCount;
        public int BlueCount;
        public int YellowCount;
        public int GreyCount;
        public float SpawnRate;

        public void Initialize(TimeSpan time, float speed, int red, int green, int blue, int yellow, int grey, float rate)
        {
            StartTime = time;
            SpeedModifier = speed;
            RedCount = red;
            BlueCount = blue;
            GreenCount = green;
            YellowCount = yellow;
            GreyCount = grey;
            SpawnRate = rate;
        }
    }
}
