/*
 * Saves and loads three things as binary files in the Data folder under the current directory: the
 * high-score table, one saved game (score and level) and the static GameSettings fields. Each
 * reader reads fields in exactly the order the matching writer wrote them. Each reader turns a
 * missing file or a read error into a fallback, either the default table or false, instead of
 * throwing. Each writer deletes any existing file and rebuilds it from the start.
 */
using System;
using System.IO;
using FlatRedBall.IO;
using Cubism.DataClasses;

namespace Cubism.HelperClasses
{
    class DataReaderWriter
    {
        //High Scores..
        public HighScore[] ReadHighScores()
        {
            try
            {
                // Always returns exactly TOTAL_HIGH_SCORES entries, either all read from the file
                // or all defaults. A missing file returns the defaults at once, and any read
                // error, such as a file holding too few records, is caught below and also gives
                // the defaults.
                HighScore[] hsHighScores = new HighScore[GameRepository.TOTAL_HIGH_SCORES];

                string sFileName = FileManager.CurrentDirectory + "Data\\HighScores.dat";

                if (File.Exists(sFileName) == false)
                {
                    return GetDefaultHighScores();
                }

                using (FileStream fsHighScores = File.OpenRead(sFileName))
                {
                    BinaryReader brHighScores = new BinaryReader(fsHighScores);

                    // The record layout matches WriteHighScores: a length-prefixed name string, an
                    // unsigned 64-bit score, then a 32-bit level.
                    for (int i = 0; i < GameRepository.TOTAL_HIGH_SCORES; ++i)
                    {
                        hsHighScores[i] = new HighScore();
                        hsHighScores[i].sPlayerName = brHighScores.ReadString();
                        hsHighScores[i].lScore = brHighScores.ReadUInt64();
                        hsHighScores[i].nLevel = brHighScores.ReadInt32();
                    }

                    brHighScores.Close();

                    fsHighScores.Close();

                    return hsHighScores;
                }
            }
            catch (Exception)
            {
                return GetDefaultHighScores();
            }
        }

        /// <summary>
        /// Placeholder entries have score 0 and level 1, so a finished game outranks them at level
        /// 1 with any positive score, or at any higher level.
        /// </summary>
        public HighScore[] GetDefaultHighScores()
        {
            HighScore[] hsHighScores = new HighScore[GameRepository.TOTAL_HIGH_SCORES];

            for (int i = 0; i < GameRepository.TOTAL_HIGH_SCORES; ++i)
            {
                hsHighScores[i] = new HighScore();

                hsHighScores[i].sPlayerName = "(Empty)";
                hsHighScores[i].lScore = 0;
                hsHighScores[i].nLevel = 1;
            }

            return hsHighScores;
        }

        /// <summary>
        /// Expects at least TOTAL_HIGH_SCORES non-null entries. Exceptions here are not caught and
        /// reach the caller.
        /// </summary>
        public void WriteHighScores(HighScore[] hsHighScores)
        {
            string sFileName = FileManager.CurrentDirectory + "Data\\HighScores.dat";

            if (File.Exists(sFileName) == true)
            {
                File.Delete(sFileName);
            }

            FileStream fsHighScores = File.Create(sFileName);
            BinaryWriter bwHighScores = new BinaryWriter(fsHighScores);

            for (int i = 0; i < GameRepository.TOTAL_HIGH_SCORES; ++i)
            {
                bwHighScores.Write(hsHighScores[i].sPlayerName);
                bwHighScores.Write(hsHighScores[i].lScore);
                bwHighScores.Write(hsHighScores[i].nLevel);
            }

            bwHighScores.Close();
            fsHighScores.Close();
        }

        //Game Progress..
        public bool ReadGameProgress(ref ulong lScore, ref int nLevel)
        {
            try
            {
                // The outputs are zeroed first, so a missing file reports false with score and
                // level both at zero.
                lScore = 0;
                nLevel = 0;
                string sFileName = FileManager.CurrentDirectory + "Data\\GameProgress.dat";
                
                if (File.Exists(sFileName) == false)
                {
                    return false;
                }

                using (FileStream fsGameProgress = File.OpenRead(sFileName))
                {
                    BinaryReader brGameProgress = new BinaryReader(fsGameProgress);

                    // The file holds only these two values, in the order WriteGameProgress writes
                    // them.
                    lScore = brGameProgress.ReadUInt64();
                    nLevel = brGameProgress.ReadInt32();

                    brGameProgress.Close();

                    fsGameProgress.Close();

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// StartGame calls this right after a successful read, so a saved game can be resumed only
        /// once.
        /// </summary>
        public void DeleteGameProgress()
        {
            string sFileName = FileManager.CurrentDirectory + "Data\\GameProgress.dat";

            if (File.Exists(sFileName) == true)
            {
                File.Delete(sFileName);
            }
        }

        public void WriteGameProgress(ulong lScore, int nLevel)
        {
            string sFileName = FileManager.CurrentDirectory + "Data\\GameProgress.dat";

            if (File.Exists(sFileName) == true)
            {
                File.Delete(sFileName);
            }

            // A level of 0 together with a score of 0 counts as no progress. The old file is
            // already gone and no new one is created, so the next ReadGameProgress returns false.
            if (nLevel == 0 && lScore == 0)
            {
                return;
            }

            FileStream fsGameProgress = File.Create(sFileName);
            BinaryWriter bwGameProgress = new BinaryWriter(fsGameProgress);

            bwGameProgress.Write(lScore);
            bwGameProgress.Write(nLevel);

            bwGameProgress.Close();
            fsGameProgress.Close();
        }

        //Game Settings..
        public bool ReadGameSettings()
        {
            try
            {
                // Returns false when the file is missing or unreadable, leaving the GameSettings
                // values as they were.
                string sFileName = FileManager.CurrentDirectory + "Data\\GameSettings.dat";

                if (File.Exists(sFileName) == false)
                {
                    return false;
                }

                using (FileStream fsGameSettings = File.OpenRead(sFileName))
                {
                    BinaryReader brGameSettings = new BinaryReader(fsGameSettings);

                    // Fields are assigned one at a time, so a read that fails partway leaves the
                    // earlier settings replaced. The speeds are stored as doubles, and narrowing a
                    // widened float gives back the same value, so saved presets still equal
                    // GameSettingsDefs exactly.
                    GameSettings.FULL_SCREEN_MODE = brGameSettings.ReadBoolean();
                    GameSettings.KEYBOARD_SPEED = (float)brGameSettings.ReadDouble();
                    GameSettings.MOUSE_SPEED = (float)brGameSettings.ReadDouble();
                    GameSettings.IN_GAME_MUSIC = brGameSettings.ReadBoolean();

                    brGameSettings.Close();

                    fsGameSettings.Close();

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void WriteGameSettings()
        {
            string sFileName = FileManager.CurrentDirectory + "Data\\GameSettings.dat";

            if (File.Exists(sFileName) == true)
            {
                File.Delete(sFileName);
            }

            FileStream fsGameSettings = File.Create(sFileName);
            BinaryWriter bwGameSettings = new BinaryWriter(fsGameSettings);

            // The order is bool, double, double, bool, as ReadGameSettings expects. Changing only
            // one side would misread every later field.
            bwGameSettings.Write(GameSettings.FULL_SCREEN_MODE);
            bwGameSettings.Write((double)GameSettings.KEYBOARD_SPEED);
            bwGameSettings.Write((double)GameSettings.MOUSE_SPEED);
            bwGameSettings.Write(GameSettings.IN_GAME_MUSIC);

            bwGameSettings.Close();
            fsGameSettings.Close();
        }
    }
}
