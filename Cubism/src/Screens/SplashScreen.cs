/*
 * Shows the opening splash picture and waits for the player to continue. The constructor adds the
 * background sprite, resets the camera and builds two title texts that start hidden. The first
 * Activity call loads the game textures, and releasing Space, Enter or the left mouse button
 * switches to the main menu. Destroy removes the sprite and both texts.
 */
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics;
using Cubism.HelperClasses;
using Cubism.DataClasses.Enums;
using Cubism.DataClasses;

namespace Cubism.Screens
{
    class SplashScreen : Screen
    {
        private Sprite msprSplashBackground;

        private Text mtxtMainTitle;
        private Text mtxtSubTitle;

        public SplashScreen()
            : base("", "Cubism.Screens.SplashScreen")
        {
            msprSplashBackground = SpriteManager.AddSprite(GameRepository.SPLASHSCREEN_PIC);

            SharedFunctions.CameraToDefaultLocation();
            SharedFunctions.SetBackground(msprSplashBackground, true);

            mtxtMainTitle = TextManager.AddText("CUBISM");
            mtxtMainTitle.Scale = 3.2f;
            mtxtMainTitle.Spacing = 3.2f;
            mtxtMainTitle.X = 7.5f;
            mtxtMainTitle.Y = 3f;
            mtxtMainTitle.HorizontalAlignment = HorizontalAlignment.Center;
            mtxtMainTitle.Font = GameRepository.BITMAP_FONT;
            // The title gets a constant rotation speed around Y, so it turns continuously whenever
            // it is visible.
            mtxtMainTitle.RotationYVelocity = 2;
            mtxtMainTitle.Red = mtxtMainTitle.Green = mtxtMainTitle.Blue = 0f;

            mtxtSubTitle = TextManager.AddText("Created by: ObroNo");
            mtxtSubTitle.Scale = 1.3f;
            mtxtSubTitle.Spacing = 1.3f;
            mtxtSubTitle.X = 13;
            mtxtSubTitle.Y = -15;
            mtxtSubTitle.HorizontalAlignment = HorizontalAlignment.Center;
            mtxtSubTitle.Font = GameRepository.BITMAP_FONT;
            mtxtSubTitle.Red = mtxtSubTitle.Green = mtxtSubTitle.Blue = 0f;

            // Both texts are created hidden, and nothing in this class turns them on.
            mtxtMainTitle.Visible = mtxtSubTitle.Visible = false;            
        }

        public override void Activity(bool firstTimeCalled)
        {
            if (firstTimeCalled)
            {
                // Only load textures if we're here for the first time
                GameRepository.LoadTextures();
            }

            // Each input counts on release, not press, so holding it down does not trigger; any
            // one of the three inputs is enough.
            if (InputManager.Keyboard.KeyReleased(Microsoft.DirectX.DirectInput.Key.Space) || InputManager.Keyboard.KeyReleased(Microsoft.DirectX.DirectInput.Key.Return) || InputManager.Mouse.ButtonReleased(FlatRedBall.Input.Mouse.MouseButtons.LeftButton))
            {
                mMainCoordinator.SwitchScreen(ENScreenName.MainMenuScreen);
            }

            base.Activity(firstTimeCalled);
        }

        public override void Destroy()
        {
            // The sprite and texts are removed from their managers before base.Destroy runs.
            SpriteManager.RemoveSprite(msprSplashBackground);

            TextManager.RemoveText(mtxtMainTitle);
            TextManager.RemoveText(mtxtSubTitle);

            base.Destroy();
        }
    }
}
