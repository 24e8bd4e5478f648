/*
 * Builds a two-option menu by setting the base screen's title and options and then calling Init.
 * Every way out goes through the main coordinator's SwitchScreen.
 */
using Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
    /// <summary>
    /// Shown when a game passes the demo's last level.
    /// </summary>
    class DemoEndedMenuScreen : BaseMenuScreen
    {
        public DemoEndedMenuScreen()
            : base("", "Cubism.Screens.DemoEndedMenuScreen")
        {
            mMenuTitle = "The Demo Has Ended";
            mMenuOptionsArr = new string[] { "Get Full Game", "Return to Main Menu" };

            Init(0);
        }

        protected override void OptionSelected()
        {
            // mCurrentIndex is the chosen row: 0 opens the full-game screen, 1 opens the main
            // menu, and any other value changes nothing.
            switch (mCurrentIndex)
            {
                case 0:
                    mMainCoordinator.SwitchScreen(ENScreenName.GetFullGameMenuScreen);
                    break;
                case 1:
                    mMainCoordinator.SwitchScreen(ENScreenName.MainMenuScreen);
                    break;
            }
        }

        /// <summary>
        /// Backspace and Escape both do what the second option does.
        /// </summary>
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
