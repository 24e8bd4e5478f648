using Cubism.DataClasses;
using Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
    /// <summary>
    /// Tells what the full game holds beyond the demo. Any selection, Backspace or Escape returns
    /// to the main menu.
    /// </summary>
    class GetFullGameMenuScreen : BaseMenuScreen
    {
        public GetFullGameMenuScreen()
            : base("", "Cubism.Screens.GetFullGameMenuScreen")
        {
            mMenuTitle = "Get Full Game";
            // LAST_LEVEL_FOR_DEMO is zero-based. The full game is the 25 levels of LevelsManager.
            mMenuOptionsArr = new string[]
            {
                "This demo holds the",
                "first " + (GameRepository.LAST_LEVEL_FOR_DEMO + 1) + " levels.",
                "The full game holds",
                "all 25 levels."
            };

            Init(0, false);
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
