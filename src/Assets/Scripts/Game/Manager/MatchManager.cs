namespace Assets.Scripts.Game.Manager
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Assets.scripts.Constants;
    using Assets.Scripts.Game.GameObject.Board;
    using Assets.Scripts.Game.MessageHelper;
    using Assets.Scripts.Game.Movement;

    /// <summary>
    /// One match between the player and the computer: the position, the moves made with their
    /// move-list texts, the move counters and the events the game screen listens to.
    /// </summary>
    public class MatchManager
    {
        private const string PieceLetters = "PNBRQK";

        /// <summary>
        /// The piece kinds of each colour in Board's order: pawn, knight, bishop, rook, queen, king.
        /// </summary>
        private static readonly GameTypeEnum[] WhitePieces = { GameTypeEnum.WhitePawn, GameTypeEnum.WhiteKnight, GameTypeEnum.WhiteBishop, GameTypeEnum.WhiteRook, GameTypeEnum.WhiteQueen, GameTypeEnum.WhiteKing };

        private static readonly GameTypeEnum[] BlackPieces = { GameTypeEnum.BlackPawn, GameTypeEnum.BlackKnight, GameTypeEnum.BlackBishop, GameTypeEnum.BlackRook, GameTypeEnum.BlackQueen, GameTypeEnum.BlackKing };

        private static MatchManager _instance;

        private readonly Dictionary<int, MessageOnBoard> _moves = new Dictionary<int, MessageOnBoard>();

        private Board _board;

        private int _strength;

        public static MatchManager Instance
        {
            get { return _instance ?? (_instance = new MatchManager()); }
        }

        public event Action EventMovePiece;

        public event Action EventCheckMove;

        public event Action EventCheckmateMove;

        public event Action EventTakeBackMove;

        /// <summary>
        /// Moves the player has made.
        /// </summary>
        public int PlayerMove { get; private set; }

        /// <summary>
        /// Moves the computer has made.
        /// </summary>
        public int AIMove { get; private set; }

        /// <summary>
        /// All moves of the match.
        /// </summary>
        public int CountMove
        {
            get { return this.PlayerMove + this.AIMove; }
        }

        /// <summary>
        /// The side the player plays: 1 white, 0 black, as LevelData.PieceColor.
        /// </summary>
        public int PlayerColor { get; private set; }

        public GameStatus Status { get; private set; }

        internal Board Board
        {
            get { return this._board; }
        }

        public bool IsPlaying
        {
            get { return this._board != null && this.Status != GameStatus.Checkmate && !IsDraw(this.Status); }
        }

        public bool IsPlayerTurn
        {
            get { return this.IsPlaying && this._board.Side == this.PlayerColor; }
        }

        public static bool IsDraw(GameStatus status)
        {
            return status == GameStatus.Stalemate || status == GameStatus.Draw50Move
                   || status == GameStatus.DrawInsufficientMaterial || status == GameStatus.DrawRepetition;
        }

        /// <summary>
        /// Starts a match from a FEN position; strength is the computer's search depth.
        /// </summary>
        public void StartMatch(string fen, int playerColor, int strength)
        {
            this._board = new Board(fen);
            this.PlayerColor = playerColor;
            this._strength = strength;
            this.PlayerMove = 0;
            this.AIMove = 0;
            this._moves.Clear();
            this.Status = this._board.GetStatus();
        }

        public void StopMatch()
        {
            this._board = null;
        }

        /// <summary>
        /// Plays the player's move if it is legal; a promotion takes the given piece.
        /// </summary>
        public bool PlayerMakeMove(int from, int to, int promote)
        {
            if (!this.IsPlayerTurn)
            {
                return false;
            }

            var legal = this._board.GetLegalMoves()
                .Where(m => m.From == from && m.To == to && (m.Promote == Board.Empty || m.Promote == promote))
                .ToList();
            if (legal.Count == 0)
            {
                return false;
            }

            this.Play(legal[0]);
            return true;
        }

        /// <summary>
        /// Lets the computer answer; false when it is not its turn or it has no move.
        /// </summary>
        public bool AIMakeMove()
        {
            if (!this.IsPlaying || this._board.Side == this.PlayerColor)
            {
                return false;
            }

            var move = MoveSearch.FindBestMove(this._board, this._strength);
            if (move == null)
            {
                return false;
            }

            this.Play(move.Value);
            return true;
        }

        /// <summary>
        /// Takes back the player's last move and the computer's reply to it.
        /// </summary>
        public bool TakeBack()
        {
            if (this._board == null || this.PlayerMove == 0)
            {
                return false;
            }

            if (this._board.Side == this.PlayerColor)
            {
                this.UndoLast();
            }

            this.UndoLast();
            this.Status = this._board.GetStatus();
            Raise(this.EventTakeBackMove);
            return true;
        }

        public Dictionary<int, MessageOnBoard> GetAllEveryBodyMove()
        {
            return this._moves;
        }

        public MessageOnBoard GetLastEveryBodyMove()
        {
            MessageOnBoard last;
            return this._moves.TryGetValue(this._moves.Count, out last) ? last : null;
        }

        internal static GameTypeEnum ToGameType(int color, int kind)
        {
            if (kind == Board.Empty)
            {
                return GameTypeEnum.None;
            }

            return color == Board.White ? WhitePieces[kind] : BlackPieces[kind];
        }

        private void Play(MoveStructs move)
        {
            bool isPlayer = this._board.Side == this.PlayerColor;
            var message = new MessageOnBoard
            {
                Move = MoveText(this._board, move),
                Piece = ToGameType(this._board.Side, this._board.PieceAt(move.From))
            };
            this._board.MakeMove(move);
            if (isPlayer)
            {
                this.PlayerMove++;
            }
            else
            {
                this.AIMove++;
            }

            this._moves[this._moves.Count + 1] = message;
            this.Status = this._board.GetStatus();
            Raise(this.EventMovePiece);
            if (this.Status == GameStatus.Check)
            {
                Raise(this.EventCheckMove);
            }
            else if (this.Status == GameStatus.Checkmate)
            {
                Raise(this.EventCheckmateMove);
            }
        }

        private void UndoLast()
        {
            if (this._board.Side == this.PlayerColor)
            {
                this.AIMove--;
            }
            else
            {
                this.PlayerMove--;
            }

            this._board.TakeBack();
            this._moves.Remove(this._moves.Count);
        }

        /// <summary>
        /// The move as the list shows it: e2-e4, Ng1xf3, O-O, e7-e8=Q.
        /// </summary>
        private static string MoveText(Board board, MoveStructs move)
        {
            if ((move.Bits & MoveStructs.Castle) != 0)
            {
                return Board.FileOf(move.To) == 6 ? "O-O" : "O-O-O";
            }

            int kind = board.PieceAt(move.From);
            string text = (kind == Board.Pawn ? string.Empty : PieceLetters[kind].ToString())
                          + Board.SquareName(move.From)
                          + ((move.Bits & MoveStructs.Capture) != 0 ? "x" : "-")
                          + Board.SquareName(move.To);
            if ((move.Bits & MoveStructs.Promotion) != 0)
            {
                text += "=" + PieceLetters[move.Promote];
            }

            return text;
        }

        private static void Raise(Action handler)
        {
            if (handler != null)
            {
                handler();
            }
        }
    }
}
