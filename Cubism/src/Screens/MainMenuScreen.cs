/*
 * Shows the demo's top menu of six options and sends each choice to the MainCoordinator it was
 * given. The choices start play, open one of the other menu screens, or quit. OptionSelected reads
 * mCurrentIndex, and its cases follow the order of mMenuOptionsArr.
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
    class MainMenuScreen : BaseMenuScreen
    {
        public MainMenuScreen()
            : base("", typeof(MainMenuScreen).ToString())
        {
            mMenuTitle = "CUBISM DEMO";
            mMenuOptionsArr = new string[] { "Play Now!", "Get Full Game", "Settings", "Instructions", "Credits", "Quit" };

            // The argument is the index of the option highlighted first, so the cursor starts on
            // "Play Now!".
            Init(0);

            // Makes "Play Now!" larger than the other options, with scale and spacing of 2.5,
            // after Init(0)..
            mOptionTexts[2].Scale = 2.5f;
            mOptionTexts[2].Spacing = 2.5f;
        }

        /// <summary>
        /// Indices follow mMenuOptionsArr. "Play Now!" goes through StartGame, which offers a saved
        /// game first..
        /// </summary>
        protected override void OptionSelected()
        {
            switch (mCurrentIndex)
            {
                case 0:
                    // StartGame reads any saved progress and deletes it. It then opens the resume
                    // menu, or a new game if nothing was saved.
                    mMainCoordinator.StartGame();
                    break;
                case 1:
                    mMainCoordinator.SwitchScreen(ENScreenName.GetFullGameMenuScreen);
                    break;
                case 2:
                    mMainCoordinator.SwitchScreen(ENScreenName.GameSettingsMenuScreen);
                    break;
                case 3:
                    mMainCoordinator.SwitchScreen(ENScreenName.TutorialMenuScreen);
                    break;
                case 4:
                    mMainCoordinator.SwitchScreen(ENScreenName.CreditsMenuScreen);
                    break;
                case 5:
                    // QuitApp unloads textures and audio before it exits the window, so no screen
                    // switch happens here.
                    mMainCoordinator.QuitApp();
                    break;
            }
        }
    }
}
