/*
 * Navigation request for the Menu scene. The two-argument constructor forwards any scene type and
 * name, and it always loads synchronously.
 */
namespace Assets.Scripts.Navigation.Scenes.Menu
{
    public class MenuNavigationArgs : NavigationArgs
    {
        private const string MenuSceneName = "Menu";

        public MenuNavigationArgs() : base(SceneType.Menu, MenuSceneName)
        {
        }

        public MenuNavigationArgs(SceneType sceneType, string sceneName) : base(sceneType, sceneName)
        {
        }
    }
}
