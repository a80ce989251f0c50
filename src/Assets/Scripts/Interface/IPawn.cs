/*
 * Board queries that classify a move between two indexes as a two-square move or an en-passant
 * capture.
 */
using Assets.Scripts.Game.GameObject.Board;

namespace Assets.Scripts.Interface {
    public interface IPawn {
        bool IsTwoSquaresMove(Board board, int from, int to);
        
        bool IsEnPassantCaptureMove(Board board, int from, int to);
    }
}
