/*
 * Popup with a label showing load progress as a percentage; the label can be hidden without
 * closing the popup.
 */
using Assets.Scripts.UI.Popups;

internal class PopupLoadingBar : PopupBase {

    private const string _progressFormat = "{0}%";

    [UnityEngine.SerializeField]
    private UILabel _progressBar;

    #region UI methods

    protected override void FillUIElementsInfo()
    {
    }
    #endregion

    public void SetProgressVisible(bool value)
    {
        _progressBar.gameObject.SetActive(value);
    }

    public void SetProgress(int value)
    {
        // A value of 42 is shown as 42%.
        _progressBar.text = string.Format(_progressFormat, value);
    }
}
