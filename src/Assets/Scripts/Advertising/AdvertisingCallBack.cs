/*
 * Sets up the Appodeal ad SDK for interstitial, banner and rewarded video ads, and shows banners
 * and rewarded videos on request. It also acts as the SDK's banner listener. A failed banner load
 * is reported through the analytics singleton. A banner click is reported the same way, and it
 * also stores today's day of month in AppSettings and saves it.
 */
using Assets.Scripts.Constants;
using UnityEngine;

namespace Assets.Scripts.Advertising
{
    public class AdvertisingCallBack:Singleton<AdvertisingCallBack>,AppodealAds.Unity.Common.IBannerAdListener
    {
        readonly string appKey= "YOUR_APPODEAL_APP_KEY";

        //точка входа
        public override  void Init()
        {
            base.Init();
            // The three ad types are combined as bit flags, so one initialize call enables all of
            // them.
            AppodealAds.Unity.Api.Appodeal.initialize(
                appKey,  
                AppodealAds.Unity.Api.Appodeal.INTERSTITIAL | AppodealAds.Unity.Api.Appodeal.BANNER | AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);


            AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.BANNER);
            // Registering this object lets the SDK call the onBanner methods in the CallBack
            // region.
            AppodealAds.Unity.Api.Appodeal.setBannerCallbacks(this);
          
        }

        #region    
        public void ShowBanner()
        {
            // A banner is shown at the bottom of the screen only if one has already loaded;
            // otherwise the call does nothing.
            if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.BANNER))
            {
                AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.BANNER_BOTTOM);
            }
            
        }

      

        public void ShowVideo()
        {
            // Whether a rewarded video may play is decided by ConstantGame.isNeedShowAds; when it
            // returns false, nothing is shown.
            if (ConstantGame.isNeedShowAds())
            {
                AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
            }
        }

     

        private  bool isCanShowAdToday()
        {
            
            // Returns true when no click day is stored (0) or when the stored day differs from
            // today. Only the day of month is compared, so a click stored on the 5th also matches
            // the 5th of a later month.
            if (AppSettings.Instance.DayOfClickAd==0 || AppSettings.Instance.DayOfClickAd!=System.DateTime.Today.Day)
            {
                return true;
            }
                        
            return false;
        }

        #endregion

        #region CallBack

        public void onBannerLoaded()
        {
        }

        public void onBannerFailedToLoad()
        {
            Debug.LogError("onBannerFailedToLoad");
            Singleton<AnalyticsManager>.Instance.BannerErrorLoad();
        }

        public void onBannerShown()
        {
        }

        public void onBannerClicked()
        {
            Singleton<AnalyticsManager>.Instance.BannerClick();
            // The day of month written here is the value isCanShowAdToday compares against.
            AppSettings.Instance.DayOfClickAd = System.DateTime.Today.Day;
            AppSettings.Instance.Save();

        }

        public void Initialized()
        {
        }
        #endregion
    }
}
