using System;
using System.Collections.Generic;
using Cubism.DataClasses;
using System.Collections;

namespace Cubism.HelperClasses
{
	/// <summary>
	/// Finds the color chains that appear on a game board.
	/// A chain is a cube together with at least two of its direct neighbours
	/// (same row or same column) that have the same color.
	/// Bomb cubes in a chain add the cubes around them.
	/// </summary>
	class ChainFinder
	{
		private GameCube[, ,] mGameCubes;

		public ChainFinder(GameCube[, ,] pGameCubes)
		{
			mGameCubes = pGameCubes;
		}

		/// <summary>
		/// Returns every cube to remove on one board, each stored once under RowAndColToHashKey. An
		/// empty board gives an empty table. The flag is only ever set to true here, never cleared,
		/// so the caller must reset it.
		/// </summary>
		public Hashtable FindColorChains(int pnBoardIndex, ref bool pbChainIncludesBombCubes)
		{
			Hashtable htChains = new Hashtable();
			List<GameCube> lstChain;
			GameCube cube;
			int nKey;

			for (int i = 0; i < GameRepository.ROWS_PER_BOARD; i++)
			{
				for (int j = 0; j < GameRepository.COLS_PER_BOARD; j++)
				{
					// if the cube is not empty
					if(mGameCubes[pnBoardIndex, i, j] != null)						
					{
						// Every cube is checked on its own, so a line of five yields overlapping
						// groups of three. The hashtable removes the duplicates.
						lstChain = CheckCubeAndItsNeigbours(pnBoardIndex, i, j);
						
						// if the chain found has cubes
						if (lstChain.Count > 0)
						{
							// for each cube in chain
							for (int k = 0; k < lstChain.Count; k++)
							{
								cube = lstChain[k];

								// if found bomb cube, explode also cubes around it
								if (cube.BombCube)
								{
									// The blast reaches 2 rows when the board has more than 5
									// rows, otherwise 1. Columns work the same above 4. An 8x8
									// board gives a 5x5 square, and 4 rows by 2 columns gives 3x3.
									int nDisRow = GameRepository.ROWS_PER_BOARD > 5 ? 2 : 1;
									int nDisCol = GameRepository.COLS_PER_BOARD > 4 ? 2 : 1;
									
									pbChainIncludesBombCubes = true; 

									for (int m = cube.RowIndex - nDisRow; m <= cube.RowIndex + nDisRow; m++)
									{
										for (int n = cube.ColIndex - nDisCol; n <= cube.ColIndex + nDisCol; n++)
										{
											// make sure not out of limits and that the cube isn't in the list yet
											if (m >= 0 && m < GameRepository.ROWS_PER_BOARD &&
												n >= 0 && n < GameRepository.COLS_PER_BOARD &&
												mGameCubes[pnBoardIndex, m, n] != null &&
												!lstChain.Contains(mGameCubes[pnBoardIndex, m, n]))
											{
												lstChain.Add(mGameCubes[pnBoardIndex, m, n]);
											}
										}
									}
								}

								// The key is unique while the column is below COLS_PER_BOARD. Row
								// 2, column 3 on 8 columns gives 19.
								nKey = RowAndColToHashKey(cube.RowIndex, cube.ColIndex);
								if (!htChains.ContainsKey(nKey))
								{
									htChains.Add(nKey, cube);
								}

							}
						}
					}
				}
			}
				
			return htChains;
		}

		/// <summary>
		/// Checks a cube against its direct neighbours and returns the chain
		/// (empty, or the matching neighbours followed by the checked cube).
		/// </summary>
		private List<GameCube> CheckCubeAndItsNeigbours(int nBoardIndex, int nRow, int nCol)
		{
			GameCube gameCubeMainCube = mGameCubes[nBoardIndex, nRow, nCol];
			DataClasses.Enums.ENColor enColor = gameCubeMainCube.Color;		
			List<GameCube> lstChain = new List<GameCube>();
			GameCube gameCubeToCheck = null;
			
			// check cube on the same Col and LOW Row
			if (nRow > 0)
			{
				gameCubeToCheck = mGameCubes[nBoardIndex, nRow - 1, nCol];
				if (gameCubeToCheck != null && gameCubeToCheck.Color == enColor)
				{
					lstChain.Add(gameCubeToCheck);
				}
			}

			// check cube on the same Col and HIGH Row
			if (nRow < GameRepository.ROWS_PER_BOARD - 1)
			{
				gameCubeToCheck = mGameCubes[nBoardIndex, nRow + 1, nCol];
				if (gameCubeToCheck != null && gameCubeToCheck.Color == enColor)
				{
					lstChain.Add(gameCubeToCheck);
				}
			}
			
			// check cube on the same Row and LOW Col
			if (nCol > 0)
			{
				gameCubeToCheck = mGameCubes[nBoardIndex, nRow, nCol - 1];
				if (gameCubeToCheck != null && gameCubeToCheck.Color == enColor)
				{
					lstChain.Add(gameCubeToCheck);
				}
			}

			// check cube on the same Row and HIGH Col
			if (nCol < GameRepository.COLS_PER_BOARD - 1)
			{
				gameCubeToCheck = mGameCubes[nBoardIndex, nRow, nCol + 1];
				if (gameCubeToCheck != null && gameCubeToCheck.Color == enColor)
				{
					lstChain.Add(gameCubeToCheck);
				}
			}

			// add main cube if chain found.
			if (lstChain.Count >= 2)
			{
				lstChain.Add(gameCubeMainCube);
			}
			else
			{
				lstChain.Clear();
			}

			return lstChain;
		}

		private int RowAndColToHashKey(int nRow, int nCol)
		{
			return nRow * GameRepository.COLS_PER_BOARD + nCol; 
		}
	}
}
