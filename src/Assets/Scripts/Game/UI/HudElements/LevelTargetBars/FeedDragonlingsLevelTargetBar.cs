/*
 * Shows fed dragonlings as "current/target" text and fills the inherited slider with the ratio of
 * the two counts.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements.LevelTargetBars
{
    public class FeedDragonlingsLevelTargetBar : LevelTargetBar
    {
        #region Constants

        private const string _progressTextPattern = "{0}/{1}";

        #endregion

        #region Fields

        [SerializeField]
        private UILabel _progress;

        #endregion

        #region Functions

        public void UpdateProgressBarView(int currentDragonlingAmount, int targetDragonlingAmount)
        {
            _progress.text = string.Format(_progressTextPattern, currentDragonlingAmount, targetDragonlingAmount);
            // Example: 1 of 3 gives about 0.333. A count above the target gives a value above 1,
            // which is passed to the slider unclamped.
            float value = (float)currentDragonlingAmount / targetDragonlingAmount;
            UpdateProgressBarSlider(value);
        }

        #endregion
    }
}
