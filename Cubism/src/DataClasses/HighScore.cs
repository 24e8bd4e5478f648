namespace Cubism.DataClasses
{
    /// <summary>
    /// One entry of the high score table..
    /// </summary>
    public class HighScore
    {
        public string sPlayerName;
        public ulong lScore;
        public int nLevel;
    }
}
