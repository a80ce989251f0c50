/*
 * Shows or hides up and down arrow sprites for a UIScrollView according to how far its panel is
 * scrolled, vertically or horizontally. Init measures the panel and the grid's content. Subscribe
 * hooks momentum moves to scroll and popup open or close events to SetScroll, and Unsubscribe
 * removes the same handlers. Scrolling is turned off whenever UIManager reports a top popup.
 */
using System;
using Assets.Scripts.Class;
using Assets.Scripts.UI.Managers;
using Assets.scripts.Constants;
using UnityEngine;

namespace Assets.Scripts.UI.Scroll
{
    [RequireComponent(typeof (UIScrollView))]
    public class UiScrollEvent : HelpSubscribe
    {
        [SerializeField] private UISprite arrowDown;
        [SerializeField] private UISprite arrowUp;
        [SerializeField] private readonly float _rowOrCol = 1;
        [SerializeField] private Orientation _orientation;

        private float _panelDown;
        private float _panelSize;
        private float _panelUp;
        private float _scrollDelta;
        private float _sizeNoScroll;

        private UIGrid _grid;
        private UIScrollView _scroll;

        public override void Init()
        {
            _scroll = gameObject.GetComponent<UIScrollView>();
            _grid = GetComponentInChildren<UIGrid>();
            if (_orientation == Orientation.Vertical)
            {
                _panelSize = GetComponent<UIPanel>().height;
                // This is the content length minus the panel size. For example, 10 children, one
                // per row, 100-unit cells and a 600-unit panel give 1000 - 600 = 400. Half a cell,
                // here 50, becomes the margin used by the arrow tests.
                _scrollDelta = (_grid.GetChildList().Count/_rowOrCol*_grid.cellHeight) - _panelSize;
                _sizeNoScroll = _grid.cellHeight/2;
                _panelDown = Math.Abs(GetComponent<UIPanel>().clipOffset.y);

            }
            else
            {
                _panelSize = GetComponent<UIPanel>().width;
                _scrollDelta = (_grid.GetChildList().Count/_rowOrCol*_grid.cellWidth) - _panelSize;
                _sizeNoScroll = _grid.cellWidth/2;
            }
        }

        /// <summary>
        /// The element type passed by the popup events is ignored; only whether any popup is on top
        /// matters.
        /// </summary>
        private void SetScroll(UiElementType obj)
        {
            _scroll.enabled = UIManager.Instance.GetTopPopup() == null;

        }

        public override void Subscribe()
        {
            if (_scroll != null)
            {
                UIManager.Instance.PopupOpened += SetScroll;
            }
            UIManager.Instance.PopupClosed += SetScroll;
         // This line dereferences _scroll, so Init must have set it before Subscribe runs.
         _scroll.onMomentumMove += scroll;
        }

        private void scroll()
        {
            // The sizes are taken again, since the rows shown may have changed since Awake.
            Init();
            if (_orientation == Orientation.Vertical)
            {
                _panelDown = Math.Abs(GetComponent<UIPanel>().clipOffset.y);
                // With the numbers above, the down arrow hides once the offset passes 400 - 50 =
                // 350.
                arrowDown.enabled = _panelDown > _scrollDelta - _sizeNoScroll ? false : true;

                _panelUp = GetComponent<UIPanel>().clipOffset.y;
                // At the top the tests below show the down arrow; further down it keeps the bottom
                // check above.
                if (_panelUp > 0)
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
                else if (Math.Abs(_panelUp) > _sizeNoScroll)
                {
                    arrowUp.enabled = true;
                }
                else
                {
                    arrowUp.enabled = false;
                    arrowDown.enabled = true;
                }
            }
            else
            {
               
                    _panelDown = Math.Abs(GetComponent<UIPanel>().clipOffset.x);
                    arrowDown.enabled = _panelDown > _scrollDelta - _sizeNoScroll ? false : true;

                    _panelUp = GetComponent<UIPanel>().clipOffset.x;
                    // Horizontally, a positive offset shows the up arrow and hides the down arrow,
                    // the reverse of the vertical branch.
                    if (_panelUp > 0)
                    {
                        arrowUp.enabled = true;
                        arrowDown.enabled = false;
                    }
                    else if (Math.Abs(_panelUp) > _sizeNoScroll)
                    {
                        // Past half a cell from the start, the horizontal branch also shows up and
                        // hides down. Only the first half cell shows the down arrow.
                        arrowUp.enabled = true;
                        arrowDown.enabled = false;
                    }
                    else
                    {
                        arrowUp.enabled = false;
                        arrowDown.enabled = true;
                    }
            }
        }

        public override void Unsubscribe()
        {
            if (_scroll != null)
            {
                UIManager.Instance.PopupOpened -= SetScroll;
            }
            UIManager.Instance.PopupClosed -= SetScroll;
            _scroll.onMomentumMove -= scroll;
        }
    }
}
