/*
 * Base for full screens that maps the close button, by its UiElementButton name, to the abstract
 * Back action and fills in nothing extra.
 */
using Assets.Scripts.Navigation;
using Assets.Scripts.Navigation.Scenes.Riddles;
using Assets.Scripts.UI;
using Assets.Scripts.UI.RootElements;

public abstract class UIBase : UIContainerElement
{
    protected UIBase()
    {
    }

    protected override void InitUIHandlers()
    {
        //commands
        Commands.Add(UiElementButton.BtnClose.ToString(), new SimpleActionClickCommand(Back));
    }

    protected abstract void Back();

    protected override void FillUIElementsInfo()
    {
    }
}
