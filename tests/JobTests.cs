using System.Windows.Forms;
using Cubism.DataClasses;
using Cubism.Screens;
using Cubism.HelperClasses;
using Xunit;

namespace Cubism.Tests
{
    public class JobTests
    {
        [Fact]
        public void StartShowsMainMenuWithSavedSettingsAndHighScores()
        {
            using (GameHarness game = new GameHarness(() =>
            {
                GameSettings.FULL_SCREEN_MODE = false;
                GameSettings.KEYBOARD_SPEED = GameSettingsDefs.KEYBOARD_SPEED_FAST;
                DataReaderWriter data = new DataReaderWriter();
                data.WriteGameSettings();
                HighScore[] table = data.GetDefaultHighScores();
                table[0].sPlayerName = "ANN";
                data.WriteHighScores(table);
            }))
            {
                Assert.IsType<MainMenuScreen>(game.Screen);
                Assert.False(GameSettings.FULL_SCREEN_MODE);
                Assert.Equal(FormBorderStyle.Fixed3D, game.Window.FormBorderStyle);
                Assert.Equal(GameSettingsDefs.KEYBOARD_SPEED_FAST, GameSettings.KEYBOARD_SPEED);
                Assert.Equal("ANN", game.Coordinator.GetHighScores()[0].sPlayerName);
            }
        }
    }
}
