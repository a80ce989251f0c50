/*
 * Navigation request that loads the scene named "Rules" synchronously. The second constructor lets
 * a caller supply both the scene type and the name.
 */
using Assets.Scripts.Navigation.Scenes.Menu;

namespace Assets.Scripts.Navigation.Scenes.Rules
{
    public class RulesNavigationArgs : NavigationArgs
    {
        private const string RuleSceneName = "Rules";

        public RulesNavigationArgs() : base(SceneType.Menu, RuleSceneName)
        {
        }

        public RulesNavigationArgs(SceneType sceneType, string sceneName) : base(sceneType, sceneName)
        {
        }
    }
}
