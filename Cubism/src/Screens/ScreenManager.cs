using System;

namespace Cubism.Screens
{
	/// <summary>
	/// Holds the current screen. MainCoordinator decides when to switch and names the next
	/// screen through Screen.NextScreen.
	/// </summary>
	static class ScreenManager
	{
		#region Fields

		private static Screen mCurrentScreen;
		private static bool mbActivityCalled;

		#endregion

		#region Methods

		/// <summary>
		/// Creates the screen of the given full type name and makes it current.
		/// </summary>
		public static void Start(string pScreenTypeName)
		{
			mCurrentScreen = (Screen)Activator.CreateInstance(Type.GetType(pScreenTypeName));
			mbActivityCalled = false;
		}

		public static void Activity()
		{
			// Marked before the call, so a switch made inside Activity leaves the new screen's
			// first call still to come.
			bool bFirstTimeCalled = !mbActivityCalled;
			mbActivityCalled = true;
			mCurrentScreen.Activity(bFirstTimeCalled);
		}

		public static void PerformScreenSwitch()
		{
			mCurrentScreen.Destroy();
			Start(mCurrentScreen.NextScreen);
		}

		#endregion

		#region Properties

		public static Screen CurrentScreen
		{
			get { return mCurrentScreen; }
		}

		#endregion
	}
}
