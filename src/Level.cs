/*
 * Holds one level's settings and its ordered list of stages. Initialize sets every field and
 * creates an empty stage list, so it must be called before AddStage; calling it again discards any
 * stages already added.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;




namespace AvatarHexStackIt
{
    // Level is a list of stages
    public class Level
    {
        public int ID;
        public TimeSpan TotalTime;
        public List<Stage> Stages;
        public string LevelName;
        public int LevelSong;
        public int Difficulty;
        public int BackgroundTexId, GroundTexId;
        public Color GroundCol;
        public bool DarkText;

        public bool Locked;
        public int Cost;




        public void Initialize(int id, TimeSpan time, string name, int song, bool txt, int difficulty, Color grnd, int background, int ground, bool locked, int cost)
        {
            ID = id;
            TotalTime = time;
            LevelName = name;
            LevelSong = song;
            BackgroundTexId = background;
            GroundCol = grnd;
            DarkText = txt;
            Difficulty = difficulty;
            GroundTexId = ground;
            Locked = locked;
            Cost = cost;
            Stages = new List<Stage>();
        }

        /// <summary>
        /// Builds and appends a stage, then returns the new count, which is the new stage's
        /// position counting from 1; the first stage added returns 1.
        /// </summary>
        public int AddStage(TimeSpan StartTime, float speed, int red, int green, int blue, int yellow,int grey, float rate)
        {
            Stage newstage = new Stage();
            newstage.Initialize(StartTime, speed, red, green, blue, yellow, grey, rate);
            Stages.Add(newstage);
            return Stages.Count;
        }
        

    }








    

}
