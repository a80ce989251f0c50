/*
 * Event calls for tracking: most take no arguments, while the two free-level calls take the level
 * number.
 */
namespace Assets.Scripts.Analytics {
    interface IAnalytics {
        void StartGame();
        void StartRules();
        void StartRateIt();
        void StartYouTube();
        void StartFaceBook();
        void BannerClick();
        void BannerErrorLoad();
        void FreeLevelComplete(int level);
        void FreeLevelFail(int level);
    }
}
