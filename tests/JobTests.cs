/*
 * Drives the whole game through GameHarness, as the summary says: a test may pass a setup action
 * that writes saved settings, high scores or progress through DataReaderWriter, then sends keys,
 * typed text, frames and waits. It checks the current screen, the GameScreen status and data read
 * back from disk. Private state of GameScreen and CubesManager is read and set by field name,
 * through GameHarness.Field or reflection, to force an emptied board or a full column without
 * playing it out. Waits use the constants below, so a change to the game's intro or ending times
 * must be matched here.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Cubism.DataClasses;
using Cubism.HelperClasses;
using Cubism.Screens;
using EntityPerformancePlugin.Enums;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Instructions;
using Xunit;

namespace Cubism.Tests
{
    /// <summary>
    /// One test a job, each from a real GameWindow and MainCoordinator, as the player drives them.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// The level intro lasts 2 seconds, a level's end 2.5 and a game's end 3; each wait
        /// allows half a second more.
        /// </summary>
        private const double INTRO_SECONDS = 2.5;
        private const double LEVEL_END_SECONDS = 3;
        private const double GAME_END_SECONDS = 3.5;

        /// <summary>
        /// Writes a saved game with this score and level, the same data Q writes when quitting
        /// mid-game; tests pass it as harness setup so Play Now finds progress to resume.
        /// </summary>
        private static void SaveProgress(ulong lScore, int nLevel)
        {
            new DataReaderWriter().WriteGameProgress(lScore, nLevel);
        }

        private static string ScoreText(GameScreen screen)
        {
            // The score text is "Score:\n" followed by the number, which is the form the asserts
            // compare against.
            return GameHarness.Field<Text>(screen, "mtxtScore").DisplayText;
        }

        private static CubesManager Cubes(GameScreen screen)
        {
            return GameHarness.Field<CubesManager>(screen, "mCubesManager");
        }

        /// <summary>
        /// Fills the first column of the board the coming row is bound for, and brings the row to
        /// the board's edge, as if it had travelled there.
        /// </summary>
        private static void FillColumnBeforeNewRow(GameScreen screen)
        {
            CubesManager cubes = Cubes(screen);
            NewRow row = GameHarness.Field<List<NewRow>>(cubes, "mlstNewRows")[0];
            // Marking column 0 of the row's board as first free at ROWS_PER_BOARD makes that
            // column count as full without placing any cubes.
            GameHarness.Field<int[,]>(cubes, "mFirstAvailableRowIndex")[row.nBoardIndex, 0] = GameRepository.ROWS_PER_BOARD;
            GameCube first = row.lstNewRowCubes[0];
            // Only the row's first cube is moved. GameOverEntersARankingScoreInTheHighScoreTable
            // shows that one Frame afterwards stops the game, so the game reads arrival from that
            // cube's Z.
            first.SetPosition(first.XPosition, first.YPosition, GameRepository.BOARD_Z[row.nBoardIndex] + 60 + GameRepository.CUBE_LENGTH_SCALE);
        }

        [Fact]
        public void StartShowsMainMenuWithSavedSettingsAndHighScores()
        {
            // The setup writes windowed mode, fast keyboard speed and a high-score table whose
            // first entry has a set name. The asserts check that the started game shows the main
            // menu with those values, and that windowed mode gives the form a Fixed3D border.
            using (GameHarness game = new GameHarness(() =>
            {
                GameSettings.FULL_SCREEN_MODE = false;
                GameSettings.KEYBOARD_SPEED = GameSettingsDefs.KEYBOARD_SPEED_FAST;
                DataReaderWriter data = new DataReaderWriter();
                data.WriteGameSettings();
                HighScore[] table = data.GetDefaultHighScores();
                table[0].sPlayerName = "ANN";
                data.WriteHighScores(table);
            }))
            {
                Assert.IsType<MainMenuScreen>(game.Screen);
                Assert.False(GameSettings.FULL_SCREEN_MODE);
                Assert.Equal(FormBorderStyle.Fixed3D, game.Window.FormBorderStyle);
                Assert.Equal(GameSettingsDefs.KEYBOARD_SPEED_FAST, GameSettings.KEYBOARD_SPEED);
                Assert.Equal("ANN", game.Coordinator.GetHighScores()[0].sPlayerName);
            }
        }

        [Fact]
        public void MenuKeysOpenSettingsAndEscapeSavesAndReturns()
        {
            using (GameHarness game = new GameHarness())
            {
                // The main menu rows, as these tests reach them from the top: 0 play, 1 get full
                // game, 2 settings, 3 instructions, 4 credits, 5 quit. Two Downs and Return
                // therefore open settings.
                game.Press(Keys.Down, Keys.Down, Keys.Return);
                Assert.IsType<GameSettingsMenuScreen>(game.Screen);

                // Leaving settings with Escape writes them, so ReadGameSettings then finds a file
                // and returns true.
                game.Press(Keys.Escape);
                Assert.IsType<MainMenuScreen>(game.Screen);
                Assert.True(new DataReaderWriter().ReadGameSettings());
            }
        }

        [Fact]
        public void PlayNowStartsLevelOneAndFillsTheBoardsAfterTheIntro()
        {
            using (GameHarness game = new GameHarness())
            {
                // With no saved progress, Return goes straight to a GameScreen at level 0, which
                // stays AwaitingStart until the intro has passed.
                game.Press(Keys.Return);
                GameScreen screen = Assert.IsType<GameScreen>(game.Screen);
                Assert.Equal(0, LevelsManager.CurrentLevel);
                Assert.Equal(GameScreen.ENGameStatus.AwaitingStart, screen.GameStatus);

                game.Wait(INTRO_SECONDS);
                Assert.Equal(GameScreen.ENGameStatus.Playing, screen.GameStatus);
                GameCube[,,] grid = GameHarness.Field<GameCube[,,]>(Cubes(screen), "mGameCubes");
                int nCubes = 0;
                foreach (GameCube cube in grid)
                {
                    if (cube != null)
                    {
                        // Every cube on the boards at the start lies in a row below
                        // FILLED_ROWS_ON_GAME_START.
                        Assert.True(cube.RowIndex < GameRepository.FILLED_ROWS_ON_GAME_START);
                        nCubes++;
                    }
                }
                Assert.True(nCubes > 0);
                // A row is on its way, and the next one is due after the level's interval.
                Assert.Single(GameHarness.Field<List<NewRow>>(Cubes(screen), "mlstNewRows"));
                // This passes when the row timer was queued less than 5 seconds ago. For example,
                // if it was queued at time 10 with an interval of 20, it is due at 30, which beats
                // any now below 15; the 0.5-second slack in the intro wait fits easily.
                Assert.Contains(InstructionManager.Instructions,
                    i => i.TimeToExecute > TimeManager.CurrentTime + GameRepository.TIME_BETWEEN_NEW_ROWS - 5);
            }
        }

        [Fact]
        public void ShotCompletingAChainOfThreeExplodesItAndScores()
        {
            using (GameHarness game = new GameHarness())
            {
                game.Press(Keys.Return);
                game.Wait(INTRO_SECONDS);
                GameScreen screen = (GameScreen)game.Screen;
                CubesManager cubes = Cubes(screen);
                // Cubes above the chains that exploded at the start settle first.
                foreach (List<GameCube> falling in GameHarness.Field<List<GameCube>[]>(cubes, "mlstFallingCubes"))
                {
                    // Each board's falling list is polled in 0.1-second steps, so every list is
                    // empty before the grid is edited by hand.
                    while (falling.Count > 0)
                    {
                        game.Wait(0.1);
                    }
                }
                Shooter shooter = GameHarness.Field<Shooter>(screen, "mShooter");
                GameCube[,,] grid = GameHarness.Field<GameCube[,,]>(cubes, "mGameCubes");
                int[,] firstFree = GameHarness.Field<int[,]>(cubes, "mFirstAvailableRowIndex");

                // Two cubes of the shooter's colour at the top of its column.
                int b = shooter.BoardIndex, c = shooter.Col, r = firstFree[b, c];
                // The two cubes take rows r and r+1 and the first free row moves to r+2, so the
                // shot lands on top and makes a vertical chain of three. These writes only reach
                // the game if Field returns the manager's own arrays.
                grid[b, r, c] = new GameCube(b, r, c, shooter.Color, false);
                grid[b, r + 1, c] = new GameCube(b, r + 1, c, shooter.Color, false);
                firstFree[b, c] = r + 2;
                // The private board count is raised by 2 through reflection so that it matches the
                // grid again after the two cubes are placed by hand.
                FieldInfo count = typeof(CubesManager).GetField("mNumOfCubesOnBoards", BindingFlags.Instance | BindingFlags.NonPublic);
                count.SetValue(cubes, (int)count.GetValue(cubes) + 2);

                game.Press(Keys.Space);
                game.Wait(1.5);
                Assert.Null(grid[b, r, c]);
                Assert.Null(grid[b, r + 1, c]);
                // A new game starts at 0 points, so any other score text shows the explosion
                // scored.
                Assert.NotEqual("Score:\n0", ScoreText(screen));

                // A cube still falling when its column fills explodes and leaves the boards' count.
                int nOnBoards = (int)count.GetValue(cubes);
                // Setting the first free row to ROWS_PER_BOARD fills the column. Adding the
                // falling cube and raising the count by one means a single Frame must bring the
                // count back to nOnBoards.
                firstFree[b, c] = GameRepository.ROWS_PER_BOARD;
                GameHarness.Field<List<GameCube>[]>(cubes, "mlstFallingCubes")[b].Add(new GameCube(b, 0, c, shooter.Color, false));
                count.SetValue(cubes, nOnBoards + 1);
                game.Frame();
                Assert.Equal(nOnBoards, (int)count.GetValue(cubes));
            }
        }

        [Fact]
        public void PauseFreezesTheGameAndQuitSavesTheLevel()
        {
            using (GameHarness game = new GameHarness(() => SaveProgress(120, 1)))
            {
                // With progress saved, the first Return opens ResumeGameMenuScreen and the second
                // resumes level 1 with 120 points.
                game.Press(Keys.Return, Keys.Return);
                game.Wait(INTRO_SECONDS);
                GameScreen screen = (GameScreen)game.Screen;
                GameCube coming = GameHarness.Field<List<NewRow>>(Cubes(screen), "mlstNewRows")[0].lstNewRowCubes[0];
                // The first queued instruction is taken to be the timer for the next row.
                double nextRowAt = InstructionManager.Instructions[0].TimeToExecute;

                game.Press(Keys.P);
                Assert.Equal(GameScreen.ENGameStatus.Paused, screen.GameStatus);
                // While paused, half a second must not move the coming row at all.
                float z = coming.ZPosition;
                game.Wait(0.5);
                Assert.Equal(z, coming.ZPosition);

                game.Press(Keys.P);
                Assert.Equal(GameScreen.ENGameStatus.Playing, screen.GameStatus);
                // After resuming, the timer is due at least the paused half-second later than
                // before, so the row does not arrive early.
                Assert.True(InstructionManager.Instructions[0].TimeToExecute >= nextRowAt + 0.5);

                game.Press(Keys.Q);
                game.Wait(GAME_END_SECONDS);
                Assert.IsType<MainMenuScreen>(game.Screen);
                ulong lScore = 0;
                int nLevel = 0;
                // PlayNowWithSavedProgressResumesItsLevelAndScore shows that opening the resume
                // screen leaves no progress to read. A true result here therefore means Q wrote
                // the progress again, still 120 at level 1 since nothing scored.
                Assert.True(new DataReaderWriter().ReadGameProgress(ref lScore, ref nLevel));
                Assert.Equal(120UL, lScore);
                Assert.Equal(1, nLevel);

                // Q while the level-complete message shows ends the game before the next level.
                game.Press(Keys.Return, Keys.Return);
                game.Wait(INTRO_SECONDS);
                // Zeroing the board count is how these tests finish a level; one Frame lets the
                // game see it before Q is pressed.
                typeof(CubesManager).GetField("mNumOfCubesOnBoards", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Cubes((GameScreen)game.Screen), 0);
                game.Frame();
                game.Press(Keys.Q);
                game.Wait(GAME_END_SECONDS);
                Assert.IsType<MainMenuScreen>(game.Screen);
            }
        }

        [Fact]
        public void PlayNowWithSavedProgressResumesItsLevelAndScore()
        {
            using (GameHarness game = new GameHarness(() => SaveProgress(300, 2)))
            {
                game.Press(Keys.Return);
                Assert.IsType<ResumeGameMenuScreen>(game.Screen);
                ulong lScore = 0;
                int nLevel = 0;
                // Merely opening the resume screen leaves no saved progress, so this read returns
                // false.
                Assert.False(new DataReaderWriter().ReadGameProgress(ref lScore, ref nLevel));

                game.Press(Keys.Return);
                GameScreen screen = Assert.IsType<GameScreen>(game.Screen);
                // The resumed game starts at the saved level, 2, and shows the saved 300 points at
                // once, before the intro ends.
                Assert.Equal(2, LevelsManager.CurrentLevel);
                Assert.Equal("Score:\n300", ScoreText(screen));
            }
        }

        [Fact]
        public void ResumingALevelAboveTheDemosLastEndsTheDemo()
        {
            using (GameHarness game = new GameHarness(() => SaveProgress(1000, 4)))
            {
                // Saved level 4 is not played: the second Return shows DemoEndedMenuScreen instead
                // of a GameScreen. With the next test this makes level 3 the demo's last.
                game.Press(Keys.Return, Keys.Return);
                Assert.IsType<DemoEndedMenuScreen>(game.Screen);
                game.Press(Keys.Escape);
                Assert.IsType<MainMenuScreen>(game.Screen);
            }
        }

        [Fact]
        public void EmptiedBoardsStartTheNextLevelUntilTheDemoEnds()
        {
            using (GameHarness game = new GameHarness(() => SaveProgress(0, 2)))
            {
                game.Press(Keys.Return, Keys.Return);
                game.Wait(INTRO_SECONDS);
                GameScreen screen = (GameScreen)game.Screen;
                FieldInfo count = typeof(CubesManager).GetField("mNumOfCubesOnBoards", BindingFlags.Instance | BindingFlags.NonPublic);

                // Emptying the boards at level 2 keeps the same GameScreen and moves it on to
                // level 3 once the level-end time has passed.
                count.SetValue(Cubes(screen), 0);
                game.Wait(LEVEL_END_SECONDS);
                Assert.Same(screen, game.Screen);
                Assert.Equal(3, LevelsManager.CurrentLevel);

                // Level 3 needs its own intro before the boards are emptied again; finishing it
                // switches to DemoEndedMenuScreen.
                game.Wait(INTRO_SECONDS);
                count.SetValue(Cubes(screen), 0);
                game.Wait(LEVEL_END_SECONDS);
                Assert.IsType<DemoEndedMenuScreen>(game.Screen);
            }
        }

        [Fact]
        public void GameOverEntersARankingScoreInTheHighScoreTable()
        {
            using (GameHarness game = new GameHarness(() => SaveProgress(500, 0)))
            {
                game.Press(Keys.Return, Keys.Return);
                game.Wait(INTRO_SECONDS);
                // A full column plus an arrived row ends the game within one Frame, leaving it
                // Stopped.
                FillColumnBeforeNewRow((GameScreen)game.Screen);
                game.Frame();
                Assert.Equal(GameScreen.ENGameStatus.Stopped, ((GameScreen)game.Screen).GameStatus);

                game.Wait(GAME_END_SECONDS);
                // 500 points ranks, so after the game-end time the new-high-score screen asks for
                // a name, and Return stores the typed name.
                Assert.IsType<NewHighScoreScreen>(game.Screen);
                game.Type("ANN");
                game.Press(Keys.Return);
                Assert.IsType<HighScoresMenuScreen>(game.Screen);
                HighScore best = new DataReaderWriter().ReadHighScores()[0];
                Assert.Equal("ANN", best.sPlayerName);
                Assert.Equal(500UL, best.lScore);
                // The level was saved as 0 but is stored as 1, so the table counts levels from 1
                // while LevelsManager counts from 0.
                Assert.Equal(1, best.nLevel);

                // A score of 0 at level 1 ties the empty entries and does not rank.
                game.Press(Keys.Return, Keys.Return);
                game.Wait(INTRO_SECONDS);
                FillColumnBeforeNewRow((GameScreen)game.Screen);
                game.Wait(GAME_END_SECONDS);
                Assert.IsType<MainMenuScreen>(game.Screen);
            }
        }

        [Fact]
        public void SettingsAreSavedReadBackAndUsed()
        {
            using (GameHarness game = new GameHarness())
            {
                game.Press(Keys.Down, Keys.Down, Keys.Return);
                // The key counts follow the settings menu's row and option order. The asserts
                // after Escape show the four choices they make: windowed, slow mouse, fast
                // keyboard and music off.
                game.Press(Keys.Up, Keys.Up, Keys.Up, Keys.Up, Keys.Return, Keys.Down, Keys.Return);
                Assert.Equal(FormBorderStyle.Fixed3D, game.Window.FormBorderStyle);
                game.Press(Keys.Up, Keys.Up, Keys.Up, Keys.Return, Keys.Down, Keys.Return);
                game.Press(Keys.Up, Keys.Up, Keys.Return, Keys.Up, Keys.Return);
                game.Press(Keys.Up, Keys.Return, Keys.Down, Keys.Return);
                game.Press(Keys.Escape);
                Assert.IsType<MainMenuScreen>(game.Screen);

                // Running GameSettings' static initializer again resets its fields to their
                // initial values, so the values asserted next can only come from the file that
                // ReadGameSettings loads.
                typeof(GameSettings).TypeInitializer.Invoke(null, null);
                Assert.True(new DataReaderWriter().ReadGameSettings());
                Assert.False(GameSettings.FULL_SCREEN_MODE);
                Assert.Equal(GameSettingsDefs.MOUSE_SPEED_SLOW, GameSettings.MOUSE_SPEED);
                Assert.Equal(GameSettingsDefs.KEYBOARD_SPEED_FAST, GameSettings.KEYBOARD_SPEED);
                Assert.False(GameSettings.IN_GAME_MUSIC);

                TextWriter console = System.Console.Out;
                StringWriter played = new StringWriter();
                // Console output is captured while the game starts; with music off, nothing
                // written names GameMusic. The old writer is put back in finally so that a failing
                // Press cannot leave Console redirected.
                System.Console.SetOut(played);
                try
                {
                    game.Press(Keys.Return);
                }
                finally
                {
                    System.Console.SetOut(console);
                }
                Assert.IsType<GameScreen>(game.Screen);
                Assert.DoesNotContain("GameMusic", played.ToString());
            }
        }

        [Fact]
        public void InformationScreensOpenAndReturnToTheMainMenu()
        {
            using (GameHarness game = new GameHarness())
            {
                game.Press(Keys.Down, Keys.Return);
                Assert.IsType<GetFullGameMenuScreen>(game.Screen);
                // Return on the full-game screen, Escape on the instructions and Backspace on the
                // credits each lead back to the main menu.
                game.Press(Keys.Return);
                Assert.IsType<MainMenuScreen>(game.Screen);

                game.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Return);
                Assert.IsType<TutorialMenuScreen>(game.Screen);
                game.Press(Keys.Escape);
                Assert.IsType<MainMenuScreen>(game.Screen);

                game.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Return);
                Assert.IsType<CreditsMenuScreen>(game.Screen);
                game.Press(Keys.Back);
                Assert.IsType<MainMenuScreen>(game.Screen);
            }
        }

        [Fact]
        public void QuitClosesTheWindow()
        {
            using (GameHarness game = new GameHarness())
            {
                game.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Return);
                Assert.True(game.Window.IsDisposed);
                // The quit row disposes the window and unloads the board textures. The test relies
                // on Unload setting the image to null after disposing it.
                Assert.Null(GameRepository.TEXTURE_BOARDS[0].texture);
            }
        }

        [Fact]
        public void AnUnsetPropertyManagementModeIsFullyManaged()
        {
            // A new array holds default enum values, which are 0, so this checks that FullyManaged
            // is the member equal to 0.
            PropertyManagementMode[] modes = new PropertyManagementMode[1];
            Assert.Equal(PropertyManagementMode.FullyManaged, modes[0]);
        }
    }
}
