/*
 * Tracks how many items of each color are in play and picks random colors, preferring colors
 * currently present. ColorAdded and ColorRemoved keep a per-color count and a list of colors whose
 * count is above zero; the random pickers and IsColorStillExistent read that list. Init empties
 * both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;

namespace Cubism.HelperClasses
{
    class ColorsRandomizer
    {
        private static Random mRandom = new Random();
        private static int[] mColorsCount = new int[GameRepository.MAX_NUM_OF_COLORS];
        private static List<ENColor> mExistingColors = new List<ENColor>();

        public static void Init(int pNumOfColors)
        {
            mExistingColors.Clear();
            for (int i = 0; i < mColorsCount.Length; i++)
            {
                mColorsCount[i] = 0;
            }
        }

        public static ENColor GetRandomColor()
        {
            // Random.Next excludes its upper bound, so the result runs from 0 to NUM_OF_COLORS
            // minus one.
            return (ENColor)mRandom.Next(0, GameRepository.NUM_OF_COLORS);
        }

        public static ENColor GetRandomColorFromExisting()
        {
            if (mExistingColors.Count > 0)
            {
                int nRandomIndex = mRandom.Next(0, mExistingColors.Count);
                return mExistingColors[nRandomIndex];
            }
            else
            {
                return GetRandomColor();
            }
        }

        public static bool IsColorStillExistent(ENColor pColor)
        {
            // With nothing tracked yet, every color counts as still present.
            if (mExistingColors.Count == 0)
            {
                return true;
            }
            else
            {
                if (mExistingColors.Contains(pColor))
                {
                    return true;
                }
            }
            return false;
        }

        public static void ColorAdded(ENColor pColor)
        {
            mColorsCount[(int)pColor]++;
            // Only the step from 0 to 1 lists the color; for example, two adds and one remove
            // leave a color counted once and still listed.
            if (mColorsCount[(int)pColor] == 1)
            {
                if (!mExistingColors.Contains(pColor))
                {
                    mExistingColors.Add(pColor);
                }
            }
        }

        public static void ColorRemoved(ENColor pColor)
        {
            mColorsCount[(int)pColor]--;
            if (mColorsCount[(int)pColor] == 0)
            {
                if (mExistingColors.Contains(pColor))
                {
                    mExistingColors.Remove(pColor);
                }
            }
        }
    }
}
