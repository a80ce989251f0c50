namespace Assets.Scripts.Game.GameObject.Board
{
    using Assets.Scripts.Interface;

    /// <summary>
    /// Castling: the right is kept, the squares between king and rook are empty, and the king is not
    /// in check and does not pass over or land on an attacked square.
    /// </summary>
    public class ChessKing : IKing
    {
        public bool CanCastleLong(Board board, int from, int to)
        {
            int right = board.Side == Board.White ? Board.WhiteLong : Board.BlackLong;
            return this.CanCastle(board, from, to, right, new[] { 1, 2, 3 }, new[] { 4, 3, 2 });
        }

        public bool CanCastleShort(Board board, int from, int to)
        {
            int right = board.Side == Board.White ? Board.WhiteShort : Board.BlackShort;
            return this.CanCastle(board, from, to, right, new[] { 5, 6 }, new[] { 4, 5, 6 });
        }

        private bool CanCastle(Board board, int from, int to, int right, int[] emptyFiles, int[] safeFiles)
        {
            int rank = board.Side == Board.White ? 0 : 7;
            if ((board.Castle & right) == 0 || from != Board.Square(4, rank) || Board.RankOf(to) != rank)
            {
                return false;
            }

            foreach (int file in emptyFiles)
            {
                if (board.ColorAt(Board.Square(file, rank)) != Board.Empty)
                {
                    return false;
                }
            }

            foreach (int file in safeFiles)
            {
                if (board.IsAttacked(Board.Square(file, rank), 1 - board.Side))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
