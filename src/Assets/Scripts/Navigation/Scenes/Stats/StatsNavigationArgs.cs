/*
 * Navigation request that loads the scene named "Stats" synchronously. The second constructor lets
 * a caller supply both the scene type and the name.
 */
using Assets.Scripts.Navigation.Scenes.Menu;

namespace Assets.Scripts.Navigation.Scenes.Stats
{
    public class StatsNavigationArgs : NavigationArgs
    {
        private const string StatsSceneName = "Stats";

        public StatsNavigationArgs() : base(SceneType.Menu, StatsSceneName)
        {
        }

        public StatsNavigationArgs(SceneType sceneType, string sceneName) : base(sceneType, sceneName)
        {
        }
    }
}
