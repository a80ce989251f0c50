/*
 * Rules scene hook: arrival runs no code of its own, leaving detaches the back-button handler, and
 * the back button returns to the menu through a fresh MenuNavigationArgs.
 */
using Assets.Scripts.Navigation.Scenes.Menu;

namespace Assets.Scripts.Navigation.Scenes.Rules
{
    internal class RulesScene : BaseScene
    {
        public override SceneType SceneType
        {
            get { return SceneType.Rules; }
        }

        public override void OnNavigatedTo(NavigationArgs args)
        {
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
