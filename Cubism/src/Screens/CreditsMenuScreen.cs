/*
 * Shows the credits as a menu whose entries are fixed text; any selection, Backspace or Escape
 * returns to the main menu.
 */
using FlatRedBall.Graphics;
using FlatRedBall;
using Cubism.DataClasses.Enums;
using Cubism.DataClasses;

namespace Cubism.Screens
{
    class CreditsMenuScreen : BaseMenuScreen
    {
        public CreditsMenuScreen()
            : base("", "Cubism.Screens.CreditsMenuScreen")
        {
            mMenuTitle = "Credits";
            mMenuOptionsArr = new string[6];
            mMenuOptionsArr[0] = "Game Development & Production:";
            mMenuOptionsArr[1] = "ObroNo";
            mMenuOptionsArr[2] = "Game Engine:";
            mMenuOptionsArr[3] = "FlatRedBall";
            mMenuOptionsArr[4] = "Music:";
            mMenuOptionsArr[5] = "Jonas Keller";
            
            Init(0, false);  
          
            // After Init has built mOptionTexts, indices 2, 4 and 6 get scale and spacing 1 and
            // indices 3, 5 and 7 have Y raised by 1.5, so this layout needs Init to have filled at
            // least eight entries.
            mOptionTexts[2].Scale = mOptionTexts[4].Scale = mOptionTexts[6].Scale = 1f;
            mOptionTexts[2].Spacing = mOptionTexts[4].Spacing = mOptionTexts[6].Spacing = 1f;
            mOptionTexts[3].Y += 1.5f;
            mOptionTexts[5].Y += 1.5f;
            mOptionTexts[7].Y += 1.5f;
        }

        protected override void OptionSelected()
        {
            mMainCoordinator.SwitchScreen(ENScreenName.MainMenuScreen);
        }

        protected override void BackspacePressed()
        {
            mMainCoordinator.SwitchScreen(ENScreenName.MainMenuScreen);
        }

        protected override void EscapePressed()
        {
            mMainCoordinator.SwitchScreen(ENScreenName.MainMenuScreen);
        }
    }
}
