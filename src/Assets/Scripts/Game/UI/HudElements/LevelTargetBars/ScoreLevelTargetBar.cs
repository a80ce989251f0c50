/*
 * Shows the target score as plain text in its own label; this class never sets the inherited
 * slider itself.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements.LevelTargetBars
{
    public class ScoreLevelTargetBar : LevelTargetBar
    {
        #region Fields

        [SerializeField]
        private UILabel _targetScores;

        #endregion

        #region Functions

        public void UpdateTargetScores(int value)
        {
            _targetScores.text = value.ToString();
        }

        #endregion
    }
}
