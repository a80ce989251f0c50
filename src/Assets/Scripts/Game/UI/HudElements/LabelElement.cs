/*
 * Writes an integer as text into the UILabel on the same GameObject; the label is looked up in
 * Awake, so UpdateView needs Awake to have run.
 */
using UnityEngine;

namespace Assets.Scripts.Game.UI.HudElements
{
    public class LabelElement : MonoBehaviour
    {
        #region Fields

        private UILabel _label;

        #endregion

        #region Monobehaviour Methods

        private void Awake()
        {
            _label = gameObject.GetComponent<UILabel>();
        }

        #endregion

        #region Functions

        public void UpdateView(int value)
        {
            // Uses the current culture's number formatting.
            _label.text = value.ToString();
        }

        #endregion
    }
}
