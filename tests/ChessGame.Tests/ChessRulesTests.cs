/*
 * Plays FEN positions through the rule engine, the move search and the match layer, then plays the
 * same rules through the game scene. Board tests pick moves by their two squares through Legal, so
 * only moves that GetLegalMoves yields can be played. Scene tests open a one-off LevelData, drive
 * it with a script of waits and clicks, and then read the match, the board cells and the printed
 * log.
 */
using System.Linq;
using Assets.scripts.Constants;
using Assets.Scripts.Game;
using Assets.Scripts.Game.GameObject.Board;
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Game.Movement;
using Assets.Scripts.Navigation.Scenes.Game;
using UnityEngine;
using Xunit;

namespace ChessGame.Tests
{
    /// <summary>The chess rules, the computer and the match that the levels rest on.</summary>
    public class ChessRulesTests : TestWorld
    {
        /// <summary>The legal moves between the two squares of a move such as "e2e4".</summary>
        private static MoveStructs[] Legal(Board board, string move)
        {
            // Squares come from fixed offsets, so the from-square must come first and anything
            // after four characters is ignored.
            var from = Board.ParseSquare(move.Substring(0, 2));
            var to = Board.ParseSquare(move.Substring(2, 2));
            // Several moves can match, one per promotion piece, and callers that play a move take
            // the first.
            return board.GetLegalMoves().Where(m => m.From == from && m.To == to).ToArray();
        }

        private static bool Move(Board board, string move)
        {
            var legal = Legal(board, move);
            return legal.Length > 0 && board.MakeMove(legal[0]);
        }

        private static bool IsLegal(Board board, string move)
        {
            return Legal(board, move).Length > 0;
        }

        [Fact]
        public void Castling_NeedsTheRight_AndNeverPassesThroughCheck()
        {
            var board = new Board("r3k2r/8/8/8/8/8/8/R3K2R w KQkq - 0 1");
            Assert.True(Move(board, "e1g1"));
            Assert.Equal(Board.Rook, board.PieceAt(Board.ParseSquare("f1")));
            Assert.Equal(Board.Empty, board.PieceAt(Board.ParseSquare("h1")));
            // Moving the a8 rook costs Black the queenside right. e8g8 is refused too, because the
            // white rook now on f1 attacks f8 down the open file, and the king crosses that
            // square.
            Assert.True(Move(board, "a8b8"));
            Assert.False(IsLegal(board, "e8c8"));
            Assert.False(IsLegal(board, "e8g8"));

            // The black rook on f8 covers f1, so only the kingside castle is blocked. With no
            // rights in the FEN, castling is refused even over clear squares.
            var attacked = new Board("4kr2/8/8/8/8/8/8/R3K2R w KQ - 0 1");
            Assert.False(IsLegal(attacked, "e1g1"));
            Assert.True(IsLegal(attacked, "e1c1"));
            Assert.False(IsLegal(new Board("4k3/8/8/8/8/8/8/R3K2R w - - 0 1"), "e1g1"));
        }

        [Fact]
        public void EnPassant_OnlyRightAfterTheDoubleStep_TakesThePawn()
        {
            var board = new Board("4k3/3p4/8/4P3/8/8/8/4K3 b - - 0 1");
            Assert.True(Move(board, "d7d5"));
            Assert.True(Move(board, "e5d6"));
            Assert.Equal(Board.Empty, board.ColorAt(Board.ParseSquare("d5")));
            // TakeBack undoes only the en-passant capture and leaves White to move. After one more
            // move by each side, the chance to capture is gone.
            board.TakeBack();
            Assert.Equal(Board.Pawn, board.PieceAt(Board.ParseSquare("d5")));
            Assert.True(Move(board, "e1e2"));
            Assert.True(Move(board, "e8e7"));
            Assert.False(IsLegal(board, "e5d6"));
        }

        [Fact]
        public void Checkmate_Stalemate_AndTheDraws()
        {
            // With the queen on g7, guarded by the g6 king, it is mate. On f7 the king is not in
            // check but g8, g7 and h7 are covered, so it is stalemate. A queen on h1 only checks,
            // because g8 is free.
            Assert.Equal(GameStatus.Checkmate, new Board("7k/6Q1/6K1/8/8/8/8/8 b - - 0 1").GetStatus());
            Assert.Equal(GameStatus.Stalemate, new Board("7k/5Q2/6K1/8/8/8/8/8 b - - 0 1").GetStatus());
            Assert.Equal(GameStatus.Check, new Board("7k/8/6K1/8/8/8/8/7Q b - - 0 1").GetStatus());
            Assert.Equal(GameStatus.Draw50Move, new Board("4k3/8/8/8/8/8/4P3/4K3 w - - 100 80").GetStatus());
            Assert.Equal(GameStatus.DrawInsufficientMaterial, new Board("4k3/8/8/8/8/8/8/2B1K3 w - - 0 1").GetStatus());
            // Bishops on c8 and d1 both stand on light squares, which is a draw. Black's bishop on
            // b8, a dark square, keeps mating material.
            Assert.Equal(GameStatus.DrawInsufficientMaterial, new Board("2b1k3/8/8/8/8/8/8/3BK3 w - - 0 1").GetStatus());
            Assert.Equal(GameStatus.Normal, new Board("1b2k3/8/8/8/8/8/8/3BK3 w - - 0 1").GetStatus());

            // The start position recurs after plies 4 and 8, so the draw comes at its third
            // occurrence. The position after ply 7 has been seen only twice.
            var board = new Board("4k3/8/8/8/8/8/8/4K1NR w - - 0 1");
            foreach (var move in new[] { "g1f3", "e8d8", "f3g1", "d8e8", "g1f3", "e8d8", "f3g1" })
                Assert.True(Move(board, move));
            Assert.Equal(GameStatus.Normal, board.GetStatus());
            Assert.True(Move(board, "d8e8"));
            Assert.Equal(GameStatus.DrawRepetition, board.GetStatus());
        }

        [Fact]
        public void Computer_TakesAHangingPiece_AndFindsAMateInOne()
        {
            // At depth 1 the queen takes the unguarded a5 rook, and at depth 4 White finds the
            // back-rank Rd8. A side with no moves gets null.
            var hanging = MoveSearch.FindBestMove(new Board("4k3/8/8/R2q4/8/8/8/4K3 b - - 0 1"), 1).Value;
            Assert.Equal("a5", Board.SquareName(hanging.To));
            var mate = MoveSearch.FindBestMove(new Board("6k1/5ppp/8/8/8/8/8/3R2K1 w - - 0 1"), 4).Value;
            Assert.Equal("d8", Board.SquareName(mate.To));
            Assert.Null(MoveSearch.FindBestMove(new Board("7k/5Q2/6K1/8/8/8/8/8 b - - 0 1"), 2));
        }

        [Fact]
        public void Match_RefusesIllegalMoves_AndCountsAndNamesTheLegalOnes()
        {
            var match = MatchManager.Instance;
            // The e2 bishop is pinned by the e7 rook, so moving it is refused. Moving a black
            // piece on White's turn is refused as well.
            match.StartMatch("4k3/4r3/8/8/8/8/4B3/4K2R w K - 0 1", 1, 1);
            Assert.False(match.PlayerMakeMove(Board.ParseSquare("e2"), Board.ParseSquare("d3"), Board.Queen));
            Assert.False(match.PlayerMakeMove(Board.ParseSquare("e7"), Board.ParseSquare("e6"), Board.Queen));
            Assert.True(match.PlayerMakeMove(Board.ParseSquare("e1"), Board.ParseSquare("g1"), Board.Queen));
            Assert.Equal("O-O", match.GetLastEveryBodyMove().Move);
            // After castling it is Black's turn, so the f1 rook cannot move. The computer's reply
            // leaves one move for each side.
            Assert.False(match.PlayerMakeMove(Board.ParseSquare("f1"), Board.ParseSquare("f2"), Board.Queen));
            Assert.True(match.AIMakeMove());
            Assert.Equal(1, match.PlayerMove);
            Assert.Equal(1, match.AIMove);
            Assert.Equal(2, match.CountMove);
        }

        [Fact]
        public void Promotion_TakesThePieceChosenInTheSettings()
        {
            StartAtMenu();
            // The pawn becomes the piece chosen in the settings, here a knight, both in the move
            // record and on E8.
            AppSettings.Instance.GameRulesType = GameRulesType.Knight;
            var level = new LevelData { FEN = "8/4P1k1/8/8/8/8/8/4K3 w - - 0 1", PieceColor = 1, ChessStrength = 1, PlayerMove = 4, Title = "Promotion" };
            NavigationService.Navigate(new GameNavigationArgs(level));
            Then("wait 1\nclick E7\nclick E8\n");
            Assert.Equal("e7-e8=N", MatchManager.Instance.GetAllEveryBodyMove()[1].Move);
            Assert.Equal(GameTypeEnum.WhiteKnight, ChessStorageManager.Instance.GetChessFigures(GameCells.E8).ObjectType);
            Assert.Equal(new[] { GameCells.E8 }, ChessStorageManager.Instance.GetPositionsFigures(GameTypeEnum.WhiteKnight));
        }

        [Fact]
        public void Board_TapsOtherThanAnOwnPieceThenALegalTarget_AreIgnored()
        {
            StartAtMenu();
            var level = new LevelData { FEN = "6k1/5ppp/8/8/8/8/5PPP/3R2K1 w - - 0 1", PieceColor = 1, ChessStrength = 1, PlayerMove = 4 };
            NavigationService.Navigate(new GameNavigationArgs(level));
            // No tap here is an own piece followed by a legal target. E2 is off the d1 rook's
            // lines and G2 holds a white pawn, so no move is made.
            Then("wait 1\nclick D8\nclick G8\nclick F7\nclick D1\nclick E2\nclick G1\nclick G2\n");
            Assert.Equal(0, MatchManager.Instance.CountMove);
            Assert.Equal(GameTypeEnum.WhiteRook, ChessStorageManager.Instance.GetChessFigures(GameCells.D1).ObjectType);
        }
    
        [Fact]
        public void Stalemate_ShowsPat_AndEndsTheLevelNotWon()
        {
            StartAtMenu();
            var level = new LevelData { FEN = "7k/8/6K1/8/8/8/8/5Q2 w - - 0 1", PieceColor = 1, ChessStrength = 1, PlayerMove = 4, LevelNumber = 21, Title = "Stalemate" };
            // Fetching the inserted level by its number makes it the current play level, so the
            // game's end is recorded against it.
            LevelManager.Instance.LevelListHistory.Insert(0, level);
            LevelManager.Instance.GetLevel(21);
            NavigationService.Navigate(new GameNavigationArgs(level));
            // Qf1-f7 stalemates Black, which shows as Pat and counts as a loss. The analytics name
            // carries the level number plus one, so level 21 logs 22.
            var output = Then("wait 1\nclick F1\nclick F7\nwait 0.5\nshow\nwait 1\nshow\n");
            Assert.Contains("text: \"Pat\"", output);
            Assert.Contains("_title: \"You Lose\"", output);
            Assert.Contains("[Analytics] FreeLevelFail22", output);
            Assert.Equal(0, Assets.Scripts.Progress.Levels.LevelsStorage.Instance.LevelsProgress[21].Score);
        }
    }
}
