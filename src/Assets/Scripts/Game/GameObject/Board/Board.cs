/*
 * Keeps a chess position in two 64-entry arrays, one for colour and one for piece kind, and
 * answers the rules from them. The constructor reads a FEN record. GeneratePseudoMoves lists
 * candidate moves, MakeMove applies one and undoes it itself if it leaves the mover's king
 * attacked, and GetLegalMoves keeps the accepted moves, reverting each with TakeBack. Each
 * accepted MakeMove pushes one history record and one position key, and TakeBack pops one of each,
 * so the two lists stay paired and undo runs last-in first-out. GetStatus combines the legal
 * moves, the halfmove clock, the material and the repeated keys, while castling, double-step and
 * en passant tests are handed to ChessKing and ChessPawn.
 */
namespace Assets.Scripts.Game.GameObject.Board
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Assets.Scripts.Game.Movement;
    using Assets.Scripts.Interface;

    /// <summary>
    /// The chess position and its rules. Squares are GameCells indexes, file * 8 + rank, so a1 is 0,
    /// a2 is 1 and h8 is 63. Only legal moves are made; every move can be taken back.
    /// </summary>
    public class Board
    {
        #region Constants

        /// <summary>
        /// Colours are 1 and 0, so 1 - side gives the opponent. Empty is -1 in both arrays and
        /// equals no colour.
        /// </summary>
        public const int White = 1;
        public const int Black = 0;
        public const int Empty = -1;

        /// <summary>
        /// Piece kinds double as indexes into PieceLetters, so 'p' is Pawn (0) and 'k' is King (5).
        /// </summary>
        public const int Pawn = 0;
        public const int Knight = 1;
        public const int Bishop = 2;
        public const int Rook = 3;
        public const int Queen = 4;
        public const int King = 5;

        /// <summary>
        /// Castling rights: white short, white long, black short, black long.
        /// </summary>
        public const int WhiteShort = 1;
        /// <summary>
        /// Bits of the Castle property. A FEN field of "KQkq" gives 1 | 2 | 4 | 8 = 15.
        /// </summary>
        public const int WhiteLong = 2;
        public const int BlackShort = 4;
        public const int BlackLong = 8;

        private const string PieceLetters = "pnbrqk";

        /// <summary>
        /// Each step is a (file, rank) delta.
        /// </summary>
        private static readonly int[][] KnightSteps = { new[] { 1, 2 }, new[] { 2, 1 }, new[] { 2, -1 }, new[] { 1, -2 }, new[] { -1, -2 }, new[] { -2, -1 }, new[] { -2, 1 }, new[] { -1, 2 } };
        private static readonly int[][] DiagonalSteps = { new[] { 1, 1 }, new[] { 1, -1 }, new[] { -1, 1 }, new[] { -1, -1 } };
        private static readonly int[][] StraightSteps = { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } };
        /// <summary>
        /// The eight directions, used by queens and by kings.
        /// </summary>
        private static readonly int[][] AllSteps = DiagonalSteps.Concat(StraightSteps).ToArray();

        #endregion

        #region Fields

        /// <summary>
        /// Both arrays change together: a square is empty exactly when both hold Empty.
        /// </summary>
        private readonly int[] _color = new int[64];
        private readonly int[] _piece = new int[64];
        private readonly List<HistoryMove> _history = new List<HistoryMove>();
        /// <summary>
        /// Holds one key per position since construction, the first taken from the FEN, so it has
        /// one entry more than _history.
        /// </summary>
        private readonly List<string> _positions = new List<string>();
        private readonly IKing _king = new ChessKing();
        private readonly IPawn _pawn = new ChessPawn();

        #endregion

        #region Constructors

        /// <summary>
        /// Sets up the position of a FEN record: placement, side to move, castling, en passant,
        /// halfmove clock.
        /// </summary>
        public Board(string fen)
        {
            // Only the placement field is required. Missing later fields fall back to White to
            // move, no castling, no en passant and a clock of 0, and the fullmove number is never
            // read.
            var fields = fen.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            for (int square = 0; square < 64; square++)
            {
                this._color[square] = Empty;
                this._piece[square] = Empty;
            }

            var ranks = fields[0].Split('/');
            if (ranks.Length != 8)
            {
                throw new ArgumentException("A FEN placement has eight ranks: " + fen);
            }

            for (int row = 0; row < 8; row++)
            {
                int file = 0;
                foreach (char c in ranks[row])
                {
                    // A digit skips that many empty squares, so "8" is a whole empty rank. A
                    // letter placed beyond file h throws.
                    if (char.IsDigit(c))
                    {
                        file += c - '0';
                        continue;
                    }

                    int kind = PieceLetters.IndexOf(char.ToLowerInvariant(c));
                    if (kind < 0 || file > 7)
                    {
                        throw new ArgumentException("Bad FEN placement: " + fen);
                    }

                    // FEN lists rank 8 first, so row 0 is rank index 7. The 'K' of "4K3" on the
                    // last row lands on file 4, rank 0, which is square 32 (e1).
                    int square = Square(file, 7 - row);
                    this._piece[square] = kind;
                    // Uppercase letters are white and lowercase black.
                    this._color[square] = char.IsUpper(c) ? White : Black;
                    file++;
                }
            }

            // Any second field other than "b" means White is to move.
            this.Side = fields.Length > 1 && fields[1] == "b" ? Black : White;
            string castling = fields.Length > 2 ? fields[2] : "-";
            this.Castle = (castling.Contains("K") ? WhiteShort : 0) | (castling.Contains("Q") ? WhiteLong : 0)
                          | (castling.Contains("k") ? BlackShort : 0) | (castling.Contains("q") ? BlackLong : 0);
            // ParseSquare reads "e3" as file 4, rank 2, which is square 34.
            this.EnPassant = fields.Length > 3 && fields[3] != "-" ? ParseSquare(fields[3]) : Empty;
            // A clock field that is not a number throws FormatException.
            this.Fifty = fields.Length > 4 ? int.Parse(fields[4]) : 0;
            // This is the starting position's key, and it counts toward the repetition check.
            this._positions.Add(this.PositionKey());
        }

        #endregion

        #region Properties

        /// <summary>
        /// The side to move, White (1) or Black (0).
        /// </summary>
        public int Side { get; private set; }

        public int Castle { get; private set; }

        /// <summary>
        /// The square a pawn may capture en passant onto, or Empty.
        /// </summary>
        public int EnPassant { get; private set; }

        /// <summary>
        /// Half moves since the last capture or pawn move.
        /// </summary>
        public int Fifty { get; private set; }

        public int HistoryCount
        {
            get { return this._history.Count; }
        }

        #endregion

        #region Squares

        public static int Square(int file, int rank)
        {
            // Files are the high part, so h8 is 7 * 8 + 7 = 63.
            return file * 8 + rank;
        }

        public static int FileOf(int square)
        {
            // For squares 0 to 63, shifting by 3 divides by 8 and masking with 7 takes the
            // remainder, which undoes Square.
            return square >> 3;
        }

        public static int RankOf(int square)
        {
            return square & 7;
        }

        public static string SquareName(int square)
        {
            // Square 34 gives 'e' and '3'.
            return ((char)('a' + FileOf(square))).ToString() + (char)('1' + RankOf(square));
        }

        public static int ParseSquare(string name)
        {
            // Input is not checked: it must be a lowercase file letter followed by a rank digit.
            return Square(name[0] - 'a', name[1] - '1');
        }

        public int ColorAt(int square)
        {
            return this._color[square];
        }

        public int PieceAt(int square)
        {
            return this._piece[square];
        }

        #endregion

        #region Attacks

        public bool InCheck(int side)
        {
            // Only the first king of that side that is found gets tested. With no king, the side
            // is never in check.
            for (int square = 0; square < 64; square++)
            {
                if (this._piece[square] == King && this._color[square] == side)
                {
                    return this.IsAttacked(square, 1 - side);
                }
            }

            return false;
        }

        /// <summary>
        /// Whether a piece of the given side attacks the square.
        /// </summary>
        public bool IsAttacked(int square, int bySide)
        {
            int file = FileOf(square);
            int rank = RankOf(square);
            // A pawn attacks from one rank behind, seen in its own direction. For White on e4
            // (file 4, rank 3), the squares d3 and f3 are tested.
            int pawnRank = rank - (bySide == White ? 1 : -1);
            foreach (int df in new[] { -1, 1 })
            {
                if (this.Is(file + df, pawnRank, bySide, Pawn))
                {
                    return true;
                }
            }

            // Knight and king moves are symmetric, so stepping outward from the target square
            // finds the attackers.
            if (KnightSteps.Any(s => this.Is(file + s[0], rank + s[1], bySide, Knight))
                || AllSteps.Any(s => this.Is(file + s[0], rank + s[1], bySide, King)))
            {
                return true;
            }

            // Slides also accepts queens, so a queen counts on both diagonal and straight lines.
            return this.Slides(file, rank, DiagonalSteps, bySide, Bishop) || this.Slides(file, rank, StraightSteps, bySide, Rook);
        }

        private bool Is(int file, int rank, int side, int kind)
        {
            return OnBoard(file, rank) && this._color[Square(file, rank)] == side && this._piece[Square(file, rank)] == kind;
        }

        private bool Slides(int file, int rank, int[][] steps, int bySide, int kind)
        {
            foreach (var step in steps)
            {
                // Each ray passes over empty squares and ends at the first piece or at the board
                // edge.
                for (int f = file + step[0], r = rank + step[1]; OnBoard(f, r); f += step[0], r += step[1])
                {
                    int square = Square(f, r);
                    if (this._color[square] == Empty)
                    {
                        continue;
                    }

                    // The first piece on a ray decides it. A bySide piece of the given kind or a
                    // queen is an attacker; anything else blocks the ray.
                    if (this._color[square] == bySide && (this._piece[square] == kind || this._piece[square] == Queen))
                    {
                        return true;
                    }

                    break;
                }
            }

            return false;
        }

        private static bool OnBoard(int file, int rank)
        {
            return file >= 0 && file < 8 && rank >= 0 && rank < 8;
        }

        #endregion

        #region Moves

        /// <summary>
        /// Every legal move of the side to move.
        /// </summary>
        internal List<MoveStructs> GetLegalMoves()
        {
            var legal = new List<MoveStructs>();
            foreach (var move in this.GeneratePseudoMoves())
            {
                // A refused move has already undone itself inside MakeMove, so only accepted moves
                // need TakeBack. Afterwards the board is as it was before.
                if (this.MakeMove(move))
                {
                    legal.Add(move);
                    this.TakeBack();
                }
            }

            return legal;
        }

        private List<MoveStructs> GeneratePseudoMoves()
        {
            var moves = new List<MoveStructs>();
            int side = this.Side;
            for (int from = 0; from < 64; from++)
            {
                // Empty squares hold -1 and never match a side.
                if (this._color[from] != side)
                {
                    continue;
                }

                int file = FileOf(from);
                int rank = RankOf(from);
                switch (this._piece[from])
                {
                    case Pawn:
                        this.AddPawnMoves(moves, from, file, rank);
                        break;
                    case Knight:
                        this.AddSteps(moves, from, KnightSteps, false);
                        break;
                    case Bishop:
                        this.AddSteps(moves, from, DiagonalSteps, true);
                        break;
                    case Rook:
                        this.AddSteps(moves, from, StraightSteps, true);
                        break;
                    case Queen:
                        this.AddSteps(moves, from, AllSteps, true);
                        break;
                    case King:
                        this.AddSteps(moves, from, AllSteps, false);
                        // Castling targets the g and c files on the king's own rank. Whether the
                        // castle is allowed is left to _king.
                        int castleTo = Square(6, rank);
                        if (this._king.CanCastleShort(this, from, castleTo))
                        {
                            moves.Add(new MoveStructs(from, castleTo, Empty, MoveStructs.Castle));
                        }

                        castleTo = Square(2, rank);
                        if (this._king.CanCastleLong(this, from, castleTo))
                        {
                            moves.Add(new MoveStructs(from, castleTo, Empty, MoveStructs.Castle));
                        }

                        break;
                }
            }

            return moves;
        }

        private void AddSteps(List<MoveStructs> moves, int from, int[][] steps, bool slides)
        {
            int file = FileOf(from);
            int rank = RankOf(from);
            foreach (var step in steps)
            {
                for (int f = file + step[0], r = rank + step[1]; OnBoard(f, r); f += step[0], r += step[1])
                {
                    int to = Square(f, r);
                    // An own piece stops the ray before any move to it is added.
                    if (this._color[to] == this.Side)
                    {
                        break;
                    }

                    bool capture = this._color[to] != Empty;
                    moves.Add(new MoveStructs(from, to, Empty, capture ? MoveStructs.Capture : 0));
                    // A capture ends a ray, and knights and kings stop after one step.
                    if (capture || !slides)
                    {
                        break;
                    }
                }
            }
        }

        private void AddPawnMoves(List<MoveStructs> moves, int from, int file, int rank)
        {
            int forward = this.Side == White ? 1 : -1;
            // The two-square advance is tried only when the square in front is empty. The rest of
            // its rule is decided by _pawn.
            if (OnBoard(file, rank + forward) && this._color[Square(file, rank + forward)] == Empty)
            {
                this.AddPawnMove(moves, from, Square(file, rank + forward), 0);
                int twoSquares = Square(file, rank + 2 * forward);
                if (this._pawn.IsTwoSquaresMove(this, from, twoSquares))
                {
                    moves.Add(new MoveStructs(from, twoSquares, Empty, MoveStructs.Pawn | MoveStructs.PawnDouble));
                }
            }

            foreach (int df in new[] { -1, 1 })
            {
                if (!OnBoard(file + df, rank + forward))
                {
                    continue;
                }

                int to = Square(file + df, rank + forward);
                // Only an enemy piece on the diagonal makes a plain capture. Otherwise _pawn
                // decides whether an en passant capture is possible.
                if (this._color[to] == 1 - this.Side)
                {
                    this.AddPawnMove(moves, from, to, MoveStructs.Capture);
                }
                else if (this._pawn.IsEnPassantCaptureMove(this, from, to))
                {
                    moves.Add(new MoveStructs(from, to, Empty, MoveStructs.Pawn | MoveStructs.Capture | MoveStructs.EnPassant));
                }
            }
        }

        private void AddPawnMove(List<MoveStructs> moves, int from, int to, int bits)
        {
            bits |= MoveStructs.Pawn;
            // A pawn reaching rank 0 or 7 produces four moves, one per promotion piece, queen
            // first.
            if (RankOf(to) == 0 || RankOf(to) == 7)
            {
                foreach (int promote in new[] { Queen, Rook, Bishop, Knight })
                {
                    moves.Add(new MoveStructs(from, to, promote, bits | MoveStructs.Promotion));
                }
            }
            else
            {
                moves.Add(new MoveStructs(from, to, Empty, bits));
            }
        }

        /// <summary>
        /// Makes the move; a move that leaves the mover's king in check is taken back and refused.
        /// </summary>
        internal bool MakeMove(MoveStructs move)
        {
            int side = this.Side;
            // The record saves what TakeBack needs: the piece on the target square before the
            // move, plus the castling, en passant and clock values before they change. For en
            // passant the target square is empty, so capture is Empty and the taken pawn is
            // restored separately.
            this._history.Add(new HistoryMove
            {
                move = move,
                capture = this._piece[move.To],
                castle = this.Castle,
                ep = this.EnPassant,
                fifty = this.Fifty
            });

            if ((move.Bits & MoveStructs.Castle) != 0)
            {
                bool isShort = FileOf(move.To) == 6;
                int rank = RankOf(move.From);
                // The rook moves first, from file 7 to 5 for a short castle or from 0 to 3 for a
                // long one. White's short castle, e1 (32) to g1 (48), moves the rook from h1 (56)
                // to f1 (40).
                this.Shift(Square(isShort ? 7 : 0, rank), Square(isShort ? 5 : 3, rank));
            }

            if ((move.Bits & MoveStructs.EnPassant) != 0)
            {
                // The pawn taken en passant stands on the target's file and on the mover's
                // starting rank. A move from e5 (36) to d6 (29) removes the pawn on d5 (28).
                int taken = Square(FileOf(move.To), RankOf(move.From));
                this._color[taken] = Empty;
                this._piece[taken] = Empty;
            }

            this.Shift(move.From, move.To);
            if ((move.Bits & MoveStructs.Promotion) != 0)
            {
                // After Shift, the pawn on To is replaced by the chosen promotion piece.
                this._piece[move.To] = move.Promote;
            }

            // Both squares are masked. So moving the king off e1, or capturing a rook on h8, each
            // drops the matching rights.
            this.Castle &= CastleMask(move.From) & CastleMask(move.To);
            // After a double step, the square passed over is the midpoint: e2 (33) to e4 (35)
            // gives 34, which is e3.
            this.EnPassant = (move.Bits & MoveStructs.PawnDouble) != 0 ? (move.From + move.To) / 2 : Empty;
            // Any pawn move or capture resets the clock; every other move adds one.
            this.Fifty = (move.Bits & (MoveStructs.Pawn | MoveStructs.Capture)) != 0 ? 0 : this.Fifty + 1;
            this.Side = 1 - side;
            // The key is made after Side flips, so it records the side to move.
            this._positions.Add(this.PositionKey());

            // The mover's own king is tested now that the opponent is to move. A move that leaves
            // it in check is undone here, so a refused move leaves both history and positions
            // unchanged.
            if (this.InCheck(side))
            {
                this.TakeBack();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Undoes the last move from its HistoryMove record.
        /// </summary>
        public void TakeBack()
        {
            // At least one move must be in history; an empty history throws.
            var last = this._history[this._history.Count - 1];
            this._history.RemoveAt(this._history.Count - 1);
            this._positions.RemoveAt(this._positions.Count - 1);
            var move = last.move;
            // Side flips back first, so 1 - Side below is the opponent's colour, used to restore
            // captured pieces.
            this.Side = 1 - this.Side;
            this.Castle = last.castle;
            this.EnPassant = last.ep;
            this.Fifty = last.fifty;

            this.Shift(move.To, move.From);
            // A promoted piece goes back to being a pawn on its starting square.
            if ((move.Bits & MoveStructs.Promotion) != 0)
            {
                this._piece[move.From] = Pawn;
            }

            // A captured piece returns with the opponent's colour. En passant is excluded because
            // its target square was empty.
            if (last.capture != Empty && (move.Bits & MoveStructs.EnPassant) == 0)
            {
                this._color[move.To] = 1 - this.Side;
                this._piece[move.To] = last.capture;
            }

            if ((move.Bits & MoveStructs.EnPassant) != 0)
            {
                int taken = Square(FileOf(move.To), RankOf(move.From));
                this._color[taken] = 1 - this.Side;
                this._piece[taken] = Pawn;
            }

            if ((move.Bits & MoveStructs.Castle) != 0)
            {
                bool isShort = FileOf(move.To) == 6;
                int rank = RankOf(move.From);
                // The castling rook goes back to its corner square.
                this.Shift(Square(isShort ? 5 : 3, rank), Square(isShort ? 7 : 0, rank));
            }
        }

        internal MoveStructs LastMove
        {
            // Throws when no move has been made.
            get { return this._history[this._history.Count - 1].move; }
        }

        private void Shift(int from, int to)
        {
            // Shift overwrites the target square, so anything on it must be recorded first, as
            // MakeMove does.
            this._color[to] = this._color[from];
            this._piece[to] = this._piece[from];
            this._color[from] = Empty;
            this._piece[from] = Empty;
        }

        /// <summary>
        /// The rights that survive a move from or to the square: a king or rook leaving home, or a
        /// rook taken at home, ends castling on that side.
        /// </summary>
        private static int CastleMask(int square)
        {
            // The squares are e1 (32), a1 (0), h1 (56), e8 (39), a8 (7) and h8 (63).
            switch (square)
            {
                case 32: return ~(WhiteShort | WhiteLong);
                case 0: return ~WhiteLong;
                case 56: return ~WhiteShort;
                case 39: return ~(BlackShort | BlackLong);
                case 7: return ~BlackLong;
                case 63: return ~BlackShort;
                default: return ~0;
            }
        }

        #endregion

        #region Status

        /// <summary>
        /// The state of the side to move: mate and stalemate first, then the draws, then check.
        /// </summary>
        public GameStatus GetStatus()
        {
            // Check is tested before GetLegalMoves runs, and GetLegalMoves leaves the board as it
            // found it.
            bool inCheck = this.InCheck(this.Side);
            if (this.GetLegalMoves().Count == 0)
            {
                return inCheck ? GameStatus.Checkmate : GameStatus.Stalemate;
            }

            // The clock counts half moves, so 100 means fifty moves by each side.
            if (this.Fifty >= 100)
            {
                return GameStatus.Draw50Move;
            }

            if (this.IsInsufficientMaterial())
            {
                return GameStatus.DrawInsufficientMaterial;
            }

            // The current key is compared with every key since construction, and three equal keys
            // count as repetition. Keys include side, castling and en passant, so the same
            // placement with different rights does not match.
            string key = this._positions[this._positions.Count - 1];
            if (this._positions.Count(p => p == key) >= 3)
            {
                return GameStatus.DrawRepetition;
            }

            return inCheck ? GameStatus.Check : GameStatus.Normal;
        }

        /// <summary>
        /// No pawn, rook or queen, and at most one minor piece, or one bishop each on squares of one colour.
        /// </summary>
        private bool IsInsufficientMaterial()
        {
            // Kings are not counted, and any pawn, rook or queen ends the check at once.
            var minors = new List<int>();
            for (int square = 0; square < 64; square++)
            {
                int kind = this._piece[square];
                if (kind == Pawn || kind == Rook || kind == Queen)
                {
                    return false;
                }

                if (kind == Knight || kind == Bishop)
                {
                    minors.Add(square);
                }
            }

            // This covers king against king, and a lone knight or a lone bishop.
            if (minors.Count <= 1)
            {
                return true;
            }

            // It also covers one bishop per side when both stand on squares of the same parity.
            // For example, c1 (2 + 0) and f8 (5 + 7) are both even.
            return minors.Count == 2 && minors.All(s => this._piece[s] == Bishop)
                   && this._color[minors[0]] != this._color[minors[1]]
                   && (FileOf(minors[0]) + RankOf(minors[0])) % 2 == (FileOf(minors[1]) + RankOf(minors[1])) % 2;
        }

        private string PositionKey()
        {
            // The key is 64 letters, uppercase for White and '.' for empty, followed by side,
            // castle and en passant appended as numbers. A starting position with full rights and
            // no en passant ends "115-1".
            var key = new StringBuilder(70);
            for (int square = 0; square < 64; square++)
            {
                key.Append(this._color[square] == Empty ? '.' : this._color[square] == White ? char.ToUpperInvariant(PieceLetters[this._piece[square]]) : PieceLetters[this._piece[square]]);
            }

            return key.Append(this.Side).Append(this.Castle).Append(this.EnPassant).ToString();
        }

        #endregion
    }
}
