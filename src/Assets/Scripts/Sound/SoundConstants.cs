/*
 * Names the menu music path and the resource names used for chess drop and step sounds. The static
 * constructor fills both lists before the class is first used, so callers can pick a name from
 * either list without setup.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Sound
{
    static class SoundConstants
    {
        public const string MusicPath = "Sounds/";
        public const string SoundPathMenu = "Menu/LQ Menu Music.wav";

        public static List<string> ListSoundChessDrop;
        public static List<string> ListSoundChessStep;

        static SoundConstants()
        {
            InitSoundChessStep();
            InitSoundChessDrop();
        }

        private static void InitSoundChessDrop()
        {
            ListSoundChessDrop = new List<string>
           {
               "сhess_drop",
               "сhess_step&drop"
           };
        }
        private static void InitSoundChessStep()
        {
            ListSoundChessStep = new List<string>
           {
               "сhess_step01",
               "сhess_step02",
               "сhess_step03"
           };
        }

    }
}
