/*
 * Enumerations shared across the game: cube colours, cube sides, screen names passed to
 * SwitchScreen, sound effects, music tracks and difficulty levels. The sound and music enums each
 * start at 0 and keep the same order as a path array in GameRepository.
 */
namespace Cubism.DataClasses
{
    namespace Enums
    {
        /// <summary>
        /// Eight values, the same number as MAX_NUM_OF_COLORS and the cube-wall pictures.
        /// </summary>
        public enum ENColor
        {
            /// <summary>
            /// ChainFinder groups neighbouring cubes only when they hold the same member here.
            /// </summary>
            Red = 0,
			Green,
			Blue,
			Yellow,
			Purple,
			Orange,
			Pink,
			Brown,
        }

		public enum ENSideOfCube
        {
            Bottom = 0,
            TopSide,
            FrontSide,
            BackSide,
            LeftSide,
            RightSide
        }

        public enum ENScreenName
        {
            /// <summary>
            /// None is 0, the default value of an unassigned field of this type.
            /// </summary>
            None = 0,
            GameScreen,
            SplashScreen,
            MainMenuScreen,
			NewHighScoreScreen,
			HighScoresMenuScreen,
			ResumeGameMenuScreen,
			GameSettingsMenuScreen,
			FullScreenMenuScreen,
			KeyboardSpeedMenuScreen,
			MouseSpeedMenuScreen,
			InGameMusicMenuScreen,
            CreditsMenuScreen,
            TutorialMenuScreen,
            DemoEndedMenuScreen,
			GetFullGameMenuScreen
        }

        /// <summary>
        /// Order matches the entries of GameRepository.SOUND_EFFECTS.
        /// </summary>
        public enum ENSoundEffect
        {
            /// <summary>
            /// A new member needs its file at the same position in SOUND_EFFECTS.
            /// </summary>
            LevelCompleted = 0,
            NewHighScore,
            Shot,
            Explosion,
            BigExplosion
        }

        /// <summary>
        /// Order matches the entries of GameRepository.TITLE_MUSIC.
        /// </summary>
        public enum EnMusicTrack
        {
			GameMusic = 0,
            MenuMusic
        }

        public enum ENGameLevel
        {
            Easy = 0,
            Medium,
            Hard,
        }
    }
}
