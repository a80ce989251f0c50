/*
 * Shows how full the gem bar is, as a rounded percentage and as slider fill, alongside a separate
 * counter of bars. UpdateCounterView can also set that counter by itself.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements.LevelTargetBars
{
    public class FillBarLevelTargetBar : LevelTargetBar
    {
        #region Constats

        private const string _progressTextPattern = "{0}%";

        #endregion

        #region Fields

        [SerializeField]
        private UILabel _counter;

        [SerializeField]
        private UILabel _progress;

        #endregion

        #region Functions

        public void UpdateCounterView(int value)
        {
            _counter.text = value.ToString();
        }

        public void UpdateProgressBarView(int barAmount, int currentGemsAmount, int gemsForFillBarAmount)
        {
            float value = (float)(currentGemsAmount) / gemsForFillBarAmount;
            // Example: 7 of 9 gems gives 0.777..., which RoundToInt turns into the label "78%".
            _progress.text = string.Format(_progressTextPattern, Mathf.RoundToInt(value * 100));
            UpdateProgressBarSlider(value);
            // Every progress update also overwrites the counter with barAmount.
            _counter.text = barAmount.ToString();
        }

        #endregion
    }
}
