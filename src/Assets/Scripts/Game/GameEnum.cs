/*
 * Position statuses, including three kinds of draw, plus a delegate type returning a System.Type.
 */
namespace Assets.Scripts.Game {
    public enum GameStatus {
        Normal,
        Check,
        Checkmate,
        Stalemate,
        Draw50Move,
        DrawInsufficientMaterial,
        DrawRepetition
    }
    public delegate System.Type PromotionHandler();
}
