/*
 * Asks whether to resume an earlier game: the caller stores the saved score and level through
 * SetGameProgressData, and when the player picks, "Yes" hands them to the coordinator, while "No"
 * or any exception during that call starts a new game instead.
 */
using System;
using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Input;

using Cubism.DataClasses;
using Cubism.HelperClasses;

namespace Cubism.Screens
{
	internal class ResumeGameMenuScreen : BaseMenuScreen
	{
		private ulong mlPreviousScore;
		private int mnPreviousLevel;
		

		public ResumeGameMenuScreen() : base("", "Cubism.Screens.ResumeGameMenuScreen")
		{
			mMenuTitle = "Resume Previous Game?";
			mMenuOptionsArr = new string[2];
			mMenuOptionsArr[0] = "Yes";
			mMenuOptionsArr[1] = "No. Start New Game";

			Init(0);

			// Puts back the 1.5 scale and spacing on the title, overriding the 2.0 that Init sets.
			mOptionTexts[0].Scale = 1.5F;
			mOptionTexts[0].Spacing = 1.5F;
		}

		/// <summary>
		/// Call this before the player chooses "Yes"; otherwise a score and level of zero are
		/// resumed.
		/// </summary>
		public void SetGameProgressData(ulong lPreviousScore, int nPreviousLevel)
		{
			mlPreviousScore = lPreviousScore;
			mnPreviousLevel = nPreviousLevel;
		}

		protected override void OptionSelected()
		{
			try
			{
				switch (mCurrentIndex)
				{
					case 0:	
						mMainCoordinator.ResumePreviousGame(mlPreviousScore, mnPreviousLevel);
						break;
					case 1:	
						mMainCoordinator.StartNewGame();
						break;
				}
			}
			catch (Exception)
			{
				mMainCoordinator.StartNewGame();
			}
		}

	}
}
