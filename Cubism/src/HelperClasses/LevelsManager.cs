/*
 * Keeps the ordered table of level definitions and the index of the level being played.
 * InitLevelsManager must fill the table first. InitNewLevel then stores the requested index,
 * pushes that level's settings into GameRepository, and seeds ColorsRandomizer with the resulting
 * color count. Indices past the end of the table get randomly generated settings instead.
 */
using System;
using System.Collections.Generic;

namespace Cubism.HelperClasses
{
    class LevelsManager
    {
        /// <summary>
        /// Position in the list is the level index; InitLevelsManager appends 25 entries (0 to 24),
        /// and a second call would append them again.
        /// </summary>
        private static List<LevelSettings> mlstLevels = new List<LevelSettings>();

        private static int mCurrentLevel;
		public static int CurrentLevel
		{
			get { return mCurrentLevel; }
		}

		public static void InitNewLevel(int pLevel)
        {

            // Order matters here: GameRepository.NUM_OF_COLORS only holds the new level's value
            // after UpdateRepositoryWithNewLevelSettings, so ColorsRandomizer.Init must come after
            // it.
            mCurrentLevel = ChooseLevel(pLevel);
            DataClasses.GameRepository.UpdateRepositoryWithNewLevelSettings(CurrentLevelSettings);
            ColorsRandomizer.Init(DataClasses.GameRepository.NUM_OF_COLORS);
        }

        /// <summary>
        /// Each read past the table builds a fresh random level, so two reads for, say, level 30
        /// can return different values; InitNewLevel reads it once. A negative index passes the
        /// check and throws on indexing.
        /// </summary>
        public static LevelSettings CurrentLevelSettings
        {
            get
            {
                if (mCurrentLevel < mlstLevels.Count)
                {
                    return mlstLevels[mCurrentLevel];
                }
                else
                {
                    return RandomizeLevel();
                }
            }
        }

        private static LevelSettings RandomizeLevel()
        {
            Random r = new Random();
            // Random.Next excludes its upper bound, so boards fall in 1-4 and colors in 2-8, which
            // keeps them within BOARD_Y and the eight color textures; columns are drawn from the
            // three listed widths.
            int[] narrOptions = { 2, 4, 8 };

            return new LevelSettings(mCurrentLevel,
                r.Next(1, 5),		// 1-4 boards
                r.Next(2, 9),		// 2-8 number of colors
                8, 					// rows per board
                narrOptions[r.Next(0, 3)],		// 2-4-8 cols
                4,			// starting rows.
                r.Next(10, 60),		// 10-59 time between rows
                "");

        }

        private static int ChooseLevel(int nOriginalLevel)
        {
            return nOriginalLevel;
        }

        public static void InitLevelsManager()
        {
            mlstLevels.Add(new LevelSettings(0, 2, 3, 8, 8, 3, 60, @"Easy Does It"));
			mlstLevels.Add(new LevelSettings(1, 3, 4, 8, 8, 3, 60, "Try making a\nChain of 5"));
			mlstLevels.Add(new LevelSettings(2, 2, 4, 8, 4, 4, 20, @"Larger Cubes"));
			mlstLevels.Add(new LevelSettings(3, 4, 6, 10, 2, 4, 60, @"Slow Thought"));
			mlstLevels.Add(new LevelSettings(4, 3, 4, 8, 8, 4, 30, "Back to\nNormal Size"));
			mlstLevels.Add(new LevelSettings(5, 3, 5, 8, 8, 4, 30, "Let's Add \nA Color"));
			mlstLevels.Add(new LevelSettings(6, 3, 6, 8, 8, 4, 30, "Let's Add \nAnother One"));
			mlstLevels.Add(new LevelSettings(7, 3, 7, 8, 8, 4, 30, @"And Another..."));
			mlstLevels.Add(new LevelSettings(8, 3, 8, 8, 8, 4, 30, @"Last Addition..."));
            mlstLevels.Add(new LevelSettings(9, 1, 4, 8, 8, 4, 6, "This Might Take\na While"));
			mlstLevels.Add(new LevelSettings(10, 3, 5, 8, 4, 4, 30, "Wasn't that Last\nLevel Annoying?"));
			mlstLevels.Add(new LevelSettings(11, 3, 4, 6, 8, 3, 20, "Let's Take Away\nSome Rows"));
			mlstLevels.Add(new LevelSettings(12, 4, 5, 4, 8, 2, 30, @"And Some More..."));
			mlstLevels.Add(new LevelSettings(13, 3, 5, 8, 8, 5, 25, @"Back to Normal.."));
			mlstLevels.Add(new LevelSettings(14, 4, 6, 8, 8, 4, 15, @"Aaaaarrrggghhh!!!"));
			mlstLevels.Add(new LevelSettings(15, 2, 5, 8, 8, 4, 60, "Time to \nRelax"));
			mlstLevels.Add(new LevelSettings(16, 3, 4, 8, 8, 4, 10, "Relaxation Is\nOver"));
			mlstLevels.Add(new LevelSettings(17, 3, 5, 8, 2, 3, 60, "Consider Every\nStep"));
			mlstLevels.Add(new LevelSettings(18, 4, 6, 5, 2, 2, 40, "Really Consider\nEvery Step"));
			mlstLevels.Add(new LevelSettings(19, 2, 8, 8, 16, 4, 25, @"Huh?!?"));
			mlstLevels.Add(new LevelSettings(20, 3, 6, 8, 10, 4, 20, "Something's Not\nRight Here"));
			mlstLevels.Add(new LevelSettings(21, 2, 7, 8, 8, 4, 15, "Pretty Hard\nFor 2 Boards"));
			mlstLevels.Add(new LevelSettings(22, 1, 8, 10, 8, 4, 10, "Pretty Hard\nFor 1 Board"));
			mlstLevels.Add(new LevelSettings(23, 3, 7, 7, 8, 4, 15, "Just Plain\nPretty Hard"));
			mlstLevels.Add(new LevelSettings(24, 4, 8, 8, 8, 4, 8, "You're Just\nPlain Awesome!!!"));

		}




    }
}
