/*
 * Polls Escape each frame unless paused. If any UI elements are open, it closes the topmost popup;
 * otherwise it invokes BackButtonAction, which scenes subscribe to.
 */
using Assets.Scripts.UI;
using Assets.Scripts.UI.Managers;
using Assets.Scripts.UI.Popups;
using System;
using UnityEngine;

namespace Assets.Scripts.Navigation
{
    class BackButtonManager : Singleton<BackButtonManager>
    {
        private BackButtonManager() { }

        private bool _pause;

        public void SetPause(bool value)
        {
            _pause = value;
        }

        public Action BackButtonAction;

        private void Update()
        {
            // SetPause(true) suspends all Escape handling until it is set back to false.
            if (_pause) return;

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (UIManager.Instance.HaveUIElements())
                {
                    PopupBase top = UIManager.Instance.GetTopPopup();
                    // A loading bar or tutorial on top blocks the key completely: nothing is
                    // closed and BackButtonAction is not invoked.
                    if(top != null && top.Type != UiElementType.LoadingBar && top.Type != UiElementType.Tutorial)
                    UIManager.Instance.RemoveElement(top);
                }
                else if(BackButtonAction != null)
                {
                    BackButtonAction.Invoke();
                }
                    
            }
        }
    }
}
