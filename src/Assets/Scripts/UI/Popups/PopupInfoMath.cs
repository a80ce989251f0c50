/*
 * Popup showing the current level's title and description from GameManager, with the game camera
 * switched off while it is open.
 */
using Assets.Scripts.Game.Manager;
using Assets.Scripts.UI.RootElements;
using UnityEngine;

namespace Assets.Scripts.UI.Popups
{
    internal class PopupInfoMath : PopupBase
    {
        #region Fields

        [SerializeField]
        private UILabel _title;

        [SerializeField]
        private UILabel _description;

        #endregion

        #region Overrides

        protected override void FillUIElementsInfo()
        {
            GameManager.Instance.SetActiveCamera(false);
            _title.text = GameManager.Instance.LevelData.Title;
            _description.text = GameManager.Instance.LevelData.Description;
        }

        /// <summary>
        /// The camera is enabled again both here and in OnDestroy, so it comes back whether the
        /// popup closes by its button or its object is destroyed some other way.
        /// </summary>
        protected override void Close()
        {
            GameManager.Instance.SetActiveCamera(true);
            base.Close();
        }

        protected override void OnDestroy()
        {
            GameManager.Instance.SetActiveCamera(true);
        }
        #endregion
    }
}
