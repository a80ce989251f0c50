/*
 * Menu scene hook: arrival only runs the base handling, leaving detaches the back-button handler
 * and plays the popup sound, and the back button quits the application.
 */
using Assets.Scripts.Game.Managers;
using UnityEngine;

namespace Assets.Scripts.Navigation.Scenes.Menu
{
    internal class MenuScene : BaseScene
    {
        public override SceneType SceneType
        {
            get { return SceneType.Menu; }
        }

        public override void OnNavigatedTo(NavigationArgs args)
        {
            base.OnNavigatedTo(args);
        }

        public override void OnNavigatedFrom()
        {
            if (Singleton<BackButtonManager>.Instance.BackButtonAction != null)
                Singleton<BackButtonManager>.Instance.BackButtonAction -= BackButtonActions;
            Singleton<AudioManager>.Instance.PlayPopupSound();
        }

        protected override void BackButtonActions()
        {
            // Application.Quit is ignored in the editor and only closes a built player.
            Application.Quit();
        }
    }
}
