/*
 * Stats screen: back returns to the menu, and the invite button asks the Facebook manager to
 * invite friends.
 */
using UnityEngine;
using Assets.Scripts.Navigation.Scenes.Menu;
using Assets.Scripts.Rules;
using Assets.Scripts.Server;

namespace Assets.Scripts.UI {

    public class UiBaseStats : UIBase {
        [SerializeField]
        private UIScrollView scroll;

        protected override void Back() {
            NavigationService.Navigate(new MenuNavigationArgs());
        }

        protected override void InitUIHandlers() {
            base.InitUIHandlers();
            Commands.Add(UiElementButton.BtnInvite.ToString(), new SimpleActionClickCommand(OnBtnInvite));
        }

        private void OnBtnInvite() {
            Singleton<FaceBookManager>.Instance.InviteFriends();

        }

       
        /// <summary>
        /// Left empty, so unlike the menu this screen does not attach handlers to popup open and
        /// close events.
        /// </summary>
        protected override void FillUIElementsInfo() {
        }

    }
}
