/*
 * Popup with a login button and an invite button; each runs its FaceBookManager call and then
 * closes the popup. The Initialized overloads set the texts and decide which buttons stay visible.
 * Only the three-argument overload resets all buttons first, so the other two start from whatever
 * state the buttons already had.
 */
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Server;
using Assets.Scripts.UI.RootElements;
using UnityEngine;

namespace Assets.Scripts.UI.Popups
{
    internal class PopupFreeGame : PopupBase
    {
        
        #region Fields

        [SerializeField]
        private UIButton _btnFaceBook;

        [SerializeField]
        private UIButton _btnInvite;

        [SerializeField]
        private UILabel text;

        [SerializeField]
        private UILabel title;

        #endregion

        #region Overrides

        protected override void FillUIElementsInfo()
        {
            Commands.Add(_btnFaceBook.name, new SimpleActionClickCommand(OnFaceBook));
            Commands.Add(_btnInvite.name, new SimpleActionClickCommand(OnInvite));
        }

        private void OnInvite()
        {
            FaceBookManager.Instance.InviteFriends();
            // Close runs OnClosePopup and removes the popup after InviteFriends returns.
            Close();
        }

        /// <summary>
        /// Sets only the body text and leaves every button as it is.
        /// </summary>
        public void Initialized(string value)
        {
            text.text = value;            
        }
        /// <summary>
        /// Hides the login button; the invite and close buttons keep their current state.
        /// </summary>
        public void Initialized(string valueText, string valueTitle)
        {
            text.text = valueText;
            title.text = valueTitle;
            _btnFaceBook.gameObject.SetActive(false);
        }
        /// <summary>
        /// Hides all three buttons, then shows only the one matching the type. Any other TypePopup
        /// value leaves the popup with no button, close included. BtnClose must be assigned.
        /// </summary>
        public void Initialized(string valueText, string valueTitle, TypePopup type)
        {
            text.text = valueText;
            title.text = valueTitle;
            _btnFaceBook.gameObject.SetActive(false);
            _btnInvite.gameObject.SetActive(false);
            BtnClose.gameObject.SetActive(false);
            switch (type)
            {
                case TypePopup.Facebook:
                    _btnFaceBook.gameObject.SetActive(true);
                    break;
                case TypePopup.Invite:
                    _btnInvite.gameObject.SetActive(true);
                    break;
            }                
        }
        private void OnFaceBook()
        {
            FaceBookManager.Instance.Login();
            Close();
        }
        #endregion
    }
}
