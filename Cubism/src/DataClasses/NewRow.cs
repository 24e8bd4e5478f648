using System.Collections.Generic;

namespace Cubism.DataClasses
{
	/// <summary>
	/// Holds information about cubes that are part of a new row to be added into the board
	/// </summary>
    class NewRow
    {

		#region Fields
		public int nBoardIndex;
		/// <summary>
		/// Starts empty and is never null.
		/// </summary>
		public List<GameCube> lstNewRowCubes = new List<GameCube>();

		#endregion
    }
}
