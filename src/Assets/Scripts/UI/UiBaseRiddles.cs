/*
 * Level list screen. It initialises the list, adds a button command that opens an external store
 * page, and returns to the menu on back. It also attaches input handlers to popup open and close
 * events and removes them in OnDestroy.
 */
using UnityEngine;
using Assets.Scripts.Navigation.Scenes.Menu;
using Assets.Scripts.UI.LevelList;
using Assets.Scripts.UI.Managers;


namespace Assets.Scripts.UI {

    public class UiBaseRiddles : UIBase {

        [SerializeField]
        private LevelList.LevelList _list;

        protected override void Back() {
            NavigationService.Navigate(new MenuNavigationArgs());
        }

        /// <summary>
        /// Unlike the menu, this screen adds its button command here rather than in InitUIHandlers.
        /// </summary>
        protected override void FillUIElementsInfo() {
            _list.Initialize();
            Commands.Add(UiElementButton.BtnGetMore.ToString(), new SimpleActionClickCommand(OnMore));

            UIManager.Instance.PopupOpened += DisableInput;
            UIManager.Instance.PopupClosed += EnableInput;
        }

        private void OnMore() {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
        }

        private void OnDestroy() {
            UIManager.Instance.PopupOpened -= DisableInput;
            UIManager.Instance.PopupClosed -= EnableInput;
        }
    }
}
