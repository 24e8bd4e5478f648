using System;
using System.Collections;
using System.Collections.Generic;
using FlatRedBall;
using FlatRedBall.Instructions;
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;
using Cubism.Screens;

namespace Cubism.HelperClasses
{
	/// <summary>
	/// Handles the game cubes for the gameplay screen
	/// </summary>
	class CubesManager
	{
		#region Class Variables

		private GameScreen mGameScreen;

		//hold references to all game cubes in the current game
		GameCube[,,] mGameCubes = new GameCube[GameRepository.NUM_OF_BOARDS, GameRepository.ROWS_PER_BOARD, GameRepository.COLS_PER_BOARD];
		//list that holds Shot cubes
		List<GameCube> mlstShotCubes = new List<GameCube>();
		//list that holds Falling cubes
		List<GameCube>[] mlstFallingCubes = new List<GameCube>[GameRepository.NUM_OF_BOARDS];

		//the first available slots for cubes by board index and col index
		int[,] mFirstAvailableRowIndex = new int[GameRepository.NUM_OF_BOARDS, GameRepository.COLS_PER_BOARD];

		//Z indexes for each row by board (reference to the GameRepository's BOARD_Z value)
		float[,] mRowIndexToZ = new float[GameRepository.NUM_OF_BOARDS, GameRepository.ROWS_PER_BOARD];

		//List to hold the new rows that are incoming
		private List<NewRow> mlstNewRows = new List<NewRow>();
		//array that denotes whether a board is moving with a new row
		private bool[] mIsBoardMovingWithNewRow = new bool[GameRepository.NUM_OF_BOARDS];
		//the index of the board for the next row creation
		private int mNextBoardIndexForNewRow;
		//number of Cubes on the boards
		private int mNumOfCubesOnBoards;
		
		//indicates whether the score can be added to a chain when it breaks
		private bool mbScoreOpenToAdditions;
		
		//the class that finds color chains
		ChainFinder mChainFinder;

		#endregion
		
		
		#region Class Methods

		/// <summary>
		/// Constructor of the class
		/// </summary>
		/// <param name="pGameScreen">Reference to the game screen class</param>
		public CubesManager(GameScreen pGameScreen)
		{
			mGameScreen = pGameScreen;

			//initing falling cubes arrays
			for (int i = 0; i < GameRepository.NUM_OF_BOARDS; ++i)
			{
				mlstFallingCubes[i] = new List<GameCube>();
			}

			// ChainFinder shares this array reference, so it sees every later assignment made
			// here.
			mChainFinder = new ChainFinder(mGameCubes);
		}

		/// <summary>
		/// Initializes the whole cubes management, including intializing the indexes and positioning the cubes
		/// </summary>
		public bool InitCubes()
		{
			mbScoreOpenToAdditions = false;
			// The count starts with the filled rows. Chains exploded below decrement it.
			mNumOfCubesOnBoards = GameRepository.NUM_OF_BOARDS * GameRepository.FILLED_ROWS_ON_GAME_START * GameRepository.COLS_PER_BOARD;

			//populate the array with random colors and create boards with cubes
			for (int i = 0; i < GameRepository.NUM_OF_BOARDS; ++i)
			{
				for (int j = 0; j < GameRepository.FILLED_ROWS_ON_GAME_START; ++j)
				{
					for (int k = 0; k < GameRepository.COLS_PER_BOARD; ++k)
					{
						//create a random color
						ENColor color = ColorsRandomizer.GetRandomColor();
						mGameCubes[i, j, k] = new GameCube(i, j, k, color, false);
					}
				}
			}

			//first available indexes per board must be FILLED_ROWS_ON_GAME_START
			for (int i = 0; i < GameRepository.NUM_OF_BOARDS; ++i)
			{
				for (int j = 0; j < GameRepository.COLS_PER_BOARD; ++j)
				{
					// Invariant: rows below this index hold settled cubes. A value of
					// ROWS_PER_BOARD means the column is full.
					mFirstAvailableRowIndex[i, j] = GameRepository.FILLED_ROWS_ON_GAME_START;
				}
			}

			//updating the array with the Z values of the rows (for every board)
			for (int i = 0; i < GameRepository.NUM_OF_BOARDS; ++i)
			{
				for (int j = 0; j < GameRepository.ROWS_PER_BOARD; ++j)
				{
					// Must match GameCube.PositionCube. Moving cubes land when they pass these Z
					// values.
					mRowIndexToZ[i, j] = GameRepository.BOARD_Z[i] + GameRepository.BOARD_LENGTH_SCALE - (j * 2 + 1) * GameRepository.CUBE_LENGTH_SCALE;
				}
			}

			bool bScoreWasAdded = false;

			//check for color chains for all boards
			for (int i = 0; i < GameRepository.NUM_OF_BOARDS; ++i)
			{
				// Scoring is still closed here, so no bomb is added and no score is recorded. The
				// result only reports whether chains were found.
				int nScore = CheckAndDealWithColorChains(i);

				if (nScore > 0)
				{
					bScoreWasAdded = true;
				}
			}

			// InitNewRow reschedules itself every TIME_BETWEEN_NEW_ROWS until the game ends.
			InitNewRow();
			return bScoreWasAdded;
		}

		/// <summary>
		/// Method that creates new rows at a certain pace
		/// </summary>
		public void InitNewRow()
		{
			if (mGameScreen.GameStatus == GameScreen.ENGameStatus.Stopped)
			{
				return;
			}

			NewRow newRow = new NewRow();

			//create the new cubes
			for (int i = 0; i < GameRepository.COLS_PER_BOARD; ++i)
			{
				//create a cube with a color that exists on the board
				ENColor color = ColorsRandomizer.GetRandomColorFromExisting();
				// The row starts at NEW_ROW_Z and moves toward lower Z at 80 units per second.
				GameCube cube = new GameCube(
					-GameRepository.BOARD_WIDTH_SCALE + ((i * 2 + 1) * GameRepository.CUBE_WIDTH_SCALE),
					GameRepository.BOARD_Y[mNextBoardIndexForNewRow] + GameRepository.CUBE_HEIGHT_SCALE,
					GameRepository.NEW_ROW_Z,
					color, false);

				//cube now moves towards its board
				cube.MoveOnZAxis(-GameRepository.NEW_ROW_CUBE_VELOCITY, 0);
				newRow.lstNewRowCubes.Add(cube);
			}

			newRow.nBoardIndex = mNextBoardIndexForNewRow;

			//row is added to list of new rows
			mlstNewRows.Add(newRow);

			//progress to next board for next row creation
			mNextBoardIndexForNewRow = (mNextBoardIndexForNewRow + 1) % GameRepository.NUM_OF_BOARDS;

			//instruction added for creation of a new row
			InstructionManager.Add(
				new MethodInstruction<CubesManager>(this, "InitNewRow", new object[0],
					TimeManager.CurrentTime + GameRepository.TIME_BETWEEN_NEW_ROWS));
		}

		/// <summary>
		/// Checks the cubes on the boards for movements, and deals with their situation accordingly (position, explosions, etc.)
		/// </summary>
		public bool EvaluateSituation()
		{
			// New rows are handled first because they can end the game, and then nothing else
			// should move.
			EvaluateNewRows();

			if (mGameScreen.GameStatus == GameScreen.ENGameStatus.Stopped)
			{
				return false;
			}

			EvaluateBoardsMovingWithNewRows();

			for (int i = 0; i < GameRepository.NUM_OF_BOARDS; ++i)
			{
				EvaluateMovingCubes(mlstFallingCubes[i], true);
			}

			EvaluateMovingCubes(mlstShotCubes, false);

			//return indication if the level should end
			return mNumOfCubesOnBoards <= 0;
		}

		/// <summary>
		/// Evaluates whether new rows should add their cubes to their boards
		/// </summary>
		private void EvaluateNewRows()
		{
			//check list of new rows
			for (int i = mlstNewRows.Count - 1; i >= 0; --i)
			{
				//if the board indicated has reached its row position
				if (mlstNewRows[i].lstNewRowCubes[0].ZPosition <= GameRepository.BOARD_Z[mlstNewRows[i].nBoardIndex] + GameRepository.BOARD_LENGTH_SCALE + GameRepository.CUBE_LENGTH_SCALE)
				{
					int nBoardIndex = mlstNewRows[i].nBoardIndex;
					NewRow row = mlstNewRows[i];
					// Iterating backward keeps RemoveAt from skipping entries.
					mlstNewRows.RemoveAt(i);

					//update num of cubes to include these 
					mNumOfCubesOnBoards += GameRepository.COLS_PER_BOARD;

					//set that the board is moving (to register a chain of colors only when that board is comletely fixed)
					mIsBoardMovingWithNewRow[nBoardIndex] = true;

					// If any column overflows, the row is put back so DestroyCubes explodes its
					// cubes, and the game ends.
					for (int j = 0; j < GameRepository.COLS_PER_BOARD; ++j)
					{
						//if there is no space for new cubes anymore - then the game should be ended
						if (++mFirstAvailableRowIndex[nBoardIndex, j] > GameRepository.ROWS_PER_BOARD)
						{
							mlstNewRows.Add(row);
							mGameScreen.GameEnded(false);
							return;
						}
					}

					//move the cubes on the board one row down (except for the last row that has to disappear):
					//first move all the GameCubes, they are not positioned until color chains are found
					for (int j = GameRepository.ROWS_PER_BOARD - 1; j > 0; --j)
					{
						for (int k = 0; k < GameRepository.COLS_PER_BOARD; ++k)
						{
							// Rows shift back one step, starting from the last row. Passing the
							// check above means no column had its last row occupied by a settled
							// cube.
							mGameCubes[nBoardIndex, j, k] = mGameCubes[nBoardIndex, j - 1, k];

							if (mGameCubes[nBoardIndex, j, k] != null)
							{
								// Only indices are updated here. EvaluateBoardsMovingWithNewRows
								// snaps positions once the slide finishes.
								mGameCubes[nBoardIndex, j, k].SetPosition(nBoardIndex, j, k, false);
								// The whole board slides back one row at 20 units per second.
								mGameCubes[nBoardIndex, j, k].MoveOnZAxis(
									-GameRepository.FALLING_CUBE_VELOCITY, 0.0f);
							}
						}
					}

					//set the new cubes to the first row on the board
					for (int k = 0; k < GameRepository.COLS_PER_BOARD; ++k)
					{
						//make sure the cube is standing before inserting it to the colors holding array
						row.lstNewRowCubes[k].StopMovement();
						mGameCubes[nBoardIndex, 0, k] = row.lstNewRowCubes[k];

						GameCube cube = mGameCubes[nBoardIndex, 0, k];

						//set its position so it will be in its initial position
						cube.SetPosition(cube.XPosition, cube.YPosition, GameRepository.BOARD_Z[nBoardIndex] + GameRepository.BOARD_LENGTH_SCALE + GameRepository.CUBE_LENGTH_SCALE);

						//actually put this cube in its position on the board
						cube.SetPosition(nBoardIndex, 0, k, false);

						//start this cube "falling"
						cube.MoveOnZAxis(
							-GameRepository.FALLING_CUBE_VELOCITY, 0.0f);
					}

					// These cubes are now owned by mGameCubes.
					row.lstNewRowCubes.Clear();
				}
			}
		}

		/// <summary>
		/// Evaluates the boards that are with new rows that are moving, and free them of movement if their row has finished moving
		/// </summary>
		/// <returns>An indicator if a color chain was found</returns>
		private bool EvaluateBoardsMovingWithNewRows()
		{
			bool bColorChainFound = false;

			for (int i = 0; i < GameRepository.NUM_OF_BOARDS; ++i)
			{
				//check whether the row of cubes has finished moving (by checking the first cube on the first available row on the board)
				//when the row has finished moving, there is nothing left to do - except removing the fact that that board is moving
				if (mIsBoardMovingWithNewRow[i] && mGameCubes[i, 0, 0].ZPosition < mRowIndexToZ[i, 0])
				{
					//stop movement of the board
					mIsBoardMovingWithNewRow[i] = false;

					for (int j = 0; j < GameRepository.ROWS_PER_BOARD; j++)
					{
						for (int k = 0; k < GameRepository.COLS_PER_BOARD; ++k)
						{
							if (mGameCubes[i, j, k] != null)
							{
								mGameCubes[i, j, k].StopMovement();
								mGameCubes[i, j, k].SetPosition(i, j, k, true);
							}
						}
					}

					//check if any color chains were made, and deal with them if found
					int nCubesInChain = CheckAndDealWithColorChains(i);

					if (nCubesInChain > 0)
					{
						// A chain caused by a new row scores only after a shot has opened scoring,
						// and then with multiplier 1.
						if (mbScoreOpenToAdditions)
						{
							mGameScreen.AddToScore(nCubesInChain, 1);
						}

						bColorChainFound = true;
					}
				}
			}

			return bColorChainFound;
		}

		/// <summary>
		/// Evaluates moving cubes on the boards (falling/newly shot cubes) and deals with their movement (destroy of color chains, stops the movement of
		/// cubes that should stop)
		/// </summary>
		/// <param name="lstToCheck">The list of moving cubes</param>
		/// <param name="bFallingCubes">Indicator of whether this list holds falling cubes</param>
		/// <returns>An indication if color chains were found</returns>
		private bool EvaluateMovingCubes(List<GameCube> lstToCheck, bool bFallingCubes)
		{
			bool bColorChainFound = false;

			//check the falling cubes
			bool bShouldCheck;
			bool bShouldAdd;

			// Falling cubes trigger a chain check only when their list is empty. Shot cubes are
			// checked on every landing and are counted as new cubes.
			if (bFallingCubes)
			{
				bShouldCheck = true;
				bShouldAdd = false;
			}
			else
			{
				bShouldCheck = false;
				bShouldAdd = true;
			}

			for (int i = lstToCheck.Count - 1; i >= 0; --i)
			{
				GameCube eachCube = lstToCheck[i];
				// A moving cube targets the current first free row of its column.
				int nRowIndex = mFirstAvailableRowIndex[eachCube.BoardIndex, eachCube.ColIndex];

				//evaluate if the board is full (cube should explode)
				if (nRowIndex >= GameRepository.ROWS_PER_BOARD)
				{
					eachCube.Explode();
					// A falling cube was counted on its board; a shot cube not yet.
					if (bFallingCubes)
						--mNumOfCubesOnBoards;
					lstToCheck.RemoveAt(i);
				}
					//evaluate if a Cube got to its place
				else if (eachCube.ZPosition > mRowIndexToZ[eachCube.BoardIndex, nRowIndex])
				{
					if (bShouldAdd)
					{
						mNumOfCubesOnBoards++;
					}

					//stop movement and position the Cube
					eachCube.StopMovement();
					eachCube.SetPosition(eachCube.BoardIndex, nRowIndex, eachCube.ColIndex, true);

					//add it to the cubes array and remove it from the falling cubes array
					mGameCubes[eachCube.BoardIndex, nRowIndex, eachCube.ColIndex] = eachCube;
					lstToCheck.RemoveAt(i);

					//update the available location for this col on this board
					if (++mFirstAvailableRowIndex[eachCube.BoardIndex, eachCube.ColIndex] > GameRepository.ROWS_PER_BOARD)
					{
						//no more room for new cubes - end the game
						mGameScreen.GameEnded(false);
						return false;
					}
					else
					{
						//if the board does not have a new row (new cubes) that are moving on it - check for color chains
						if (!mIsBoardMovingWithNewRow[eachCube.BoardIndex])
						{
							//only if this is the last moving cube in the list, so that no cubes are left moving 
							//(if any other cube is moving - may be on any other board) - check for col chains
							if (!bShouldCheck || lstToCheck.Count == 0)
							{
								int nColorChainScore = CheckAndDealWithColorChains(eachCube.BoardIndex);

								if (nColorChainScore > 0)
								{
									// A chain from a shot opens scoring. Chains from falling cubes
									// then score double, so a 4-cube falling chain gives
									// AddToScore(4, 2).
									if (!bFallingCubes)
									{
										mbScoreOpenToAdditions = true;
									}

									int nScoreMultiplier = bFallingCubes ? 2 : 1;

									//add score if any was added - either the shot cubes have changed their positions, or falling cubes have finished moving  
									if (mbScoreOpenToAdditions)
									{
										mGameScreen.AddToScore(nColorChainScore, nScoreMultiplier);
									}

									bColorChainFound = true;
								}
							}
						}
					}
				}
			}

			return bColorChainFound;
		}

		/// <summary>
		/// Checks if there are color chains to destroy if any were made on a specific board
		/// </summary>
		/// <param name="pnBoardIndex">Index of the board to check color chains on</param>
		private int CheckAndDealWithColorChains(int pnBoardIndex)
		{
			bool bIrrelevantColor = false;

			//find and update the score used
			Hashtable htChains = mChainFinder.FindColorChains(pnBoardIndex, ref bIrrelevantColor);

			int[] colorCounter;
			Hashtable htDestroyCols = new Hashtable();

			bool bIsBombColor = false;

			//scan the found chains - deal with them (explode cubes)
			//but first check if a bomb color should be added agter the chains are finished

			//only check if the chain is worth checking in the first place
			//(alse for all new rows cubes are being explosded every few seconds, because the cubes fall immediately when they reach their
			//final position)
			if (htChains.Count >= GameRepository.CUBES_NEEDED_FOR_BOMB_CUBE && mbScoreOpenToAdditions && !bIrrelevantColor)
			{
				colorCounter = new int[GameRepository.NUM_OF_COLORS];

				foreach (object eachKey in htChains.Keys)
				{
					GameCube eachCube = (GameCube)htChains[eachKey];

					colorCounter[(int)eachCube.Color]++;

					if (colorCounter[(int)eachCube.Color] >= GameRepository.CUBES_NEEDED_FOR_BOMB_CUBE)
					{
						bIsBombColor = true;
						break;
					}
				}
			}

			foreach (object eachKey in htChains.Keys)
			{
				GameCube eachCube = (GameCube)htChains[eachKey];

				//find the colors to destroy later
				int nCubeColIndex = eachCube.ColIndex;

				// Each affected column is collected once.
				if (!htDestroyCols.ContainsKey(nCubeColIndex))
				{
					htDestroyCols.Add(nCubeColIndex, nCubeColIndex);

				}

				//update the gameCubes only
				mGameCubes[pnBoardIndex, eachCube.RowIndex, nCubeColIndex] = null;

				eachCube.Explode();
				--mNumOfCubesOnBoards;
			}

			//update all the cols that have had cubes destroyed
			foreach (object eachCol in htDestroyCols.Keys)
			{
				int nCol = (int)eachCol;

				//get first avilable row on the specific col on the board
				int nRow = mFirstAvailableRowIndex[pnBoardIndex, nCol];

				// The new first free row is the lowest hole below the old value. If there is no
				// hole, the value is unchanged.
				for (int i = 0; i < nRow; i++)
				{
					//if this row has an empty cell - set it, and break from the loop
					if (mGameCubes[pnBoardIndex, i, nCol] == null)
					{
						mFirstAvailableRowIndex[pnBoardIndex, nCol] = i;
						break;
					}
				}

				// Cubes above the hole are detached and fall. They re-increment the index one by
				// one as they land. For example, with rows 0–4 filled and row 1 exploded, the
				// index becomes 1 and rows 2–4 fall into rows 1–3.
				for (int i = mFirstAvailableRowIndex[pnBoardIndex, nCol] + 1; i < nRow; ++i)
				{
					//for all Cubes after gape - put them in falling cubes list, DONT update in game cubes (will update after they stop)
					GameCube cube = mGameCubes[pnBoardIndex, i, nCol];

					if (cube != null)
					{
						mlstFallingCubes[pnBoardIndex].Add(cube);

						//remove the game cube from the game cubes array
						mGameCubes[pnBoardIndex, i, nCol] = null;

						//start the falling cube movement
						cube.MoveOnZAxis(GameRepository.FALLING_CUBE_VELOCITY, 0);
					}
				}
			}

			//if the colors chain is long enough - insert a bomb cube to the board, with one of the colors existing on the boards
			if (bIsBombColor)
			{
				// The bomb is added after the columns are recomputed, so it targets the updated
				// free rows.
				AddBombCube(pnBoardIndex);
			}

			if (htChains.Count > 0)
			{
				//check whether the shooter has a color irrelevant to the game anymore - then possibly change it
				mGameScreen.CheckAndDealWithIrreleventColorInShooter();
			}


			// The number of exploded cubes, which is also the base score.
			return htChains.Count;
		}

		/// <summary>
		/// Add a bomb cube to a certain board
		/// </summary>
		/// <param name="pnBoardIndex">Index of the board to insert the cube to</param>
		private void AddBombCube(int pnBoardIndex)
		{
			int nBombCol = 0;
			// Picks the column with the lowest first free row, breaking ties toward COLS_PER_BOARD
			// / 2. If every column is full, column 0 stays selected and ShootCube ignores it.
			int nInitialRowIndex = GameRepository.ROWS_PER_BOARD;

			//get the first available spot to insert this bomb cube to
			for (int i = 0; i < GameRepository.COLS_PER_BOARD; ++i)
			{
				//if there is an empty row that is higher than the current highest empty row
				//or if there is an empty row that has the same index, but closer to the center then insert it there
				if (mFirstAvailableRowIndex[pnBoardIndex, i] < nInitialRowIndex ||
					(mFirstAvailableRowIndex[pnBoardIndex, i] == nInitialRowIndex && Math.Abs(GameRepository.COLS_PER_BOARD / 2 - i) < Math.Abs(GameRepository.COLS_PER_BOARD / 2 - nBombCol)))
				{
					nBombCol = i;
					nInitialRowIndex = mFirstAvailableRowIndex[pnBoardIndex, i];
				}
			}

			ShootCube(pnBoardIndex, nBombCol, ColorsRandomizer.GetRandomColorFromExisting(), true);
		}

		/// <summary>
		/// Shoot one of the GameCubes to a specific place on the boards
		/// </summary>
		/// <param name="pBoardIndex">The board's index of the Cube destined for</param>
		/// <param name="pCol">The column of the Cube target</param>
		/// <param name="pColor">The color of the Cube</param>
		/// <param name="pBombCube">Indication if the CUbe is a bomb Cube</param>
		public void ShootCube(int pBoardIndex, int pCol, ENColor pColor, bool pBombCube)
		{
			// A shot into a full column is ignored without creating a cube.
			if (mFirstAvailableRowIndex[pBoardIndex, pCol] < GameRepository.ROWS_PER_BOARD)
			{
				SoundEffectsManager.PlaySoundEffect(ENSoundEffect.Shot);

				//Create the cube at the rear of the boards with the correct col
				GameCube cube = new GameCube(pBoardIndex, GameRepository.ROWS_PER_BOARD - 1, pCol, pColor, pBombCube);

				//Start movement of the cube
				cube.MoveOnZAxis(GameRepository.SHOT_CUBE_VELOCITY, GameRepository.SHOT_CUBE_ACCELERATION);

				//Add the cube to the shot cubes' array
				mlstShotCubes.Add(cube);
			}
		}

		/// <summary>
		/// Make all the existing Cubes explode when a game ends
		/// </summary>
		public void DestroyCubes()
		{
			//Scan the colors array
			for (int i = 0; i < GameRepository.NUM_OF_BOARDS; ++i)
			{
				for (int j = 0; j < GameRepository.ROWS_PER_BOARD; ++j)
				{
					for (int k = 0; k < GameRepository.COLS_PER_BOARD; ++k)
					{
						if (mGameCubes[i, j, k] != null)
						{
							mGameCubes[i, j, k].Explode();
						}
					}
				}
			}

			//Scan all of the moving cubes
			for (int i = 0; i < mlstShotCubes.Count; ++i)
			{
				mlstShotCubes[i].Explode();
			}

			for (int i = 0; i < GameRepository.NUM_OF_BOARDS; ++i)
			{
				for (int j = 0; j < mlstFallingCubes[i].Count; ++j)
				{
					mlstFallingCubes[i][j].Explode();
				}
			}

			for (int i = 0; i < mlstNewRows.Count; ++i)
			{
				for (int j = 0; j < mlstNewRows[i].lstNewRowCubes.Count; ++j)
				{
					mlstNewRows[i].lstNewRowCubes[j].Explode();
				}
			}
		}

		#endregion
	}
}
