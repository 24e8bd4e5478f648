/*
 * Lets the player choose between full screen and windowed mode from a three-option menu that opens
 * on the option matching GameSettings.FULL_SCREEN_MODE. Choosing a mode different from the current
 * one flips the flag, saves the settings and asks the coordinator to update the window; every
 * path, including Backspace and Escape, then returns to the game settings menu.
 */
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
    class FullScreenMenuScreen : BaseMenuScreen
    {
        public FullScreenMenuScreen()
            : base("", "Cubism.Screens.FullScreenMenuScreen")
        {
            mMenuTitle = "Full Screen";            
            mMenuOptionsArr = new string[3];
            mMenuOptionsArr[0] = "Full Screen Mode";
            mMenuOptionsArr[1] = "Windowed Mode";
            mMenuOptionsArr[2] = "Return to Settings";

            int nStartIndex = 0;            
            // Index 0 highlights full screen and index 1 windowed, so the cursor opens on the mode
            // already in use.
            if (GameSettings.FULL_SCREEN_MODE)
            {
                nStartIndex = 0;
            }
            else
            {
                nStartIndex = 1;
            }
            Init(nStartIndex);
        }

        protected override void OptionSelected()
        {
            switch (mCurrentIndex)
            {
                case 0:
                    // Picking the mode that is already active skips saving and window changes and
                    // just returns.
                    if (!GameSettings.FULL_SCREEN_MODE)
                    {
                        GameSettings.FULL_SCREEN_MODE = true;
                        mMainCoordinator.SaveGameSettings();
                        mMainCoordinator.UpdateWindowAccordingToFullScreenMode();
                    }
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
                case 1:
                    if (GameSettings.FULL_SCREEN_MODE)
                    {
                        GameSettings.FULL_SCREEN_MODE = false;
                        mMainCoordinator.SaveGameSettings();
                        mMainCoordinator.UpdateWindowAccordingToFullScreenMode();
                    }
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
                // Option 2 leaves the setting untouched.
                case 2:
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
            }
        }

        protected override void BackspacePressed()
        {
            mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
        }

        protected override void EscapePressed()
        {
            mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
        }
    }
}
