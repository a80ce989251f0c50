/*
 * Checks every shipped level by loading it, checking its fields and running an exhaustive search
 * that the side to move forces mate within the level's limit. It also checks how LevelManager
 * splits levels into History, Free and Other lists with progress from LevelsStorage, and opens an
 * Other level's preview from the menu.
 */
using System.Linq;
using Assets.Scripts.Constants;
using Assets.Scripts.Game;
using Assets.Scripts.Game.GameObject.Board;
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.LevelTarget;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.GameData.Progress.Levels;
using Assets.Scripts.Progress.Levels;
using Xunit;

namespace ChessGame.Tests
{
    /// <summary>The shipped level files and the lists the puzzle screen shows.</summary>
    public class LevelTests : TestWorld
    {
        /// <summary>Whether the side to move mates in at most n moves whatever the defence.</summary>
        private static bool ForcesMate(Board board, int n)
        {
            // Each move and reply is made and taken back on the same board, so the board is
            // unchanged on return. A move counts if it mates at once, whatever n is. It also
            // counts if n is above one, the move is not stalemate, and every reply still leaves a
            // forced mate in n - 1. All stops at the first failing reply, and the loop returns at
            // the first winning move.
            foreach (var move in board.GetLegalMoves())
            {
                board.MakeMove(move);
                var status = board.GetStatus();
                var mates = status == GameStatus.Checkmate
                            || (n > 1 && status != GameStatus.Stalemate && board.GetLegalMoves().All(reply =>
                            {
                                board.MakeMove(reply);
                                var held = ForcesMate(board, n - 1);
                                board.TakeBack();
                                return held;
                            }));
                board.TakeBack();
                if (mates)
                    return true;
            }
            return false;
        }

        [Fact]
        public void EveryLevelFile_IsAPuzzleTheGivenSideMatesWithinItsMoves()
        {
            for (var i = 0; i < ConstantGame.LevelCount; i++)
            {
                var level = LevelLoader.LoadLevel(i);
                // Each file must carry its own index, a type, a strength of 1 to 4 and strictly
                // falling star thresholds.
                Assert.Equal(i, level.LevelNumber);
                Assert.NotEqual(LevelTargetEnum.Undefined, level.LevelType);
                Assert.InRange(level.ChessStrength, 1, 4);
                Assert.True(level.Stars[2] < level.Stars[1] && level.Stars[1] < level.Stars[0], level.Title);
                Assert.False(string.IsNullOrEmpty(level.Title + level.Description + level.Players));
                var board = new Board(level.FEN);
                Assert.Equal(level.PieceColor, board.Side);
                // The side not to move must not already be in check.
                Assert.False(board.InCheck(1 - board.Side));
                // The depth is (PlayerMove - 2) / 2 in integer division, so 6 gives 2 and 5 gives
                // 1.
                Assert.True(ForcesMate(board, (level.PlayerMove - 2) / 2), level.Title);
            }
        }

        [Fact]
        public void LevelManager_SortsTheLevelsIntoThreeNumberedLists_WithTheSavedProgress()
        {
            // Progress saved before Initialized is read into the lists. Winning level 5, the first
            // Free level, opens Free up to 1 and shows its 2 stars.
            LevelsStorage.Instance.UpdateLevelProgress(5, new LevelProgress { Score = 8, Stars = 2 });
            var manager = LevelManager.Instance;
            manager.Initialized();
            Assert.Equal(5, manager.LevelListHistory.Count);
            Assert.Equal(8, manager.LevelListFree.Count);
            Assert.Equal(9, manager.LevelListOther.Count);
            Assert.All(manager.LevelListOther, l => Assert.Contains(l.LevelType, new[] { LevelTargetEnum.Move, LevelTargetEnum.TimeGame, LevelTargetEnum.TimeStep }));
            // Free rows are numbered 1 to 8 within their own list, not by file index.
            Assert.Equal(Enumerable.Range(1, 8), manager.LevelListFree.Select(l => l.CurrentLevelNumber));
            Assert.Equal(1, manager.MaxOpenLevelFree);
            Assert.Equal(0, manager.MaxOpenLevelHistory);
            Assert.Equal(2, manager.LevelListFree[0].Star);

            // Saving level 6 raises MaxOpenLevelFree at once, without re-initialising. GetLevel
            // returns that list entry and makes it the current play level.
            LevelsStorage.Instance.UpdateLevelProgress(6, new LevelProgress { Score = 8, Stars = 1 });
            Assert.Equal(2, manager.MaxOpenLevelFree);
            Assert.Same(manager.LevelListFree[1], manager.GetLevel(6));
            Assert.Same(manager.LevelListFree[1], manager.GetCurrentPlayLevel());

            var changes = 0;
            manager.ChangeLevelTarget += () => changes++;
            manager.SetNewLevelTarget(LevelTargetEnum.Free);
            Assert.Equal(LevelTargetEnum.Free, manager.CurrentLevelType);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void Preview_OfAnOtherLevel_ShowsTheStarMoveLimitsAndTheStrengthPiece()
        {
            StartAtMenu();
            // The Other preview shows star limits 4, 3 and 2 and a knight as the strength piece,
            // and choosing the Other tab saves page 2.
            var output = Then("click RiddlesBtn\nwait 1\nclick Other\nclick lt_13\nshow\n");
            Assert.Contains("_title: \"Move Game\"", output);
            Assert.Contains("_nameLevel: \"Queen on the Edge\"", output);
            Assert.Contains("_level: sprite [w-knight]", output);
            Assert.Contains("LabelStar1: \"4\"", output);
            Assert.Contains("LabelStar2: \"3\"", output);
            Assert.Contains("LabelStar3: \"2\"", output);
            Assert.Equal(2, UnityEngine.PlayerPrefs.GetInt("CountPage"));
        }
    }
}
