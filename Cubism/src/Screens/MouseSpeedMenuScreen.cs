using Cubism.DataClasses;
using Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
    /// <summary>
    /// Lets the player pick one of five mouse speed presets and saves the choice at once..
    /// </summary>
    class MouseSpeedMenuScreen : BaseMenuScreen
    {
        /// <summary>
        /// In option order, fastest first..
        /// </summary>
        private static readonly float[] MOUSE_SPEEDS =
        {
            GameSettingsDefs.MOUSE_SPEED_FASTER,
            GameSettingsDefs.MOUSE_SPEED_FAST,
            GameSettingsDefs.MOUSE_SPEED_DEFAULT,
            GameSettingsDefs.MOUSE_SPEED_SLOW,
            GameSettingsDefs.MOUSE_SPEED_SLOWER
        };

        public MouseSpeedMenuScreen()
            : base("", typeof(MouseSpeedMenuScreen).ToString())
        {
            mMenuTitle = "Mouse Speed";
            mMenuOptionsArr = new string[] { "Real Fast", "Fast", "Default", "Slow", "Real Slow", "Return To Settings" };

            // As in the keyboard speed menu, a speed that matches no preset selects "Real Slow"..
            int nOptionToSelect = System.Array.IndexOf(MOUSE_SPEEDS, GameSettings.MOUSE_SPEED);
            if (nOptionToSelect < 0)
            {
                nOptionToSelect = 4;
            }

            Init(nOptionToSelect);
        }

        protected override void OptionSelected()
        {
            // The last option returns without saving..
            if (mCurrentIndex < MOUSE_SPEEDS.Length)
            {
                GameSettings.MOUSE_SPEED = MOUSE_SPEEDS[mCurrentIndex];
                mMainCoordinator.SaveGameSettings();
            }
            mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
        }

        /// <summary>
        /// Backspace and Escape leave the setting as it was..
        /// </summary>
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
