/*
 * Navigation request for the game scene: the parameterless form loads synchronously with no level,
 * while passing a LevelData also turns AsyncLoad on.
 */
using Assets.Scripts.Game.LevelData;

namespace Assets.Scripts.Navigation.Scenes.Game
{
    internal class GameNavigationArgs : NavigationArgs
    {
        private const string GameSceneName = "Game";

        public readonly LevelData LevelData;

        public GameNavigationArgs() : base(SceneType.Game, GameSceneName)
        {
        }

        public GameNavigationArgs(LevelData levelData) : base(SceneType.Game, GameSceneName, true)
        {
            LevelData = levelData;
        }

    }
}
