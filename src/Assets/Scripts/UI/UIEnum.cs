/*
 * Button and element identifiers for the UI; button names become command keys through ToString,
 * and TypePopup sits outside the namespace.
 */
namespace Assets.Scripts.UI {
    /// <summary>
    /// Screens register click commands under these member names via ToString(), so renaming a
    /// member changes the string key it is stored under.
    /// </summary>
    public enum UiElementButton {
        BtnClose,
        RiddlesBtn,
        RulesBtn,
        YouTobe,
        FaceBook,
        GooglePlay,
        BtnPlay,
        ArrowUP,
        ArrowDown,
        BtnHint,
        BtnReStep,
        BtnPrevious,
        BtnNext,
        BtnInfo,
        BtnEasy,
        BtnMedium,
        BtnHard,
        BtnGetMore,
        Support,
        StatsBtn,
        BtnInvite,
        Settings
    }

    /// <summary>
    /// Tutorial is the only member with no entry in UiConstants.UiPrefabNames.
    /// </summary>
    public enum UiElementType {
        DarkAlpha,
        PopupNewGame,
        PopupWinLose,
        Pause,
        Tutorial,
        PopupLoadOut,
        PopupHelp,
        PopupCredits,
        PopupOutOfLimit,
        Settings,
        PlayerInfo,
        BuyEnergy,
        RateIt,
        LoadingBar,
        TimeAttention,
        InfoMath,
        FreeGame,
        PopupInfoUpdate,
        PopupSettings


    }
}

/// <summary>
/// Declared in the global namespace, so using it needs no using directive.
/// </summary>
public enum TypePopup {
    Free,
    Facebook,
    Invite
}
