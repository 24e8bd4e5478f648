/*
 * Menu for choosing one of five preset keyboard speeds. The constructor highlights the option that
 * matches the current GameSettings.KEYBOARD_SPEED. Picking a speed stores the preset in
 * GameSettings, saves the settings through the coordinator and returns to the settings menu. The
 * last option, Backspace and Escape all return without changing anything.
 */
using Microsoft.DirectX.DirectInput;
using FlatRedBall;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Graphics;
using FlatRedBall.Audio;
using FlatRedBall.Input;
using FlatRedBall.Gui;
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
    class KeyboardSpeedMenuScreen : BaseMenuScreen
    {
        public KeyboardSpeedMenuScreen()
            : base("", typeof(KeyboardSpeedMenuScreen).ToString())
        {
            mMenuTitle = "Kbd Speed";
            // Option positions are the indices used in the constructor and in OptionSelected, so
            // reordering this array means updating both.
            mMenuOptionsArr = new string[] { "Real Fast", "Fast", "Default", "Slow", "Real Slow", "Return To Settings" };

            //Find The Option to select first..
            int nOptionToSelect = 0;

            // Exact float equality works because presets are copied directly from GameSettingsDefs
            // or restored from the settings file without loss. A value matching none of the first
            // four checks, including the SLOWER preset itself, highlights "Real Slow" at index 4.
            // The return option is never preselected.
            if (GameSettings.KEYBOARD_SPEED == GameSettingsDefs.KEYBOARD_SPEED_FASTER)
            {
                nOptionToSelect = 0;
            }
            else if (GameSettings.KEYBOARD_SPEED == GameSettingsDefs.KEYBOARD_SPEED_FAST)
            {
                nOptionToSelect = 1;
            }
            else if (GameSettings.KEYBOARD_SPEED == GameSettingsDefs.KEYBOARD_SPEED_DEFAULT)
            {
                nOptionToSelect = 2;
            }
            else if (GameSettings.KEYBOARD_SPEED == GameSettingsDefs.KEYBOARD_SPEED_SLOW)
            {
                nOptionToSelect = 3;
            }
            else
            {
                nOptionToSelect = 4;
            }

            Init(nOptionToSelect);
        }

        protected override void OptionSelected()
        {
            switch (mCurrentIndex)
            {
                case 0:
                    // Each speed choice is saved to disk immediately, before the screen switch,
                    // rather than when the settings menu is left.
                    GameSettings.KEYBOARD_SPEED = GameSettingsDefs.KEYBOARD_SPEED_FASTER;
                    mMainCoordinator.SaveGameSettings();
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
                case 1:
                    GameSettings.KEYBOARD_SPEED = GameSettingsDefs.KEYBOARD_SPEED_FAST;
                    mMainCoordinator.SaveGameSettings();
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
                case 2:
                    GameSettings.KEYBOARD_SPEED = GameSettingsDefs.KEYBOARD_SPEED_DEFAULT;
                    mMainCoordinator.SaveGameSettings();
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
                case 3:
                    GameSettings.KEYBOARD_SPEED = GameSettingsDefs.KEYBOARD_SPEED_SLOW;
                    mMainCoordinator.SaveGameSettings();
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
                case 4:
                    GameSettings.KEYBOARD_SPEED = GameSettingsDefs.KEYBOARD_SPEED_SLOWER;
                    mMainCoordinator.SaveGameSettings();
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
                case 5:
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
