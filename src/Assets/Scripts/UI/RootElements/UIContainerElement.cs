/*
 * Base for UI screens and popups that routes button clicks to named commands. Awake runs PreInit,
 * then InitUIHandlers, where subclasses fill Commands keyed by button GameObject name. Start
 * attaches a UIEventRaiser to every child that has both a BoxCollider and a UIButton, hooks their
 * Click events to EventWorker, computes the top depth and calls FillUIElementsInfo. OnDestroy
 * unhooks the raisers and drops the command table.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.UI.RootElements
{
    public abstract class UIContainerElement : MonoBehaviour
    {
        /// <summary>
        /// Keyed by the name a UIEventRaiser reports in UIEventArgs.Info. The constructor creates
        /// it empty so InitUIHandlers can Add to it.
        /// </summary>
        protected Dictionary<string, ICommandUI> Commands;

        protected UIContainerElement()
        {
            Commands = new Dictionary<string, ICommandUI>();
        }

        public UiElementType Type { get; set; }
        public int LastDepthValue { get; protected set; }

        private void Subscribe()
        {
            foreach (Transform transform in gameObject.GetComponentsInChildren<Transform>(true))
            {
                if (transform.GetComponent<BoxCollider>() != null && transform.GetComponent<UIButton>() != null)
                {
                    transform.gameObject.AddComponent<UIEventRaiser>();
                }
            }
            foreach (var uiEventRaiser in gameObject.GetComponentsInChildren<UIEventRaiser>(true))
            {
                uiEventRaiser.Click += EventWorker;
            }
        }

        /// <summary>
        /// A click whose name has no command is ignored through the caught KeyNotFoundException.
        /// </summary>
        protected void EventWorker(object sender, UIEventArgs e)
        {
            try
            {
                Commands[e.Info].Execute();
            }
            catch (KeyNotFoundException)
            {
            }
        }

        /// <summary>
        /// Takes the highest depth among active child sprites and labels; for example, sprite
        /// depths 3 and 7 with a label depth of 5 give 7. LINQ Max throws on an empty sequence, so
        /// any element other than a loading bar needs at least one active sprite and one active
        /// label among its children.
        /// </summary>
        protected virtual void CalculateLastDepthValue()
        {
            if (Type == UiElementType.LoadingBar)
                return;

            var spriteDepth = gameObject.GetComponentsInChildren<UISprite>().Max(m => m.depth);
            var textDepth = gameObject.GetComponentsInChildren<UILabel>().Max(m => m.depth);

            LastDepthValue = textDepth > spriteDepth ? textDepth : spriteDepth;
        }

        protected virtual void PreInit()
        {
        }

        protected abstract void InitUIHandlers();
        protected abstract void FillUIElementsInfo();

        protected virtual void Awake()
        {
            PreInit();

            InitUIHandlers();
        }

        protected virtual void Start()
        {
            Subscribe();

            CalculateLastDepthValue();

            FillUIElementsInfo();
        }

        protected virtual void Update()
        {
        }

        protected virtual void OnDestroy()
        {
            Commands = null;

            foreach (var uiEventRaiser in gameObject.GetComponentsInChildren<UIEventRaiser>(true))
            {
                uiEventRaiser.Click -= EventWorker;
            }
        }

        /// <summary>
        /// Enables the BoxCollider on every child that also carries a UIButton; the uiElementType
        /// argument is not used. DisableInput does the same with false.
        /// </summary>
        public virtual void EnableInput(UiElementType uiElementType)
        {
            if (gameObject == null)
                return;
            foreach (Transform transform in gameObject.GetComponentsInChildren<Transform>(true))
            {
                if (transform.GetComponent<BoxCollider>() != null && transform.GetComponent<UIButton>() != null)
                {
                    transform.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }

        public virtual void DisableInput(UiElementType uiElementType)
        {
            if (gameObject == null)
                return;
            foreach (Transform transform in gameObject.GetComponentsInChildren<Transform>(true))
            {
                if (transform.GetComponent<BoxCollider>() != null && transform.GetComponent<UIButton>() != null)
                {
                    transform.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
    }
}
