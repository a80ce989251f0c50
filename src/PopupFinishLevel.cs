/*
 * Abstract base for end-of-level popups. Initialize stores the level number, then updates the
 * target logo, the description and the score label in that order. The description and energy views
 * are left for subclasses to override.
 */
using Assets.Scripts.Game.LevelData;
using Assets.Scripts.Game.LevelTarget;
using Assets.Scripts.Progress.User;
using Assets.Scripts.UI.Popups;
using UnityEngine;

internal abstract class PopupFinishLevel : PopupBase
{
    #region Fields

    [SerializeField]
    protected UILabel _scores;

    [SerializeField]
    protected UILabel _description;

    [SerializeField]
    protected UILabel _energy;

    [SerializeField]
    protected UISprite _levelTargetLogo;

    protected int _levelNumber;

    #endregion

    #region Methods

    public virtual void Initialize(int levelNumber, LevelTargetEnum levelTarget, LevelResult levelResult)
    {
        _levelNumber = levelNumber;
        UpdateLevelTargetLogo(levelTarget);
        UpdateDescription(levelTarget);
        // levelResult must not be null; its score is shown as a plain integer.
        UpdateScoresView(levelResult.GetScore());
    }

    protected virtual void UpdateEnergyView(int dEnergy)
    {
        const string Pattern = "+{0}";
        // For example, an energy change of 5 is shown as +5.
        _energy.text = string.Format(Pattern, dEnergy);
    }
    protected virtual void UpdateDescription(LevelTargetEnum target)
    {
    }

    public void UpdateScoresView(int scores)
    {
        _scores.text = scores.ToString();
    }

    public void UpdateLevelTargetLogo(LevelTargetEnum target)
    {
    }
    #endregion
}
