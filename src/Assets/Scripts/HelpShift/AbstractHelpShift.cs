/*
 * Declares an abstract MonoBehaviour base for help-desk front ends that implement IHelpShift, and
 * holds a config dictionary for subclasses to fill.
 */
using System.Collections.Generic;
using Assets.Script.HelpShift.Interface;
using UnityEngine;

namespace Assets.Scripts.HelpShift
{
    public abstract class AbstractHelpShift : MonoBehaviour, IHelpShift
    {
        #region Protected

        protected Dictionary<string, object> ConfigMap;

        #endregion


        #region Init

        /// <summary>
        /// The constructor calls Init so ConfigMap is never null when subclass code runs. Calling
        /// Init again replaces the dictionary and drops any entries already added.
        /// </summary>
        protected AbstractHelpShift()
        {
            Init();
        }

        protected void Init()
        {
            ConfigMap = new Dictionary<string, object>();
        }

        #endregion

        #region HelpShift

        public abstract void showFAQs();
        public abstract void showFAQSection(string id);
        public abstract void showSingleFAQ(string id);
        public abstract void showConversation();
        public abstract void sendRegistrationInFB();
        public abstract int getNotificationCount(bool value);
        public abstract bool GetStateConversation();
        public abstract int GetCountNewConversation();
        public abstract void SetMetadata();

        #endregion
    }
}
