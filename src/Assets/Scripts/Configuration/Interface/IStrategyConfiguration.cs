/*
 * Exposes a read-write object kind and colour for a given BaseGameObject subtype.
 */
using Assets.Scripts.Game.GameObject;
using Assets.scripts.Constants;

namespace Assets.scripts.Configuration.Interface {
    interface IStrategyConfiguration<T> where T : BaseGameObject {
        GameTypeEnum ObjectType { get; set; }
        GameTypeColor ObjectColor { get; set; }
    }
}
