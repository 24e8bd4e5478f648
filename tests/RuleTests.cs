/*
 * xUnit tests that pin the game's core rules: chain detection and bombs, scoring, high-score
 * placement, fallback to defaults for missing or short data files, colour bookkeeping, shots into
 * a full column, and how the shooter follows the camera. Several of the classes under test keep
 * static state, including GameRepository settings, ColorsRandomizer, GameSettings,
 * FileManager.CurrentDirectory and SpriteManager.Camera. Each test therefore sets what it needs
 * first rather than relying on another test's order. Private fields are read through
 * GameHarness.Field to check results that no public member exposes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;
using Cubism.HelperClasses;
using Cubism.Screens;
using FlatRedBall;
using FlatRedBall.IO;
using Xunit;

namespace Cubism.Tests
{
    /// <summary>
    /// The rules the jobs rest on, each case once.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Two boards of 8 rows and 8 columns.
        /// </summary>
        private static void UseEightByEightBoards()
        {
            // Repository settings are static, so every test that depends on board size calls this
            // before it builds grids, managers or shooters.
            GameRepository.UpdateRepositoryWithNewLevelSettings(new LevelSettings(0, 2, 3, 8, 8, 3, 60, ""));
        }

        /// <summary>
        /// Takes flat triples of row, column and colour, places non-bomb cubes on a single 1×8×8
        /// board, and returns how many cubes the chain holds; an argument of the wrong type throws
        /// at the casts, and a count that is not a multiple of three runs past the array.
        /// </summary>
        private static int ChainSize(params object[] cubes)
        {
            GameCube[,,] grid = new GameCube[1, 8, 8];
            for (int i = 0; i < cubes.Length; i += 3)
            {
                int nRow = (int)cubes[i], nCol = (int)cubes[i + 1];
                ENColor color = (ENColor)cubes[i + 2];
                grid[0, nRow, nCol] = new GameCube(0, nRow, nCol, color, false);
            }
            // The bomb flag is passed by ref as FindColorChains requires, but it is ignored here.
            bool bBomb = false;
            return new ChainFinder(grid).FindColorChains(0, ref bBomb).Count;
        }

        [Fact]
        public void ChainFinderFindsThreeInARowOrColumnButNotTwo()
        {
            UseEightByEightBoards();
            // Three reds across row 0 give 3; the lone blue below is not counted.
            Assert.Equal(3, ChainSize(0, 0, ENColor.Red, 0, 1, ENColor.Red, 0, 2, ENColor.Red, 1, 1, ENColor.Blue));
            Assert.Equal(3, ChainSize(0, 5, ENColor.Blue, 1, 5, ENColor.Blue, 2, 5, ENColor.Blue));
            // Two reds side by side, with a different colour under them, fall short of three and
            // give 0.
            Assert.Equal(0, ChainSize(4, 0, ENColor.Red, 4, 1, ENColor.Red, 5, 0, ENColor.Blue));
        }

        [Fact]
        public void ChainFinderBombTakesCubesTwoAwayAndStopsAtTheBoardEdge()
        {
            UseEightByEightBoards();
            // The bomb sits in the corner at (0,0) and forms a red run of three with (0,1) and
            // (0,2); the other cubes sit at various distances from it.
            GameCube[,,] grid = new GameCube[1, 8, 8];
            grid[0, 0, 0] = new GameCube(0, 0, 0, ENColor.Red, true);
            grid[0, 0, 1] = new GameCube(0, 0, 1, ENColor.Red, false);
            grid[0, 0, 2] = new GameCube(0, 0, 2, ENColor.Red, false);
            grid[0, 1, 0] = new GameCube(0, 1, 0, ENColor.Blue, false);
            grid[0, 2, 2] = new GameCube(0, 2, 2, ENColor.Green, false);
            grid[0, 0, 3] = new GameCube(0, 0, 3, ENColor.Green, false);
            grid[0, 3, 3] = new GameCube(0, 3, 3, ENColor.Blue, false);

            bool bBomb = false;
            Hashtable chain = new ChainFinder(grid).FindColorChains(0, ref bBomb);
            Assert.True(bBomb);
            // Five is the three reds plus the blue at (1,0) and the green at (2,2), both within
            // two rows and columns of the bomb; (0,3) and (3,3) lie three away.
            Assert.Equal(5, chain.Count);
            Assert.DoesNotContain(grid[0, 0, 3], System.Linq.Enumerable.Cast<GameCube>(chain.Values));
            Assert.Contains(grid[0, 2, 2], System.Linq.Enumerable.Cast<GameCube>(chain.Values));
        }

        [Fact]
        public void ScoreKeeperPaysMoreForLongerChainsTimesTheMultiplier()
        {
            ScoreKeeper score = new ScoreKeeper();
            score.AddToScore(3, 1);
            // A chain of 3 at multiplier 1 pays 30.
            Assert.Equal(30UL, score.Score);
            score.AddToScore(4, 1);
            // A chain of 4 at multiplier 1 adds 60, making 90.
            Assert.Equal(90UL, score.Score);
            score.AddToScore(5, 2);
            // A chain of 5 at multiplier 2 adds 200, making 290, so a chain of five is worth 100
            // before the multiplier.
            Assert.Equal(290UL, score.Score);
        }

        [Fact]
        public void HighScorePlacesByLevelThenScoreAndShiftsTheRestDown()
        {
            using (GameHarness game = new GameHarness(() =>
            {
                // Over the default table, A goes in at level 3 with 500 and B at level 2 with 300.
                DataReaderWriter data = new DataReaderWriter();
                HighScore[] table = data.GetDefaultHighScores();
                table[0] = new HighScore { sPlayerName = "A", nLevel = 3, lScore = 500 };
                table[1] = new HighScore { sPlayerName = "B", nLevel = 2, lScore = 300 };
                data.WriteHighScores(table);
            }))
            {
                HighScore[] table = game.Coordinator.GetHighScores();
                HighScore last = table[8];

                // Level 2 beats the level 1 entries below B.
                game.Coordinator.CheckHighScoreAndEndGame(new HighScore { nLevel = 2, lScore = 0 });
                // Same level as B but a lower score, so it lands just below B at index 2.
                Assert.Equal(2, GameHarness.Field<int>(game.Screen, "mnHighScoreIndex"));

                // At B's level, a higher score goes above B; a tie with A goes below A.
                HighScore better = new HighScore { nLevel = 2, lScore = 400, sPlayerName = "C" };
                game.Coordinator.CheckHighScoreAndEndGame(better);
                // 400 beats B's 300 at level 2, so it takes index 1.
                Assert.Equal(1, GameHarness.Field<int>(game.Screen, "mnHighScoreIndex"));
                game.Coordinator.CheckHighScoreAndEndGame(new HighScore { nLevel = 3, lScore = 500 });
                // A tie with A's level and score does not displace A, so the entry goes to index
                // 1.
                Assert.Equal(1, GameHarness.Field<int>(game.Screen, "mnHighScoreIndex"));

                // Inserting at index 1 pushes B to index 2 and every later entry down one place,
                // dropping the old last entry.
                game.Coordinator.UserHasUpdatedHighScore(better, 1);
                // Reading back through a new DataReaderWriter shows the insert was saved to disk.
                HighScore[] saved = new DataReaderWriter().ReadHighScores();
                Assert.Equal(new[] { "A", "C", "B" }, new[] { saved[0].sPlayerName, saved[1].sPlayerName, saved[2].sPlayerName });
                // The old slot-8 object now sits in slot 9 of the same array, so the coordinator
                // changed the array it returned.
                Assert.Same(last, table[9]);
            }
        }

        [Fact]
        public void DataFilesThatAreMissingOrShortFallBackToDefaults()
        {
            // A unique temporary folder keeps this test apart from real data files and from other
            // runs.
            string folder = Path.Combine(Path.GetTempPath(), "cubism-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "Data"));
            // The trailing slash matters because the data paths are built by string concatenation
            // onto this directory.
            FileManager.CurrentDirectory = folder + "/";
            // Running the static initializer again puts GameSettings back to its initial values,
            // so settings left by earlier tests cannot mask the defaults checked below.
            typeof(GameSettings).TypeInitializer.Invoke(null, null);
            DataReaderWriter data = new DataReaderWriter();
            try
            {
                Assert.Equal("(Empty)", data.ReadHighScores()[9].sPlayerName);
                // With no settings file, the read reports false and full-screen stays at its
                // default.
                Assert.False(data.ReadGameSettings());
                Assert.True(GameSettings.FULL_SCREEN_MODE);

                // A high-score file of only three bytes is too short to parse, so the whole
                // default table comes back.
                File.WriteAllBytes(FileManager.CurrentDirectory + "Data\\HighScores.dat", new byte[] { 3, 65, 66 });
                Assert.Equal("(Empty)", data.ReadHighScores()[0].sPlayerName);
                File.WriteAllBytes(FileManager.CurrentDirectory + "Data\\GameSettings.dat", new byte[] { 1 });
                Assert.False(data.ReadGameSettings());
                Assert.Equal(GameSettingsDefs.KEYBOARD_SPEED_DEFAULT, GameSettings.KEYBOARD_SPEED);

                // Progress of 0 at level 0 removes the saved game and writes none.
                data.WriteGameProgress(100, 2);
                data.WriteGameProgress(0, 0);
                ulong lScore = 1;
                int nLevel = 1;
                Assert.False(data.ReadGameProgress(ref lScore, ref nLevel));
                // The search covers every file under the folder whose name contains "Progress".
                Assert.Empty(Directory.GetFiles(folder, "*Progress*", SearchOption.AllDirectories));
            }
            finally
            {
                // Runs even when an assert fails, so the temporary folder is always removed.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void AColourLeavesOnlyWithItsLastCube()
        {
            ColorsRandomizer.Init(3);
            ColorsRandomizer.ColorAdded(ENColor.Red);
            ColorsRandomizer.ColorAdded(ENColor.Red);
            ColorsRandomizer.ColorAdded(ENColor.Blue);

            // Red was added twice, so one removal leaves it present.
            ColorsRandomizer.ColorRemoved(ENColor.Red);
            Assert.True(ColorsRandomizer.IsColorStillExistent(ENColor.Red));
            ColorsRandomizer.ColorRemoved(ENColor.Red);
            Assert.False(ColorsRandomizer.IsColorStillExistent(ENColor.Red));
            // With Red gone, Blue is the only colour left to pick.
            Assert.Equal(ENColor.Blue, ColorsRandomizer.GetRandomColorFromExisting());
        }

        [Fact]
        public void AShotIntoAFullColumnMakesNoCube()
        {
            UseEightByEightBoards();
            SoundEffectsManager.Init();
            CubesManager cubes = new CubesManager(null);
            // Setting the first free row of column 0 on board 0 to the row count leaves no free
            // row there, so the column is full.
            GameHarness.Field<int[,]>(cubes, "mFirstAvailableRowIndex")[0, 0] = GameRepository.ROWS_PER_BOARD;
            List<GameCube> shots = GameHarness.Field<List<GameCube>>(cubes, "mlstShotCubes");

            cubes.ShootCube(0, 0, ENColor.Red, false);
            // The shot into the full column adds nothing to the list of shot cubes.
            Assert.Empty(shots);
            cubes.ShootCube(0, 1, ENColor.Red, false);
            // A shot into column 1, which is still empty, adds exactly one cube.
            Assert.Single(shots);
        }

        [Fact]
        public void ShooterColumnAndBoardFollowTheCamera()
        {
            UseEightByEightBoards();
            Shooter shooter = new Shooter();

            // The camera is static and shared, so these positions persist after the test.
            SpriteManager.Camera.X = 36;
            SpriteManager.Camera.Y = GameRepository.CAMERA_TOP_LIMIT;
            shooter.UpdatePositionAccordingToCamera();
            // Camera X of 36 maps to the last column, 7.
            Assert.Equal(7, shooter.Col);
            Assert.Equal(0, shooter.BoardIndex);

            SpriteManager.Camera.X = -36;
            SpriteManager.Camera.Y = GameRepository.BOARD_Y[1] + 20;
            shooter.UpdatePositionAccordingToCamera();
            // Camera X of -36 maps to the first column, 0.
            Assert.Equal(0, shooter.Col);
            // A camera Y 20 above board 1's Y selects board 1, while the top limit selected board
            // 0.
            Assert.Equal(1, shooter.BoardIndex);
        }
    }
}
