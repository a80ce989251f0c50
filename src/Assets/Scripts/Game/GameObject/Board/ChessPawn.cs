/*
 * Answers two questions about a pawn move by the side to move: whether it is the double step from
 * its starting rank, and whether it lands on the board's en passant square.
 */
namespace Assets.Scripts.Game.GameObject.Board
{
    using Assets.Scripts.Interface;

    /// <summary>
    /// The pawn's double step from its first rank and its capture en passant.
    /// </summary>
    public class ChessPawn : IPawn
    {
        public bool IsTwoSquaresMove(Board board, int from, int to)
        {
            int forward = board.Side == Board.White ? 1 : -1;
            int startRank = board.Side == Board.White ? 1 : 6;
            // Both the passed-over square and the target must be empty, so a piece on either
            // blocks the double step.
            return board.PieceAt(from) == Board.Pawn && Board.RankOf(from) == startRank
                   && to == from + 2 * forward
                   && board.ColorAt(from + forward) == Board.Empty && board.ColorAt(to) == Board.Empty;
        }

        public bool IsEnPassantCaptureMove(Board board, int from, int to)
        {
            return board.PieceAt(from) == Board.Pawn && board.EnPassant != Board.Empty && to == board.EnPassant;
        }
    }
}
