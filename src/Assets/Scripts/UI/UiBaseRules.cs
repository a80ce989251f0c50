/*
 * Rules viewer. It holds the RulesData currently shown and redraws the sprite, title, description
 * and one example board from RulesManager. A redraw follows the manager's position-change event
 * and each Previous or Next press. The event handler is attached in InitUIHandlers and detached in
 * Back before navigating.
 */
using UnityEngine;
using Assets.Scripts.Navigation.Scenes.Menu;
using Assets.Scripts.Rules;

namespace Assets.Scripts.UI {
    public class UiBaseRules : UIBase {
        [SerializeField]
        private UISprite _PieceSprite;

        [SerializeField]
        private UILabel _PieceDiscription;

        [SerializeField]
        private UILabel _PieceTitle;

        /// <summary>
        /// One board object per rules position; the current position indexes this array, so a
        /// position at or past its length throws IndexOutOfRangeException.
        /// </summary>
        [SerializeField]
        private GameObject[] _RulesBoard;

        private RulesData _currentRules;

        protected override void Back() {
            // Detaches the handler before navigating away, so the manager no longer calls
            // ChangeRules on this screen.
            Singleton<RulesManager>.Instance.ChangeCurrentPosition -= ChangeRules;
            NavigationService.Navigate(new MenuNavigationArgs());
        }

        protected override void InitUIHandlers() {
            base.InitUIHandlers();
            Commands.Add(UiElementButton.BtnPrevious.ToString(), new SimpleActionClickCommand(BtnPrevious));
            Commands.Add(UiElementButton.BtnNext.ToString(), new SimpleActionClickCommand(BtnNext));
            // The manager outlives the scene, so it looks up this scene's buttons again.
            Singleton<RulesManager>.Instance.Init();
            Singleton<RulesManager>.Instance.ChangeCurrentPosition += ChangeRules;
            // Draws the current entry once at start, without waiting for a position change.
            ChangeRules();

        }
        private void ChangeRules() {

            _currentRules = Singleton<RulesManager>.Instance.GetCurrentRulesData();
            Redraw();
        }

        private void BtnNext() {
            _currentRules = Singleton<RulesManager>.Instance.GetNextRules();
            Redraw();
        }

        private void BtnPrevious() {
            _currentRules = Singleton<RulesManager>.Instance.GetPreviousRules();
            Redraw();
        }

        private void Redraw() {
            // A null entry leaves the previous sprite, texts and active board as they were.
            if (_currentRules == null) {
                return;
            }
            _PieceSprite.spriteName = _currentRules.ChessSprite;
            _PieceDiscription.text = _currentRules.ChessDescription;
            _PieceTitle.text = _currentRules.ChessTitle;

            // Every board is hidden first, so exactly one is active once the indexed one is shown.
            foreach (var board in _RulesBoard) {
                board.SetActive(false);
            }
            _RulesBoard[Singleton<RulesManager>.Instance.GetCurrentPosition()].SetActive(true);
        }
    }
}
