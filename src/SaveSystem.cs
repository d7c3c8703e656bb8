/*
 * Keeps the player's save data (high scores, unlocked level and tournament ids, money, run count)
 * in memory and reads and writes it as XML in a storage container through the asynchronous
 * StorageDevice API. The first Load goes through RequestStorageDevice: the device selector, then
 * opening the container, then reading any existing file and writing it straight back. Later Load
 * and Save calls run LoadGameData or SaveGameData on a new thread that opens the same container
 * again. Progress is reported through the public Saving, Enabled and gotStorage flags, which are
 * written from selector callbacks and worker threads as well as the caller's thread; Load refuses
 * to start while Saving is true.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using System.Threading;

namespace AvatarHexStackIt
{
    class SaveSystem
    {
        /// <summary>
        /// Set by the selector callback; null makes the save and load workers skip all storage
        /// work.
        /// </summary>
        StorageDevice storageDevice;

        /// <summary>
        /// True while a selector, load or save is in progress; Load returns false without acting
        /// while it is set.
        /// </summary>
        public bool Saving;
        /// <summary>
        /// Cleared when the selector is cancelled, the first container open fails, or the device is
        /// found disconnected.
        /// </summary>
        public bool Enabled;
        /// <summary>
        /// True once a container has been opened from the selector; while false, Load shows the
        /// selector instead of loading.
        /// </summary>
        public bool gotStorage = false;

        /// <summary>
        /// Replaced by Initialise and by a successful deserialise in LoadFile; every other method
        /// edits this object in place.
        /// </summary>
        SaveData saveData;

        Thread savingDataThread;

        public SaveSystem()
        {
        }

        /// <summary>
        /// Must run before any getter or setter, since saveData is null until here.
        /// </summary>
        public void Initialise()
        {
            Saving = false;
            Enabled = true;
            saveData = new SaveData();
        }

        /// <summary>
        /// Blocks the caller for 500 ms and then returns gotStorage as it stands, so the result is
        /// true only if a device was picked and the container opened and loaded within that time; a
        /// selector still open gives false while its callbacks finish later.
        /// </summary>
        public bool RequestStorageDevice()
        {
            Saving = true;
            gotStorage = false;

            try
            {
                StorageDevice.BeginShowSelector(result =>
                {
                    // Get the selected storage device and store it in the variable.
                    storageDevice = StorageDevice.EndShowSelector(result);

                    // If the user didn't select a storage device, that means
                    // they cancelled the request so we should stop asking.
                    if (storageDevice != null)
                    {
                        // The container and file names are fixed strings, so this path and both
                        // workers read and write one file.
                        storageDevice.BeginOpenContainer("AvatarHexStackItGameData", openResult =>
                        {
                            try
                            {
                                using (StorageContainer file = storageDevice.EndOpenContainer(openResult))
                                {
                                    // Attempt to load from this storage containter.
                                    LoadFromNewStorage(file);
                                }
                            }
                            catch
                            {
                                // A container that cannot be opened turns saving off, as a
                                // cancelled selector does.
                                Saving = false;
                                gotStorage = false;
                                Enabled = false;
                            }
                        }, null);
                    }
                    else
                    {
                        Saving = false;
                        gotStorage = false;
                        Enabled = false;
                    }
                }, null);

                Thread.Sleep(500);
            }
            catch
            {
                // If starting the selector throws, the device reference is dropped and saving is
                // disabled as on a cancel.
                Saving = false;
                storageDevice = null;
                gotStorage = false;
                Enabled = false;
            }

            return (gotStorage);
        }

        /// <summary>
        /// Reads any existing save into saveData, then writes saveData back, so a container with no
        /// file gets one holding the defaults.
        /// </summary>
        private void LoadFromNewStorage(StorageContainer file)
        {
            Saving = true;
            if (file != null)
            {
                gotStorage = true;
                Enabled = true;

                Thread.Sleep(100);

                LoadFile(file);

                Thread.Sleep(250);

                SaveFile(file);

                Thread.Sleep(250);
            }
            Saving = false;
        }

        /// <summary>
        /// Rebuilds the list from scratch, storing each entry's table index as LevelNumber, so a
        /// table of 3 scores gives items numbered 0, 1, 2.
        /// </summary>
        public void SetHighScores(HighScoreTable HighScores)
        {
            saveData.HighScoreDetails.Clear();
            for (int i = 0; i < HighScores.HighScoreCount(); i++)
            {
                saveData.HighScoreDetails.Add(new HighScoreItem());
                saveData.HighScoreDetails[i].LevelNumber = i;
                saveData.HighScoreDetails[i].PlayerName = HighScores.GetHighScoreName(i);
                saveData.HighScoreDetails[i].PlayerScore = HighScores.GetHighScoreValue(i);
            }
        }
        /// <summary>
        /// Returns saveData's own list, so a caller's changes to it are what the next save writes.
        /// </summary>
        public List<HighScoreItem> GetHighScores()
        {
            return saveData.HighScoreDetails;
        }

        /// <summary>
        /// Returns true only when the id was newly added; a duplicate leaves the list unchanged and
        /// returns false. The change stays in memory until Save.
        /// </summary>
        public bool UnlockLevel(int levelID)
        {
            // Check we don't already have this one unlocked
            for (int i = 0; i < saveData.LevelsUnlocked.Count; i++)
            {
                if (saveData.LevelsUnlocked[i] == levelID)
                    return false;
            }

            saveData.LevelsUnlocked.Add(levelID);

            return (true);
        }
        public bool IsLevelUnlocked(int levelID)
        {
            // Check we don't already have this one unlocked
            for (int i = 0; i < saveData.LevelsUnlocked.Count; i++)
            {
                if (saveData.LevelsUnlocked[i] == levelID)
                    return true;
            }
            return false;
        }

        public bool UnlockTournament(int tournamentID)
        {
            // Check we don't already have this one unlocked
            for (int i = 0; i < saveData.TournamentsUnlocked.Count; i++)
            {
                if (saveData.TournamentsUnlocked[i] == tournamentID)
                    return false;
            }

            saveData.TournamentsUnlocked.Add(tournamentID);

            return (true);
        }
        public bool IsTournamentUnlocked(int tournamentID)
        {
            // Check we don't already have this one unlocked
            for (int i = 0; i < saveData.TournamentsUnlocked.Count; i++)
            {
                if (saveData.TournamentsUnlocked[i] == tournamentID)
                    return true;
            }
            return false;
        }
        public void SetMoney(int money)
        {
            saveData.userMoney = money;

        }
        public int GetMoney()
        {
            return saveData.userMoney;
        }
        public int IncreaseRunCount()
        {
            // Returns the incremented value, e.g. 4 runs become 5 and 5 is returned.
            return saveData.userRuns += 1;
        }
        public int GetRunCount()
        {
            return saveData.userRuns;
        }
        
        /// <summary>
        /// Returns at once; Saving is set before the thread starts, so a Load called straight after
        /// is refused.
        /// </summary>
        public void Save()
        {
            Saving = true;

            savingDataThread = new Thread(delegate()
            {
                Saving = true;
                SaveGameData();
            });
            savingDataThread.Start();


        }

        /// <summary>
        /// With no device this only waits and clears Saving; Saving is cleared after the 500 ms
        /// wait whether or not the container callback has written the file by then.
        /// </summary>
        private void SaveGameData()
        {
            try
            {
                Saving = true;
                Thread.Sleep(50);

                if (storageDevice != null)
                {

                    // A removed device clears all storage state, so the next Load goes back
                    // through the selector.
                    if (storageDevice.IsConnected == false)
                    {
                        gotStorage = false;
                        storageDevice = null;
                        Saving = false;
                        Enabled = false;
                    }
                    else
                    {
                        try
                        {
                            storageDevice.BeginOpenContainer("AvatarHexStackItGameData", openResult =>
                            {
                                try
                                {

                                    using (StorageContainer file = storageDevice.EndOpenContainer(openResult))
                                    {
                                        // Save the score to the new storage container.
                                        SaveFile(file);
                                    }
                                }
                                catch
                                {
                                    Saving = false;
                                }
                            }, null);
                        }
                        catch
                        {
                            Saving = false;
                        }
                    }
                }

                Thread.Sleep(500);

                Saving = false;
            }
            catch
            {
                Saving = false;
            }
        }
        /// <summary>
        /// CreateFile writes the full XML of saveData as the file's contents; Saving is left for
        /// the caller to clear.
        /// </summary>
        private void SaveFile(StorageContainer file)
        {
            Saving = true;
            using (Stream stream = file.CreateFile("AvatarHexStackItSaveFile"))
            {
                XmlSerializer xml = new XmlSerializer(typeof(SaveData));
                xml.Serialize(stream, saveData);
            }
        }

        /// <summary>
        /// True means a request was started, not that data was loaded; without storage this runs
        /// the selector flow on the calling thread, including its 500 ms wait.
        /// </summary>
        public bool Load()
        {
            if (Saving == false)
            {
                if (gotStorage == false)
                    RequestStorageDevice();
                else
                {
                    Saving = true;

                    savingDataThread = new Thread(delegate()
                    {
                        Saving = true;
                        LoadGameData();
                    });
                    savingDataThread.Start();
                }

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// A failure opening the container clears gotStorage, so the next Load asks for a device
        /// again.
        /// </summary>
        private void LoadGameData()
        {
            Saving = true;

            if (storageDevice != null)
            {
                if (storageDevice.IsConnected == false)
                {
                    gotStorage = false;
                    storageDevice = null;
                    Saving = false;
                    Enabled = false;
                }
                else
                {

                    try
                    {
                        storageDevice.BeginOpenContainer("AvatarHexStackItGameData", openResult =>
                        {
                            try
                            {
                                using (StorageContainer file = storageDevice.EndOpenContainer(openResult))
                                {
                                    // Load this storage containter.
                                    LoadFile(file);
                                }
                            }
                            catch
                            {
                                gotStorage = false;
                            }
                        }, null);

                        Thread.Sleep(500);
                    }
                    catch
                    {
                        gotStorage = false;
                    }
                }
            }
            Saving = false;
        }

        /// <summary>
        /// A missing file, a zero-length file or XML that fails to deserialise all leave the
        /// current saveData in place.
        /// </summary>
        private void LoadFile(StorageContainer file)
        {
            // Open the file
            if (file.FileExists("AvatarHexStackItSaveFile"))
            {
                using (Stream stream = file.OpenFile("AvatarHexStackItSaveFile", FileMode.Open))
                {
                    if (stream.Length > 0)
                    {
                        SaveData oldgame = saveData;
                        try
                        {
                            XmlSerializer xml = new XmlSerializer(typeof(SaveData));
                            saveData = (SaveData)xml.Deserialize(stream);
                        }
                        catch
                        {
                            saveData = oldgame;
                        }
                    }
                }
            }
        }


    }
}
