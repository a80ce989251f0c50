/*
 * Keeps the registry of open popups and creates, adds, finds and removes them under the scene's
 * UIRoot. A single instance, reached through Instance, owns two things: a list of tracked
 * PopupBase elements in the order they were added, and one shared dark background. The background
 * is created with the first tracked popup that asks for it and destroyed when the list empties.
 * CreateNewUIElement loads a prefab for the requested UiElementType, while AddNewUIElement takes
 * an element that already exists. Both return the open element of a unique type instead of making
 * a second one. RemoveElement destroys a popup, raises PopupClosed and drops the background once
 * no popup is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.UI.Popups;
using Assets.Scripts.UI.RootElements;
using UnityEngine;

namespace Assets.Scripts.UI.Managers
{
    /// <summary>
    ///     Uimanager responsibility to maintain UI.
    ///     This based to create and destroy new popups.
    /// </summary>
    internal class UIManager
    {
        #region Constants

        /// <summary>
        ///     The min ui elements depth diff.
        /// </summary>
        private const int MinUiElementsDepthDiff = 2;

        /// <summary>
        ///     The _ui parent elements.
        /// </summary>
        private readonly List<UIContainerElement> _uiParentElements;

        /// <summary>
        ///     Popup dark alfa background.
        /// </summary>
        private GameObject _darkAlphaObj;

        /// <summary>
        ///     Unique element types that are single instance in system.
        /// </summary>
        private readonly List<UiElementType> _uniqueElementTypes;

        /// <summary>
        /// Created once when the type is initialized. Together with the private constructor, this
        /// makes Instance the only UIManager, so every popup shares one list and one dark
        /// background.
        /// </summary>
        private static readonly UIManager instance = new UIManager();

        #endregion

        #region Ctor

        /// <summary>
        ///     Uimanager hidden constructor.
        /// </summary>
        private UIManager()
        {
            // Holds only PopupBase elements, in the order they were added. Its count decides
            // IsOpenedPopups and when the dark background is destroyed.
            _uiParentElements = new List<UIContainerElement>();
            _uniqueElementTypes = new List<UiElementType>();
            InitUniqueElementTypes();
        }

#endregion

        #region Events

        /// <summary>
        /// Raised with the requested type after each create or add call that gets past the
        /// unique-type check, whether or not an object was made.
        /// </summary>
        public event Action<UiElementType> PopupOpened;
        /// <summary>
        /// Raised by RemoveElement after the popup's object has been destroyed.
        /// </summary>
        public event Action<UiElementType> PopupClosed;

        public bool IsOpenedPopups
        {
            get
            {
                return _uiParentElements.Count > 0;
            }
        }

#endregion

        protected virtual void OnPopupOpened(UiElementType obj)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot leave a null delegate to invoke.
            Action<UiElementType> handler = PopupOpened;
            if (handler != null)
            {
                handler(obj);
            }
        }

        protected virtual void OnPopupClosed(UiElementType obj)
        {
            Action<UiElementType> handler = PopupClosed;
            if (handler != null)
            {
                handler(obj);
            }
        }

        #region Properties
        /// <summary>
        /// uimanager instance.
        /// </summary>
        public static UIManager Instance
        {
            get
            {
                return instance;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     The init unique element types.
        /// </summary>
        private void InitUniqueElementTypes()
        {
            // Pause is the only unique type, so a second request for it returns the pause popup
            // already tracked.
            _uniqueElementTypes.Add(UiElementType.Pause);
        }

        /// <summary>
        ///     The instantiate ui element.
        /// </summary>
        /// <param name="type">
        ///     The type.
        /// </param>
        /// <returns>
        ///     The <see cref="GameObject" />.
        /// </returns>
        private GameObject InstantiateUiElement(UiElementType type)
        {
            try
            {
                // The prefab path is ElementsPrefabsPath followed by the name registered for the
                // type. If the name lookup throws KeyNotFoundException, the method returns null,
                // and a loaded asset that isn't a GameObject also gives null through the as cast.
                return UnityEngine.Object.Instantiate(Resources.Load(UiConstants.ElementsPrefabsPath + UiConstants.UiPrefabNames[type])) as GameObject;
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }

        /// <summary>
        /// Moves every UISprite and UILabel under a new popup above the previous popup's highest
        /// depth, keeping their order relative to each other.
        /// </summary>
        private static void NormalizeNewCreatedPopupDepth(int prevElementMaxDepthValue, GameObject newElementGameObj)
        {
            IncreaseDepthInChildrenByType<UISprite>(newElementGameObj, prevElementMaxDepthValue);
            IncreaseDepthInChildrenByType<UILabel>(newElementGameObj, prevElementMaxDepthValue);
           
        }

        private static void IncreaseDepthInChildrenByType<T>(GameObject gameObj, int prevElementMaxDepthValue) where T : UIWidget
        {
            T[] newElementGameObjectSprite = gameObj.GetComponentsInChildren<T>();
            foreach (T sprite in newElementGameObjectSprite)
            {
                // Example: with a previous maximum of 10 and a sprite at depth 3, the new depth is
                // 10 + 2 + 3 = 15, so the new popup starts two steps above the old top and leaves
                // room for the dark background in between.
                sprite.depth = prevElementMaxDepthValue + UIManager.MinUiElementsDepthDiff + sprite.depth;
            }
        }

        private void NormalizeDarkAlphaObjectDepth(int depthTopLayerObj, int depthPrevLayerObj)
        {
            // Places the background halfway between the two layers using integer division: top 15
            // and previous 10 give 25 / 2 = 12. Needs _darkAlphaObj set and a UISprite in its
            // children.
            _darkAlphaObj.gameObject.GetComponentInChildren<UISprite>().depth = (depthTopLayerObj + depthPrevLayerObj) / 2;
        }

        /// <summary>
        ///     Create new UI element methods.
        /// </summary>
        /// <param name="type">
        ///     The type.
        /// </param>
        /// <typeparam name="T">
        ///     popup object type.
        /// </typeparam>
        /// <returns>
        ///     The <see cref="T" />.
        /// </returns>
        public T CreateNewUIElement<T>(
            UiElementType type, bool addDarkBackground = true, UIContainerElement parent = null) where T : UIContainerElement
        {
            // For a unique type, an element of that type that is already tracked is returned as it
            // is, and this early return raises no PopupOpened event.
            if (_uniqueElementTypes.Contains(type))
            {
                foreach (UIContainerElement uiParentElement in _uiParentElements)
                {
                    if (uiParentElement.Type == type)
                    {
                        return uiParentElement as T;
                    }
                }
            }

            GameObject newElementGameObj = InstantiateUiElement(type);

            if (newElementGameObj != null)
            {
                // Assigning transform.parent keeps the world transform, which can change the local
                // scale under UIRoot. The prefab's local scale is therefore saved here and
                // restored after reparenting.
                Vector3 cachedLocalScale = newElementGameObj.transform.localScale;
                newElementGameObj.transform.parent = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
                newElementGameObj.transform.localScale = cachedLocalScale;
                // The prefab's root must carry a UIContainerElement, since Type is written on it
                // below.
                UIContainerElement elem = newElementGameObj.GetComponent<UIContainerElement>();

                // Only PopupBase elements are tracked. Other container elements are placed under
                // UIRoot but are not counted, found or removed by this manager.
                if (elem is PopupBase)
                {
                    _uiParentElements.Add(elem);
                    // One background serves all popups: the first tracked popup that asks for it
                    // creates it, and later popups leave it alone.
                    if (_darkAlphaObj == null 
                        && addDarkBackground)
                    {
                        _darkAlphaObj = InstantiateUiElement(UiElementType.DarkAlpha);
                        _darkAlphaObj.transform.parent = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
                    }
                }

                // Type is set after creation so the unique-type check, GetLoadingPopup and
                // RemoveElement's event can identify the element.
                elem.Type = type;
            }

            OnPopupOpened(type);
            // Returns the last tracked element cast to T. That is the new popup when it was
            // tracked; otherwise it is whichever popup was added last, or null if the list is
            // empty or that element isn't a T.
            return _uiParentElements.LastOrDefault() as T;
        }

        /// <summary>
        ///     Create new UI element methods.
        /// </summary>
        /// <param name="type">
        ///     The type.
        /// </param>
        /// <typeparam name="T">
        ///     popup object type.
        /// </typeparam>
        /// <returns>
        ///     The <see cref="T" />.
        /// </returns>
        public T AddNewUIElement<T>(
            UiElementType type,
            UIContainerElement elementNewGameObject,
            bool addDarkBackground = true,
             UIContainerElement parent = null) where T : UIContainerElement
        {
            if (_uniqueElementTypes.Contains(type))
            {
                foreach (UIContainerElement uiParentElement in _uiParentElements)
                {
                    if (uiParentElement.Type == type)
                    {
                        return uiParentElement as T;
                    }
                }
            }

            if (elementNewGameObject != null)
            {
                // Scale is saved and restored around reparenting for the same reason as in
                // CreateNewUIElement.
                Vector3 cachedLocalScale = elementNewGameObject.transform.localScale;
                elementNewGameObject.transform.parent = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
                elementNewGameObject.transform.localScale = cachedLocalScale;
                UIContainerElement elem = elementNewGameObject.GetComponent<UIContainerElement>();

                // A LoadingBar element added here is parented but not tracked. It doesn't count as
                // an open popup, doesn't bring the dark background and isn't returned by
                // GetLoadingPopup.
                if (elem is PopupBase && type != UiElementType.LoadingBar)
                {
                    _uiParentElements.Add(elem);
                    if (_darkAlphaObj == null
                        && addDarkBackground)
                    {
                        _darkAlphaObj = InstantiateUiElement(UiElementType.DarkAlpha);
                        _darkAlphaObj.transform.parent = UnityEngine.Object.FindObjectOfType<UIRoot>().transform;
                    }
                }

                elem.Type = type;
            }

            OnPopupOpened(type);
            return _uiParentElements.LastOrDefault() as T;
        }

        /// <summary>
        ///     The get ui element.
        /// </summary>
        /// <typeparam name="T">
        ///     popup element type.
        /// </typeparam>
        /// <returns>
        ///     The <see cref="T" />.
        /// </returns>
        public T GetUiElement<T>() where T : UIContainerElement
        {
            // Returns the earliest tracked element that is a T, or null when there is none.
            return _uiParentElements.FirstOrDefault(f => f is T) as T;
        }

        /// <summary>
        /// Picks the tracked popup whose UIPanel has the greatest depth, so each tracked element
        /// must carry a UIPanel. With depths 5, 8 and 8 the first 8 wins, because only a strictly
        /// greater depth replaces the current pick.
        /// </summary>
        public PopupBase GetTopPopup()
        {
            if (_uiParentElements.Count == 0)
            {
                return null;
            }

            UIContainerElement result = _uiParentElements[0];
            UIPanel node = result.GetComponent<UIPanel>();

            foreach (UIContainerElement element in _uiParentElements)
            {
                UIPanel panel = element.GetComponent<UIPanel>();
                if (panel.depth > node.depth)
                {
                    result = element;
                    node = panel;
                }
            }

            return result as PopupBase;
        }

        /// <summary>
        ///     The remove ui element.
        /// </summary>
        /// <param name="element">
        ///     The element.
        /// </param>
        public void RemoveElement(UIContainerElement element)
        {
            // Non-popup elements are ignored entirely: nothing is destroyed and no event is
            // raised.
            PopupBase popup = element as PopupBase;
            if (popup == null)
            {
                return;
            }

            _uiParentElements.Remove(popup);
            // The object is destroyed and PopupClosed is raised even when the popup wasn't in the
            // list.
            NGUITools.DestroyImmediate(element.gameObject);
            OnPopupClosed(element.Type);

            // The shared background lives only while some popup is tracked, so it goes when the
            // last one is removed.
            if (_uiParentElements.Count == 0
                && _darkAlphaObj != null)
            {
                NGUITools.DestroyImmediate(_darkAlphaObj);
                _darkAlphaObj = null;
            }
        }

        /// <summary>
        /// Only forgets the tracked popups. Their objects and the dark background stay in the
        /// scene, and no PopupClosed event is raised.
        /// </summary>
        public void ClearUIElementCollection()
        {
            _uiParentElements.Clear();
        }

        /// <summary>
        /// Returns the first tracked element with Type LoadingBar as a PopupBase, or null when
        /// there is none.
        /// </summary>
        public PopupBase GetLoadingPopup()
        {
            if(_uiParentElements.FirstOrDefault(f => f.Type == UiElementType.LoadingBar) != null)
            {
                return _uiParentElements.FirstOrDefault(f => f.Type == UiElementType.LoadingBar) as PopupBase;
            }
            return null;
        }

        /// <summary>
        /// Same test as IsOpenedPopups.
        /// </summary>
        public bool HaveUIElements()
        {
            return _uiParentElements.Count > 0;
        }
        #endregion
    }
}
