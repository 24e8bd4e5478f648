namespace Cubism.DataClasses
{
    class GameSettings
    {
        //Default values, replaced by the saved settings when they are read..
        public static bool FULL_SCREEN_MODE = true;
        /// <summary>
        /// Equal to KEYBOARD_SPEED_DEFAULT, so with no saved settings the speed menu shows
        /// "Default"..
        /// </summary>
        public static float KEYBOARD_SPEED = GameSettingsDefs.KEYBOARD_SPEED_DEFAULT;
        public static float MOUSE_SPEED = GameSettingsDefs.MOUSE_SPEED_DEFAULT;
        public static bool IN_GAME_MUSIC = true;
    }
}
