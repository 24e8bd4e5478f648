/*
 * Settings submenu with five options: each of the first four opens its own settings screen through
 * the main coordinator, and the last returns to the main menu. Backspace and Escape take that same
 * return path, so leaving for the main menu by the last option, Backspace or Escape saves game
 * settings first.
 */
using Cubism.DataClasses;
using Enums = Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
    class GameSettingsMenuScreen : BaseMenuScreen
    {
        public GameSettingsMenuScreen()
            : base("", "Cubism.Screens.GameSettingsMenuScreen")
        {
            mMenuTitle = "Game Settings";
            mMenuOptionsArr = new string[5];
            mMenuOptionsArr[0] = "Full Screen Mode";
            mMenuOptionsArr[1] = "Mouse Speed";
            mMenuOptionsArr[2] = "Keyboard Speed";
            mMenuOptionsArr[3] = "In Game Music";
            mMenuOptionsArr[4] = "Return To Main menu";

            Init(4);
        }

        protected override void OptionSelected()
        {
            // Cases follow the order of mMenuOptionsArr; an index outside 0-4 matches no case and
            // does nothing.
            switch (mCurrentIndex)
            {
                case 0:
                    mMainCoordinator.SwitchScreen(Enums.ENScreenName.FullScreenMenuScreen);
                    break;

                case 1:
                    mMainCoordinator.SwitchScreen(Enums.ENScreenName.MouseSpeedMenuScreen);
                    break;

                case 2:
                    mMainCoordinator.SwitchScreen(Enums.ENScreenName.KeyboardSpeedMenuScreen);
                    break;

                case 3:
                    mMainCoordinator.SwitchScreen(Enums.ENScreenName.InGameMusicMenuScreen);
                    break;

                case 4:
                    ReturnToMainMenu();
                    break;
            }

        }

        protected override void BackspacePressed()
        {
            ReturnToMainMenu();
        }

        protected override void EscapePressed()
        {
            ReturnToMainMenu();
        }

        /// <summary>
        /// Shared by the last option, Backspace and Escape, so all three save game settings before
        /// the screen switch.
        /// </summary>
        private void ReturnToMainMenu()
        {
            mMainCoordinator.SaveGameSettings();
            mMainCoordinator.SwitchScreen(Enums.ENScreenName.MainMenuScreen);
        }
    }
}
