/*
 * Scene type, scene name and load mode are readonly fields set once in a constructor, so a
 * navigation request cannot change after it is created.
 */
namespace Assets.Scripts.Navigation.Scenes
{
    /// <summary>
    /// Base class for representing navigation to a scene.
    /// </summary>
    public abstract class NavigationArgs
    {
        public readonly SceneType SceneType;
        public readonly string SceneName;
        public readonly bool AsyncLoad;

        protected NavigationArgs(SceneType sceneType, string sceneName, bool asyncLoad)
        {
            SceneType = sceneType;
            SceneName = sceneName;
            AsyncLoad = asyncLoad;
        }

        protected NavigationArgs(SceneType sceneType, string sceneName)
        {
            SceneType = sceneType;
            SceneName = sceneName;
            // The Menu, Riddles, Rules and Stats args and the level-less GameNavigationArgs all
            // use this synchronous form.
            AsyncLoad = false;
        }
    }
}
