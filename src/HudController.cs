/*
 * MonoBehaviour that holds the in-game HUD widgets assigned in the inspector and passes other
 * code's updates to them: energy, damage, score, moves, stars, target logo, background and
 * avatars. Initialize must be called with the level data; it draws the background and avatars,
 * hooks up the pause button and subscribes to gender changes on UserStorage, and OnDestroy removes
 * that subscription. Pressing pause disables the button and opens the pause popup through
 * UIManager, and BlockButtons(false) turns the button back on. It also reports its panel position
 * and size relative to the main camera.
 */
using Assets.Scripts.Game.UI;
using Assets.Scripts.Game.UI.HudElements;
using Assets.Scripts.Game.UI.HudElements.LevelTargetBars;
using Assets.Scripts.Progress.User;
using Assets.Scripts.UI.Managers;

using UnityEngine;

using LevelData = Assets.Scripts.Game.LevelData.LevelData;
using UiElementType = Assets.Scripts.UI.UiElementType;

public class HudController : MonoBehaviour
{

    [SerializeField]
    private UIButton _pauseButton;

    [SerializeField]
    private EnergyBar _energyBar;

    [SerializeField]
    private UISprite _levelTargetLogo;

    [SerializeField]
    private LabelElement _damage;

    [SerializeField]
    private LabelElement _currentScores;

    [SerializeField]
    private LabelElement _moves;

    [SerializeField]
    private UISprite[] _stars;

    [SerializeField]
    private UISprite _background;

    [SerializeField]
    private UISprite _dragonAvatar;

    [SerializeField]
    private UISprite _playerAvatar;

    [SerializeField]
    private UISprite _aiAvatar;

    [SerializeField]
    private HudTimer _timer;

    [SerializeField]
    private GameObject _timerContent;

    [SerializeField]
    private GameObject _movesContent;
    
    #region Properties

    /// <summary>
    /// Assigned by callers; this class does not set it.
    /// </summary>
    public LevelTargetBar LevelTargetBar { get; set; }

    /// <summary>
    /// Exposes the timer so callers can Init and Launch it and subscribe to its events directly.
    /// </summary>
    public HudTimer Timer
    {
        get
        {
            return _timer;
        }
    }

    public Vector3 TargetLogoPosition
    {
        get
        {
            return _levelTargetLogo.transform.position;
        }
    }

    #endregion

    #region EnergyBar Methods

    /// <summary>
    /// Sets the maximum before drawing, so the bar starts full: a max of 100 shows "100/100".
    /// </summary>
    public void InitEnergyBar(int maxEnergy)
    {
        _energyBar.Init(maxEnergy);
        _energyBar.UpdateView(maxEnergy);
    }

    public void UpdateEnergyBar(int value)
    {
        _energyBar.UpdateView(value);
    }

    #endregion

    #region DamageElement Methods

    public void UpdateDamage(int value)
    {
        _damage.UpdateView(value);
    }

    #endregion

    #region CurrentScoresElement Methods

    public void UpdateCurrentScores(int value)
    {
        _currentScores.UpdateView(value);
    }

    #endregion

    #region MovesElement Methods

    public void UpdateMoves(int value)
    {
        _moves.UpdateView(value);
    }

    #endregion

    #region LevelTargetLogo Methods

    public void UpdateLevelTargetLogo(string name)
    {
        _levelTargetLogo.spriteName = name;
    }

    #endregion

    #region Stars Methods

    /// <summary>
    /// Only switches stars on: indexes 0 to n - 1 get the active sprite and the rest keep their
    /// current sprite, so a lower count later dims none. A count above the array length throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void UpdateStars(int activeStarsAmount)
    {
        for (var i = 0; i < activeStarsAmount; i++)
        {
            _stars[i].spriteName = Strings.HudStarActiveName;
        }
    }

    #endregion

    #region Background Methods

    public void UpdateBackground(int locationType)
    {
        _background.spriteName = Strings.GetHudBackgroundSpriteName(locationType);
    }

    public void UpdateAIAvatar(int levelNumber)
    {
        _aiAvatar.spriteName = Strings.GetHudAIAvatarSpriteName(levelNumber);
    }

    /// <summary>
    /// The sprite depends on the gender stored in UserStorage; it is redrawn whenever that gender
    /// changes.
    /// </summary>
    public void UpdateAvatar()
    {
        _playerAvatar.spriteName = Strings.GetHudPlayerAvatarSpriteName(UserStorage.Instance.Gender);
    }

    #endregion

    #region Timer Methods

    public void HideMovesContent()
    {
        _movesContent.SetActive(false);
    }

    public void HideTimerContent()
    {
        _timerContent.SetActive(false);
    }

    #endregion

    #region Initialization

    public void Initialize(LevelData levelData)
    {
        // The level number serves as the key for both the background and the AI avatar.
        var location = levelData.LevelNumber;
        UpdateViewBackGroundLocation(location);
        UpdateAvatar();
        UpdateAIAvatar(location);
        // A handler is added on each call, and this class never removes it.
        _pauseButton.GetComponent<UIEventRaiser>().Click += ShowPausePopup;
        
        // The subscription to the singleton is removed in OnDestroy, so UserStorage stops calling
        // this HUD after it is destroyed.
        UserStorage.Instance.GenderChanged += UserGenderChanged;
    }

    private void OnDestroy()
    {
        UserStorage.Instance.GenderChanged -= UserGenderChanged;
    }

    private void UserGenderChanged()
    {
        UpdateAvatar();
    }

    #endregion

    #region Functions

    private void UpdateViewBackGroundLocation(int location)
    {
        UpdateBackground(location);
    }

    /// <summary>
    /// Disables pause before creating the popup; turning it back on is left to a later
    /// BlockButtons(false).
    /// </summary>
    private void ShowPausePopup(object sender, UIEventArgs e)
    {
        BlockButtons(true);
        UIManager.Instance.CreateNewUIElement<PopupPause>(UiElementType.Pause);
    }

    #endregion

    public void BlockButtons(bool val)
    {
        _pauseButton.isEnabled = !val;
    }

    public Vector3 GetPanelPosition()
    {
        // Divides the local position by the main camera's orthographic size; Camera.main must
        // exist.
        return transform.localPosition / Camera.main.orthographicSize;
    }

    public Vector3 GetRelativePanelSize()
    {
        // Size of the background widget's bounds, measured by NGUIMath in the main camera's
        // transform space.
        return NGUIMath.CalculateRelativeWidgetBounds(Camera.main.transform, _background.transform).size;
    }
}
