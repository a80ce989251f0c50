/*
 * Abstract base for the level-target HUD bars. It finds the UISlider on its own GameObject in
 * Awake, and subclasses call UpdateProgressBarSlider with the fill they compute.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements.LevelTargetBars
{
    public abstract class LevelTargetBar : MonoBehaviour
    {
        #region Fields

        protected UISlider _slider;

        #endregion

        #region MonoBehaviour Methods

        private void Awake()
        {
            _slider = gameObject.GetComponent<UISlider>();
        }

        #endregion

        #region Functions

        /// <summary>
        /// Passes the value to the slider without clamping; it is virtual, so a subclass can change
        /// how the fill is applied.
        /// </summary>
        public virtual void UpdateProgressBarSlider(float value)
        {
            _slider.value = value;
        }

        #endregion
    }
}
