using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using FlatRedBall.Math;
using FlatRedBall.Instructions;
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;
using Cubism.HelperClasses;


namespace Cubism.DataClasses
{
	/// <summary>
	/// Class to encompass a Cube on the boards
	/// </summary>
	class GameCube
	{
		#region Class Variables

		/// <summary>
		/// Board, row and column are meaningful only after the row/col constructor or
		/// SetPosition(int, int, int, bool); SetPosition(float, float, float) sets row and col to
		/// -1 and leaves the board index as it was.
		/// </summary>
		private int mBoardIndex;
		private int mRow;
		private int mCol;
		private ENColor mColor;
		private bool mBombCube;

		/// <summary>
		/// Invisible single-pixel sprite that holds the cube's position and carries the delayed
		/// EndExplosion instruction. Every wall is placed relative to it.
		/// </summary>
		private Sprite mCubeCenter;
		/// <summary>
		/// Walls are indexed in the order PositionCube lays them out, and Explode addresses them
		/// through ENSideOfCube. The two orderings must agree.
		/// </summary>
		private Sprite[] mCubeWalls = new Sprite[6];

		#endregion


		#region Class Methods

		/// <summary>
		/// Constructor of a GameCube when its row and col are known
		/// </summary>
		/// <param name="pBoardIndex">The board index the Cube is in</param>
		/// <param name="pRow">The Cube's row</param>
		/// <param name="pCol">The Cube's col</param>
		/// <param name="pColor">The Cube's color</param>
		/// <param name="pBombCube">Indication if the Cube is a bomb Cube</param>
		public GameCube(int pBoardIndex, int pRow, int pCol, ENColor pColor, bool pBombCube)
		{
			mBoardIndex = pBoardIndex;
			mRow = pRow;
			mCol = pCol;
			mColor = pColor;
			mBombCube = pBombCube;

			// InitCube must run first because PositionCube reads the sprites it creates.
			InitCube();
			PositionCube(true);
		}

		/// <summary>
		/// Constructor of a GameCube when its row and col are not known (not in its final position on the board yet) 
		/// </summary>
		/// <param name="pX">X position on screen</param>
		/// <param name="pY">Y position on screen</param>
		/// <param name="pZ">Z position on screen</param>
		/// <param name="pColor">The Cube's color</param>
		/// <param name="pBomCube">Indication if the Cube is a bomb Cube</param>
		public GameCube(float pX, float pY, float pZ, ENColor pColor, bool pBomCube)
		{
			mColor = pColor;
			mBombCube = pBomCube;

			// Row and col are not set here; SetPosition below marks them as -1.
			InitCube();
			SetPosition(pX, pY, pZ);
		}

		/// <summary>
		/// Moves the GameCube on the Z axis, with a given velocity and acceleration
		/// </summary>
		/// <param name="pVelocity">Velocity of movement</param>
		/// <param name="pAcceleration">Acceleration of movement</param>
		public void MoveOnZAxis(float pVelocity, float pAcceleration)
		{
			for (int i = 0; i < 6; ++i)
			{
				mCubeWalls[i].ZVelocity = pVelocity;
				mCubeWalls[i].ZAcceleration = pAcceleration;
			}

			mCubeCenter.ZVelocity = pVelocity;
			mCubeCenter.ZAcceleration = pAcceleration;
		}

		/// <summary>
		/// Stops movement of the GameCube on the Z axis
		/// </summary>
		public void StopMovement()
		{
			for (int i = 0; i < 6; ++i)
			{
				mCubeWalls[i].ZVelocity = mCubeWalls[i].ZAcceleration = 0.0f;
			}

			mCubeCenter.ZVelocity = mCubeCenter.ZAcceleration = 0.0f;
		}

		/// <summary>
		/// Initializes the GameCube
		/// </summary>
		private void InitCube()
		{
			// Paired with ColorsRandomizer.ColorRemoved in Explode. Every constructed cube is
			// registered, including shot, bomb and new-row cubes.
			ColorsRandomizer.ColorAdded(mColor);

			for (int i = 0; i < 6; ++i)
			{
				mCubeWalls[i] = SpriteManager.AddZBufferedSprite(GameRepository.TEXTURE_CUBE_WALLS[(int)mColor]);
			}

			mCubeCenter = SpriteManager.AddZBufferedSprite(GameRepository.TEXTURE_SINGLE_PIXEL);
			mCubeCenter.Visible = false;
		}

		/// <summary>
		/// Positions the Cube after the Cube center position has been set
		/// </summary>
		/// <param name="pbPositionByRowCol">Should the position calculation use the row and col indexes</param>
		private void PositionCube(bool pbPositionByRowCol)
		{
			// Half-height of the cube. Bomb cubes are twice as tall. The center is raised by this
			// amount so the bottom rests on the board plane. For example, with board Y 10 a normal
			// cube has its center at 12, its bottom at 10.01 and its top at 14.
			float nCubeAddition = mBombCube ? 2 * GameRepository.CUBE_HEIGHT_SCALE : GameRepository.CUBE_HEIGHT_SCALE;

			if (pbPositionByRowCol)
			{
				mCubeCenter.Y = GameRepository.BOARD_Y[this.mBoardIndex] + nCubeAddition;
				// Row 0 lies nearest BOARD_Z + 60, and each later row is two CUBE_LENGTH_SCALE
				// lower in Z. With a scale of 2, row 0 is at BOARD_Z + 58 and row 1 at BOARD_Z +
				// 54. This must match mRowIndexToZ in CubesManager.
				mCubeCenter.Z = GameRepository.BOARD_Z[this.mBoardIndex] + GameRepository.BOARD_LENGTH_SCALE - (this.mRow * 2 + 1) * GameRepository.CUBE_LENGTH_SCALE;
				// Columns start at X = -40. With a width scale of 4, col 0 is centered at -36 and
				// col 1 at -28.
				mCubeCenter.X = -GameRepository.BOARD_WIDTH_SCALE + (this.mCol * 2 + 1) * GameRepository.CUBE_WIDTH_SCALE;
			}

			// The 0.01 lift keeps the bottom face off the board's plane.
			SharedFunctions.PositionSprite(mCubeWalls[0], mCubeCenter.X, 
				mCubeCenter.Y - nCubeAddition + 0.01f, 
				mCubeCenter.Z,
				SharedFunctions.ConvertDegreesToRadians(90.0), 0.0f, GameRepository.CUBE_WIDTH_SCALE, GameRepository.CUBE_LENGTH_SCALE);

			SharedFunctions.PositionSprite(mCubeWalls[1], mCubeCenter.X, 
				mCubeCenter.Y + nCubeAddition, 
				mCubeCenter.Z,
				SharedFunctions.ConvertDegreesToRadians(90.0), 0.0f, GameRepository.CUBE_WIDTH_SCALE, GameRepository.CUBE_LENGTH_SCALE);

			// Side walls use the half-height as their Y scale so they span the full cube height,
			// including for bomb cubes.
			SharedFunctions.PositionSprite(mCubeWalls[2], mCubeCenter.X, mCubeCenter.Y,
				mCubeCenter.Z - GameRepository.CUBE_LENGTH_SCALE,
				0.0f, 0.0f, GameRepository.CUBE_WIDTH_SCALE, nCubeAddition);

			SharedFunctions.PositionSprite(mCubeWalls[3], mCubeCenter.X, mCubeCenter.Y,
				mCubeCenter.Z + GameRepository.CUBE_LENGTH_SCALE,
				0.0f, 0.0f, GameRepository.CUBE_WIDTH_SCALE, nCubeAddition);

			SharedFunctions.PositionSprite(mCubeWalls[4], mCubeCenter.X - GameRepository.CUBE_WIDTH_SCALE, mCubeCenter.Y, 
				mCubeCenter.Z, 0.0f,
				SharedFunctions.ConvertDegreesToRadians(90.0), GameRepository.CUBE_LENGTH_SCALE, nCubeAddition);

			SharedFunctions.PositionSprite(mCubeWalls[5], mCubeCenter.X + GameRepository.CUBE_WIDTH_SCALE, mCubeCenter.Y, 
				mCubeCenter.Z, 0.0f,
				SharedFunctions.ConvertDegreesToRadians(90.0), GameRepository.CUBE_LENGTH_SCALE, nCubeAddition);
		}

		/// <summary>
		/// Sets the position of the cube by row and col
		/// </summary>
		/// <param name="pBoardIndex">The board index the Cube is in</param>
		/// <param name="pRow">The Cube's row</param>
		/// <param name="pCol">The Cube's col</param>
		/// <param name="pUpdateActualPosition">The indication if the cube should be positioned now,
		/// or only the row and col should be updated while the Cube is moving</param>
		public void SetPosition(int pBoardIndex, int pRow, int pCol, bool pUpdateActualPosition)
		{
			mBoardIndex = pBoardIndex;
			mRow = pRow;
			mCol = pCol;

			// When false, only the indices change and the sprites keep moving. A later call with
			// true snaps them onto the grid.
			if (pUpdateActualPosition)
			{
				PositionCube(true);
			}
		}

		/// <summary>
		/// Sets the position of the Cube by a given X,Y,Z position
		/// </summary>
		/// <param name="pX">X position on screen</param>
		/// <param name="pY">Y position on screen</param>
		/// <param name="pZ">Z position on screen</param>
		public void SetPosition(float pX, float pY, float pZ)
		{
			// -1 marks a cube that is not on the grid. Callers that need indices must call the int
			// overload after this one.
			mRow = -1;
			mCol = -1;

			mCubeCenter.Y = pY;
			mCubeCenter.Z = pZ;
			mCubeCenter.X = pX;

			// Passing false keeps the X/Y/Z just set instead of recomputing them from row and col.
			PositionCube(false);
		}

		#endregion


		#region Properties

		/// <summary>
		/// The Cube's Z position
		/// </summary>
		public float ZPosition
		{
			get { return mCubeCenter.Z; }
		}

		/// <summary>
		/// The Cube's Y position
		/// </summary>
		public float YPosition
		{
			get { return mCubeCenter.Y; }
		}

		/// <summary>
		/// The Cube's X position
		/// </summary>
		public float XPosition
		{
			get { return mCubeCenter.X; }
		}

		/// <summary>
		/// Board index the Cube is in
		/// </summary>
		public int BoardIndex
		{
			get { return mBoardIndex; }
		}

		/// <summary>
		/// The Cube's row index
		/// </summary>
		public int RowIndex
		{
			get { return mRow; }
		}

		/// <summary>
		/// The Cube's column index
		/// </summary>
		public int ColIndex
		{
			get { return mCol; }
		}

		/// <summary>
		/// The Cube's color
		/// </summary>
		public ENColor Color
		{
			get { return mColor; }
		}

		/// <summary>
		/// Indication if the Cube is a bomb Cube
		/// </summary>
		public bool BombCube
		{
			get { return mBombCube; }
		}

		#endregion


		#region Cube Explosion / Destruction

		/// <summary>
		/// Removes the sprites of the GameCube from the SpriteManager
		/// </summary>
		public void Unload()
		{
			for (int i = 0; i < 6; ++i)
			{
				SpriteManager.RemoveSprite(mCubeWalls[i]);
			}

			SpriteManager.RemoveSprite(mCubeCenter);
		}

		/// <summary>
		/// Makes a Cube explode with a nice transition and removes the Cube from the game when it ends
		/// </summary>
		public void Explode()
		{
			// The color is unregistered immediately, even though the sprites stay for two more
			// seconds.
			ColorsRandomizer.ColorRemoved(mColor);
			
			if (mBombCube)
			{
				SoundEffectsManager.PlaySoundEffect(ENSoundEffect.BigExplosion);
			}
			else
			{
				SoundEffectsManager.PlaySoundEffect(ENSoundEffect.Explosion);
			}

			float nVelocity = GameRepository.EXPLODING_CUBE_VELOCITY;

			mCubeWalls[(int)ENSideOfCube.RightSide].XVelocity = nVelocity;
			mCubeWalls[(int)ENSideOfCube.RightSide].YVelocity = nVelocity;

			mCubeWalls[(int)ENSideOfCube.LeftSide].XVelocity = -nVelocity;
			mCubeWalls[(int)ENSideOfCube.LeftSide].YVelocity = nVelocity;

			mCubeWalls[(int)ENSideOfCube.TopSide].YVelocity = nVelocity;
			// The bottom face is hidden rather than thrown.
			mCubeWalls[(int)ENSideOfCube.Bottom].Visible = false;

			mCubeWalls[(int)ENSideOfCube.FrontSide].ZVelocity = -nVelocity;
			mCubeWalls[(int)ENSideOfCube.FrontSide].YVelocity = nVelocity;

			mCubeWalls[(int)ENSideOfCube.BackSide].ZVelocity = nVelocity;
			mCubeWalls[(int)ENSideOfCube.BackSide].YVelocity = nVelocity;

			// The instruction names EndExplosion as a string, so renaming that method breaks the
			// cleanup. It fires 2 seconds after the explosion starts.
			mCubeCenter.Instructions.Add(
				new MethodInstruction<GameCube>(this, "EndExplosion", new object[0],
					FlatRedBall.TimeManager.CurrentTime + 2.0));
		}

		/// <summary>
		/// Method that is called when the Cube should be truly destroyed after an explosion
		/// </summary>
		public void EndExplosion()
		{
			Unload();
		}

		#endregion
	}
}
