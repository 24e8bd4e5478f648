/*
 * Collects the player's name for a new high score entry. After construction the caller supplies
 * the record and its table position through SetNewHighScore, which builds the title, prompt and
 * input texts. Activity then edits the name from keyboard input each frame, and Enter hands the
 * record back to the coordinator with the same index. Escape leaves for the main menu without
 * submitting. Destroy removes the texts and the background sprite and drops the record reference.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using Cubism.HelperClasses;
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;

namespace Cubism.Screens
{
    class NewHighScoreScreen : Screen
    {
        private Text mtxtTitle = new Text();
        private Text mtxtSubTitle = new Text();
        private Text mtxtInputName = new Text();
        private HighScore mhsrHighScore;
        private int mnHighScoreIndex;

        private Sprite msprBackground;

        public NewHighScoreScreen() : base("", "NewHighScoreScreen")
        {
            msprBackground = SpriteManager.AddSprite(GameRepository.TEXTURE_MENU_BACKGROUND);
            SharedFunctions.CameraToDefaultLocation();
            SharedFunctions.SetBackground(msprBackground, false);
        }

        public void SetNewHighScore(HighScore hsrHighScore, int nHighScoreIndex)
        {
            mnHighScoreIndex = nHighScoreIndex;
            mhsrHighScore = hsrHighScore;

            // The title and prompt are built here rather than in the constructor; the title sits
            // at Y 7, the prompt at 0 and the typed name at -7.
            SharedFunctions.InitGameScreenTextObject(ref mtxtTitle, "New High Score!!!\n " + HighScoreIndexToPlaceString(nHighScoreIndex), 0f, 7f, 0f, 1.75f);
            mtxtTitle.Blue = 0f;
            mtxtTitle.Green = 0f;
            SharedFunctions.InitGameScreenTextObject(ref mtxtSubTitle, "Enter your name (and press ENTER)", 0f, 0f, 0f, 1.6f);
            SharedFunctions.InitGameScreenTextObject(ref mtxtInputName, "", 0f, -7f, 0f, 1.6f);
        }

        private string HighScoreIndexToPlaceString(int nIndex)
        {
            // The index is zero-based, so 0 reads "1st Place!!!" and index 4 yields "5th Place".
            if (nIndex == 0)
            {
                return "1st Place!!!";
            }
            else if (nIndex == 1)
            {
                return "2nd Place";
            }
            else if (nIndex == 2)
            {
                return "3rd Place";
            }
            else
            {
                return (nIndex + 1).ToString() + "th Place";
            }
        }

        public override void Activity(bool firstTimeCalled)
        {
            // Only one branch runs per frame, checked in the order Backspace, Escape, Enter,
            // typing; Backspace on an empty name falls through to the later checks.
            if (InputManager.Keyboard.KeyReleased(Microsoft.DirectX.DirectInput.Key.BackSpace) && mtxtInputName.DisplayText.Length != 0)
            {
                mtxtInputName.DisplayText = mtxtInputName.DisplayText.Substring(0, mtxtInputName.DisplayText.Length - 1);
            }
            else if (InputManager.Keyboard.KeyReleased(Microsoft.DirectX.DirectInput.Key.Escape))
            {
                mMainCoordinator.SwitchScreen(ENScreenName.MainMenuScreen);
            }
            else if (InputManager.Keyboard.KeyReleased(Microsoft.DirectX.DirectInput.Key.Return))
            {
                UserFinishedEnteringName();
            }
            else if (mtxtInputName.DisplayText.Length < 8)
            {
                mtxtInputName.DisplayText += InputManager.Keyboard.GetStringTyped();
            }

            base.Activity(firstTimeCalled);
        }

        private void UserFinishedEnteringName()
        {
            if (mtxtInputName.DisplayText.Length > 0)
            {
                mhsrHighScore.sPlayerName = mtxtInputName.DisplayText;
            }
            else
            {
                // Empty name, just input 3 blanks
                mhsrHighScore.sPlayerName = "   ";
            }
            // The index given to SetNewHighScore is passed back unchanged alongside the edited
            // record.
            mMainCoordinator.UserHasUpdatedHighScore(mhsrHighScore, mnHighScoreIndex);
        }

        public override void Destroy()
        {
            TextManager.RemoveText(mtxtTitle);
            TextManager.RemoveText(mtxtSubTitle);
            TextManager.RemoveText(mtxtInputName);
            SpriteManager.RemoveSprite(msprBackground);

            mhsrHighScore = null;
            base.Destroy();
        }
    }
}
