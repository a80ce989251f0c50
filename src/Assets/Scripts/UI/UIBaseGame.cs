/*
 * Drives the in-game HUD: button commands for hint, take-back, info, rotation and settings, plus a
 * move counter and a timer. Move and take-back events from MatchManager call ChangeState.
 * ChangeState refreshes the move label, starts the timer the first time the AI has moved, and
 * reveals the take-back button while it is still allowed. Button colliders are switched off while
 * popups open and back on when they close, and Back returns to the riddles scene.
 */
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Navigation.Scenes.Riddles;
using Assets.Scripts.UI.Managers;
using Assets.Scripts.UI.Popups;
using UnityEngine;

namespace Assets.Scripts.UI
{
    public class UIBaseGame : UIBase
    {
        [SerializeField] private UIButton BtnHint;
        [SerializeField] private UIButton BtnInfo;
        [SerializeField] private UIButton BtnReStep;
        [SerializeField] private UIButton BtnRotation;
        [SerializeField] private UIButton BtnSettings;
        [SerializeField] private DragDetector ges;
        [SerializeField] private UISprite IconRotation;
        [SerializeField] private UILabel LabelMove;
        [SerializeField] private UILabel LabelTiemMin;
        [SerializeField] private UILabel LabelTiemSec;

        /// <summary>
        /// Cleared after the first take-back, so the button is offered only once per screen.
        /// </summary>
        private bool isBtnBackNeedView = true;
        private bool isRotate = true;
        private System.DateTime time;
        private bool timerStart;

        protected override void Back()
        {
            NavigationService.Navigate(new RiddlesNavigationArgs());
        }

        private void ChangeState()
        {
            LabelMove.text = MatchManager.Instance.PlayerMove.ToString();
            if (MatchManager.Instance.AIMove > 0 && !timerStart)
            {
                time = System.DateTime.Now;
                timerStart = true;
            }

            if (isBtnBackNeedView)
            {
                BtnReStep.gameObject.SetActive(true);
            }
        }

        private void Update()
        {
            if (MatchManager.Instance.AIMove > 0)
            {
                // TimeSpan.Minutes and Seconds are components, not totals, so 75 minutes 5 seconds
                // shows as 15 and 05.
                var elapsed = System.DateTime.Now - time;

                LabelTiemMin.text = elapsed.Minutes.ToString("00");
                LabelTiemSec.text = elapsed.Seconds.ToString("00");
            }
        }

        protected override void InitUIHandlers()
        {
            base.InitUIHandlers();
            // These are added after base.InitUIHandlers has registered the close button.
            // Dictionary.Add throws if two buttons share a GameObject name.
            Commands.Add(BtnHint.name, new SimpleActionClickCommand(OnBtnHint));
            Commands.Add(BtnReStep.name, new SimpleActionClickCommand(OnBtnReStep));
            Commands.Add(BtnInfo.name, new SimpleActionClickCommand(OnBtnInfo));
            Commands.Add(BtnRotation.name, new SimpleActionClickCommand(OnRotation));
            Commands.Add(BtnSettings.name, new SimpleActionClickCommand(OnSettings));
            MatchManager.Instance.EventMovePiece += ChangeState;
            MatchManager.Instance.EventTakeBackMove += ChangeState;
            // The button stays hidden until a move or take-back event calls ChangeState.
            BtnReStep.gameObject.SetActive(false);
        }

        private void OnSettings()
        {
            UIManager.Instance.CreateNewUIElement<PopupSettings>(UiElementType.PopupSettings);
        }

        private void OnRotation()
        {
            isRotate = !isRotate;
            // A huge minimum drag distance stops the drag detector from reacting while rotation is
            // off; 40 restores it.
            ges.minDragDistance = !isRotate ? 1000000 : 40;
            IconRotation.spriteName = isRotate
                ? "solution-arrow-blu-9.{0,0,52,71}"
                : "solution-arrow-red-9.{0,0,52,71}";
        }

        private void OnBtnInfo()
        {
            UIManager.Instance.CreateNewUIElement<PopupInfoMath>(UiElementType.InfoMath);
        }

        private void OnBtnHint()
        {
            GameManager.Instance.SetCameraType();
        }

        private void OnBtnReStep()
        {
            GameManager.Instance.MoveBack();
            BtnReStep.gameObject.SetActive(false);
            isBtnBackNeedView = false;
        }

        protected override void FillUIElementsInfo()
        {
            // These run from Start through the base class, so input toggling follows every popup
            // opened or closed after that.
            UIManager.Instance.PopupOpened += DisableInput;
            UIManager.Instance.PopupClosed += EnableInput;
        }

        private void OnDestroy()
        {
            UIManager.Instance.PopupOpened -= DisableInput;
            UIManager.Instance.PopupClosed -= EnableInput;
        }
    }
}
