/*
 * Drives the UI in the test world. One test navigates between two registered scenes and records
 * the callbacks each scene receives. The other opens and removes popups through UIManager and
 * checks which popup is on top, that a popup type opens only once, and that a single backdrop
 * exists while any popup is open.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Navigation.Scenes;
using Assets.Scripts.Navigation.Scenes.Menu;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Managers;
using Assets.Scripts.UI.Popups;
using Player;
using UnityEngine;
using Xunit;

namespace ChessGame.Tests
{
    /// <summary>The popup stack and the moves between scenes.</summary>
    public class UiTests : TestWorld
    {
        /// <summary>
        /// A menu scene that writes each navigation callback, with its GameObject name, into a
        /// shared log.
        /// </summary>
        private class RecordingScene : BaseScene
        {
            /// <summary>
            /// It is static, so it outlives each scene instance and has to be cleared at the start
            /// of the test.
            /// </summary>
            public static readonly List<string> Log = new List<string>();

            public override SceneType SceneType
            {
                get { return SceneType.Menu; }
            }

            protected override void BackButtonActions()
            {
            }

            public override void OnNavigatedFrom()
            {
                Log.Add("from " + name);
            }

            public override void OnNavigatedTo(NavigationArgs args)
            {
                Log.Add("to " + name + " " + args.SceneName);
            }
        }

        [Fact]
        public void Navigation_TellsTheSceneLeftAndTheSceneReached()
        {
            RecordingScene.Log.Clear();
            World.RegisterScene("A", () => new GameObject("SceneA").AddComponent<RecordingScene>());
            World.RegisterScene("B", () => new GameObject("SceneB").AddComponent<RecordingScene>());
            NavigationService.Navigate(new MenuNavigationArgs(SceneType.Menu, "A"));
            // Navigation completes on a frame, so one frame runs after each Navigate before the
            // next step.
            World.Frame(0.1f);
            NavigationService.Navigate(new MenuNavigationArgs(SceneType.Menu, "B"));
            World.Frame(0.1f);
            Assert.Equal(new[] { "to SceneA A", "from SceneA", "to SceneB B" }, RecordingScene.Log);
            // Leaving A must destroy its GameObject, not only call OnNavigatedFrom.
            Assert.Null(GameObject.Find("SceneA"));
        }

        [Fact]
        public void Popups_TopByPanelDepth_UniqueTypesOnce_BackdropWhileAnyIsOpen()
        {
            Scenes.Register();
            // Builds the pause popup with a panel depth of 20 when UIManager loads it from this
            // resource path.
            World.RegisterPrefab("Prefabs/UI/Popups/PopupPause", () =>
            {
                var popup = Build.Popup("PopupPause", 20);
                Build.Fill(popup.AddComponent<PopupPause>());
                return popup;
            });
            new GameObject("UI Root").AddComponent<UIRoot>();
            var manager = UIManager.Instance;
            var settings = manager.CreateNewUIElement<PopupSettings>(UiElementType.PopupSettings);
            var free = manager.CreateNewUIElement<PopupFreeGame>(UiElementType.FreeGame);
            // Settings was opened before FreeGame yet is expected on top, so the top popup is not
            // simply the last one opened.
            Assert.Same(settings, manager.GetTopPopup());
            Assert.Single(World.All.Where(o => o.name == "DarkAlpha(Clone)"));

            var pause = manager.CreateNewUIElement<PopupPause>(UiElementType.Pause);
            // A second request for the pause popup returns the open instance instead of building
            // another.
            Assert.Same(pause, manager.CreateNewUIElement<PopupPause>(UiElementType.Pause));
            Assert.Single(World.All.Where(o => o.GetComponent<PopupPause>() != null));

            manager.RemoveElement(pause);
            manager.RemoveElement(settings);
            Assert.Same(free, manager.GetTopPopup());
            Assert.Single(World.All.Where(o => o.name == "DarkAlpha(Clone)"));
            // The backdrop stays until the last popup is removed.
            manager.RemoveElement(free);
            Assert.False(manager.HaveUIElements());
            Assert.Empty(World.All.Where(o => o.name == "DarkAlpha(Clone)"));
        }
    }
}
