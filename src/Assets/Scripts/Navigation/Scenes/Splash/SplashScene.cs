/*
 * Startup entry point: it initializes the HelpShift manager, then a coroutine waits one frame,
 * runs the bootstrapper, shows the banner ad and, three seconds later, navigates to the menu.
 */
using Assets.Scripts.Advertising;
using Assets.Scripts.HelpShift;
using Assets.Scripts.Navigation.Scenes.Menu;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Navigation.Scenes.Splash
{
    internal class SplashScene : MonoBehaviour
    {
        void Start()
        {
            Singleton<HelpShiftManager>.Instance.Init();
            StartCoroutine(LoadMap());
        }

        private IEnumerator LoadMap()
        {
            yield return null;
            Bootstraper.Instance.Run();
            Singleton<AdvertisingCallBack>.Instance.ShowBanner();
            // WaitForSeconds counts scaled time, so a Time.timeScale of 0 holds the splash here
            // until time resumes.
            yield return new WaitForSeconds(3f);
            NavigationService.Navigate(new MenuNavigationArgs());
        }
    }
}
