/*
 * Browser fallback for help. showSingleFAQ opens its argument directly as a URL, showConversation
 * opens a fixed contact page and ignores ConfigMap, and getNotificationCount always reports 0.
 */
using System.Collections.Generic;
using Assets.Script.HelpShift;
using Assets.Scripts.HelpShift;
using UnityEngine;

namespace Assets.Scripts.HelpShift
{
    public class HelpShiftWeb : Singleton<HelpShiftWeb>
    {
        #region HelpShift

        public void showSingleFAQ(string id)
        {
            Application.OpenURL(id);
        }

        public void showConversation(Dictionary<string, object> ConfigMap)
        {
            Application.OpenURL("http://studio-support.example/a/chessmess/?contact=1");
        }

        public int getNotificationCount(bool value)
        {
            return 0;
        }

        #endregion
    }
}
