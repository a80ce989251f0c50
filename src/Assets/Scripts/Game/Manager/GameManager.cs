namespace Assets.Scripts.Game.Manager
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Assets.scripts.Constants;
    using Assets.Scripts.Game.GameObject;
    using Assets.Scripts.Game.GameObject.Board;
    using Assets.Scripts.Game.LevelData;
    using Assets.Scripts.Game.Managers;
    using Assets.Scripts.GameData.Progress.Levels;
    using Assets.Scripts.Progress.Levels;
    using Assets.Scripts.Progress.User;
    using Assets.Scripts.UI;
    using Assets.Scripts.UI.Managers;
    using Assets.Scripts.UI.Popups;

    using UnityEngine;

    /// <summary>
    /// Runs a level on the board: lays out the cells and pieces, turns taps into the player's moves,
    /// lets the computer answer, shows check and mate, and scores the level at its end.
    /// </summary>
    public class GameManager : Singleton<GameManager>
    {
        /// <summary>
        /// Seconds before the computer answers, and before a drawn level ends.
        /// </summary>
        private const float AnswerDelay = 0.5f;

        private const float MessageDelay = 1f;

        private UnityEngine.GameObject _board;

        private Camera _camera;

        private int _selectedCell = Board.Empty;

        private int _matchNumber;

        private bool _isGameOver;

        public LevelData LevelData { get; private set; }

        /// <summary>
        /// Starts the level: the match from its FEN, the 64 cells and the pieces; the computer moves
        /// first when the position gives it the move.
        /// </summary>
        public void Initialization(LevelData level)
        {
            this.OnMatchQuit();
            this.LevelData = level;
            this._isGameOver = false;
            this._selectedCell = Board.Empty;
            this._camera = Camera.main;
            MatchManager.Instance.StartMatch(level.FEN, level.PieceColor, level.ChessStrength);

            this._board = (UnityEngine.GameObject)Instantiate(Resources.Load(Strings.UriResourceDictionaryOtherObject[GameTypeEnum.ChessBoard]));
            var cellPrefab = Resources.Load(Strings.UriResourceDictionaryOtherObject[GameTypeEnum.ChessCell]);
            for (int square = 0; square < 64; square++)
            {
                var cell = (UnityEngine.GameObject)Instantiate(cellPrefab);
                cell.name = ((GameCells)square).ToString();
                cell.transform.parent = this._board.transform;
                cell.transform.localPosition = Strings.UriResourceDictionaryCells[(GameCells)square].GetVector3Point();
                UIEventListener.Get(cell).onClick += this.OnCellClick;
            }

            this.SyncPieces();
            this.StartCoroutine(this.AnswerRoutine(this._matchNumber));
        }

        /// <summary>
        /// The board's camera, and with it taps on the board, on or off.
        /// </summary>
        public void SetActiveCamera(bool value)
        {
            if (this._camera != null)
            {
                this._camera.enabled = value;
            }
        }

        /// <summary>
        /// Switches between the perspective view and the top view of the board.
        /// </summary>
        public void SetCameraType()
        {
            if (this._camera == null)
            {
                return;
            }

            this._camera.orthographic = !this._camera.orthographic;
            this._camera.transform.position = this._camera.orthographic ? new Vector3(0, 10, 0) : new Vector3(0, 8, -8);
            this._camera.transform.LookAt(Vector3.zero);
        }

        /// <summary>
        /// Takes back the player's last move and the computer's reply.
        /// </summary>
        public void MoveBack()
        {
            if (this._isGameOver || !MatchManager.Instance.TakeBack())
            {
                return;
            }

            this._selectedCell = Board.Empty;
            this.SyncPieces();
        }

        /// <summary>
        /// Scores the level; a win saves the progress and the reward. The result popup follows.
        /// </summary>
        public void GameEnd(bool isWin)
        {
            this._isGameOver = true;
            var result = new LevelResult(isWin, this.LevelData);
            LevelProgress progress = null;
            if (isWin)
            {
                progress = new LevelProgress(result);
                LevelsStorage.Instance.UpdateLevelProgress(this.LevelData.LevelNumber, progress);
                UserStorage.Instance.UpdateUserProgress(result);
            }

            UIManager.Instance.CreateNewUIElement<PopupWinLose>(UiElementType.PopupWinLose).Initialized(isWin, false, progress);
        }

        /// <summary>
        /// Stops the match and removes the board.
        /// </summary>
        public void OnMatchQuit()
        {
            this._matchNumber++;
            MatchManager.Instance.StopMatch();
            if (this._board != null)
            {
                Destroy(this._board);
            }

            this._board = null;
        }

        private void OnCellClick(UnityEngine.GameObject go)
        {
            var match = MatchManager.Instance;
            if (this._isGameOver || !match.IsPlayerTurn || this._camera == null || !this._camera.enabled)
            {
                return;
            }

            int cell = (int)(GameCells)Enum.Parse(typeof(GameCells), go.name);
            if (match.Board.ColorAt(cell) == match.PlayerColor)
            {
                this._selectedCell = cell;
                return;
            }

            int from = this._selectedCell;
            this._selectedCell = Board.Empty;
            if (from == Board.Empty || !match.PlayerMakeMove(from, cell, PromotionPiece()))
            {
                return;
            }

            this.AfterMove(true);
            this.StartCoroutine(this.AnswerRoutine(this._matchNumber));
        }

        private IEnumerator AnswerRoutine(int matchNumber)
        {
            yield return new WaitForSeconds(AnswerDelay);
            if (matchNumber == this._matchNumber && !this._isGameOver && MatchManager.Instance.AIMakeMove())
            {
                this.AfterMove(false);
            }
        }

        /// <summary>
        /// Shows the move: pieces, sound, and the check, mate or draw message.
        /// </summary>
        private void AfterMove(bool isPlayer)
        {
            var match = MatchManager.Instance;
            bool isCapture = this.SyncPieces();
            if (isCapture)
            {
                Singleton<AudioManager>.Instance.PlayDropSound();
            }
            else
            {
                Singleton<AudioManager>.Instance.PlayStepSound();
            }

            if (match.Status == GameStatus.Check)
            {
                this.ShowMessage(MessType.Check);
            }
            else if (match.Status == GameStatus.Checkmate)
            {
                this._isGameOver = true;
                this.ShowMessage(isPlayer ? MessType.CheckmateWin : MessType.CheckmateLose);
            }
            else if (MatchManager.IsDraw(match.Status))
            {
                this._isGameOver = true;
                this.ShowMessage(MessType.Pat);
                this.StartCoroutine(this.EndAsDraw(this._matchNumber));
            }
        }

        private IEnumerator EndAsDraw(int matchNumber)
        {
            yield return new WaitForSeconds(MessageDelay);
            if (matchNumber == this._matchNumber)
            {
                this.GameEnd(false);
            }
        }

        private void ShowMessage(MessType type)
        {
            var text = (UnityEngine.GameObject)Instantiate(Resources.Load(UiConstants.ElementsPrefabsPath + UiConstants.UiPrefabTextNames[type]));
            text.transform.parent = FindObjectOfType<UIRoot>().transform;
            text.GetComponent<UIText>().Init(type);
        }

        /// <summary>
        /// Makes the piece objects match the position; true when a piece was taken off the board.
        /// </summary>
        private bool SyncPieces()
        {
            var board = MatchManager.Instance.Board;
            var storage = ChessStorageManager.Instance;
            int before = 0;
            int after = 0;
            for (int square = 0; square < 64; square++)
            {
                var cell = (GameCells)square;
                BaseGameObject current = null;
                try
                {
                    current = storage.GetChessFigures(cell);
                }
                catch (KeyNotFoundException)
                {
                }

                var currentType = current == null ? GameTypeEnum.None : current.ObjectType;
                var wantedType = MatchManager.ToGameType(board.ColorAt(square), board.PieceAt(square));
                before += currentType == GameTypeEnum.None ? 0 : 1;
                after += wantedType == GameTypeEnum.None ? 0 : 1;
                if (currentType == wantedType)
                {
                    continue;
                }

                if (current != null)
                {
                    Destroy(current.gameObject);
                }

                if (wantedType != GameTypeEnum.None)
                {
                    storage.AddChess(wantedType, cell);
                    storage.GetChessFigures(cell).transform.parent = this._board.transform;
                }
            }

            return after < before;
        }

        /// <summary>
        /// The piece chosen in the settings for a promotion; Queen for any other choice.
        /// </summary>
        private static int PromotionPiece()
        {
            switch (AppSettings.Instance.GameRulesType)
            {
                case GameRulesType.Rook:
                    return Board.Rook;
                case GameRulesType.Bishop:
                    return Board.Bishop;
                case GameRulesType.Knight:
                    return Board.Knight;
                default:
                    return Board.Queen;
            }
        }
    }
}
