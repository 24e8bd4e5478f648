/*
 * Plain holder for one level's parameters, filled positionally by the constructor;
 * UpdateRepositoryWithNewLevelSettings copies Boards, Rows, Colums, Colors, StartingRows and
 * TimeBetweenRows into GameRepository, and does not read LevelNumber or OptionalLevelName.
 */
namespace Cubism.HelperClasses
{
    class LevelSettings
    {
        public int LevelNumber;
        public int Boards;
        public int Colors;
        public int Rows;
        public int Colums;
        public int StartingRows;
        public int TimeBetweenRows;
        public string OptionalLevelName;

        public LevelSettings(int pLevelNumber, int pBoards, int pColors, int pRows, int pColums, int pStartingRows, int pTimeBetweenRows, string pOptionalLevelName)
        {
            LevelNumber = pLevelNumber;
            Boards = pBoards;
            Colors = pColors;
            Rows = pRows;
            Colums = pColums;
            StartingRows = pStartingRows;
            TimeBetweenRows = pTimeBetweenRows;
            OptionalLevelName = pOptionalLevelName;
        }
    }
}
