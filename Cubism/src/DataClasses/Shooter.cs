using FlatRedBall;
using FlatRedBall.Graphics;
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;
using Cubism.HelperClasses;

namespace Cubism.DataClasses
{
	/// <summary>
	/// Colored path sprite that shows which board and column a shot will go to. Both are derived
	/// from the camera position.
	/// </summary>
	class Shooter
	{
		#region Class Variables

		private Sprite msprPath;
		private ENColor mColor;
		private int mCol;
		private int mBoardIndex;

		private float[] mXCols = new float[GameRepository.COLS_PER_BOARD];

		#endregion


		#region Class Methods

		/// <summary>
		/// Constructor of the Shooter
		/// </summary>
		public Shooter()
		{
			//create an array that contains the X positions of the columns
			//(used to help place the shooter)
			for (int i = 0; i < GameRepository.COLS_PER_BOARD; ++i)
			{
				// Same column centering as GameCube, but using SHOOTER_WIDTH_SCALE.
				mXCols[i] = -GameRepository.BOARD_WIDTH_SCALE + (i * 2 + 1) * GameRepository.SHOOTER_WIDTH_SCALE;
			}

			//General initializations
			mColor = ColorsRandomizer.GetRandomColor();
			msprPath = SpriteManager.AddZBufferedSprite(GameRepository.TEXTURE_SHOOTER_PATHS[(int)mColor]);

			// With 8 columns, the scale is 40 / 8 - 0.5 = 4.5.
			msprPath.ScaleX = (GameRepository.BOARD_WIDTH_SCALE / GameRepository.COLS_PER_BOARD) - 0.5f;
			msprPath.ScaleY = 58.0f;
			// Z is taken from board 0 only. Boards are told apart by Y.
			msprPath.Z = GameRepository.BOARD_Z[0] - 1.0f;
			msprPath.RotationX = SharedFunctions.ConvertDegreesToRadians(90.0);
			msprPath.Alpha = 180.0f;

			UpdatePositionAccordingToCamera();
		}

		/// <summary>
		/// Removes the shooter and its path from the game
		/// </summary>
		public void Destroy()
		{
			SpriteManager.RemoveSprite(msprPath);
		}

		/// <summary>
		/// Updates the shooters positions according to its position on the current level
		/// </summary>
		public void UpdatePositionAccordingToCamera()
		{
			float nCameraX = SpriteManager.Camera.X;

			//Update shooter X position
			for (int i = GameRepository.COLS_PER_BOARD - 1; i >= 0; --i)
			{
				// Scanning from the last column down selects the rightmost column whose threshold
				// the camera has passed. If no threshold is passed, the column and X keep their
				// previous values.
				if (nCameraX > mXCols[i] - GameRepository.SHOOTER_PATH_DELTA_X)
				{
					msprPath.X = mXCols[i];

					mCol = i;
					break;
				}
			}

			float nCameraY = SpriteManager.Camera.Y;

			//Update shooter Y position
			//it is always positioned on the same Z as the board, but in different Y positions
			for (int j = 0; j < GameRepository.NUM_OF_BOARDS; ++j)
			{
				// The first board in index order that matches wins, so the result depends on the
				// order of BOARD_Y. If no board matches, the previous board is kept.
				if (nCameraY >= GameRepository.BOARD_Y[j] - GameRepository.SHOOTER_PATH_DELTA_Y)
				{
					msprPath.Y = GameRepository.BOARD_Y[j] + 0.2f;

					mBoardIndex = j;
					break;
				}
			}
			
		}

		#endregion


		#region Class Properties

		/// <summary>
		/// The current color the shooter has
		/// </summary>
		public ENColor Color
		{
			get { return mColor; }
		}

		/// <summary>
		/// The current col the shooter is in
		/// </summary>
		public int Col
		{
			get { return mCol; }
		}

		/// <summary>
		/// The current board index the shooter is in
		/// </summary>
		public int BoardIndex
		{
			get { return mBoardIndex; }
		}

		#endregion

		public void RandomizeNextColor()
		{
			// The next color is drawn only from colors still registered on the boards, and the
			// texture is swapped to match.
			mColor = ColorsRandomizer.GetRandomColorFromExisting();
			msprPath.Texture = GameRepository.TEXTURE_SHOOTER_PATHS[(int)mColor];
		}
	}
}
