/*
 * Pre-level popup describing LevelManager's current play level, with a button that starts the
 * level and a close button that discards it. SetContentView picks the mode title and sprite table
 * from the level type, then the strength sprite from that table. Closing clears the current level,
 * while starting keeps it so navigation can read it.
 */
using System.Collections.Generic;
using Assets.scripts.Constants;
using Assets.Scripts.Game.LevelTarget;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Navigation.Scenes.Game;
using Assets.Scripts.UI.RootElements;
using UnityEngine;

namespace Assets.Scripts.UI.Popups
{
    internal class PopupLoadOut : PopupBase
    {
        #region Fields

        [SerializeField]
        private UILabel _title;

        [SerializeField]
        private UILabel _nameLevel;

        [SerializeField]
        private UILabel _players;

        [SerializeField]
        private UILabel _description;

        [SerializeField]
        private UISprite _level;

        [SerializeField]
        private UIButton _nextLevel;

        [SerializeField]
        UIScrollBar _scroll;

        #endregion

        #region Overrides

        protected override void FillUIElementsInfo()
        {
            SetContentView();
            // Returns the scroll bar to its start each time the content is filled.
            _scroll.value = 0f;
        }

        protected override void InitUIHandlers()
        {
            base.InitUIHandlers();
            // Runs after base, so the base setup (close binding and popup sound) happens first.
            // The whole command table is then replaced with exactly these two entries.
            Commands = new Dictionary<string, ICommandUI>
                           {   
                               { _nextLevel.name, new SimpleActionClickCommand(NextClickCommand) },
                               { BtnClose.name,new SimpleActionClickCommand(Close) }
                            };
        }
        protected override void Close()
        {
            // Clearing happens after removal, so OnClosePopup still sees the current level.
            base.Close();
            LevelManager.Instance.ClearCurrentPlayLevel();
        }

        private void NextClickCommand()
        {
            // Calls base.Close rather than this class's Close, so the current level isn't cleared
            // before GetCurrentPlayLevel is read for navigation.
            base.Close();
            NavigationService.Navigate(new GameNavigationArgs(LevelManager.Instance.GetCurrentPlayLevel()));
        }


        private void SetContentView()
        {
            Assets.Scripts.Game.LevelData.LevelData data = LevelManager.Instance.GetCurrentPlayLevel();

            // White piece sprites are the default; only Free levels switch to the black set.
            var dic = Strings.PieceWhiteSprite;
            string gameMode = string.Empty;
            switch (data.LevelType)
            {

                case LevelTargetEnum.History:
                    gameMode = "History Game";
                    dic = Strings.PieceWhiteSprite;
                    break;
                case LevelTargetEnum.Free:
                    dic = Strings.PieceBlackSprite;
                    gameMode = "Free Game";
                    break;
                case LevelTargetEnum.Move:
                    gameMode = "Move Game";
                    break;
                case LevelTargetEnum.TimeGame:
                    gameMode = "Time Game";
                    break;
                case LevelTargetEnum.TimeStep:
                    gameMode = "Time and Move Game";
                    break;
                case LevelTargetEnum.Undefined:
                    gameMode = "Chess Game";
                    break;
            }
            // A level type not listed in the switch leaves gameMode empty, so the title keeps the
            // text set in the prefab.
            if(gameMode.Length>0)
            {
                _title.text = gameMode;
            }
            _players.text = data.Players;
            _nameLevel.text = data.Title;
            _description.text = data.Description;
            // ChessStrength is cast to GameRulesType to form the key, so the chosen table must
            // contain that key.
            _level.spriteName = dic[(GameRulesType)data.ChessStrength];
        }

		#endregion
    }
}
