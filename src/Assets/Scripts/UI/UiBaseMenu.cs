/*
 * Main menu screen. It registers one click command per menu button, sets the support notification
 * object from the HelpShift count, and opens the update popup while the new-version flag is set.
 * Button presses navigate to other scenes, open popups or external pages, start a Facebook login,
 * and log analytics events. DisableInput and EnableInput are attached to UIManager's PopupOpened
 * and PopupClosed events in FillUIElementsInfo and detached in OnDestroy.
 */
using UnityEngine;
using Assets.Scripts.Analytics;
using Assets.Scripts.HelpShift;
using Assets.Scripts.Navigation.Scenes.Menu;
using Assets.Scripts.Navigation.Scenes.Riddles;
using Assets.Scripts.Navigation.Scenes.Rules;
using Assets.Scripts.Navigation.Scenes.Stats;
using Assets.Scripts.Server;
using Assets.Scripts.UI.Managers;
using Assets.Scripts.UI.Popups;

namespace Assets.Scripts.UI {

    public class UiBaseMenu : UIBase {

        /// <summary>
        /// Active only when the support notification count read at init is above zero; Support
        /// hides it again.
        /// </summary>
        [SerializeField]
        private GameObject _notyfi;

        /// <summary>
        /// Shows the count text; it is left unchanged when the count is zero or below.
        /// </summary>
        [SerializeField]
        private UILabel labelNotyfi;

        /// <summary>
        /// Going back from the menu quits the application rather than navigating to another scene.
        /// </summary>
        protected override void Back() {
            Application.Quit();
        }

        /// <summary>
        /// Base handlers are added first, then one command per menu button, keyed by the enum name
        /// string, for example "RulesBtn".
        /// </summary>
        protected override void InitUIHandlers() {
            base.InitUIHandlers();
            Commands.Add(UiElementButton.RiddlesBtn.ToString(), new SimpleActionClickCommand(Riddles));
            Commands.Add(UiElementButton.RulesBtn.ToString(), new SimpleActionClickCommand(Rules));
            Commands.Add(UiElementButton.Support.ToString(), new SimpleActionClickCommand(Support));
            Commands.Add(UiElementButton.FaceBook.ToString(), new SimpleActionClickCommand(Facebook));
            Commands.Add(UiElementButton.GooglePlay.ToString(), new SimpleActionClickCommand(GooglePlay));
            Commands.Add(UiElementButton.YouTobe.ToString(), new SimpleActionClickCommand(YouTobe));
            Commands.Add(UiElementButton.StatsBtn.ToString(), new SimpleActionClickCommand(OnStatsBtn));
            Commands.Add(UiElementButton.Settings.ToString(), new SimpleActionClickCommand(OnSettingsBtn));

            // The count decides the notification object: 3 makes it active with the label "3",
            // while 0 or a negative value deactivates it.
            int notificationCount = Singleton<HelpShiftManager>.Instance.getNotificationCount(false);
            if (notificationCount > 0) {
                _notyfi.SetActive(true);
                labelNotyfi.text = notificationCount.ToString();
            } else {
                _notyfi.SetActive(false);
            }

            // The update notice is created here on every menu init while IsNewVersion is true, so
            // that flag decides how often it appears.
            if (AppSettings.Instance.IsNewVersion) {
                UIManager.Instance.CreateNewUIElement<PopupInfoUpdate>(UiElementType.PopupInfoUpdate, true);
            }
        }

        private void OnSettingsBtn() {
            UIManager.Instance.CreateNewUIElement<PopupSettings>(UiElementType.PopupSettings, true);
        }

        private void OnStatsBtn() {
            if (Singleton<FaceBookManager>.Instance.IsLogin()) {
                NavigationService.Navigate(new StatsNavigationArgs());
            } else {

                // Without a Facebook login the stats scene is not opened; instead a FreeGame popup
                // is created and given a message, button text and TypePopup.Facebook.
                UIManager.Instance.CreateNewUIElement<PopupFreeGame>(UiElementType.FreeGame, true)
                .Initialized("To use the statistics you need to log in to FaceBook", "Log in to FaceBook", TypePopup.Facebook);
            }
        }

        private void YouTobe() {
            Singleton<AnalyticsManager>.Instance.StartYouTube();
            // The YouTube button logs its own analytics event but then opens support FAQ entry
            // "13".
            Singleton<HelpShiftManager>.Instance.showSingleFAQ("13");
        }

        private void Support() {
            // Hides the notification object before opening the conversation, so it stays hidden
            // until the next menu init reads the count again.
            _notyfi.SetActive(false);
            Singleton<HelpShiftManager>.Instance.showConversation();
        }

        private void Rules() {
            NavigationService.Navigate(new RulesNavigationArgs());
            Singleton<AnalyticsManager>.Instance.StartRules();
        }

        private void Riddles() {
            NavigationService.Navigate(new RiddlesNavigationArgs());
        }

        private void GooglePlay() {
            Singleton<AnalyticsManager>.Instance.StartRateIt();
            string url = "https://play.google.com/store/apps/details?id=com.example.chessgame";
            Application.OpenURL(url);
        }

        private void Facebook() {
            Singleton<AnalyticsManager>.Instance.StartFaceBook();
            // When not logged in, a press only starts the login; the page opens on a later press
            // once the login check passes.
            if (!Singleton<FaceBookManager>.Instance.IsLogin()) {
                Singleton<FaceBookManager>.Instance.Login();
            } else {
                Application.OpenURL("https://www.facebook.com/examplechessgame");
            }
        }

        /// <summary>
        /// OnDestroy removes exactly these two handlers, so the two places must change together, or
        /// a destroyed menu stays subscribed to UIManager.
        /// </summary>
        protected override void FillUIElementsInfo() {
            UIManager.Instance.PopupOpened += DisableInput;
            UIManager.Instance.PopupClosed += EnableInput;
        }

        private void OnDestroy() {
            UIManager.Instance.PopupOpened -= DisableInput;
            UIManager.Instance.PopupClosed -= EnableInput;
        }
    }
}
