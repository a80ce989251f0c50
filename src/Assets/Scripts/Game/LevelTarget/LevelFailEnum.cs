/*
 * Ways a level can fail: moves, time, health, or None.
 */
namespace Assets.Scripts.Game.LevelTarget {
    public enum LevelFailEnum {
        None,
        Moves,
        Time,
        Health
    }
}
