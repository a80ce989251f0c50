/*
 * Shows defeated dragons as "current/target" text and fills the inherited slider with the ratio of
 * the two counts passed in.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements.LevelTargetBars
{
    public class DefeatDragonsLevelTargetBar : LevelTargetBar
    {
        #region Constants

        private const int _targetBossAmount = 1;
        private const string _progressTextPattern = "{0}/{1}";

        #endregion

        #region Fields

        [SerializeField]
        private UILabel _progress;

        #endregion

        #region Functions

        public void UpdateProgressBarView(int currentDragonsAmount, int targetDragonsAmount)
        {
            // Example: 2 of 5 shows "2/5" and a fill of 0.4. A target of zero gives infinity or
            // NaN from the float division.
            _progress.text = string.Format(_progressTextPattern, currentDragonsAmount, targetDragonsAmount);
            float value = (float)currentDragonsAmount / targetDragonsAmount;
            UpdateProgressBarSlider(value);
        }

        #endregion
    }
}
