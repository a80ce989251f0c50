/*
 * Callbacks for a banner loading, failing to load, showing or being clicked.
 */
namespace AppodealAds.Unity.Common {
    public interface IBannerAdListener {
        void onBannerLoaded();
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }
}
