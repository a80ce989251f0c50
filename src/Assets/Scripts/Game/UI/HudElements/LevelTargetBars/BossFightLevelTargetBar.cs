/*
 * Two HUD views. BossFightLevelTargetBar shows boss progress against a fixed target of one, both
 * as "current/target" text and as slider fill. CollectItemView shows how many of one collectible
 * are left, and when the count is set to exactly zero it hides the count label and shows a check
 * sprite.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements.LevelTargetBars
{
    public class BossFightLevelTargetBar : LevelTargetBar
    {
        #region Constants

        /// <summary>
        /// The target is constant, so one boss fills the slider to 1.0; a count of 2 would pass
        /// 2.0.
        /// </summary>
        private const int _targetBossAmount = 1;
        private const string _progressTextPattern = "{0}/{1}";

        #endregion

        #region Fields

        [SerializeField]
        private UILabel _progress;

        #endregion

        #region Functions

        public void UpdateProgressBarView(int currentBossAmount)
        {
            _progress.text = string.Format(_progressTextPattern, currentBossAmount, _targetBossAmount);
            float value = (float)currentBossAmount / _targetBossAmount;
            UpdateProgressBarSlider(value);
        }

        #endregion
    }

    /// <summary>
    /// One instance per collectible; CollectLevelTargetBar arranges a list of these inside its bar.
    /// </summary>
    public class CollectItemView : MonoBehaviour
    {
        #region Fields

        [SerializeField]
        private UILabel _countLabel;
        
        [SerializeField]
        private UISprite _itemIcon;

        [SerializeField]
        private UISprite _checkSprite;

        private int _amount;

        #endregion

        #region Properties

        public int Amount
        {
            get
            {
                return _amount;
            }

            set
            {
                // Every assignment rewrites the label using invariant number formatting.
                _amount = value;
                _countLabel.text = _amount.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                // Only exactly zero switches the views. A negative amount keeps the label visible,
                // and a later positive value does not bring the label back.
                if (_amount == 0)
                {
                    _checkSprite.gameObject.SetActive(true);
                    _countLabel.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Zero and below count as collected, while the view switch above needs exactly zero.
        /// </summary>
        public bool IsCollected
        {
            get
            {
                return _amount <= 0;
            }
        }

        #endregion
    }
}
