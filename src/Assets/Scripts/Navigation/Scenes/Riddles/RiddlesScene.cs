/*
 * Riddles scene hook: arrival only runs the base handling, leaving detaches its back-button
 * handler, and the back button returns to the menu. The Menu namespace import is what brings
 * MenuNavigationArgs into scope for that.
 */
using Assets.Scripts.Navigation.Scenes.Menu;

namespace Assets.Scripts.Navigation.Scenes.Riddles
{
    internal class RiddlesScene : BaseScene
    {
        public override SceneType SceneType
        {
            get { return SceneType.Riddles; }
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
