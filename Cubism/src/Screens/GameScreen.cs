/*
 * Runs one play session of the cube-shooting game: it builds a level's board, background, shooter
 * and text overlays, then reads mouse and keyboard each frame to move the camera and fire cubes.
 * Timing between phases goes through InstructionManager: Init schedules RemoveNewLevelMessage to
 * start play, LevelCompleted schedules InitNewLevel, and GameEnded schedules EndGame. mGameStatus
 * is the shared state those delayed calls and Activity check before acting. ClearScreen tears down
 * everything Init created, so every Init after the first must follow a ClearScreen.
 */
using System;
using System.Windows.Forms;
using FlatRedBall;
using FlatRedBall.Math;
using FlatRedBall.Graphics;
using FlatRedBall.Instructions;
using Microsoft.DirectX.DirectInput;
using InputManager = FlatRedBall.Input.InputManager;
using Cubism.DataClasses;
using Cubism.HelperClasses;
using Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
	class GameScreen : Screen
	{
		#region Type Declerations
		/// <summary>
		/// AwaitingStart covers both the intro "Level N" message and the pause after a level is
		/// completed; in both, play input and the pause key are ignored.
		/// </summary>
		public enum ENGameStatus
		{
			Stopped,
			Playing,
			Paused,
			AwaitingStart
		}
		#endregion

		#region Fields
		private ENGameStatus				mGameStatus;

		private Shooter						mShooter;
		private ScoreKeeper					mScoreKeeper = new ScoreKeeper();
		private CubesManager				mCubesManager;

		private Text						mtxtMainMessage;
		private Sprite						msprMessageFrame;
		private Text						mtxtScore;
		private Sprite						msprScoreFrame;
		private Text						mtxtLevel;
		private Sprite						msprLevelFrame;

		/// <summary>
		/// Sized for the largest board count, but only the first NUM_OF_BOARDS slots are filled and
		/// removed.
		/// </summary>
		private Sprite[]					msprBoard = new Sprite[GameRepository.MAX_NUM_OF_BOARDS];
		private Sprite[]					msprBoardColumnWalls = new Sprite[4];
		private Sprite[]					msprBoardWalls = new Sprite[3];
		/// <summary>
		/// Indexed [row, column]: the first index sets Y and the second sets X in InitBackground.
		/// </summary>
		private Sprite[,]					msprgGameBackground = new Sprite[10, 10];
		#endregion


		#region Methods

        public GameScreen() : base("","GameScreen"){}
		/// <summary>
		/// The score keeper is reset before Init, so the level-0 score overlay starts from the
		/// reset score.
		/// </summary>
		public void StartNewGame()
		{
			mScoreKeeper.StartNewGame();
			Init(0);
		}

		/// <summary>
		/// Resumes at a saved level by setting the score directly instead of resetting it.
		/// </summary>
		public void ResumePreviousGame(ulong lScore, int nLevel)
		{
			mScoreKeeper.Score = lScore;
			Init(nLevel);
		}

		private void Init(int pLevel)
		{
			// A level past the demo's last switches screens before anything is built, leaving
			// mShooter null, which Destroy relies on.
			if (pLevel > GameRepository.LAST_LEVEL_FOR_DEMO)
			{
				mMainCoordinator.SwitchScreen(ENScreenName.DemoEndedMenuScreen);
				return;
			}

			LevelsManager.InitNewLevel(pLevel);
			mScoreKeeper.StartNewLevel();

			// Each level gets a new cubes manager, so cubes from the last level are not carried
			// over.
			mCubesManager = new CubesManager(this);

			SpriteManager.Camera.Z = GameRepository.CAMERA_GAME_DEPTH;
			SpriteManager.Camera.CameraCullMode = CameraCullMode.None;
			SpriteManager.OrderedSortType = SortType.DistanceFromCamera;

			SpriteManager.Camera.RotationX = SharedFunctions.ConvertDegreesToRadians(GameRepository.CAMERA_GAME_ROTATION_X);
			SpriteManager.Camera.Y = GameRepository.CAMERA_GAME_START_POSITION;

			InitBackground();
			InitBoard();
			mShooter = new Shooter();

			mGameStatus = ENGameStatus.AwaitingStart;
			InitMessageObjects();
			InitScoreObjects();
			InitLevelObjects();

			// Level numbers are zero-based internally and shown one-based; an empty
			// OptionalLevelName adds no second line.
			int nLevel = LevelsManager.CurrentLevelSettings.LevelNumber + 1;
			ShowMainMessage("Level " + nLevel.ToString() +
				(LevelsManager.CurrentLevelSettings.OptionalLevelName == "" ? "" : "\n" + LevelsManager.CurrentLevelSettings.OptionalLevelName), true);
			
			// The method is named by a string, so renaming RemoveNewLevelMessage breaks this call
			// without a compile error; it runs two seconds after the current time.
			InstructionManager.Add(new MethodInstruction<GameScreen>(this, "RemoveNewLevelMessage", new object[0], 
				TimeManager.CurrentTime + 2));
		}


		private void InitBoard()
		{
			for (int i = 0; i < GameRepository.NUM_OF_BOARDS; i++)
			{
				msprBoard[i] = SpriteManager.AddSprite(GameRepository.TEXTURE_BOARDS[i]);
				msprBoard[i].ScaleX = GameRepository.BOARD_WIDTH_SCALE;
				msprBoard[i].ScaleY = GameRepository.BOARD_LENGTH_SCALE;
				msprBoard[i].Y = GameRepository.BOARD_Y[i];
				msprBoard[i].Z = GameRepository.BOARD_Z[i];
				msprBoard[i].RotationX = SharedFunctions.ConvertDegreesToRadians(90);
				msprBoard[i].Alpha = 180;
			}

			if (GameRepository.NUM_OF_BOARDS > 1)
			{
				for (int i = 0; i < 3; i++)
				{
					msprBoardWalls[i] = SpriteManager.AddSprite(GameRepository.TEXTURE_BOARD_WALL);
					// FlatRedBall scales are half-extents, so a wall spans from the first board's
					// Y to the last one's; e.g. BOARD_Y of 0 and 20 gives ScaleY 10 centred at Y
					// 10.
					msprBoardWalls[i].ScaleY = (GameRepository.BOARD_Y[GameRepository.NUM_OF_BOARDS - 1] - GameRepository.BOARD_Y[0]) / 2;
					msprBoardWalls[i].Y = (GameRepository.BOARD_Y[GameRepository.NUM_OF_BOARDS - 1] + GameRepository.BOARD_Y[0]) / 2;
					msprBoardWalls[i].Alpha = 120;
					switch(i)
					{
						case 0:
							msprBoardWalls[i].ScaleX = GameRepository.BOARD_WIDTH_SCALE;
							// Wall 0 closes the far end just past the board's length; walls 1 and
							// 2 sit at plus and minus the board width, turned 90 degrees about Y
							// so their width runs along the board's length.
							msprBoardWalls[i].Z = GameRepository.BOARD_Z[0] + GameRepository.BOARD_LENGTH_SCALE + 0.5f;
							break;
						case 1:
							msprBoardWalls[i].ScaleX = GameRepository.BOARD_LENGTH_SCALE;
							msprBoardWalls[i].Z = GameRepository.BOARD_Z[0];
							msprBoardWalls[i].X = -GameRepository.BOARD_WIDTH_SCALE;
							msprBoardWalls[i].RotationY = SharedFunctions.ConvertDegreesToRadians(90);
							break;
						case 2:
							msprBoardWalls[i].ScaleX = GameRepository.BOARD_LENGTH_SCALE;
							msprBoardWalls[i].Z = GameRepository.BOARD_Z[0];
							msprBoardWalls[i].X = GameRepository.BOARD_WIDTH_SCALE;
							msprBoardWalls[i].RotationY = SharedFunctions.ConvertDegreesToRadians(90);
							break;
					}
				}

				for (int i = 0; i < 4; i++)
				{
					// One thin column at each corner: X of 39.5 or -39.5 paired with Z at the
					// board's front or back edge.
					msprBoardColumnWalls[i] = SpriteManager.AddSprite(GameRepository.TEXTURE_BOARD_COLUMN_WALL);
					msprBoardColumnWalls[i].ScaleX = 0.5f;
					msprBoardColumnWalls[i].ScaleY = (GameRepository.BOARD_Y[GameRepository.NUM_OF_BOARDS - 1] - GameRepository.BOARD_Y[0]) / 2;
					msprBoardColumnWalls[i].Y = (GameRepository.BOARD_Y[GameRepository.NUM_OF_BOARDS - 1] + GameRepository.BOARD_Y[0]) / 2;
					msprBoardColumnWalls[i].Alpha = 180;
					switch(i)
					{
						case 0:
							msprBoardColumnWalls[i].X = 39.5f;
							msprBoardColumnWalls[i].Z = GameRepository.BOARD_Z[0] + GameRepository.BOARD_LENGTH_SCALE;
							break;
						case 1:
							msprBoardColumnWalls[i].X = 39.5f;
							msprBoardColumnWalls[i].Z = GameRepository.BOARD_Z[0] - GameRepository.BOARD_LENGTH_SCALE;
							break;
						case 2:
							msprBoardColumnWalls[i].X = -39.5f;
							msprBoardColumnWalls[i].Z = GameRepository.BOARD_Z[0] + GameRepository.BOARD_LENGTH_SCALE;
							break;
						case 3:
							msprBoardColumnWalls[i].X = -39.5f;
							msprBoardColumnWalls[i].Z = GameRepository.BOARD_Z[0] - GameRepository.BOARD_LENGTH_SCALE;
							break;
					}
				}
			}
		}

		private void InitBackground()
		{
			float z = GameRepository.NEW_ROW_Z;
			// Edges are widened by 20% so the tiled backdrop overfills the visible area at the
			// new-row depth.
			float x = SpriteManager.Camera.RelativeXEdgeAt(z) * 1.2f;
			float y = SpriteManager.Camera.RelativeYEdgeAt(z) * 1.2f;

			// Tiles are square, sized from the height only; e.g. a widened Y edge of 50 gives
			// yPerUnit 10, tiles 20 units across, with row centres running from -100 to 80.
			float yPerUnit = y * 2 / 10;
			float xPerUnit = yPerUnit;

			string texture = GameRepository.GetRandomBackgroundPic();

			for (int i = 0; i < 10; i++)
				for (int j = 0; j < 10; j++)
				{
					msprgGameBackground[i, j] = SpriteManager.AddSprite(texture);
					msprgGameBackground[i, j].ScaleY = yPerUnit;
					msprgGameBackground[i, j].ScaleX = xPerUnit;
					msprgGameBackground[i, j].Z = z;
					// Columns start at the widened left edge and advance one full tile (2 *
					// xPerUnit) at a time; rows start at twice the edge below centre.
					msprgGameBackground[i, j].X = -x + j * xPerUnit * 2;
					msprgGameBackground[i, j].Y = -2 * y + i * yPerUnit * 2;
					msprgGameBackground[i, j].Alpha = 90;
				}
		}
		
		private void RemoveNewLevelMessage()
		{
			// Later status changes such as a pause, completion or end win over this scheduled
			// call, which does nothing unless the intro is still showing.
			if (mGameStatus == ENGameStatus.AwaitingStart)
			{
				HideMainMessage();
				mGameStatus = ENGameStatus.Playing;
				// Cubes are created only now, so nothing appears on the board while the level
				// message is up.
				mCubesManager.InitCubes();
			}
		}

		private void InitMessageObjects()
		{
			SharedFunctions.InitGameScreenTextObject(ref mtxtMainMessage, "Paused...", 0, 0, 0, 2);
			
			msprMessageFrame = SpriteManager.AddSprite(GameRepository.TEXTURE_MESSAGE_FRAME);
			msprMessageFrame.ScaleX = 12;
			msprMessageFrame.ScaleY = 6;
			msprMessageFrame.Alpha = 180;

			// Tilting the message to the camera's X rotation makes it face the tilted camera.
			mtxtMainMessage.RotationX = msprMessageFrame.RotationX = SpriteManager.Camera.RotationX;
			msprMessageFrame.Visible = mtxtMainMessage.Visible = false;
		}

		private void InitScoreObjects()
		{
			// Reads the current score, so a resumed game shows its saved score from the first
			// frame.
			SharedFunctions.InitGameScreenTextObject(ref mtxtScore, "Score:\n" + mScoreKeeper.Score.ToString(), 0, 0, 0, 0.75f);
			
			msprScoreFrame = SpriteManager.AddSprite(GameRepository.TEXTURE_SCORE_FRAME);
			msprScoreFrame.ScaleX = 8;
			msprScoreFrame.ScaleY = 2.2f;
			msprScoreFrame.Alpha = 180;


			msprScoreFrame.RotationX = mtxtScore.RotationX = SpriteManager.Camera.RotationX;

			// The frame's scale must be set before positioning, because UpdateScorePosition uses
			// it to inset from the screen edge.
			UpdateScorePosition();
		}

		private void InitLevelObjects()
		{
			SharedFunctions.InitGameScreenTextObject(ref mtxtLevel, "Level " + 
				(LevelsManager.CurrentLevel  + 1).ToString(), 0, 0, 0, 0.75f);
			
			msprLevelFrame = SpriteManager.AddSprite(GameRepository.TEXTURE_LEVEL_FRAME);
			msprLevelFrame.ScaleX = 8;
			msprLevelFrame.ScaleY = 2.2f;
			msprLevelFrame.Alpha = 180;


			msprLevelFrame.RotationX = mtxtLevel.RotationX = SpriteManager.Camera.RotationX;

			UpdateLevelPosition();
		}

		private void ShowMainMessage(string strText, bool bPlayMusic)
		{
			mtxtMainMessage.DisplayText = strText;

			//Find clients rec in screen
			int x = 0, y = 0;
			mMainCoordinator.GetCenterOfWindowCoords(ref x, ref y);
			float fX = 0, fY = 0, fZ = 0;

			//Convert current message pos to new pos
			MathFunctions.WindowToAbsolute(x, y, ref fX, ref fY, fZ, SpriteManager.Camera, 0);
			mtxtMainMessage.X = msprMessageFrame.X = fX;
			// Shifts Y by tan(camera tilt) times the game depth to make up for the camera's X
			// rotation, the same shift used for the score and level overlays.
			mtxtMainMessage.Y = msprMessageFrame.Y = fY + (float)Math.Tan(SpriteManager.Camera.RotationX) * GameRepository.CAMERA_GAME_DEPTH;
			mtxtMainMessage.Z = fZ;
			// The frame sits one unit off the text's depth so the distance-from-camera sort keeps
			// them apart.
			msprMessageFrame.Z = mtxtMainMessage.Z + 1;

			//Set message frame height and width according to message size
			msprMessageFrame.ScaleX = 12;
			// Resets to the minimum size each time, so a shorter message after a long one shrinks
			// the frame again; e.g. a text ScaleX of 14 makes the frame 15.5, while 8 keeps it at
			// 12.
			msprMessageFrame.ScaleY = 6;

			if (msprMessageFrame.ScaleX < mtxtMainMessage.ScaleX + 1.5f)
				msprMessageFrame.ScaleX = mtxtMainMessage.ScaleX + 1.5f;
			if (msprMessageFrame.ScaleY < mtxtMainMessage.ScaleY + 1.5f)
				msprMessageFrame.ScaleY = mtxtMainMessage.ScaleY + 1.5f;

			msprMessageFrame.Visible = mtxtMainMessage.Visible = true;
		}

		private void UpdateScorePosition()
		{
			// Left edge plus the frame's half-width puts the frame's left side flush with the
			// screen's left edge; the Y term does the same against the top edge.
			float fX = SpriteManager.Camera.X - SpriteManager.Camera.RelativeXEdgeAt(0) + msprScoreFrame.ScaleX;
			float fY = SpriteManager.Camera.Y + SpriteManager.Camera.RelativeYEdgeAt(0) - msprScoreFrame.ScaleY;

			fY += (float)Math.Tan(SpriteManager.Camera.RotationX) * GameRepository.CAMERA_GAME_DEPTH;

			mtxtScore.X = msprScoreFrame.X = fX;
			mtxtScore.Y = msprScoreFrame.Y = fY;
			mtxtScore.Z = 0;
			msprScoreFrame.Z = 0;
		}

		private void UpdateLevelPosition()
		{
			// Mirror of the score placement, inset from the right edge instead of the left.
			float fX = SpriteManager.Camera.X + SpriteManager.Camera.RelativeXEdgeAt(0) - msprScoreFrame.ScaleX;
			float fY = SpriteManager.Camera.Y + SpriteManager.Camera.RelativeYEdgeAt(0) - msprScoreFrame.ScaleY;

			fY += (float)Math.Tan(SpriteManager.Camera.RotationX) * GameRepository.CAMERA_GAME_DEPTH;

			mtxtLevel.X = msprLevelFrame.X = fX;
			mtxtLevel.Y = msprLevelFrame.Y = fY;
			mtxtLevel.Z = 0;
			msprLevelFrame.Z = 0;
		}

		
		private void HideMainMessage()
		{
			msprMessageFrame.Visible = mtxtMainMessage.Visible = false;
		}

		public override void Activity(bool firstTimeCalled)
		{
			// Q is honoured in any status, including paused; GameEnded ignores it once the game is
			// stopped.
			if (InputManager.Keyboard.KeyReleased(Key.Q))
				GameEnded(true);

			// Pause is handled before the Playing block, so unpausing lets play resume on the same
			// frame.
			if (InputManager.Keyboard.KeyReleased(Key.P) ||
				InputManager.Keyboard.KeyReleased(Key.Escape))
			{
				// Pause is ignored during the intro and outro and after the game has ended, so the
				// timed instruction that ends them keeps running.
				if (mGameStatus != ENGameStatus.AwaitingStart && mGameStatus != ENGameStatus.Stopped)
				{
					if (mGameStatus == ENGameStatus.Paused)
						PauseGame(false);
					else 
						PauseGame(true);
				}
			}

			if (mGameStatus == ENGameStatus.Playing)
			{
				// LevelCompleted sets AwaitingStart, but the rest of this block still runs for the
				// current frame.
				if (mCubesManager.EvaluateSituation())
					LevelCompleted();

				if (InputManager.Mouse.ButtonReleased(FlatRedBall.Input.Mouse.MouseButtons.LeftButton) || 
					InputManager.Mouse.ButtonReleased(FlatRedBall.Input.Mouse.MouseButtons.RightButton)	||
					InputManager.Keyboard.KeyReleased(Key.Space)	||
					InputManager.Keyboard.KeyReleased(Key.RightShift)	||
					InputManager.Keyboard.KeyReleased(Key.RightMenu)
								) ShootCube();
				
				// In windowed mode the cursor is pulled back before its movement is read.
				if (!GameSettings.FULL_SCREEN_MODE)
					BlockCursorFromLeavingWindow();
				MoveCameraAccordingToMouse();
				MoveCameraAccordingToKeyboard();
				// The shooter, score and level overlays follow the camera every frame, after both
				// camera moves.
				mShooter.UpdatePositionAccordingToCamera();
				UpdateScorePosition();
				UpdateLevelPosition();
			}
			base.Activity (firstTimeCalled);
		}

		private void BlockCursorFromLeavingWindow()
		{
            // Triggers when the cursor leaves the window or comes within 100 pixels of the bottom
            // of a maximized window.
            if (!InputManager.Mouse.IsInGameWindow() ||
				InputManager.Mouse.Y > SystemInformation.PrimaryMonitorMaximizedWindowSize.Height - 100)
            {
                int x = 0, y = 0;
				//Get client center
				mMainCoordinator.GetCenterOfWindowCoords(ref x, ref y);

				//Check for margines
				if (y > SystemInformation.PrimaryMonitorMaximizedWindowSize.Height - 100)
					y = SystemInformation.PrimaryMonitorMaximizedWindowSize.Height - 10;
				// The centre is held inside the monitor's width, with a 10-pixel margin from
				// whichever side it crossed.
				if (x > SystemInformation.PrimaryMonitorMaximizedWindowSize.Width)
					x = SystemInformation.PrimaryMonitorMaximizedWindowSize.Width - 10;
				else if (x < 0)
					x = 10;

				//Put mouse back into center and all is well!
				InputManager.Mouse.SetScreenPosition(x, y);
			}
		}

		private void LevelCompleted()
		{
			SoundEffectsManager.PlaySoundEffect(ENSoundEffect.LevelCompleted);

			ShowMainMessage("Level\nComplete", false);
			
			// Drops any pending scheduled call, such as the intro's RemoveNewLevelMessage, before
			// the next-level call is queued.
			InstructionManager.Instructions.Clear();
			mGameStatus = ENGameStatus.AwaitingStart;
			mCubesManager.DestroyCubes();

			// Named by a string like the other scheduled calls; runs 2.5 seconds later while the
			// completion message is up.
			InstructionManager.Add(new MethodInstruction<GameScreen>(this, "InitNewLevel", new object[0], 
				TimeManager.CurrentTime + 2.5));
		}

		private void InitNewLevel()
		{
			// A game ended during the level-complete message keeps its scheduled end.
			if (mGameStatus == ENGameStatus.Stopped)
				return;
			ClearScreen();
			// CurrentLevel is the level just finished; once it is the demo's last, the player goes
			// to the demo-ended menu instead of a new level.
			if (LevelsManager.CurrentLevel >= GameRepository.LAST_LEVEL_FOR_DEMO)
			{
				mMainCoordinator.SwitchScreen(ENScreenName.DemoEndedMenuScreen);
				return;
			}
			Init(LevelsManager.CurrentLevel + 1);
		}
		
		/// <summary>
		/// true pauses and false resumes; the cursor is shown only in windowed mode while paused
		/// and hidden again on resume.
		/// </summary>
		private void PauseGame(bool bPause)
		{
			if (!bPause)
			{
				Cursor.Hide();
				HideMainMessage();
				InstructionManager.UnpauseEngine();
				mGameStatus = ENGameStatus.Playing;
				return;
			}

			if (!GameSettings.FULL_SCREEN_MODE)
				Cursor.Show();
			ShowMainMessage("Paused...\n('q' to quit)", true);
			// Pausing the engine also halts scheduled instructions, which is why pause is refused
			// while one is waiting to end the intro or outro.
			InstructionManager.PauseEngine();
			mGameStatus = ENGameStatus.Paused;
		}

		public override void Destroy()
		{
			// Init builds nothing for a level above the demo's last, so there is nothing to clear.
			if (mShooter != null)
				ClearScreen();
			base.Destroy ();
		}

		private void ClearScreen()
		{
			// Pending instructions are cleared first so none fires against the objects removed
			// below.
			InstructionManager.Instructions.Clear();
			mShooter.Destroy();
			mCubesManager.DestroyCubes();

			for(int i = 0; i < GameRepository.NUM_OF_BOARDS; i++)
				SpriteManager.RemoveSprite(msprBoard[i]);

			for(int i = 0; i < 4; i++)
				SpriteManager.RemoveSprite(msprBoardColumnWalls[i]);

			for(int i = 0; i < 3; i++)
				SpriteManager.RemoveSprite(msprBoardWalls[i]);

			TextManager.RemoveText(mtxtMainMessage);
			SpriteManager.RemoveSprite(msprMessageFrame);
			
			TextManager.RemoveText(mtxtScore);
			SpriteManager.RemoveSprite(msprScoreFrame);
						
			TextManager.RemoveText(mtxtLevel);
			SpriteManager.RemoveSprite(msprLevelFrame);

			for(int i = 0; i < 10; i++)
				for(int j = 0; j < 10; j++)
					SpriteManager.RemoveSprite(msprgGameBackground[i, j]);
		}

		public void GameEnded(bool pbCancelledByUser)
		{
			Cursor.Hide();
			// Guards against a second end request, such as Q pressed again during the Game Over
			// message, scheduling EndGame twice.
			if (mGameStatus != ENGameStatus.Stopped)
			{
				mGameStatus = ENGameStatus.Stopped;
				// Undoes PauseEngine when Q comes from the pause screen, so the EndGame
				// instruction queued below can fire.
				InstructionManager.UnpauseEngine();
				mCubesManager.DestroyCubes();
				if (!pbCancelledByUser)
					ShowMainMessage("Game Over", false);
				else
					if (LevelsManager.CurrentLevel == 0)
						ShowMainMessage("Game Over", false);
					else
						ShowMainMessage("Resume Level\nNext Time", false);
				
				// The cancel flag is passed through to EndGame, which picks high-score handling or
				// saving from it.
				InstructionManager.Add(new MethodInstruction<GameScreen>(this, "EndGame", new object[] {pbCancelledByUser}, 
					TimeManager.CurrentTime + 3));
			}
		}

		/// <summary>
		/// A loss submits a high score with a one-based level; a quit saves the score from the
		/// start of the level with the zero-based level, so ResumePreviousGame replays that level
		/// from its opening score.
		/// </summary>
		public void EndGame(bool pbCancelledByUser)
		{
			if (!pbCancelledByUser)
			{
				HighScore hsrHighScore = new HighScore();
				hsrHighScore.nLevel = LevelsManager.CurrentLevel + 1;
				hsrHighScore.lScore = mScoreKeeper.Score;
				mMainCoordinator.CheckHighScoreAndEndGame(hsrHighScore);
			}
			else
				mMainCoordinator.SaveGameProgress(mScoreKeeper.ScoreAtBeginningOfLevel, LevelsManager.CurrentLevel, true);
		}

		private void MoveCameraAccordingToMouse()
		{
			int nXChange = InputManager.Mouse.XChange;
			// Vertical mouse movement counts double; moving the mouse down (positive change)
			// lowers the camera.
			int nYChange = InputManager.Mouse.YChange * 2;

			// The limit is checked against the position before the step, so a large mouse move can
			// carry the camera past it by that one step.
			if (nXChange > 0 && SpriteManager.Camera.X < GameRepository.CAMERA_RIGHT_LIMIT ||
				nXChange < 0 && SpriteManager.Camera.X > GameRepository.CAMERA_LEFT_LIMIT)
				SpriteManager.Camera.X += nXChange * GameSettings.MOUSE_SPEED;

			if (nYChange < 0 && SpriteManager.Camera.Y < GameRepository.CAMERA_TOP_LIMIT ||
				nYChange > 0 && SpriteManager.Camera.Y > GameRepository.CAMERA_BOTTOM_LIMIT)
				SpriteManager.Camera.Y -= nYChange * GameSettings.MOUSE_SPEED;
		}

		private void MoveCameraAccordingToKeyboard()
		{
			// Steps scale with frame time; e.g. a speed of 30 and a 0.02 second frame move 0.6
			// units, and a step that would pass a limit lands exactly on it.
			if (InputManager.Keyboard.KeyDown(Key.RightArrow))
				if (SpriteManager.Camera.X + GameSettings.KEYBOARD_SPEED * TimeManager.SecondDifference <
					GameRepository.CAMERA_RIGHT_LIMIT)
					SpriteManager.Camera.X += GameSettings.KEYBOARD_SPEED * TimeManager.SecondDifference;
				else
					SpriteManager.Camera.X = GameRepository.CAMERA_RIGHT_LIMIT;

			if (InputManager.Keyboard.KeyDown(Key.LeftArrow))
				if (SpriteManager.Camera.X - GameSettings.KEYBOARD_SPEED * TimeManager.SecondDifference >
					GameRepository.CAMERA_LEFT_LIMIT)
					SpriteManager.Camera.X -= GameSettings.KEYBOARD_SPEED * TimeManager.SecondDifference;
				else
					SpriteManager.Camera.X = GameRepository.CAMERA_LEFT_LIMIT;
			
			if (InputManager.Keyboard.KeyDown(Key.UpArrow))
				if (SpriteManager.Camera.Y + GameSettings.KEYBOARD_SPEED * TimeManager.SecondDifference <
					GameRepository.CAMERA_TOP_LIMIT)
					SpriteManager.Camera.Y += GameSettings.KEYBOARD_SPEED * TimeManager.SecondDifference;
				else
					SpriteManager.Camera.Y = GameRepository.CAMERA_TOP_LIMIT;

			if (InputManager.Keyboard.KeyDown(Key.DownArrow))
				if (SpriteManager.Camera.Y - GameSettings.KEYBOARD_SPEED * TimeManager.SecondDifference >
					GameRepository.CAMERA_BOTTOM_LIMIT)
					SpriteManager.Camera.Y -= GameSettings.KEYBOARD_SPEED * TimeManager.SecondDifference;
				else
					SpriteManager.Camera.Y = GameRepository.CAMERA_BOTTOM_LIMIT;
		}

		private void ShootCube()
		{
			if (mMainCoordinator != null)
			{
				// Fires the shooter's current colour into its board and column, then draws the
				// next colour.
				mCubesManager.ShootCube(mShooter.BoardIndex, mShooter.Col, mShooter.Color, false);
				mShooter.RandomizeNextColor();
			}
		}

		/// <summary>
		/// If the shooter's colour no longer exists among the cubes, a new one is drawn so a shot
		/// is never wasted on it.
		/// </summary>
		public void CheckAndDealWithIrreleventColorInShooter()
		{
			if (!ColorsRandomizer.IsColorStillExistent(mShooter.Color))
				mShooter.RandomizeNextColor();
		}
		#endregion

		#region Properties
		public ENGameStatus GameStatus
		{
			get
			{
				return mGameStatus;
			}
		}
		#endregion

		public void AddToScore(int pnNumOfExplosions, int pnMultiplier)
		{
			mScoreKeeper.AddToScore(pnNumOfExplosions, pnMultiplier);
			// The score text is refreshed at once, not on the next frame.
			mtxtScore.DisplayText = "Score:\n" + mScoreKeeper.Score.ToString();
		}

	}
}
