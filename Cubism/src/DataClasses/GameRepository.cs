/*
 * Holds the game's shared configuration in static members: fixed tuning constants and asset paths,
 * per-level values that UpdateRepositoryWithNewLevelSettings derives from a LevelSettings, and
 * texture handles filled by LoadTextures. LevelsManager.InitNewLevel pushes each level's settings
 * here. Code such as ChainFinder reads ROWS_PER_BOARD and COLS_PER_BOARD as its board bounds, so a
 * level must be applied before any board is scanned. Textures go into and out of the "Global"
 * content manager, so LoadTextures must run before any texture field or GetRandomBackgroundPic is
 * used, and UnloadTextures releases the same set afterwards.
 */
using System;
using System.Collections.Generic;
using FlatRedBall;
using FlatRedBall.Graphics;
using Cubism.HelperClasses;

namespace Cubism.DataClasses
{
    class GameRepository
    {

        #region Game Settings Consts

        public const bool DEMO_VERSION = true;
        public const int LAST_LEVEL_FOR_DEMO = 3;
        /// <summary>
        /// Must stay equal to the lengths of BOARD_PICS, BOARD_Y and BOARD_Z (4 each), because
        /// LoadTextures walks BOARD_PICS up to this count and CAMERA_BOTTOM_LIMIT indexes BOARD_Y
        /// by board count.
        /// </summary>
        public const int MAX_NUM_OF_BOARDS = 4;
        public const float BOARD_WIDTH_SCALE = 40;
        public const float BOARD_LENGTH_SCALE = 60;
        public const float CAMERA_GAME_DEPTH = -40;
        public const float CAMERA_DEFAULT_DEPTH = -40;
        public const float CAMERA_GAME_ROTATION_X = 15;
        public const float CAMERA_RIGHT_LIMIT = 60;
        public const float CAMERA_LEFT_LIMIT = -60;
        public const float CUBE_HEIGHT_SCALE = 2;
        public const float SHOT_CUBE_VELOCITY = 100;
        public const float SHOT_CUBE_ACCELERATION = 200;
        public const float FALLING_CUBE_VELOCITY = 20;
        public const float EXPLODING_CUBE_VELOCITY = 50;
		public const float NEW_ROW_CUBE_VELOCITY = 80;
        public const float SHOOTER_DEPTH = 20;
        /// <summary>
        /// Must match the 8 entries of CUBE_WALL_PICS and SHOOTER_PATH_PICS, which LoadTextures
        /// indexes up to this count; LevelsManager's color counts (2 to 8) stay within it.
        /// </summary>
        public const int MAX_NUM_OF_COLORS = 8;
        public const int CUBES_NEEDED_FOR_BOMB_CUBE = 5;
        #endregion 

        #region Textures And Sounds Consts

        public const string SPLASHSCREEN_PIC = @"Graphics\Splash.bmp";
        public const string MENU_BACKGROUND_PIC = @"Graphics\MenuBackground.jpg";
        public const string MESSAGE_FRAME_PIC = @"Graphics\MessageFrame.bmp";
        public const string SCORE_FRAME_PIC = @"Graphics\ScoreFrame.bmp";
        public const string LEVEL_FRAME_PIC = @"Graphics\LevelFrame.bmp";
        public const string BOARD_WALL_COLUMN = @"Graphics\White.bmp";
        public const string BOARD_WALL = @"Graphics\Black.jpg";
        public const string SINGLE_PIXEL_PIC = @"Graphics\SinglePixel.bmp";
        public const string FONT_TEXTURE_FILE = @"Fonts\GameFont_0.tga";
        public const string FONT_PATTERN_FILE = @"Fonts\GameFont.fnt";
        public const string SMALL_FONT_TEXTURE_FILE = @"Fonts\SmallGameFont_0.tga";
        public const string SMALL_FONT_PATTERN_FILE = @"Fonts\SmallGameFont.fnt";

        #endregion

        public const int TOTAL_HIGH_SCORES = 10;

        #region Game Level Settings Vars

        /// <summary>
        /// NUM_OF_BOARDS through NUM_OF_COLORS are overwritten for each level by
        /// UpdateRepositoryWithNewLevelSettings; before the first call, the ones without an
        /// initialiser stay 0.
        /// </summary>
        public static int NUM_OF_BOARDS;
        public static float CAMERA_BOTTOM_LIMIT;
        public static int ROWS_PER_BOARD; 
        public static int COLS_PER_BOARD;
        public static float CUBE_LENGTH_SCALE;
        public static float CUBE_WIDTH_SCALE;
        public static int TIME_BETWEEN_NEW_ROWS;
        /// <summary>
        /// Static initialisers run in textual order and CUBE_WIDTH_SCALE is still 0 here, so the
        /// shooter width and height start at 0 and the limits at 40 and -40 until
        /// UpdateRepositoryWithNewLevelSettings recomputes all four from the level's column count.
        /// </summary>
        public static float SHOOTER_WIDTH_SCALE = CUBE_WIDTH_SCALE;
        public static float SHOOTER_HEIGHT_SCALE = CUBE_WIDTH_SCALE / 2;
        public static float SHOOTER_RIGHT_LIMIT = BOARD_WIDTH_SCALE - SHOOTER_WIDTH_SCALE;
        public static float SHOOTER_LEFT_LIMIT = -BOARD_WIDTH_SCALE + SHOOTER_WIDTH_SCALE;
        public static int FILLED_ROWS_ON_GAME_START;
		public static int NUM_OF_COLORS;

        #endregion

        #region RO Game Settings Vars & Consts

        /// <summary>
        /// Y position of each board, ordered from the highest (index 0) to the lowest, 32 units
        /// apart.
        /// </summary>
        public static float[] BOARD_Y = { 48, 16, -16, -48 };
        public static float[] BOARD_Z = { 80, 80, 80, 80 };
		/// <summary>
		/// Evaluates to 48 + 60/2 + 15 = 93, and NEW_ROW_Y below to 113; it relies on BOARD_Y being
		/// declared above, since static fields initialise in textual order.
		/// </summary>
		public static float CAMERA_TOP_LIMIT = BOARD_Y[0] + BOARD_LENGTH_SCALE/2 + CAMERA_GAME_ROTATION_X;
		public static float CAMERA_GAME_START_POSITION = CAMERA_TOP_LIMIT;
        public static float NEW_ROW_Y = CAMERA_TOP_LIMIT + 20;
        public static float NEW_ROW_Z = 600;
        public static float SHOOTER_PATH_DELTA_X;
        /// <summary>
        /// Half the vertical gap between the first two boards: (16 - 48) / 2 = -16.
        /// </summary>
        public static float SHOOTER_PATH_DELTA_Y = (BOARD_Y[1] - BOARD_Y[0]) / 2;

        #endregion

        #region Images And Sounds Vars

        /// <summary>
        /// Sized from the constants; every entry is null until LoadTextures fills it.
        /// </summary>
        public static Texture2D[] TEXTURE_BOARDS = new Texture2D[MAX_NUM_OF_BOARDS];
        public static Texture2D[] TEXTURE_CUBE_WALLS = new Texture2D[MAX_NUM_OF_COLORS];
        public static Texture2D[] TEXTURE_SHOOTER_PATHS = new Texture2D[MAX_NUM_OF_COLORS];
        public static Texture2D TEXTURE_BOARD_COLUMN_WALL;
        public static Texture2D TEXTURE_BOARD_WALL;
        public static Texture2D TEXTURE_SINGLE_PIXEL;
        public static Texture2D TEXTURE_MESSAGE_FRAME;
        public static Texture2D TEXTURE_SCORE_FRAME;
        public static Texture2D TEXTURE_LEVEL_FRAME;
        public static Texture2D TEXTURE_MENU_BACKGROUND;
        /// <summary>
        /// Null until LoadBackgroundFiles runs at the end of LoadTextures.
        /// </summary>
        public static List<string> BACKGROUND_PICS;
        /// <summary>
        /// All four entries name the same file.
        /// </summary>
        public static string[] BOARD_PICS =
        {
            @"Graphics\Board.jpg",
            @"Graphics\Board.jpg",
            @"Graphics\Board.jpg",
            @"Graphics\Board.jpg",
        };
        public static string[] CUBE_WALL_PICS = 
        {
			@"Graphics\Colors\freon_mist.jpg",
			@"Graphics\Colors\golden_blobs2.jpg",
			@"Graphics\Colors\organic_plasma.jpg",
			@"Graphics\Colors\thin_tentacles.jpg",
			@"Graphics\Colors\ivory_lava.jpg",
			@"Graphics\Colors\rainbow_alleys.jpg",
			@"Graphics\Colors\angry_beholder.jpg",
			@"Graphics\Colors\heat_ripple.jpg"
        };

        public static string[] SHOOTER_PATH_PICS = 
        {
            @"Graphics\Colors\sh_freon_mist.jpg",
			@"Graphics\Colors\sh_golden_blobs2.jpg",
			@"Graphics\Colors\sh_organic_plasma.jpg",
			@"Graphics\Colors\sh_thin_tentacles.jpg",
			@"Graphics\Colors\sh_ivory_lava.jpg",
			@"Graphics\Colors\sh_rainbow_alleys.jpg",
			@"Graphics\Colors\sh_angry_beholder.jpg",
			@"Graphics\Colors\sh_heat_ripple.jpg"
        };

        public static string[] SOUND_EFFECTS = 
        { 
            @"Sounds\LevelCompleted.wav",
            @"Sounds\LevelCompleted.wav",
            @"Sounds\Shot.wav",
            @"Sounds\explosion.wav",
            @"Sounds\explosion.wav"
        };

        public static string[] TITLE_MUSIC = 
        {
			@"Sounds\GameMusic.mp3",
			@"Sounds\MenuMusic.mp3"
        
        };

        #endregion

        /// <summary>
        /// Both fonts are created when the class's static fields are initialised, at or before the
        /// first use of a non-const static member, independently of LoadTextures.
        /// </summary>
        public static BitmapFont BITMAP_FONT = new BitmapFont(FONT_TEXTURE_FILE, FONT_PATTERN_FILE, "Global");
		public static BitmapFont SMALL_BITMAP_FONT = new BitmapFont(SMALL_FONT_TEXTURE_FILE, SMALL_FONT_PATTERN_FILE, "Global");

        public GameRepository()
        {

        }

        /// <summary>
        /// Copies a level's values and derives sizes from them. Boards must be 1 to 4, since
        /// NUM_OF_BOARDS - 1 indexes BOARD_Y. Example for 2 boards, 8 rows and 4 columns:
        /// CAMERA_BOTTOM_LIMIT = 16 + 5 + 15 = 36, CUBE_LENGTH_SCALE = 60/8 = 7.5, CUBE_WIDTH_SCALE
        /// = 40/4 = 10, shooter height 5, shooter limits 30 and -30.
        /// </summary>
        public static void UpdateRepositoryWithNewLevelSettings(LevelSettings pLevelSettings)
        {
            NUM_OF_BOARDS = pLevelSettings.Boards;
            CAMERA_BOTTOM_LIMIT = BOARD_Y[NUM_OF_BOARDS - 1] + 5 + CAMERA_GAME_ROTATION_X;
			ROWS_PER_BOARD = pLevelSettings.Rows;
            COLS_PER_BOARD = pLevelSettings.Colums;
            // The int divisor is converted to float, so 60/8 gives 7.5 rather than 7.
            CUBE_LENGTH_SCALE = BOARD_LENGTH_SCALE / ROWS_PER_BOARD;
            CUBE_WIDTH_SCALE = BOARD_WIDTH_SCALE / COLS_PER_BOARD;
            TIME_BETWEEN_NEW_ROWS = pLevelSettings.TimeBetweenRows;
			// SHOOTER_PATH_DELTA_X and the shooter width both equal one column's width, and the
			// limits sit one such width inside -BOARD_WIDTH_SCALE and +BOARD_WIDTH_SCALE.
			SHOOTER_PATH_DELTA_X = CUBE_WIDTH_SCALE;
			SHOOTER_WIDTH_SCALE = CUBE_WIDTH_SCALE;
			SHOOTER_HEIGHT_SCALE = CUBE_WIDTH_SCALE / 2;
			SHOOTER_RIGHT_LIMIT = BOARD_WIDTH_SCALE - SHOOTER_WIDTH_SCALE;
			SHOOTER_LEFT_LIMIT = -BOARD_WIDTH_SCALE + SHOOTER_WIDTH_SCALE;
			FILLED_ROWS_ON_GAME_START = pLevelSettings.StartingRows;
		    NUM_OF_COLORS = pLevelSettings.Colors;
        }

        /// <summary>
        /// Loads every texture into the "Global" content manager, then lists the background files;
        /// the path arrays must hold at least MAX_NUM_OF_BOARDS and MAX_NUM_OF_COLORS entries or
        /// indexing throws.
        /// </summary>
        public static void LoadTextures()
        {
            for (int i = 0; i < MAX_NUM_OF_BOARDS; i++)
            {
                TEXTURE_BOARDS[i] = FlatRedBallServices.Load<Texture2D>(BOARD_PICS[i], "Global");
            }
            for (int i = 0; i < MAX_NUM_OF_COLORS; i++)
            {
                TEXTURE_CUBE_WALLS[i] = FlatRedBallServices.Load<Texture2D>(CUBE_WALL_PICS[i], "Global");
            }
            for (int i = 0; i < MAX_NUM_OF_COLORS; i++)
            {
                TEXTURE_SHOOTER_PATHS[i] = FlatRedBallServices.Load<Texture2D>(SHOOTER_PATH_PICS[i], "Global");
            }
            TEXTURE_SINGLE_PIXEL = FlatRedBallServices.Load<Texture2D>(SINGLE_PIXEL_PIC, "Global");
            TEXTURE_BOARD_COLUMN_WALL = FlatRedBallServices.Load<Texture2D>(BOARD_WALL_COLUMN, "Global");
            TEXTURE_BOARD_WALL = FlatRedBallServices.Load<Texture2D>(BOARD_WALL, "Global");
            TEXTURE_MESSAGE_FRAME = FlatRedBallServices.Load<Texture2D>(MESSAGE_FRAME_PIC, "Global");
            TEXTURE_SCORE_FRAME = FlatRedBallServices.Load<Texture2D>(SCORE_FRAME_PIC, "Global");
            TEXTURE_LEVEL_FRAME = FlatRedBallServices.Load<Texture2D>(LEVEL_FRAME_PIC, "Global");
            TEXTURE_MENU_BACKGROUND = FlatRedBallServices.Load<Texture2D>(MENU_BACKGROUND_PIC, "Global");
            LoadBackgroundFiles();
        }

        private static void LoadBackgroundFiles()
        {
            // Scans Graphics\Backgrounds under the current directory for jpg files, so the result
            // depends on the working directory at the time of the call.
            BACKGROUND_PICS = FlatRedBall.IO.FileManager.GetAllFilesInDirectory(FlatRedBall.IO.FileManager.CurrentDirectory + "\\" + @"Graphics\Backgrounds", "jpg");
		}

        /// <summary>
        /// BACKGROUND_PICS must be loaded and non-empty: with zero files, Next(0, 0) returns 0 and
        /// indexing [0] throws.
        /// </summary>
        public static string GetRandomBackgroundPic()
        {
            Random rndIndex = new Random();
            int nIndex = rndIndex.Next(0, BACKGROUND_PICS.Count);
            return BACKGROUND_PICS[nIndex];
        }

        /// <summary>
        /// Releases what LoadTextures loaded. Board and shooter-path entries are unloaded only when
        /// their texture member is non-null, while cube walls and the single textures are passed to
        /// Unload without that check. BACKGROUND_PICS is left as it is.
        /// </summary>
        public static void UnloadTextures()
        {
            for (int i = 0; i < MAX_NUM_OF_BOARDS; i++)
			{
				if (TEXTURE_BOARDS[i].texture != null )
				{
					FlatRedBallServices.Unload<Texture2D>(TEXTURE_BOARDS[i], "Global");
				}
            }
            for (int i = 0; i < MAX_NUM_OF_COLORS; i++)
            {
                FlatRedBallServices.Unload<Texture2D>(TEXTURE_CUBE_WALLS[i], "Global");
            }
            for (int i = 0; i < MAX_NUM_OF_COLORS; i++)
			{
				if (TEXTURE_SHOOTER_PATHS[i].texture != null)
				{
					FlatRedBallServices.Unload<Texture2D>(TEXTURE_SHOOTER_PATHS[i], "Global");
				}
            }
            FlatRedBallServices.Unload<Texture2D>(TEXTURE_SINGLE_PIXEL, "Global");
            FlatRedBallServices.Unload<Texture2D>(TEXTURE_BOARD_COLUMN_WALL, "Global");
            FlatRedBallServices.Unload<Texture2D>(TEXTURE_BOARD_WALL, "Global");
			FlatRedBallServices.Unload<Texture2D>(TEXTURE_MESSAGE_FRAME, "Global");
			FlatRedBallServices.Unload<Texture2D>(TEXTURE_SCORE_FRAME, "Global");
			FlatRedBallServices.Unload<Texture2D>(TEXTURE_LEVEL_FRAME, "Global");
            FlatRedBallServices.Unload<Texture2D>(TEXTURE_MENU_BACKGROUND, "Global");
        }

    }
}
