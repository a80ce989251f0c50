namespace Assets.Scripts.Game.Movement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Assets.Scripts.Game.GameObject.Board;

    /// <summary>
    /// The computer opponent: an alpha-beta search of a fixed number of plies that tries captures
    /// first, the most valuable victim by the least valuable attacker.
    /// </summary>
    internal static class MoveSearch
    {
        private const int MateScore = 100000;

        private static readonly int[] PieceValues = { 100, 320, 330, 500, 900, 0 };

        /// <summary>
        /// The best move for the side to move, searching depth plies (kept within 1 to 4), or null
        /// when there is none.
        /// </summary>
        public static MoveStructs? FindBestMove(Board board, int depth)
        {
            depth = Math.Max(1, Math.Min(4, depth));
            MoveStructs? best = null;
            int alpha = -MateScore - 1;
            foreach (var valued in Order(board, board.GetLegalMoves()))
            {
                board.MakeMove(valued.move);
                int score = -AlphaBeta(board, depth - 1, -MateScore - 1, -alpha, 1);
                board.TakeBack();
                if (score > alpha)
                {
                    alpha = score;
                    best = valued.move;
                }
            }

            return best;
        }

        private static int AlphaBeta(Board board, int depth, int alpha, int beta, int ply)
        {
            var moves = board.GetLegalMoves();
            if (moves.Count == 0)
            {
                return board.InCheck(board.Side) ? -MateScore + ply : 0;
            }

            if (depth == 0)
            {
                return Evaluate(board);
            }

            foreach (var valued in Order(board, moves))
            {
                board.MakeMove(valued.move);
                int score = -AlphaBeta(board, depth - 1, -beta, -alpha, ply + 1);
                board.TakeBack();
                if (score >= beta)
                {
                    return beta;
                }

                alpha = Math.Max(alpha, score);
            }

            return alpha;
        }

        private static IEnumerable<ValuedMove> Order(Board board, List<MoveStructs> moves)
        {
            return moves.Select(m => new ValuedMove
            {
                move = m,
                score = (m.Bits & MoveStructs.Capture) == 0
                    ? 0
                    : 10 * PieceValues[board.PieceAt(m.To) == Board.Empty ? Board.Pawn : board.PieceAt(m.To)] - PieceValues[board.PieceAt(m.From)] + 1000
            }).OrderByDescending(v => v.score);
        }

        /// <summary>
        /// Material and a small bonus for central minor pieces and pawns, from the mover's side.
        /// </summary>
        private static int Evaluate(Board board)
        {
            int score = 0;
            for (int square = 0; square < 64; square++)
            {
                int kind = board.PieceAt(square);
                if (kind == Board.Empty)
                {
                    continue;
                }

                int value = PieceValues[kind];
                if (kind <= Board.Bishop)
                {
                    value += 6 - (int)(Math.Abs(Board.FileOf(square) - 3.5) + Math.Abs(Board.RankOf(square) - 3.5));
                }

                score += board.ColorAt(square) == board.Side ? value : -value;
            }

            return score;
        }
    }
}
