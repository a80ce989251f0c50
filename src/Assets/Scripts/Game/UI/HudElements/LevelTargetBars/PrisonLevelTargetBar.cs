/*
 * Shows opened doors as "current/target" text and fills the inherited slider with the ratio of the
 * two counts.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements.LevelTargetBars
{
    public class PrisonLevelTargetBar : LevelTargetBar
    {
        #region Constants

        private const string _progressTextPattern = "{0}/{1}";

        #endregion

        #region Fields

        [SerializeField]
        private UILabel _progress;

        #endregion

        #region Functions
        public void UpdateProgressBarView(int currentDoorAmount, int targetDoorAmount)
        {
            _progress.text = string.Format(_progressTextPattern, currentDoorAmount, targetDoorAmount);
            // Example: 1 of 4 gives 0.25. A target of zero gives infinity or NaN from the float
            // division.
            float value = (float)currentDoorAmount / targetDoorAmount;
            UpdateProgressBarSlider(value);
        }

        #endregion
    }
}
