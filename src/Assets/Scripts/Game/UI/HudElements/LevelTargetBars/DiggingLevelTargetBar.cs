/*
 * Shows row progress as "current/target" text and sets the inherited slider to current divided by
 * target.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements.LevelTargetBars
{
    public class DiggingLevelTargetBar : LevelTargetBar
    {
        #region Constants

        private const string _progressTextPattern = "{0}/{1}";

        #endregion

        #region Fields

        [SerializeField]
        private UILabel _progress;

        #endregion

        #region Functions

        public void UpdateProgressBarView(int currentRowAmount, int targetRowAmount)
        {
            _progress.text = string.Format(_progressTextPattern, currentRowAmount, targetRowAmount);
            // The float cast avoids integer division, so 3 of 4 gives 0.75 instead of 0.
            float value = (float)currentRowAmount / targetRowAmount;
            UpdateProgressBarSlider(value);
        }

        #endregion
    }
}
