// The scenes and prefabs the Unity player would load, rebuilt as plain objects: each holds the
// components and serialized fields the game's scripts use, under the names the scripts look up.
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Constants;
using Assets.Scripts.Game.GameObject;
using Assets.Scripts.Navigation.Scenes.Game;
using Assets.Scripts.Navigation.Scenes.Menu;
using Assets.Scripts.Navigation.Scenes.Riddles;
using Assets.Scripts.Navigation.Scenes.Rules;
using Assets.Scripts.Navigation.Scenes.Splash;
using Assets.Scripts.Navigation.Scenes.Stats;
using Assets.Scripts.Rules;
using Assets.Scripts.Server;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Buttons;
using Assets.Scripts.UI.LevelList;
using Assets.Scripts.UI.Popups;
using Assets.Scripts.UI.Scroll;
using UnityEngine;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// Each scene builder creates its objects fresh. UI goes under a node with UIRoot, which
    /// Commands.Click treats as UI, while scene scripts and managers sit at the top level.
    /// </summary>
    internal static class Scenes
    {
        /// <summary>
        /// These are the menu buttons. They are built with Build.Button, so each has a collider and
        /// can be tapped by these names.
        /// </summary>
        public static readonly string[] ButtonsOfMenu = { "BtnClose", "RiddlesBtn", "RulesBtn", "Support", "FaceBook", "GooglePlay", "YouTobe", "StatsBtn", "Settings" };

        public static void Register()
        {
            World.RegisterScene("Splash", Splash);
            World.RegisterScene("Menu", Menu);
            World.RegisterScene("Riddles", Riddles);
            World.RegisterScene("Rules", Rules);
            World.RegisterScene("Stats", Stats);
            World.RegisterScene("Game", Game);
            // Prefabs register together with the scenes, so every builder is in place before
            // Program starts Splash.
            Prefabs.Register();
        }

        private static GameObject UiRoot()
        {
            var root = Node("UI Root");
            root.AddComponent<UIRoot>();
            return root;
        }

        private static void Splash()
        {
            // SplashScene and GameSparkManager sit outside the UI root; only the title label is
            // under it.
            Node("SplashScene").AddComponent<SplashScene>();
            Node("GameSparkManager").AddComponent<GameSparkManager>();
            Child<UILabel>("Title", UiRoot()).text = "Chess puzzles";
        }

        private static void Menu()
        {
            Node("MenuScene").AddComponent<MenuScene>();
            var ui = Node("UiBaseMenu", UiRoot());
            var menu = ui.AddComponent<UiBaseMenu>();
            Child<UILabel>("Title", ui).text = "Chess puzzles";
            // The buttons are children of UiBaseMenu but are not assigned to any of its fields.
            foreach (var name in ButtonsOfMenu)
                Button(name, ui);
            // UIPulsarBtn is made with Node, not Widget, so it has no collider and Commands.Click
            // cannot tap it.
            Node("UIPulsarBtn", ui).AddComponent<UIPulsarBtn>();
            // The badge is a plain node holding a label. Both are set on the menu script by hand,
            // since Fill is not called for it.
            var badge = Node("_notyfi", ui);
            Set(menu, "_notyfi", badge);
            Set(menu, "labelNotyfi", Child<UILabel>("labelNotyfi", badge));
        }

        private static void Riddles()
        {
            Node("RiddlesScene").AddComponent<RiddlesScene>();
            var ui = Node("UiBaseRiddles", UiRoot());
            var riddles = ui.AddComponent<UiBaseRiddles>();
            Child<UILabel>("Title", ui).text = "Puzzles";
            Button("BtnClose", ui);
            Button("BtnGetMore", ui);

            // Riddle rows are 150 units tall in the grid. ListView returns the scroll node and
            // hands back the grid and both arrows.
            var scroll = ListView(ui, 150f, out var grid, out var arrowUp, out var arrowDown);
            var scrollEvent = scroll.AddComponent<UiScrollEvent>();
            // The scroll event takes the arrows' sprites, while LevelList below takes the arrow
            // objects themselves.
            Set(scrollEvent, "arrowUp", arrowUp.GetComponent<UISprite>());
            Set(scrollEvent, "arrowDown", arrowDown.GetComponent<UISprite>());
            Set(scrollEvent, "_orientation", Orientation.Vertical);
            var list = grid.AddComponent<LevelList>();
            Set(list, "ArrowUp", arrowUp);
            Set(list, "ArrowDown", arrowDown);
            Set(riddles, "_list", list);

            var tabs = Node("UIRadioButton", ui);
            var radio = tabs.AddComponent<UIRadioButton>();
            // There are three tab buttons. The radio script gets the UISprite that Build.Widget
            // gave each one, in History, Free, Other order.
            Set(radio, "buttons", new[] { "History", "Free", "Other" }.Select(n => Button(n, tabs).GetComponent<UISprite>()).ToArray());
            Set(radio, "_scroll", scroll.GetComponent<UIScrollView>());
            Fill(Node("UIProgressLevel", ui).AddComponent<UIProgressLevel>());
        }

        /// <summary>A scroll view: a clipping panel with a grid inside and the two arrows beside it.</summary>
        private static GameObject ListView(GameObject parent, float cellHeight, out GameObject grid, out GameObject arrowUp, out GameObject arrowDown)
        {
            var scroll = Node("ScrollView", parent);
            // The clipping panel is always 600 high. The callers pass cell heights of 150, 100 and
            // 40.
            scroll.AddComponent<UIPanel>().height = 600f;
            scroll.AddComponent<UIScrollView>();
            grid = Node("Grid", scroll);
            grid.AddComponent<UIGrid>().cellHeight = cellHeight;
            // The arrows are children of the parent, beside the scroll view, so the panel does not
            // clip them.
            arrowUp = Node("ArrowUp", parent);
            arrowUp.AddComponent<UISprite>().spriteName = "arrow_up";
            arrowDown = Node("ArrowDown", parent);
            arrowDown.AddComponent<UISprite>().spriteName = "arrow_down";
            return scroll;
        }

        private static void Rules()
        {
            Node("RulesScene").AddComponent<RulesScene>();
            var ui = Node("UiBaseRules", UiRoot());
            var rules = ui.AddComponent<UiBaseRules>();
            Button("BtnClose", ui);
            Button("BtnPrevious", ui);
            Button("BtnNext", ui);
            // Six boards are named RulesBoard0 to RulesBoard5. Fill never builds arrays, so this
            // one is set by hand before Fill handles the remaining single fields.
            Set(rules, "_RulesBoard", Enumerable.Range(0, 6).Select(i => Node("RulesBoard" + i, ui)).ToArray());
            Fill(rules);
            Node("SwipeManager").AddComponent<SwipeManager>();
            var dots = Node("SwipePoint", ui);
            var swipePoint = dots.AddComponent<SwipePoint>();
            // Six swipe dots are named "0" to "5", one per rules board.
            Set(swipePoint, "_points", Enumerable.Range(0, 6).Select(i => Child<UISprite>(i.ToString(), dots)).ToArray());
        }

        private static void Stats()
        {
            Node("StatsScene").AddComponent<StatsScene>();
            var ui = Node("UiBaseStats", UiRoot());
            var stats = ui.AddComponent<UiBaseStats>();
            Child<UILabel>("Title", ui).text = "Leaderboard";
            Button("BtnClose", ui);
            Button("BtnInvite", ui);
            var scroll = ListView(ui, 100f, out var grid, out var arrowUp, out var arrowDown);
            // The stats script keeps the scroll view. The friend list sits on the grid object
            // itself and keeps the grid and both arrows.
            Set(stats, "scroll", scroll.GetComponent<UIScrollView>());
            var friends = grid.AddComponent<UIFriendList>();
            Set(friends, "_grid", grid.GetComponent<UIGrid>());
            Set(friends, "ArrowUp", arrowUp);
            Set(friends, "ArrowDown", arrowDown);
        }

        private static void Game()
        {
            var scene = Node("GameScene").AddComponent<GameScene>();
            var camera = Node("Main Camera");
            // The MainCamera tag lets Camera.main and Display.ShowBoard find this camera. While
            // Camera.main finds it, Commands.Click also accepts objects outside the UI.
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            // At (0, 8, -8), looking at the origin, the camera points 45 degrees down along +z.
            camera.transform.position = new Vector3(0, 8, -8);
            camera.transform.LookAt(Vector3.zero);

            var root = UiRoot();
            var ui = Node("UIBaseGame", root);
            var game = ui.AddComponent<UIBaseGame>();
            Button("BtnClose", ui);
            Fill(game);
            // Title and Description hang under the UI root, not under UIBaseGame, and are set on
            // the scene script.
            Set(scene, "Title", Child<UILabel>("Title", root));
            Set(scene, "Description", Child<UILabel>("Description", root));

            // The message list gets no arrows: both are discarded.
            var scroll = ListView(root, 40f, out var grid, out _, out _);
            grid.AddComponent<UIMessageGrid>();
            // The game's stars are named but not hidden, unlike the stars in PopupLoadOut.
            Prefabs.Stars(Fill(Node("UIStarGame", root).AddComponent<UIStarGame>()));
        }
    }
}
