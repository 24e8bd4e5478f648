/*
 * Accumulates the player's score and remembers the value it had when the current level began.
 */
namespace Cubism.HelperClasses
{
    class ScoreKeeper
    {
        private ulong mlScore;
        private ulong mlScoreAtBeginningOfLevel;

        public ScoreKeeper()
        {
        }

        public void StartNewGame()
        {
            mlScore = 0;
        }

        public void StartNewLevel()
        {
            // StartNewGame does not touch this snapshot, so it keeps its earlier value until the
            // next StartNewLevel call.
            mlScoreAtBeginningOfLevel = mlScore;
        }

        public void AddToScore(int pnNumOfExplosions, int pnMultiplier)
        {
            // Points grow with group size: up to 3 explosions pay 10 each, exactly 4 pay 15 each,
            // and 5 or more pay 20 each, all times the multiplier; for example, 5 explosions at
            // multiplier 2 give 5 * 20 * 2 = 200.
            int nPoints = 0;

            if (pnNumOfExplosions <= 3)
            {
                nPoints = pnNumOfExplosions * 10 * pnMultiplier;
            }
            else if (pnNumOfExplosions == 4)
            {
                nPoints = pnNumOfExplosions * 15 * pnMultiplier;
            }
            else
            {
                nPoints = pnNumOfExplosions * 20 * pnMultiplier;
            }

            mlScore += (ulong)nPoints;
        }

        public ulong Score
        {
            get
            {
                return mlScore;
            }
            set
            {
                mlScore = value;
            }
        }

        public ulong ScoreAtBeginningOfLevel
        {
            get
            {
                return mlScoreAtBeginningOfLevel;
            }
        }
    }
}
