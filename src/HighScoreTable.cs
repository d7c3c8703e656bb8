/*
 * Keeps one best score and player name per level, with each entry's list position matching its
 * LevelNumber. SetupTable must run first to create the list. SetScore records a new best and grows
 * the list as needed, and Import merges entries loaded elsewhere by level. ReAlign, Validate and
 * SetupTable resize or rebuild the list to a given level count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;

namespace AvatarHexStackIt
{
    public class HighScoreTable
    {
        
        //core component of this class, contains the actual scores :P
        private List<HighScoreItem> Highscores;
        
        //Default constructor
        public HighScoreTable()
        {

        }


        /// <summary>
        /// Builds count placeholder entries for levels 0 to count-1, each named "None" with a zero
        /// score.
        /// </summary>
        public void SetupTable( int count)
        {
            //Create depending on level count
            Highscores = new List<HighScoreItem>();
            for (int i = 0; i < count; i++)
            {
                Highscores.Add(new HighScoreItem());
                Highscores[i].LevelNumber = i;
                Highscores[i].PlayerName = "None";
                Highscores[i].PlayerScore = 0;
            }
        }
        /// <summary>
        /// Rebuilds the list at exactly count entries, moving each existing entry to the slot given
        /// by its LevelNumber. Entries for levels at or past count are dropped, and gaps get new
        /// default items. If two entries share a level, the later one wins.
        /// </summary>
        public void ReAlign(int count)
        {
            int j = 0;
            List<HighScoreItem> HighscoresM = new List<HighScoreItem>();
            for (j = 0; j < count; j++)
            {
                HighscoresM.Add(new HighScoreItem());
            }
            for (j = 0; j < Highscores.Count; j++)
            {
                if (Highscores[j].LevelNumber < count) HighscoresM [Highscores[j].LevelNumber] = Highscores[j];
            }
            Highscores = HighscoresM;


        }
        //get HighscoreItem at index
        public string GetHighScoreName(int index)
        {
            // Indexes past the end give a fallback value rather than throwing.
            if (index < Highscores.Count)
            {
                return Highscores[index].PlayerName;
            }
            else return "Not Found";
        }
        //get HighscoreItem at index
        public int GetHighScoreValue(int index)
        {
            if (index < Highscores.Count)
            {
                return Highscores[index].PlayerScore;
            }
            else return 0;
        }
        //Add a new score to the list
        public bool SetScore(int index, int score, String name)
        {
            //Add levels if missing :P
            while (index >= Highscores.Count)
            {
                // Padding entries score -1, so any real score of 0 or more replaces them. With 3
                // levels, index 5 adds levels 3, 4 and 5.
                HighScoreItem item = new HighScoreItem();
                item.LevelNumber = Highscores.Count;
                item.PlayerName = "Unknown";
                item.PlayerScore = -1;
                Highscores.Add(item);


            }

            // The comparison is strictly greater, so a tie keeps the existing holder.
            if (score > Highscores[index].PlayerScore)
            {
                Highscores[index].PlayerScore = score;
                Highscores[index].PlayerName = name;
                Highscores[index].LevelNumber = index;
                return true;
            }

            else return false;
        }
        //Reset scores if out of sync
        public bool Validate(int Count)
        {
            try
            {
                // A count mismatch returns false and leaves the list as it is.
                if (Highscores.Count == Count)
                    return true; 
                else return false;
            }
            catch
            {
                // Reached when reading Count throws, as when SetupTable has never run. The list is
                // then rebuilt with placeholder entries.
                SetupTable(Count);
                return false;
           
            }
           
        }

        //return count of highscore list
        public int HighScoreCount()
        {
            return Highscores.Count;
        }

        //import new list of sores into the existing list
        public void Import(List<HighScoreItem> newScore, bool HighestOnly)
        {
            // Matches by LevelNumber, not position, and ignores incoming levels with no match.
            // With HighestOnly false, every match is overwritten, even by a lower score.
            for (int i = 0; i < newScore.Count; i++)
            {
                for (int j = 0; j < Highscores.Count; j++)
                {
                    if (Highscores[j].LevelNumber == newScore[i].LevelNumber)
                    {
                        if (!HighestOnly || Highscores[j].PlayerScore < newScore[i].PlayerScore)
                        {
                            Highscores[j].PlayerScore = newScore[i].PlayerScore;
                            Highscores[j].PlayerName = newScore[i].PlayerName;
                        }
                    }


                }

            }
        }

        public List<HighScoreItem> SortHighScores()
        {
            List<HighScoreItem> currentScore = Highscores;
            // A sorted copy: the table keeps its order, as positions are level or player numbers.
            currentScore = currentScore.OrderBy(HighScoreItem => HighScoreItem.PlayerScore).ToList();
            
            return currentScore;
        }
    }
}
