/*
 * Preset keyboard and mouse speeds offered by the settings menus. The _DEFAULT values seed
 * GameSettings, and menu screens compare the current speed against these exact values to choose
 * which option to highlight.
 */
namespace Cubism.DataClasses
{
    class GameSettingsDefs
    {
        //Keyboard..
        public const float KEYBOARD_SPEED_FASTER = 120;
        public const float KEYBOARD_SPEED_FAST = 80;
        public const float KEYBOARD_SPEED_DEFAULT = 50;
        public const float KEYBOARD_SPEED_SLOW = 30;
        public const float KEYBOARD_SPEED_SLOWER = 20;

        //Mouse..
        public const float MOUSE_SPEED_FASTER = 0.5f;
        public const float MOUSE_SPEED_FAST = 0.25f;
        public const float MOUSE_SPEED_DEFAULT = 0.1f;
        public const float MOUSE_SPEED_SLOW = 0.075f;
        public const float MOUSE_SPEED_SLOWER = 0.05f;
    }
}
