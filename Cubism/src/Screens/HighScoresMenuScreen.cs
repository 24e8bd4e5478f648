using FlatRedBall.Input;
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
	/// <summary>
	/// The Cubism Game High Scores Menu screen
	/// </summary>
	class HighScoresMenuScreen : BaseMenuScreen
	{
		#region Class Methods

		public HighScoresMenuScreen()
			: base("", "Cubism.Screens.HighScoresMenuScreen")
		{ }

		/// <summary>
		/// Performs initializations of the menu screen
		/// </summary>
		/// <param name="pMainCoordinator">Reference to the application's MainCoordinator class</param>
		public override void SetReferenceToMainCoordinator(MainCoordinator pMainCoordinator)
		{
			base.SetReferenceToMainCoordinator(pMainCoordinator);

			mMenuTitle = "High Scores";

			// Eleven slots hold up to ten score lines plus the return option. GetHighScores must
			// return at most ten entries.
			mMenuOptionsArr = new string[GameRepository.TOTAL_HIGH_SCORES + 1];

			HighScore[] highScoreList = pMainCoordinator.GetHighScores();

			for (int i = 0; i < highScoreList.Length; ++i)
			{
				mMenuOptionsArr[i] = (i + 1) + ". " + highScoreList[i].sPlayerName + " - Level " + highScoreList[i].nLevel +
					" (" + highScoreList[i].lScore + " Pts.)";
			}

			// The return option sits directly after the last score, so any remaining slots stay
			// null.
			mMenuOptionsArr[highScoreList.Length] = "Return to Main Menu";

			Init(0);
		}

		/// <summary>
		/// Method called when a menu option has been selected
		/// </summary>
		protected override void OptionSelected()
		{
			// Every option, including a score line, leads back to the main menu.
			mMainCoordinator.SwitchScreen(ENScreenName.MainMenuScreen);
		}

		/// <summary>
		/// Method called when the Backspace key is pressed
		/// </summary>
		protected override void BackspacePressed()
		{
			mMainCoordinator.SwitchScreen(ENScreenName.MainMenuScreen);
		}

		/// <summary>
		/// Method called when the ESC key is pressed
		/// </summary>
		protected override void EscapePressed()
		{
			mMainCoordinator.SwitchScreen(ENScreenName.MainMenuScreen);
		}

		#endregion
	}
}
