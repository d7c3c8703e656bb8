/*
 * A named set of Level rounds with a score table, a lock flag and an unlock cost. Initialize must
 * run before other members, since it creates Rounds and Scores. NextRound and NextPlayer step
 * counters that wrap to zero and return false on wrapping, and AddScore adds to a player's stored
 * score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace AvatarHexStackIt
{
    public class Tournament : DrawableGameComponent
    {
        public string Name;
        public int CurrentRound;
        public List<Level> Rounds;
        public HighScoreTable Scores;
        public int CurrentPlayer;
        public bool Locked;
        public int Cost;
        public int ID;

        public Tournament(Game game) : base(game)
        {
        }

        public void Initialize(int id, string name, bool locked, int cost)
        {
            ID = id;

            CurrentRound = 0;

            Rounds = new List<Level>();

            Scores = new HighScoreTable();

            Name = name;

            Locked = locked;

            Cost = cost;
        }

        public void SetScore(int id, int score, string name)
        {
            Scores.SetScore(id, score, name);
        }

        public void ResetScore(int count)
        {
            // Replaces the table rather than clearing it, so holders of the old Scores keep the
            // old values.
            Scores = new HighScoreTable();

            Scores.SetupTable(count);
        }

        public int GetScore(int id)
        {
            return Scores.GetHighScoreValue(id);
        }

        public void AddScore(int id, int score, string name)
        {
            score += GetScore(id);

            Scores.SetScore(id, score, name);
        }

        public int AddRound(Level newRound)
        {
            if (newRound != null) Rounds.Add(newRound);

            return Rounds.Count;
        }

        public bool NextRound()
        {
            CurrentRound++;

            // With three rounds, a call from round 2 moves to 3, resets to 0 and returns false.
            if (CurrentRound >= Rounds.Count)
            {
                CurrentRound = 0;

                return false;
            }

            return true;
        }

        public bool NextPlayer(int max)
        {
            CurrentPlayer++;

            if (CurrentPlayer >= max)
            {
                CurrentPlayer = 0;
                return false;
            }

            return true;
        }

        public Level GetCurrentRound()
        {
            // An empty Rounds list throws here.
            return Rounds[CurrentRound];
        }
    }
}
