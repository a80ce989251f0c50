/*
 * Contract for setting up a BaseGameObject subtype according to a GameTypeEnum kind.
 */
using Assets.Scripts.Game.GameObject;
using Assets.scripts.Constants;

namespace Assets.scripts.Configuration.Interface {
    interface IConfigurator<T> where T : BaseGameObject {
        void SetConfiguration(T baseObject, GameTypeEnum objectType);
    }
}
