/*
 * Navigation request that loads the scene named "Riddles" synchronously. The second constructor
 * lets a caller supply both the scene type and the name.
 */
using Assets.Scripts.Navigation.Scenes.Menu;

namespace Assets.Scripts.Navigation.Scenes.Riddles
{
    public class RiddlesNavigationArgs : NavigationArgs
    {
        private const string RiddlesSceneName = "Riddles";

        public RiddlesNavigationArgs() : base(SceneType.Menu, RiddlesSceneName)
        {
        }

        public RiddlesNavigationArgs(SceneType sceneType, string sceneName) : base(sceneType, sceneName)
        {
        }
    }
}
