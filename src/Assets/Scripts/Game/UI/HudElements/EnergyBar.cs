/*
 * Shows an energy value as an NGUI slider fill and a "value/max" label found on this object or its
 * children. Init must set the maximum before UpdateView, because the fill is value divided by that
 * maximum.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements
{
    public class EnergyBar : MonoBehaviour
    {
        #region Constants

        private const string _labelTextPattern = "{0}/{1}";

        #endregion

        #region Fields

        private UISlider _slider;
        private UILabel _label;
        private int _maxEnergy;

        #endregion

        #region MonoBehaviour Methods

        private void Awake()
        {
            _slider = gameObject.GetComponent<UISlider>();
            // Takes the first UILabel found on this object or any of its children.
            _label = gameObject.GetComponentInChildren<UILabel>();
        }

        #endregion

        #region Init

        public void Init(int maxEnergy)
        {
            _maxEnergy = maxEnergy;
        }

        #endregion

        #region Functions

        public void UpdateView(int value)
        {
            // Example: value 30 with max 120 gives a fill of 0.25. A max of zero gives infinity or
            // NaN from the float division.
            _slider.value = (float)value / _maxEnergy;
            _label.text = string.Format(_labelTextPattern, value, _maxEnergy);
        }

        #endregion
    }
}
