/*
 * Three tab buttons choose the level category shown by the list: History, Free and Other, where
 * Other maps to LevelTargetEnum.Undefined. The choice is stored in PlayerPrefs under "CountPage"
 * as 0, 1 or 2 and restored in Init, which highlights buttons[index]. The buttons array must
 * therefore be ordered History, Free, Other, and the button objects must be named "History",
 * "Free" and "Other" for clicks to change the category.
 */
using System.Linq;
using Assets.Scripts.Class;
using Assets.Scripts.Game.LevelTarget;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Game.Managers;
using UnityEngine;

public class UIRadioButton : HelpSubscribe
{
    private const string CountPage = "CountPage";
    [SerializeField]
    private UISprite[] buttons = null;
    [SerializeField]
    private UIScrollView _scroll = null;
    private int _indexPage;

    public override void Init()
    {
        // A stored value other than 0, 1 or 2 sets no target. A value beyond the array's length
        // throws on the next line. Only the stored button is restyled here, and the others keep
        // their prefab sprite.
        _indexPage = PlayerPrefs.GetInt(UIRadioButton.CountPage, 0);
        buttons[_indexPage].spriteName = "btn_press_riddles";
        switch (_indexPage)
        {
            case 0:
                {
                    Singleton<LevelManager>.Instance.SetNewLevelTarget(LevelTargetEnum.History);
                    break;
                }
            case 1:
                {
                    Singleton<LevelManager>.Instance.SetNewLevelTarget(LevelTargetEnum.Free);
                    break;
                }
            case 2:
                {
                    Singleton<LevelManager>.Instance.SetNewLevelTarget(LevelTargetEnum.Undefined);
                    break;
                }
        }
    }

    public override void Subscribe()
    {
        foreach (var button in buttons)
            UIEventListener.Get(button.gameObject).onClick += OnCheckListener;
    }

    private void OnCheckListener(GameObject go)
    {
        // Forces the pressed visual state on the clicked button.
        go.GetComponent<UIButton>().state = UIButtonColor.State.Pressed;

        // Every button other than the clicked one, compared by object name, gets the normal
        // sprite. A name not matched below only restyles the buttons.
        foreach (var button in buttons)
            button.spriteName = go.name != button.name ? "button-small-9.{62,62,0,0}" : "btn_press_riddles";

        switch (go.name)
        {
            case "Free":
                {
                    Singleton<LevelManager>.Instance.SetNewLevelTarget(LevelTargetEnum.Free);
                    PlayerPrefs.SetInt(UIRadioButton.CountPage, 1);
                    PlayerPrefs.Save();
                    break;
                }

            case "Other":
                {
                    Singleton<LevelManager>.Instance.SetNewLevelTarget(LevelTargetEnum.Undefined);
                    PlayerPrefs.SetInt(UIRadioButton.CountPage, 2);
                    PlayerPrefs.Save();
                    break;
                }
            case "History":
                {
                    Singleton<LevelManager>.Instance.SetNewLevelTarget(LevelTargetEnum.History);
                    PlayerPrefs.SetInt(UIRadioButton.CountPage, 0);
                    PlayerPrefs.Save();
                    break;
                }
        }
        _scroll.ResetPosition();
        Singleton<AudioManager>.Instance.PlayPopupSound();
    }

    public override void Unsubscribe()
    {
        // Null entries in the array are skipped when removing handlers.
        foreach (var button in buttons.Where((UISprite button) => button != null))
            UIEventListener.Get(button.gameObject).onClick -= OnCheckListener;
    }
}
