/*
 * Kinds of level goal; Undefined is listed first, so it is the default.
 */
namespace Assets.Scripts.Game.LevelTarget {
    public enum LevelTargetEnum {
        Undefined,
        Free,
        Move,
        TimeGame,
        TimeStep,
        History
    }
}
