using System.Collections.Generic;

namespace AvatarHexStackIt
{
	// class for the overall saving of data.
	public class SaveData
	{
		/// <summary>
		/// Serialized by XmlSerializer, so fields must stay public and a parameterless constructor
		/// is required.
		/// </summary>
		public List<HighScoreItem> HighScoreDetails;
		
		public List<string> PlayerNames;

		public List<int> LevelsUnlocked;

        public List<int> TournamentsUnlocked;

		public int userBackground;
		
		public int userMusic;
		
		public int userMusicVolume;
		
		public int userSfxVolume;
		
		public int userDifficulty;

		public int userMoney;

        public int userRuns;
		
		// Constructor to set the default values.
		public SaveData()
		{
			// Lists are created here so a fresh save or one missing elements never leaves them
			// null; PlayerNames is not initialized.
			HighScoreDetails = new List<HighScoreItem>();
			userSfxVolume = 5;
			userMusicVolume = 7;
			userDifficulty = 1;
			userMoney = 0;
			LevelsUnlocked = new List<int>();

            TournamentsUnlocked = new List<int>();

            userRuns = 0;
		}
	}

	// class for the saving of the high scores.
	public class HighScoreItem
	{
		/// <summary>
		/// Field initializers act as defaults for new entries and for values absent from a loaded
		/// file.
		/// </summary>
		public string PlayerName = "Hex Champion";
		
		public int PlayerScore = 1000;
		
		// The number of the level that the score was obtained on.
		public int LevelNumber = 0; 
	}
}
