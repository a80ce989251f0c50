/*
 * Wraps the Helpshift SDK as a singleton. Init fetches the SDK instance and, if one is found,
 * installs it with the values from HelpShiftConstants and an in-app notification option. Each show
 * method forwards to the SDK only when that instance exists, so calls made before Init, or after a
 * failed lookup, do nothing. getNotificationCount returns 0 without the SDK.
 */
using System;
using Assets.Script.HelpShift;
using Assets.Scripts.HelpShift;
using Helpshift;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.HelpShift
{
    public class HelpShiftManager : Singleton<HelpShiftManager>, Assets.Script.HelpShift.Interface.IHelpShift
    {
        public event Action ChangeConversation;

        #region Protected

        private Helpshift.HelpshiftSdk _help;

        #endregion

        #region Public

        private Dictionary<string, object> ConfigMap { get; set; }

        #endregion

        #region Init

        public override void Init()
        {
            ConfigMap = new Dictionary<string, object>();

            _help = HelpshiftSdk.getInstance();
            if (_help == null)
            {
                // Returning here skips install and leaves _help null, which turns every later show
                // call into a no-op.
                Debug.LogError("HelpshiftSdk == null!");
                return;
            }
            Debug.Log("HelpshiftSdk == " + _help);

            SetMetadata();

            // The install options are built after SetMetadata and passed to install with the
            // constants.
            ConfigHelpShift = new Dictionary<string, string>();
            ConfigHelpShift.Add("enableInAppNotification", "yes");

            _help.install(HelpShiftConstants.API_KEY(), HelpShiftConstants.DOMAIN(), HelpShiftConstants.APP_ID(), ConfigHelpShift);
        }

        private Dictionary<string, string> ConfigHelpShift { get; set; }

        #endregion

        #region HelpShift

        public void showFAQs()
        {
            // The FAQ screen and the conversation screen both receive the shared ConfigMap. Without
            // an SDK instance the screens are not opened.
            if (_help != null)
                _help.showFAQs(ConfigMap);
        }

        public void showFAQSection(string id)
        {
            if (_help != null)
                _help.showFAQSection(id);
        }

        public void showSingleFAQ(string id)
        {
            if (_help != null)
                _help.showSingleFAQ(id);
        }

        public void showConversation()
        {
            if (_help != null)
                _help.showConversation(ConfigMap);
        }

        public void sendRegistrationInFB()
        {
        }

        public int getNotificationCount(bool value)
        {
            // The bool argument is ignored and the SDK is always queried with false.
            return _help != null ? _help.getNotificationCount(false) : 0;
        }

        public void SetMetadata()
        {
        }

        private void changeUserData()
        {

        }

        private void OnChangeConversation()
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // subscriber list.
            Action handler = ChangeConversation;
            if (handler != null) handler();
        }
        #endregion
    }
}
