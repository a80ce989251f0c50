/*
 * Popup with a login button and a settings button. Filling it clears AppSettings.IsNewVersion.
 */
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Server;
using Assets.Scripts.UI.RootElements;
using UnityEngine;

namespace Assets.Scripts.UI.Popups
{
    internal class PopupInfoUpdate : PopupBase
    {
        #region Fields
        [SerializeField]
        private UIButton _btnFaceBook;
        #endregion

        #region Overrides

        protected override void FillUIElementsInfo()
        {
            Commands.Add(_btnFaceBook.name, new SimpleActionClickCommand(OnFaceBook));
            // The command is keyed by the enum name, so the settings button's GameObject must be
            // named after UiElementButton.Settings.
            Commands.Add(UiElementButton.Settings.ToString(), new SimpleActionClickCommand(OnSettingsBtn));
            AppSettings.Instance.IsNewVersion = false;
        }

        private void OnFaceBook()
        {
            FaceBookManager.Instance.Login();
            Close();
        }

        private void OnSettingsBtn()
        {
            // Settings opens before this popup closes, so the tracked list never empties in
            // between and the shared dark background is not destroyed.
            Assets.Scripts.UI.Managers.UIManager.Instance.CreateNewUIElement<PopupSettings>(UiElementType.PopupSettings);
            Close();
        }   
        #endregion
    }
}
