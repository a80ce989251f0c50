/*
 * Implements the analytics interface with methods that do nothing, so code that uses IAnalytics
 * can run without sending any events.
 */
using System.Collections.Generic;
using Assets.Scripts.Constants;
using Assets.Scripts.Progress.Levels;


namespace Assets.Scripts.Analytics
{
    public class AnalitycsWeb : IAnalytics
    {
        public void StartGame()
        {
        }

        public void StartRules()
        {
        }

        public void StartRateIt()
        {
        }

        public void StartYouTube()
        {
        }

        public void StartFaceBook()
        {
        }

        public void BannerClick()
        {
        }

        public void BannerErrorLoad()
        {
        }

        public void FreeLevelComplete(int level)
        {
        }

        public void FreeLevelFail(int level)
        {
        }

        /// <summary>
        /// Builds a new dictionary on each call that holds the highest opened level and the
        /// start-game count, under the same keys as the Unity Analytics version.
        /// </summary>
        private static IDictionary<string, object> GetParam()
        {
            var data = new Dictionary<string, object>();
            data.Add("MaxOpenLevel", LevelsStorage.Instance.MaxOpenedLevel);
            data.Add("MaxStartGame", ConstantGame.GetCountStartGame());


            return data;

        }
    }
}
