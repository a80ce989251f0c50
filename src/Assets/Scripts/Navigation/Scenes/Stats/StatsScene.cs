/*
 * Stats scene hook: arrival only runs the base handling, leaving detaches its back-button handler,
 * and the back button navigates to the menu with a new MenuNavigationArgs.
 */
using Assets.Scripts.Navigation.Scenes.Menu;

namespace Assets.Scripts.Navigation.Scenes.Stats
{
    internal class StatsScene : BaseScene
    {
        public override SceneType SceneType
        {
            get { return SceneType.Stats; }
        }

        public override void OnNavigatedTo(NavigationArgs args)
        {
            base.OnNavigatedTo(args);
        }

        public override void OnNavigatedFrom()
        {
            if (Singleton<BackButtonManager>.Instance.BackButtonAction != null)
                Singleton<BackButtonManager>.Instance.BackButtonAction -= BackButtonActions;
        }

        protected override void BackButtonActions()
        {
            NavigationService.Navigate(new MenuNavigationArgs());
        }
    }
}
