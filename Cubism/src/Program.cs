using System;

namespace Cubism
{
	#region Entry point

	/// <summary>
	/// The entry point to Cubism
	/// </summary>
	static class Program
	{
		/// <summary>
		/// The main entry point for the application
		/// </summary>
		[STAThread]
		static void Main()
		{
			// The window is disposed once Run returns.
			using (GameWindow game = new GameWindow())
			{
				game.Run();
			}
		}
	}

	#endregion
}
