/*
 * Kinds of limit a level can have: Free, moves or time.
 */
namespace Assets.Scripts.Game.LevelTarget {
    public enum LevelRestrictionEnum {
        Free,
        Moves,
        Time
    }
}
