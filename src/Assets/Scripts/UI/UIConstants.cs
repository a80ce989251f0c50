/*
 * Lookup tables from UI element kinds and message kinds to prefab paths, plus a shared folder
 * prefix. Both tables are public static fields that are not readonly. They are built once when the
 * type initialises, so every caller sees the same instances, and any code can add, replace or
 * remove entries for all other users.
 */
using Assets.scripts.Constants;
using System.Collections.Generic;

namespace Assets.Scripts.UI {
    internal static class UiConstants {
        /// <summary>
        /// The prefix ends in a slash, and none of the table values start with it; appending the
        /// Pause entry to it gives Prefabs/UI/Popups/PopupPause.
        /// </summary>
        public const string ElementsPrefabsPath = "Prefabs/UI/";

        /// <summary>
        /// Covers every UiElementType except Tutorial, so indexing with Tutorial throws
        /// KeyNotFoundException, while TryGetValue returns false. Settings and PopupSettings share
        /// Popups/PopupSettings, so both kinds map to one prefab path. The initializer calls Add
        /// for each pair, so a repeated key would throw during type initialisation and leave the
        /// whole class unusable.
        /// </summary>
        public static Dictionary<UiElementType, string> UiPrefabNames = new Dictionary<UiElementType, string> {
                                                                                                                         { UiElementType.DarkAlpha, "Popups/DarkAlpha" },
                                                                                                                         { UiElementType.PopupNewGame, "Popups/PopupNewGame" },
                                                                                                                         { UiElementType.Pause, "Popups/PopupPause" },
                                                                                                                         { UiElementType.PopupWinLose, "Popups/PopupWinLose" },
                                                                                                                         { UiElementType.PopupOutOfLimit, "Popups/PopupOutOfLimit" },
                                                                                                                         { UiElementType.PopupLoadOut, "Popups/PopupLoadOut" },
                                                                                                                         { UiElementType.PopupHelp, "Popups/PopupHelp" },
                                                                                                                         { UiElementType.PopupCredits, "Popups/PopupCredits" },
                                                                                                                         { UiElementType.Settings, "Popups/PopupSettings" },
                                                                                                                         { UiElementType.PlayerInfo, "Popups/PopupPlayerInfo" },
                                                                                                                         { UiElementType.BuyEnergy, "Popups/PopupBuyEnergy" },
                                                                                                                         { UiElementType.RateIt, "Popups/PopupRateIt" },
                                                                                                                         { UiElementType.LoadingBar, "Popups/PopupLoadingBar" },
                                                                                                                         { UiElementType.TimeAttention, "Popups/PopupTimeAttention" },
                                                                                                                         { UiElementType.InfoMath, "Popups/PopupInfoMath" },
                                                                                                                         { UiElementType.FreeGame, "Popups/PopupFreeGame" },
                                                                                                                         {UiElementType.PopupInfoUpdate,"Popups/PopupInfoUpDate"},
                                                                                                                         {UiElementType.PopupSettings,"Popups/PopupSettings"}
                                                                                                                     };

        /// <summary>
        /// All four MessType values map to the same UIText/UIText path, so the message kind does
        /// not change which prefab path is returned; a new MessType member needs its own entry
        /// here, or indexing with it throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<MessType, string> UiPrefabTextNames = new Dictionary<MessType, string> {
                                                                                                                      { MessType.Check, "UIText/UIText" },
                                                                                                                      { MessType.CheckmateLose, "UIText/UIText" },
                                                                                                                      { MessType.CheckmateWin,  "UIText/UIText"},
                                                                                                                      {MessType.Pat, "UIText/UIText"}
                                                                                                                  };
    }
}
