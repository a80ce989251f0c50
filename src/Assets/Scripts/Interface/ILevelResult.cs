/*
 * Getters for a level result: win flag, score, stars and moves.
 */
namespace Assets.Scripts.Interface {
    public interface ILevelResult {
        bool GetWin();

        int GetScore();

        int GetStars();

        int GetMoves();
    }
}
