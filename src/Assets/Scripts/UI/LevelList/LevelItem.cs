/*
 * One row of the level list. Initialize fills the labels from a LevelData and decides its state: a
 * level is open when its number is at most one above the category's highest open level. With a
 * maximum of 3, levels up to 4 show "Play", or "Replay" with the solved sprite when won, and level
 * 5 shows "Close" with its button disabled. Subscribe hooks the button click. OnClick loads the
 * chosen level and opens the load-out popup.
 */
using Assets.Scripts.Class;
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.LevelTarget;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Map.Constants;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Managers;
using Assets.Scripts.UI.Popups;
using UnityEngine;

namespace Assets.Scripts.UI.LevelList
{
    public class LevelItem : HelpSubscribe
    {
        [SerializeField]
        private UIButton _button;
        [SerializeField]
        private UILabel _description;
        private int _levelNumber;
        [SerializeField]
        private UILabel _players;
        [SerializeField]
        private UISprite _solvedSprite;
        [SerializeField]
        private UIStarListItem starItem;

        [SerializeField]
        private UILabel _title;
        [SerializeField]
        private UILabel _titleButton;
        private LevelTargetEnum _type;

        public void Initialize(LevelData leveldata)
        {
            starItem.Init(leveldata);
            _title.text = leveldata.Title;
            _description.text = leveldata.Description;
            // The button name carries LevelNumber, and OnClick reads it back through
            // HelperLevel.GetLevelNumber and adds one, so this naming and that parsing must agree.
            // The lock checks use CurrentLevelNumber instead.
            _button.gameObject.name = ConstLevel.LevelName + leveldata.LevelNumber;
            _players.text = leveldata.Players;
            _levelNumber = leveldata.CurrentLevelNumber;
            _type = leveldata.LevelType;
            if (_levelNumber <= GetMaxOpenLevel() + 1)
            {
                if (leveldata.isWin)
                {
                    _solvedSprite.enabled = true;
                    _titleButton.text = "Replay";
                }
                else
                {
                    _solvedSprite.enabled = false;
                    _titleButton.text = "Play";
                }
            }
            else
            {
                _solvedSprite.enabled = false;
                _button.enabled = false;
                _titleButton.text = "Close";
            }
        }

        public override void Init()
        {
        }

        public override void Subscribe()
        {
            UIEventListener.Get(_button.gameObject).onClick += OnClick;
        }

        private void OnClick(GameObject go)
        {
            // Clicks are ignored while any popup is on top.
            if (UIManager.Instance.GetTopPopup() != null)
                return;
            // Repeats the lock test from Initialize, so a locked row loads nothing even if a click
            // reaches it.
            if (_levelNumber > GetMaxOpenLevel() + 1)
                return;

            Singleton<LevelManager>.Instance.GetLevel(HelperLevel.GetLevelNumber(go.transform) + 1);
            UIManager.Instance.CreateNewUIElement<PopupLoadOut>(UiElementType.PopupLoadOut);
        }

        public override void Unsubscribe()
        {
            UIEventListener.Get(_button.gameObject).onClick -= OnClick;
        }

        /// <summary>
        /// Picks the LevelManager counter for this row's category. Undefined, Move, TimeGame and
        /// TimeStep share the Other counter. Any other value yields 0, which leaves only levels
        /// numbered 1 or less open.
        /// </summary>
        private int GetMaxOpenLevel()
        {
            int maxOpenLevel = 0;
            switch (_type)
            {
                case LevelTargetEnum.Free:
                    maxOpenLevel = Singleton<LevelManager>.Instance.MaxOpenLevelFree;
                    break;
                case LevelTargetEnum.History:
                    maxOpenLevel = Singleton<LevelManager>.Instance.MaxOpenLevelHistory;
                    break;
                case LevelTargetEnum.Undefined:
                case LevelTargetEnum.Move:
                case LevelTargetEnum.TimeGame:
                case LevelTargetEnum.TimeStep:
                    maxOpenLevel = Singleton<LevelManager>.Instance.MaxOpenLevelOther;
                    break;
                default:
                    break;
            }
            return maxOpenLevel;
        }
    }
}
