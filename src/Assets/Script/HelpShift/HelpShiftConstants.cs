/*
 * Supplies the Helpshift key, domain and app identifier as fixed strings from static methods.
 * HelpShiftManager.Init passes all three to the SDK install call.
 */
using UnityEngine;

namespace Assets.Script.HelpShift
{
    public class HelpShiftConstants : MonoBehaviour
    {
        public static string API_KEY()
        {
            return "YOUR_HELPSHIFT_API_KEY";
        }

        public static string DOMAIN()
        {
            return "studio-support.example";
        }

        /// <summary>
        /// Application Identifier
        /// </summary>
        /// <returns>
        /// Return The Application Identifier.
        /// </returns>
        public static string APP_ID()
        {
            return "YOUR_HELPSHIFT_APP_ID";
        }
    }
}
