/*
 * Runs the game's lifetime and screen flow. Initialize loads the music players, restores high
 * scores and settings, applies the window mode, loads textures and starts on the main menu. After
 * that, the host calls Update each frame. Screens call back into this class to switch screens,
 * which also swaps between menu and in-game music, and to save progress, settings and high scores
 * through a single DataReaderWriter. The high-score table stays in memory and is written to disk
 * whenever an entry is added.
 */
using System;
using System.Threading;
using Microsoft.DirectX.DirectInput;
using FlatRedBall;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Graphics;
using FlatRedBall.Audio;
using FlatRedBall.Input;
using FlatRedBall.Gui;
using Cubism.Screens;
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;
using Cubism.HelperClasses;

namespace Cubism
{
    public class MainCoordinator
    {
        private DataReaderWriter mDataReaderWriter = new DataReaderWriter();

        /// <summary>
        /// The screen last switched to. SwitchScreen checks it to detect when the game screen is
        /// being left.
        /// </summary>
        private ENScreenName mENCurrentScreen;

        /// <summary>
        /// Typed screen references, set by SwitchScreen after each switch. Methods that call into a
        /// screen right after switching depend on the matching field having just been set.
        /// </summary>
        private GameScreen mscrGameScreen;
        private SplashScreen mscrSplashScreen;
        private MainMenuScreen mscrMainMenuScreen;
        private NewHighScoreScreen mscrNewHighScoreScreen;
        private HighScoresMenuScreen mscrHighScoresMenuScreen;
        private ResumeGameMenuScreen mscrResumeGameMenuScreen;
        private GameSettingsMenuScreen mscrGameSettingsMenuScreen;
        private FullScreenMenuScreen mscrFullScreenMenuScreen;
        private KeyboardSpeedMenuScreen mscrKeyboardSpeedMenuScreen;
        private MouseSpeedMenuScreen mscrMouseSpeedMenuScreen;
        private InGameMusicMenuScreen mscrInGameMusicMenuScreen;
        private CreditsMenuScreen mscrCreditsMenuScreen;
        private TutorialMenuScreen mscrTutorialMenuScreen;
        private DemoEndedMenuScreen mscrDemoEndedMenuScreen;
        private GetFullGameMenuScreen mscrGetFullGameMenuScreen;

        private Screen mscrCurrentScreen;

        private GameWindow mGameWindow;

        private Listener mListner;

        //Audio..
        AudioPlayer[] mTitleMusicAudioPlayer = new AudioPlayer[GameRepository.TITLE_MUSIC.Length];
        /// <summary>
        /// Starts at -1, which no random pick can equal, so the first pick is never shifted.
        /// </summary>
        int mTitleMusicIndexPlayed = -1;
        Random mRandomNumberGenerator = new Random();

        //High Scores..
        HighScore[] mhsHighScores;

        public void Initialize(GameWindow pGameWindow)
        {
            mGameWindow = pGameWindow;

            //Camera and listener..
            FlatRedBall.SpriteManager.Camera.CameraCullMode = CameraCullMode.Spherical;

            mListner = new Listener(mGameWindow, null, 2);

            //Audio..
            for (int i = 0; i < mTitleMusicAudioPlayer.Length; ++i)
            {
                // TITLE_MUSIC needs at least two entries, because index 0 is played in game and
                // index 1 on the menus directly by index.
                mTitleMusicAudioPlayer[i] = new AudioPlayer(AudioPlayer.ENAudioType.Song, true);
                mTitleMusicAudioPlayer[i].LoadSoundFile(GameRepository.TITLE_MUSIC[i]);
                mTitleMusicAudioPlayer[i].SongEnded += new AudioPlayer.SongEndedHandler(MainCoordinator_SongEnded);
            }

            SoundEffectsManager.Init();

            //Play the title music..
            mTitleMusicAudioPlayer[1].Play();

            //Game Settings..
            InitGameSettings();

            //Game Window..
            UpdateWindowAccordingToFullScreenMode();

            //Load the Game repository..
            GameRepository.LoadTextures();

            //The screen stuff..
            ScreenManager.Start(typeof(MainMenuScreen).ToString());
            // The first screen is created by ScreenManager.Start rather than by SwitchScreen, so
            // its reference is taken and the coordinator handed to it here.
            mscrCurrentScreen = ScreenManager.CurrentScreen;

            mscrCurrentScreen.SetReferenceToMainCoordinator(this);

            mscrMainMenuScreen = (MainMenuScreen)mscrCurrentScreen;

        }

        private void InitGameSettings()
        {
            LevelsManager.InitLevelsManager();
            // The high scores are kept in memory from here on. The settings result is ignored, so
            // a missing file keeps the GameSettings defaults, which the window-mode call in
            // Initialize then applies.
            mhsHighScores = mDataReaderWriter.ReadHighScores();
            mDataReaderWriter.ReadGameSettings();
        }

        public void UpdateWindowAccordingToFullScreenMode()
        {
            // Reads the static flag each time, so callers set GameSettings.FULL_SCREEN_MODE first
            // and then call this to apply it.
            if (GameSettings.FULL_SCREEN_MODE == true)
            {
                //Full Screen..
                mGameWindow.SetFullScreenWindow();
            }
            else
            {
                //Windowed Mode..
                mGameWindow.SetWindowedMode();
            }
        }

        public void GetCenterOfWindowCoords(ref int pX, ref int pY)
        {
            // Uses integer division: a window with Left 100 and Width 801 gives X = 100 + 400 =
            // 500.
            pY = mGameWindow.Top + mGameWindow.Height / 2;
            pX = mGameWindow.Left + mGameWindow.Width / 2;
        }

        public HighScore[] GetHighScores()
        {
            // Returns the live array itself, so changes made through it affect the table that gets
            // saved.
            return mhsHighScores;
        }

        void MainCoordinator_SongEnded(object sender)
        {
        }

        public void PlayRandomTitleMusicOnDifferentThread()
        {
            Thread thd = new Thread(PlayRandomTitleMusic);
            thd.Start();
        }
        public void PlayRandomTitleMusic()
        {
            StopTitleMusic();

            // Picks any index from 0 up to Length - 1. If it repeats the last track, it moves to
            // the next one and wraps: with three tracks and track 2 played last, a pick of 2
            // becomes 0. With a single track, the index stays 0.
            int nIndex = mRandomNumberGenerator.Next(0, mTitleMusicAudioPlayer.Length);
            if (nIndex == mTitleMusicIndexPlayed)
            {
                //We can't play the same one as earlier..
                nIndex = (nIndex + 1) % mTitleMusicAudioPlayer.Length;
            }

            mTitleMusicIndexPlayed = nIndex;
            mTitleMusicAudioPlayer[mTitleMusicIndexPlayed].Play();
        }

        public void StopTitleMusic()
        {
            for (int i = 0; i < mTitleMusicAudioPlayer.Length; ++i)
            {
                mTitleMusicAudioPlayer[i].Stop();
            }
        }

        /// <summary>
        /// Unloads textures and destroys every music player and the sound effects before exiting
        /// the window. Nothing is saved here.
        /// </summary>
        public void QuitApp()
        {
            //Unload the Game Repository..
            GameRepository.UnloadTextures();

            //Stop the audio..
            for (int i = 0; i < mTitleMusicAudioPlayer.Length; ++i)
            {
                mTitleMusicAudioPlayer[i].Destroy();
            }

            SoundEffectsManager.Destroy();

            mGameWindow.Exit();
        }

        public void Update()
        {
            ScreenManager.Activity();
        }

        /// <summary>
        /// Works in three steps: adjust the music; mark the old screen finished with the new
        /// screen's type name and let ScreenManager switch; then give the new screen this
        /// coordinator and store a typed reference to it.
        /// </summary>
        public Screen SwitchScreen(ENScreenName pNewScreen)
        {
            string sNewScreen = "";

            //Music..
            if (pNewScreen == ENScreenName.GameScreen)
            {
                //Stop the Title Music and play the in game music..
                StopTitleMusic();

                // Entering the game always stops the title music. Track 0 starts only if in-game
                // music is enabled.
                if (GameSettings.IN_GAME_MUSIC == true)
                {
                    mTitleMusicAudioPlayer[0].Play();
                }
            }
            else if (mENCurrentScreen == ENScreenName.GameScreen)
            {
                // Leaving the game restarts menu track 1. A switch between two non-game screens
                // leaves the music playing as it was.
                StopTitleMusic();
                mTitleMusicAudioPlayer[1].Play();
            }

            mENCurrentScreen = pNewScreen;

            switch (pNewScreen)
            {
                case ENScreenName.SplashScreen:
                    sNewScreen = typeof(SplashScreen).ToString();
                    break;
                case ENScreenName.GameScreen:
                    sNewScreen = typeof(GameScreen).ToString();
                    break;
                case ENScreenName.MainMenuScreen:
                    sNewScreen = typeof(MainMenuScreen).ToString();
                    break;
                case ENScreenName.NewHighScoreScreen:
                    sNewScreen = typeof(NewHighScoreScreen).ToString();
                    break;
                case ENScreenName.HighScoresMenuScreen:
                    sNewScreen = typeof(HighScoresMenuScreen).ToString();
                    break;
                case ENScreenName.ResumeGameMenuScreen:
                    sNewScreen = typeof(ResumeGameMenuScreen).ToString();
                    break;
                case ENScreenName.GameSettingsMenuScreen:
                    sNewScreen = typeof(GameSettingsMenuScreen).ToString();
                    break;
                case ENScreenName.FullScreenMenuScreen:
                    sNewScreen = typeof(FullScreenMenuScreen).ToString();
                    break;
                case ENScreenName.KeyboardSpeedMenuScreen:
                    sNewScreen = typeof(KeyboardSpeedMenuScreen).ToString();
                    break;
                case ENScreenName.MouseSpeedMenuScreen:
                    sNewScreen = typeof(MouseSpeedMenuScreen).ToString();
                    break;
                case ENScreenName.InGameMusicMenuScreen:
                    sNewScreen = typeof(InGameMusicMenuScreen).ToString();
                    break;
                case ENScreenName.CreditsMenuScreen:
                    sNewScreen = typeof(CreditsMenuScreen).ToString();
                    break;
                case ENScreenName.TutorialMenuScreen:
                    sNewScreen = typeof(TutorialMenuScreen).ToString();
                    break;
                case ENScreenName.DemoEndedMenuScreen:
                    sNewScreen = typeof(DemoEndedMenuScreen).ToString();
                    break;
                case ENScreenName.GetFullGameMenuScreen:
                    sNewScreen = typeof(GetFullGameMenuScreen).ToString();
                    break;
            }

            // The old screen is flagged finished, with its successor's name, before
            // PerformScreenSwitch runs. mscrCurrentScreen still refers to the old screen until it
            // is reassigned just below.
            mscrCurrentScreen.NextScreen = sNewScreen;
            mscrCurrentScreen.IsActivityFinished = true;
            ScreenManager.PerformScreenSwitch();

            mscrCurrentScreen = ScreenManager.CurrentScreen;

            mscrCurrentScreen.SetReferenceToMainCoordinator(this);

            // Callers such as StartNewGame use these fields as soon as SwitchScreen returns, so
            // each case must store the screen that was just created.
            switch (pNewScreen)
            {
                case ENScreenName.SplashScreen:
                    mscrSplashScreen = (SplashScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.GameScreen:
                    mscrGameScreen = (GameScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.MainMenuScreen:
                    mscrMainMenuScreen = (MainMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.NewHighScoreScreen:
                    mscrNewHighScoreScreen = (NewHighScoreScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.HighScoresMenuScreen:
                    mscrHighScoresMenuScreen = (HighScoresMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.ResumeGameMenuScreen:
                    mscrResumeGameMenuScreen = (ResumeGameMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.GameSettingsMenuScreen:
                    mscrGameSettingsMenuScreen = (GameSettingsMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.FullScreenMenuScreen:
                    mscrFullScreenMenuScreen = (FullScreenMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.KeyboardSpeedMenuScreen:
                    mscrKeyboardSpeedMenuScreen = (KeyboardSpeedMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.MouseSpeedMenuScreen:
                    mscrMouseSpeedMenuScreen = (MouseSpeedMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.InGameMusicMenuScreen:
                    mscrInGameMusicMenuScreen = (InGameMusicMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.CreditsMenuScreen:
                    mscrCreditsMenuScreen = (CreditsMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.TutorialMenuScreen:
                    mscrTutorialMenuScreen = (TutorialMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.DemoEndedMenuScreen:
                    mscrDemoEndedMenuScreen = (DemoEndedMenuScreen)mscrCurrentScreen;
                    break;
                case ENScreenName.GetFullGameMenuScreen:
                    mscrGetFullGameMenuScreen = (GetFullGameMenuScreen)mscrCurrentScreen;
                    break;
            }

            return mscrCurrentScreen;
        }

        public void CheckHighScoreAndEndGame(HighScore pPotentialHighScore)
        {
            // Scans from slot 0 and stops at the first entry the result beats. A higher level wins
            // outright; an equal level needs a strictly higher score. Against level 3 with 500,
            // both level 3 with 600 and level 4 with 0 qualify, but level 3 with 500 does not.
            for (int i = 0; i < GameRepository.TOTAL_HIGH_SCORES; ++i)
            {
                if (pPotentialHighScore.nLevel > mhsHighScores[i].nLevel || (pPotentialHighScore.nLevel == mhsHighScores[i].nLevel && pPotentialHighScore.lScore > mhsHighScores[i].lScore))
                {
                    // The switch must come first because it sets mscrNewHighScoreScreen, which
                    // then receives the score and the slot to fill.
                    SwitchScreen(ENScreenName.NewHighScoreScreen);
                    mscrNewHighScoreScreen.SetNewHighScore(pPotentialHighScore, i);
                    return;
                }
            }

            SwitchScreen(ENScreenName.MainMenuScreen);
        }

        public void SaveGameProgress(ulong lScore, int nLevel, bool bEndGame)
        {
            // Saving happens before any switch. When bEndGame is false, the caller stays on its
            // own screen.
            mDataReaderWriter.WriteGameProgress(lScore, nLevel);

            if (bEndGame == true)
            {
                SwitchScreen(ENScreenName.MainMenuScreen);
            }
        }

        public void SaveGameSettings()
        {
            mDataReaderWriter.WriteGameSettings();
        }

        /// <summary>
        /// Inserts at nHighScoreIndex by shifting the lower entries down one slot, starting from
        /// the bottom; the last entry is dropped. With five slots and index 1, slot 4 takes slot 3,
        /// slot 3 takes slot 2, slot 2 takes slot 1, and then slot 1 gets the new entry.
        /// </summary>
        public void UserHasUpdatedHighScore(HighScore hsrNewHighScore, int nHighScoreIndex)
        {
            for (int i = GameRepository.TOTAL_HIGH_SCORES - 1; i > nHighScoreIndex; --i)
            {
                mhsHighScores[i] = mhsHighScores[i - 1];
            }

            mhsHighScores[nHighScoreIndex] = hsrNewHighScore;

            // The whole table is written at once, then the high-score list is shown.
            mDataReaderWriter.WriteHighScores(mhsHighScores);

            SwitchScreen(ENScreenName.HighScoresMenuScreen);
        }

        public void StartGame()
        {
            try
            {
                ulong lScore = 0;
                int nLevel = 0;

                bool bProgress = mDataReaderWriter.ReadGameProgress(ref lScore, ref nLevel);

                if (bProgress == true)
                {
                    // The save is deleted as soon as it is read, before the player chooses on the
                    // resume screen. SetGameProgressData depends on the reference that
                    // SwitchScreen has just set.
                    mDataReaderWriter.DeleteGameProgress();
                    SwitchScreen(ENScreenName.ResumeGameMenuScreen);
                    mscrResumeGameMenuScreen.SetGameProgressData(lScore, nLevel);
                }
                else
                {
                    StartNewGame();
                }
            }
            catch (Exception)
            {
                // Any exception while reading or switching falls back to a fresh game.
                StartNewGame();
            }
        }

        public void ResumePreviousGame(ulong lScore, int nLevel)
        {
            SwitchScreen(ENScreenName.GameScreen);
            mscrGameScreen.ResumePreviousGame(lScore, nLevel);
        }

        public void StartNewGame()
        {
            SwitchScreen(ENScreenName.GameScreen);
            mscrGameScreen.StartNewGame();
        }

        public GameWindow GetGameWindowRef()
        {
            return mGameWindow;
        }
    }
}
