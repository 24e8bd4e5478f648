namespace Cubism.Screens
{
	/// <summary>
	/// Base of every screen. ScreenManager creates a screen from its type name, calls its Activity
	/// once a frame and Destroy when it is replaced by the screen that NextScreen names.
	/// </summary>
	public class Screen
	{
		#region Fields

		protected MainCoordinator mMainCoordinator;

		#endregion

		#region Methods

		/// <summary>
		/// Every caller passes "" as the scene, so no scene is loaded.
		/// </summary>
		public Screen(string scnFileName, string contentManagerName)
		{
		}

		public virtual void SetReferenceToMainCoordinator(MainCoordinator pMainCoordinator)
		{
			mMainCoordinator = pMainCoordinator;
		}

		public virtual void Activity(bool firstTimeCalled)
		{
		}

		public virtual void Destroy()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Full type name of the screen that replaces this one.
		/// </summary>
		public string NextScreen { get; set; }

		public bool IsActivityFinished { get; set; }

		#endregion
	}
}
