/*
 * Scenes that navigation can target; Undefined is the zero default.
 */
namespace Assets.Scripts.Navigation.Scenes {
    public enum SceneType {
        Undefined,
        Menu,
        Game,
        Riddles,
        Stats,
        Rules,
        LoadOut,
        LoseWin
    }
}
