/*
 * Holds fixed game settings and a launch counter kept in PlayerPrefs, which decides when
 * full-screen ads are due.
 */
using UnityEngine;

namespace Assets.Scripts.Constants
{
    public class ConstantGame
    {
        public static readonly int LevelCount = 22;

        public const bool IsFreeGame = true;

        public const bool IsTestGame = false;

        private static int MaxPlayForADSFullScreen = 3;

        public const string StartCount = "StartCount";

        public static bool isNeedShowAds()
        {
            // True from the fourth recorded start on: after four SetStartCount calls the stored 4
            // exceeds 3. A missing key reads as 0.
            return PlayerPrefs.GetInt(StartCount, 0) > MaxPlayForADSFullScreen; 
        }

        public static void SetStartCount()
        {
            var currentCount = PlayerPrefs.GetInt(StartCount, 0);
            currentCount += 1;
            PlayerPrefs.SetInt(StartCount, currentCount);
            PlayerPrefs.Save();
        }

        public static int GetCountStartGame()
        {
            return PlayerPrefs.GetInt(StartCount, 0);
        }
    }
}
