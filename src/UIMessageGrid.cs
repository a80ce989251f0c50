/*
 * Keeps the scrollable move list in step with MatchManager. Each EventMovePiece adds a
 * UIMessageGame row for the latest move, and check and checkmate events mark the most recently
 * added row. A take-back removes every row whose move MatchManager no longer holds. Opening or
 * closing a popup hides or shows the grid.
 */
using System.Linq;
using Assets.Scripts.Class;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.Game.MessageHelper;
using Assets.Scripts.UI.Managers;
using Assets.Scripts.UI;
using UnityEngine;

public class UIMessageGrid : HelpSubscribe
{
    private UIGrid _grid;
    private UIScrollView _scroll;
    /// <summary>
    /// The row added last. AddCheck and AddCheckMat need a move event to have set it first.
    /// </summary>
    private UIMessageGame _item;

    public override void Init()
    {
        _grid = GetComponent<UIGrid>();
        _scroll = GetComponentInParent<UIScrollView>();
    }

    public override void Subscribe()
    {
        MatchManager.Instance.EventMovePiece += AddMessage;
        MatchManager.Instance.EventCheckMove += AddCheck;
        MatchManager.Instance.EventCheckmateMove += AddCheckMat;
        MatchManager.Instance.EventTakeBackMove += RemoveLastMessage;
        UIManager.Instance.PopupOpened += SetView;
        UIManager.Instance.PopupClosed += SetView;
    }

    private void AddCheckMat()
    {
        _item.SetCheckMat();
    }

    private void AddCheck()
    {
        _item.SetCheck();
    }

    private void SetView(UiElementType obj)
    {
        // GetComponents<Transform> returns only the grid's own Transform, so this toggles the
        // whole grid object, which stays hidden while any popup is open.
        foreach (var part in _grid.GetComponents<Transform>())
            part.gameObject.SetActive(!UIManager.Instance.IsOpenedPopups);
    }

    public override void Unsubscribe()
    {
        MatchManager.Instance.EventMovePiece -= AddMessage;
        MatchManager.Instance.EventTakeBackMove -= RemoveLastMessage;
        MatchManager.Instance.EventCheckMove -= AddCheck;
        MatchManager.Instance.EventCheckmateMove -= AddCheckMat;
        UIManager.Instance.PopupOpened -= SetView;
        UIManager.Instance.PopupClosed -= SetView;
    }

    private void RemoveLastMessage()
    {
        var allItem = MatchManager.Instance.GetAllEveryBodyMove();

        // Rows are matched by their MessageOnBoard against the values of MatchManager's full move
        // collection. Every unmatched row is destroyed, so one take-back can remove several rows.
        var listItem = _grid.GetChildList().Select(t => new { t = t, item = t.GetComponent<UIMessageGame>().GetItem() })
            .Where(a => !allItem.ContainsValue(a.item))
            .Select(a => a.t);

        foreach (var lastRemove in listItem)
            NGUITools.Destroy(lastRemove);

        _grid.Reposition();
        _scroll.ResetPosition();
    }

    private void AddMessage()
    {
        var mes = MatchManager.Instance.GetLastEveryBodyMove();
        if (mes == null)
            return;

        // The count is taken after the new move is recorded, so the first move gets 1.
        // UIMessageGame numbers only odd counts.
        var number = MatchManager.Instance.GetAllEveryBodyMove().Count;

        var prefabItem = Instantiate(Resources.Load(Strings.PathMessItem)) as GameObject;
        if (prefabItem == null)
            return;

        prefabItem.name = mes.Move;
        _item = prefabItem.GetComponent<UIMessageGame>();
        _item.Init(number, mes);
        _grid.AddChild(prefabItem.transform);
        prefabItem.transform.localScale = Vector3.one;
        _grid.Reposition();
        _scroll.ResetPosition();
    }
}
