// Stand-in for the Helpshift support-desk SDK (Helpshift), not Helpshift's code: it prints what it
// would open and answers the replies waiting for the user (setting PLAYER_SUPPORT_UNREAD, default 0),
// which opening the conversation reads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Helpshift
{
    public class HelpshiftSdk
    {
        private static HelpshiftSdk _instance;
        private int _unread;

        static HelpshiftSdk()
        {
            World.ResetHooks += () => _instance = null;
        }

        private HelpshiftSdk()
        {
            int.TryParse(Environment.GetEnvironmentVariable("PLAYER_SUPPORT_UNREAD"), out _unread);
        }

        public static HelpshiftSdk getInstance()
        {
            return _instance ?? (_instance = new HelpshiftSdk());
        }

        public override string ToString()
        {
            return "support desk stand-in";
        }

        public void install(string apiKey, string domainName, string appId, Dictionary<string, string> config)
        {
            World.Print("[Helpshift] installed for " + domainName + " with " + string.Join(", ", config.Select(p => p.Key + "=" + p.Value)));
        }

        public void showFAQs(Dictionary<string, object> configMap)
        {
            World.Print("[Helpshift] opens the FAQs");
        }

        public void showFAQSection(string sectionPublishId)
        {
            World.Print("[Helpshift] opens FAQ section " + sectionPublishId);
        }

        public void showSingleFAQ(string questionPublishId)
        {
            World.Print("[Helpshift] opens FAQ " + questionPublishId);
        }

        public void showConversation(Dictionary<string, object> configMap)
        {
            World.Print("[Helpshift] opens the conversation");
            _unread = 0;
        }

        /// <summary>
        /// isAsync is ignored and the stored count comes back at once. Helpshift fetches the count
        /// from its desk when isAsync is true.
        /// </summary>
        public int getNotificationCount(bool isAsync)
        {
            return _unread;
        }
    }
}
