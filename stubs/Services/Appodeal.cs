// Stand-in for the Appodeal ad SDK (AppodealAds.Unity.Api), not Appodeal's code. It records the ad
// types it was started with, prints what it shows and puts a tappable AppodealBanner on screen whose
// tap reaches the banner listener. Nothing is paid for. PLAYER_ADS_NO_FILL=1 makes banners fail to load.
using System;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int NONE = 0;
        public const int INTERSTITIAL = 3;
        public const int BANNER = 4;
        public const int BANNER_BOTTOM = 8;
        public const int BANNER_TOP = 16;
        public const int REWARDED_VIDEO = 128;

        private static int _initialized;
        private static int _loaded;
        private static IBannerAdListener _bannerListener;
        private static GameObject _banner;

        static Appodeal()
        {
            World.ResetHooks += () =>
            {
                _initialized = 0;
                _loaded = 0;
                _bannerListener = null;
                _banner = null;
            };
        }

        public static void initialize(string appKey, int adTypes)
        {
            _initialized |= adTypes;
            // Every requested ad type counts as loaded at once, with no network request. The real
            // SDK fetches ads in the background after initialize.
            _loaded = adTypes;
            var noFill = Environment.GetEnvironmentVariable("PLAYER_ADS_NO_FILL") == "1";
            if (noFill)
                _loaded &= ~BANNER;
            World.Print("[Appodeal] initialised for ad types " + adTypes);
            if ((adTypes & BANNER) == BANNER)
                World.Post(() =>
                {
                    if (_bannerListener == null)
                        return;
                    if (noFill)
                        _bannerListener.onBannerFailedToLoad();
                    else
                        _bannerListener.onBannerLoaded();
                });
        }

        public static bool isLoaded(int adTypes)
        {
            return adTypes != NONE && (_loaded & adTypes) == adTypes;
        }

        public static bool show(int adTypes)
        {
            if ((adTypes & (BANNER_BOTTOM | BANNER_TOP)) != 0)
            {
                if (!isLoaded(BANNER))
                    return false;
                World.Print("[Appodeal] shows a banner at the " + ((adTypes & BANNER_TOP) != 0 ? "top" : "bottom"));
                if (_banner == null)
                {
                    _banner = new GameObject("AppodealBanner");
                    _banner.AddComponent<UILabel>().text = "Ad banner";
                    _banner.AddComponent<BoxCollider>();
                    _banner.AddComponent<BannerView>();
                    UnityEngine.Object.DontDestroyOnLoad(_banner);
                }
                if (_bannerListener != null)
                    _bannerListener.onBannerShown();
                return true;
            }
            // Rewarded videos and interstitials are only printed and reported as shown. No
            // full-screen ad appears and no ad callbacks follow, unlike the real SDK.
            if ((adTypes & REWARDED_VIDEO) != 0 && isLoaded(REWARDED_VIDEO))
            {
                World.Print("[Appodeal] shows a rewarded video");
                return true;
            }
            if ((adTypes & INTERSTITIAL) != 0 && isLoaded(INTERSTITIAL))
            {
                World.Print("[Appodeal] shows an interstitial");
                return true;
            }
            return false;
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            _bannerListener = listener;
        }

        private class BannerView : MonoBehaviour
        {
            private void OnClick()
            {
                World.Print("[Appodeal] banner tapped");
                if (_bannerListener != null)
                    _bannerListener.onBannerClicked();
            }
        }
    }
}
