using Assets.Scripts.Navigation.Scenes;
using UnityEngine.SceneManagement;

/// <summary>
/// Moves between scenes: the scene left hears OnNavigatedFrom, and the scene reached hears
/// OnNavigatedTo with the same arguments once it has started.
/// </summary>
internal static class NavigationService
{
    private static BaseScene _currentScene;

    private static NavigationArgs _args;

    public static SceneType CurrentSceneType
    {
        get { return _currentScene == null ? SceneType.Undefined : _currentScene.SceneType; }
    }

    public static void Navigate(NavigationArgs args)
    {
        if (_currentScene != null)
        {
            _currentScene.OnNavigatedFrom();
        }

        _args = args;
        if (args.AsyncLoad)
        {
            SceneManager.LoadSceneAsync(args.SceneName);
        }
        else
        {
            SceneManager.LoadScene(args.SceneName);
        }
    }

    /// <summary>
    /// Called from BaseScene.Start, so the arguments reach the scene after its objects are awake.
    /// </summary>
    public static void SetCurrentScene(BaseScene scene)
    {
        _currentScene = scene;
        scene.OnNavigatedTo(_args);
    }
}
