/*
 * Settings popup for the piece rule type, the sounds flag and login. The toggles change only
 * fields, which SaveSettings writes to AppSettings and saves when the popup closes by either path.
 * It listens to FaceBookManager's CompleteAuthorization so the login button hides once logged in.
 * In the Game scene it turns the game camera off while open and back on when closing or destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Constants;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Navigation.Scenes;
using Assets.Scripts.Server;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Popups;
using UnityEngine;

class PopupSettings : PopupBase
{

    #region Inspector accssesable fields

    [SerializeField]
    private UIButton BtnLogin;

    /// <summary>
    /// Piece toggles. SetVisibleToggle finds them by a name containing Queen, Rook, Bishop or
    /// Knight, while OnSelectPiece matches those exact names.
    /// </summary>
    [SerializeField]
    private List<UIToggle> _chToggle;

    /// <summary>
    /// Clicks on this toggle set _isSoundsOn through OnSoundChange, and ChangeSoundsState writes
    /// that flag back into the toggle.
    /// </summary>
    [SerializeField]
    private UIToggle ChMusic;

    #endregion Members

    #region Members

    private bool _isMusicOn;
    private bool _isSoundsOn;
    /// <summary>
    /// Rule type chosen in this popup; it stays in memory until SaveSettings runs.
    /// </summary>
    GameRulesType _gameRulesType;
    
    #endregion

    #region Override methods
    protected override void InitUIHandlers()
    {
        base.InitUIHandlers();
        foreach (UIToggle toggle in _chToggle)
        {
            UIEventListener.Get(toggle.gameObject).onClick += OnSelectPiece;
        }
        UIEventListener.Get(ChMusic.gameObject).onClick += OnSoundChange;

        Commands.Add(UiElementButton.FaceBook.ToString(), new SimpleActionClickCommand(OnLogin));

        // This subscription on a long-lived manager is removed in Close and, for every other way
        // the popup goes, in OnDestroy.
        FaceBookManager.Instance.CompleteAuthorization += SetVisibleButton;

        SetVisibleButton();
        SetVisibleToggle();
    }

    private void SetVisibleButton()
    {
        // The login button is shown only while not logged in; this runs again on each
        // CompleteAuthorization.
        BtnLogin.gameObject.SetActive(!FaceBookManager.Instance.IsLogin());
    }

    private void SetVisibleToggle()
    {
        // All toggles are cleared first, so only the matching one ends up checked.
        foreach (UIToggle ch in _chToggle)
        {
            ch.value = false;
        }
        _gameRulesType = AppSettings.Instance.GameRulesType;
        switch (AppSettings.Instance.GameRulesType)
        {
            case GameRulesType.Queen:
                // Find returns null when no toggle name contains the word, so a toggle must exist
                // for each rule type.
                _chToggle.Find(x => x.name.Contains("Queen")).value = true;                    
                break;
            case GameRulesType.Rook:
                _chToggle.Find(x => x.name.Contains("Rook")).value = true;
                break;
            case GameRulesType.Bishop:
                _chToggle.Find(x => x.name.Contains("Bishop")).value = true;  
                break;
            case GameRulesType.Knight:
                _chToggle.Find(x => x.name.Contains("Knight")).value = true;                      
                break;
            // Any other stored rule type shows Queen as checked.
            default: _chToggle.Find(x => x.name.Contains("Queen")).value = true;                      
                break;
        }

    }

    private void OnLogin()
    {
        Assets.Scripts.Server.FaceBookManager.Instance.Login();
    }

    private void OnSoundChange(GameObject go)
    {
        ChangeSoundsState(go.GetComponent<UIToggle>().value);
    }

    private void OnSelectPiece(GameObject go)
    {
        UIToggle selectToggle = go.GetComponent<UIToggle>();
        // Forces the clicked toggle on and, below, every toggle with a different name off, so the
        // group acts like radio buttons. A name outside the switch still changes the toggles but
        // leaves _gameRulesType as it was.
        selectToggle.value = true;
        switch (go.name)
        {
            case "Queen":
                _gameRulesType = GameRulesType.Queen;
                break;
            case "Rook":
                _gameRulesType = GameRulesType.Rook;
                break;
            case "Bishop":
                _gameRulesType = GameRulesType.Bishop;
                break;
            case "Knight":
                _gameRulesType = GameRulesType.Knight;
                break;
        }
        foreach (UIToggle ch in _chToggle)
        {
            if (ch.name != selectToggle.name)
            {
                ch.value = false;
            }
        }
    }

    protected override void Close()
    {
        // Settings are saved before unsubscribing and removal. The camera is restored only when
        // the current scene is Game.
        SaveSettings();           
        FaceBookManager.Instance.CompleteAuthorization -= SetVisibleButton;
        UIEventListener.Get(ChMusic.gameObject).onClick -= OnSoundChange;
        if (NavigationService.CurrentSceneType == SceneType.Game)
        {
            GameManager.Instance.SetActiveCamera(true);
        }
        base.Close();
    }

    protected override void CloseWithoutEventRaising()
    {
        // Saves like Close, but does not restore the camera itself; OnDestroy does that when the
        // scene is Game.
        SaveSettings();
        base.CloseWithoutEventRaising();
    }

    private void SaveSettings()
    {
        // All three values are written and saved together, so each call stores the whole in-memory
        // state.
        AppSettings.Instance.GameRulesType = _gameRulesType;
        AppSettings.Instance.IsMusicOn = _isMusicOn;
        AppSettings.Instance.IsSoundsOn = _isSoundsOn;
        AppSettings.Instance.Save();
    }

    private void ChangeMusicState()
    {
        // Flip-and-save variant; the bool overloads below only set the field and leave saving to
        // closing.
        _isMusicOn = !_isMusicOn;
        SaveSettings();
    }

    private void ChangeSoundsState()
    {
        _isSoundsOn = !_isSoundsOn;
        SaveSettings();
    }

    private void ChangeMusicState(bool newState)
    {
        _isMusicOn = newState;
    }

    private void ChangeSoundsState(bool newState)
    {
        _isSoundsOn = newState;
        // Keeps the toggle showing the same state as the sounds flag.
        ChMusic.value = newState;
    }

    private void BlockPopup(bool value)
    {
        // Passing true disables every BoxCollider under the popup so its widgets stop taking
        // input; false enables them again.
        BoxCollider[] boxCols = GetComponentsInChildren<BoxCollider>();
        foreach (BoxCollider boxCol in boxCols)
        {
            boxCol.enabled = !value;
        }
    }

    protected override void FillUIElementsInfo()
    {
        if (NavigationService.CurrentSceneType == SceneType.Game)
        {
            GameManager.Instance.SetActiveCamera(false);
        }

        _isMusicOn = AppSettings.Instance.IsMusicOn;
        ChangeMusicState(_isMusicOn);

        _isSoundsOn = AppSettings.Instance.IsSoundsOn;
        // Re-applies the loaded value through the setter so the toggle matches the stored sounds
        // flag.
        ChangeSoundsState(_isSoundsOn);
    }
    protected override void OnDestroy()
    {
        FaceBookManager.Instance.CompleteAuthorization -= SetVisibleButton;
        // The camera restore is repeated here so it also happens when the popup is destroyed
        // without Close.
        if (NavigationService.CurrentSceneType == SceneType.Game)
        {
            GameManager.Instance.SetActiveCamera(true);
        }
    }
    #endregion
}
