/*
 * Base for popup elements: it wires an optional close button, keeps a parent reference and routes
 * every close through UIManager.Instance.RemoveElement. Close runs the OnClosePopup callback first
 * and then removes the popup. CloseWithoutEventRaising removes it without the callback, though the
 * manager still raises its own PopupClosed event.
 */
using System;
using Assets.Scripts.UI.Managers;
using Assets.Scripts.UI.RootElements;
using UnityEngine;

namespace Assets.Scripts.UI.Popups
{
    /// <summary>
    ///     Popup base class.
    /// </summary>
    internal abstract class PopupBase : UIContainerElement
    {
        #region Fields

        /// <summary>
        /// Optional; when assigned, InitUIHandlers binds it to Close.
        /// </summary>
        public UIButton BtnClose;

        public Action OnClosePopup;

        #endregion

        #region Properties

        /// <summary>
        ///     Gets or sets parent.
        /// </summary>
        public UIContainerElement Parent { get; protected set; }

        #endregion

        #region Methods

        /// <summary>
        ///     The init.
        /// </summary>
        /// <param name="parent">
        ///     The parent.
        /// </param>
        public void Init(UIContainerElement parent)
        {
            Parent = parent;
        }

        protected override void InitUIHandlers()
        {
            if (BtnClose != null)
            {
                // The command is keyed by the button's GameObject name, and the popup sound plays
                // only for popups that have a close button.
                Commands.Add(BtnClose.name, new SimpleActionClickCommand(Close));
                Singleton<Assets.Scripts.Game.Managers.AudioManager>.Instance.PlayPopupSound();
            }
        }

        /// <summary>
        ///     The close.
        /// </summary>
        protected virtual void Close()
        {
            if (OnClosePopup != null)
            {
                OnClosePopup();
            }

            UIManager.Instance.RemoveElement(this);
        }

        protected virtual void CloseWithoutEventRaising()
        {
            UIManager.Instance.RemoveElement(this);
        }

        #endregion
    }
}
