/*
 * Uses the base menu as a page of text: the constructor sets the title and rows before calling
 * Init, and all three overrides switch to the main menu through the coordinator.
 */
using Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
    /// <summary>
    /// How to play, shown as menu rows that Up and Down scroll. Any selection, Backspace or
    /// Escape returns to the main menu.
    /// </summary>
    class TutorialMenuScreen : BaseMenuScreen
    {
        public TutorialMenuScreen()
            : base("", "Cubism.Screens.TutorialMenuScreen")
        {
            mMenuTitle = "Instructions";
            // The instructions run on from one row to the next, so the rows must stay in this
            // order; each added string becomes one more row.
            mMenuOptionsArr = new string[]
            {
                "Arrows or mouse move the view,",
                "and with it board and column.",
                "Space, left or right click,",
                "Right Shift or Right Alt shoot.",
                "A cube touching two or more",
                "of its colour above, below or",
                "beside explodes with them.",
                "Five of them make a bomb cube.",
                "A new row comes on a timer;",
                "a full column ends the game.",
                "P or Escape pause the game.",
                "Q quits and keeps the level."
            };

            // Unlike the demo-ended menu, Init is given false as a second argument.
            Init(0, false);
        }

        /// <summary>
        /// Every row leads to the same screen, so mCurrentIndex is never read.
        /// </summary>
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
