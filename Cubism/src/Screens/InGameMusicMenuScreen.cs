/*
 * Offers On and Off for in-game music plus a way back, opening on the option that matches
 * GameSettings.IN_GAME_MUSIC. Choosing On or Off writes the flag and saves the settings even if
 * the flag already had that value; every choice, Backspace and Escape lead back to the game
 * settings menu.
 */
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
    class InGameMusicMenuScreen : BaseMenuScreen
    {
        public InGameMusicMenuScreen()
            : base("", "Cubism.Screens.InGameMusicMenuScreen")
        {
            mMenuTitle = "In Game Music";            
            mMenuOptionsArr = new string[3];
            mMenuOptionsArr[0] = "On";
            mMenuOptionsArr[1] = "Off";
            mMenuOptionsArr[2] = "Return to Settings";

            int nStartIndex = 0;            
            // Index 0 is On and index 1 is Off, so the highlighted entry reflects the current
            // setting.
            if (GameSettings.IN_GAME_MUSIC)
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
                    GameSettings.IN_GAME_MUSIC = true;
                    mMainCoordinator.SaveGameSettings();
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
                case 1:
                    GameSettings.IN_GAME_MUSIC = false;
                    mMainCoordinator.SaveGameSettings();
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
                // Return to Settings leaves the flag and the saved settings as they were.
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
