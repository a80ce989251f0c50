/*
 * Pause popup showing the player's avatar and name from UserStorage, with buttons to continue,
 * return to the map, open settings and restart. Continue and return to map both go through Close,
 * so they run OnClosePopup. Opening settings leaves without that callback.
 */
using Assets.Scripts.Navigation.Scenes.Game;
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Progress;
using Assets.Scripts.Progress.User;
using Assets.Scripts.Server;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Managers;
using Assets.Scripts.UI.Popups;
using UnityEngine;

/// <summary>
/// UIManager treats Pause as unique, so asking it for another pause popup while this one is tracked
/// returns this instance.
/// </summary>
internal class PopupPause : PopupBase
{
    #region Const

    private const string BoySpriteName = "character_boy";
    private const string GirlSpriteName = "character_girl";
    #endregion

    #region UI

    public UIButton BtnRestartLevel;
    public UIButton BtnReturnToMap;
    public UIButton BtnSettings;
    public UIButton BtnContinueGame;

    public UISprite PlayerSprite;
    public UILabel LabelPlayerName;
    #endregion

    #region UI methods

    protected override void InitUIHandlers()
    {
        base.InitUIHandlers();
        Commands.Add(BtnContinueGame.name, new SimpleActionClickCommand(Close));
        Commands.Add(BtnReturnToMap.name, new SimpleActionClickCommand(LoadMapSceneClickHandler));
        Commands.Add(BtnSettings.name, new SimpleActionClickCommand(OpenSettingsPopup));
        Commands.Add(BtnRestartLevel.name, new SimpleActionClickCommand(RestartLevelClickHandler));
    }

    private void LoadMapSceneClickHandler()
    {
        Close();
    }

    private void RestartLevelClickHandler()
    {
    }

    private bool IsEnergyEnough()
    {
        // Zero or negative energy counts as not enough: 0 gives false and 1 gives true.
        if (UserStorage.Instance.Energy <= 0)
        {
            return false;                
        } 
        return true;
    }

    private void OpenSettingsPopup()
    {
        // Settings is created before this popup leaves the list, so the list isn't empty in
        // between and the shared dark background stays.
        UIManager.Instance.CreateNewUIElement<PopupSettings>(UiElementType.Settings,true,null);
        CloseWithoutEventRaising();
    }

    private void SetAvatar(PlayerGenderType type)
    {
        // Any gender other than Male shows the girl sprite.
        if (type == PlayerGenderType.Male)
        {
            PlayerSprite.spriteName = BoySpriteName;
        }
        else
        {
            PlayerSprite.spriteName = GirlSpriteName;
        }
    }
    #endregion

    protected override void FillUIElementsInfo()
    {
        SetAvatar(UserStorage.Instance.Gender);
        LabelPlayerName.text = UserStorage.Instance.UserName;
    }
}
