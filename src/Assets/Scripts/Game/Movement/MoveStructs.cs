namespace Assets.Scripts.Game.Movement
{
    /// <summary>
    /// A move between two squares (GameCells indexes); Promote is the piece a pawn becomes, and Bits
    /// tell a capture, castling, en passant, a pawn's double step or a promotion.
    /// </summary>
    internal struct MoveStructs
    {
        public const int Capture = 1;
        public const int Castle = 2;
        public const int EnPassant = 4;
        public const int PawnDouble = 8;
        public const int Pawn = 16;
        public const int Promotion = 32;

        public int From;
        public int To;
        public int Promote;
        public int Bits;

        public MoveStructs(int from, int to, int promote, int bits)
        {
            this.From = from;
            this.To = to;
            this.Promote = promote;
            this.Bits = bits;
        }
    }
}
