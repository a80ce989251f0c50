/*
 * Shows the end-of-level popup. Initialized sets up the win or lose view, fills the score and
 * reports the outcome to analytics. SetContentView picks the title text and colour by outcome and,
 * when a current play level exists, shows its players and title. The next button shares to
 * Facebook, choosing the score share when the win sprite is visible. Closing navigates back to the
 * riddles scene before the base close runs.
 */
using System.Collections.Generic;
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.GameData.Progress.Levels;
using Assets.Scripts.Navigation;
using Assets.Scripts.Navigation.Scenes.Riddles;
using Assets.Scripts.Server;
using UnityEngine;
using Assets.scripts.Constants;

namespace Assets.Scripts.UI.Popups
{
    internal class PopupWinLose : PopupBase
    {
        [SerializeField] private UILabel _nameLevel;
        [SerializeField] private UIButton _nextLevel;
        [SerializeField] private UILabel _players;
        [SerializeField] private UILabel _title;
        [SerializeField] private UILabel _score;
        [SerializeField] private UILabel resignedLabel;
        [SerializeField] private UISprite resignedSprite;

        /// <summary>
        /// A null result shows a score of "0" instead of reading Score.
        /// </summary>
        public void Initialized(bool isWin, bool isResigned, LevelProgress result)
        {
            SetContentView(isWin, isResigned);
            _score.text = result == null ? "0" : result.Score.ToString();
        }

        protected override void InitUIHandlers()
        {
            base.InitUIHandlers();
            // Assigning a new dictionary replaces any commands the base call added, so only these
            // two button names are handled.
            Commands = new Dictionary<string, ICommandUI>()
            {
                {_nextLevel.name, new SimpleActionClickCommand(NextClickCommand)},
                {BtnClose.name, new SimpleActionClickCommand(Close)},
            };
            GameManager.Instance.SetActiveCamera(false);
        }

        private void NextClickCommand()
        {
            // resignedSprite.enabled is set from isWin in SetContentView. A win therefore shares
            // the stored UserScoreMax value, and a loss uses the plain share.
            if (resignedSprite.enabled == true)
            {
                FaceBookManager.Instance.ShareScoreWithFriend(PlayerPrefs.GetInt("UserScoreMax"));
            }
            else
            {
                FaceBookManager.Instance.ShareWithFriend();
            }
        }

        private void SetContentView(bool isWin, bool isResigned)
        {
            resignedLabel.enabled = isResigned;
            resignedSprite.enabled = isWin;

            LevelData level = LevelManager.Instance.GetCurrentPlayLevel();
            Dictionary<GameRulesType, string> piceWhiteToColor;
            if (isWin)
            {
                // Analytics gets LevelNumber plus one, so a LevelNumber of 4 is reported as 5; the
                // fail branch below does the same.
                if (level != null)
                    AnalyticsManager.Instance.FreeLevelComplete(level.LevelNumber + 1);
                piceWhiteToColor = Strings.PieceWhiteSprite;
                _title.text = "You Win";
                _title.gradientBottom = Color.green;
            }
            else
            {
                if (level != null)
                    AnalyticsManager.Instance.FreeLevelFail(level.LevelNumber + 1);
                piceWhiteToColor = Strings.PieceBlackSprite;
                _title.text = "You Lose";
                _title.gradientBottom = Color.red;
            }

            // Without a current play level there is nothing to report or show about it.
            if (level == null)
                return;
            _players.text = level.Players;
            _nameLevel.text = level.Title;
        }

        protected override void Close()
        {
            NavigationService.Navigate(new RiddlesNavigationArgs());
            base.Close();
        }

        protected override void FillUIElementsInfo()
        {
        }
    }
}
