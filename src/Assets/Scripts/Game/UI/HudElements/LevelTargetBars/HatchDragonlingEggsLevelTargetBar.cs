/*
 * Shows hatched eggs as "current/target" text and fills the inherited slider with the ratio of the
 * two counts.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements.LevelTargetBars
{
    public class HatchDragonlingEggsLevelTargetBar : LevelTargetBar
    {
        #region Constants

        private const string _progressTextPattern = "{0}/{1}";

        #endregion

        #region Fields

        [SerializeField]
        private UILabel _progress;

        #endregion

        #region Functions

        public void UpdateProgressBarView(int currentEggsAmount, int targetEggsAmount)
        {
            _progress.text = string.Format(_progressTextPattern, currentEggsAmount, targetEggsAmount);
            // Example: 4 of 8 gives 0.5. A target of zero gives infinity or NaN from the float
            // division.
            float value = (float)currentEggsAmount / targetEggsAmount;
            UpdateProgressBarSlider(value);
        }

        #endregion
    }
}
