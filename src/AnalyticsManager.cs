/*
 * Exposes the analytics interface as a singleton and forwards each call, unchanged, to one backend
 * chosen in Init. Here that backend is always the Unity Analytics implementation. Other code, such
 * as the advertising callbacks, reaches it through Singleton<AnalyticsManager>.Instance.
 */
using Assets.Scripts.Analytics;
using UnityEngine;
using UnityEngine.Analytics;


    public class AnalyticsManager : Singleton<AnalyticsManager>, IAnalytics
    {
        /// <summary>
        /// This field is null until Init runs, so any forwarding method called before then throws a
        /// NullReferenceException.
        /// </summary>
        private IAnalytics _analytic;


        public override void Init()
        {
            _analytic = new AnalitycsGooglePlay();
        }

        public void StartGame()
        {
            _analytic.StartGame();
        }

        public void StartRules()
        {
            _analytic.StartRules();
        }

        public void StartRateIt()
        {
            _analytic.StartRateIt();
        }

        public void StartYouTube()
        {
            _analytic.StartYouTube();
        }

        public void StartFaceBook()
        {
            _analytic.StartFaceBook();
        }

        public void BannerClick()
        {
            _analytic.BannerClick();
        }

        public void BannerErrorLoad()
        {
            _analytic.BannerErrorLoad();
        }

        public void FreeLevelComplete(int level)
        {
            _analytic.FreeLevelComplete(level);
        }

        public void FreeLevelFail(int level)
        {
            _analytic.FreeLevelFail(level);
        }
    }
