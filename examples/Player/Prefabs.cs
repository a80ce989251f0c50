// The prefabs the scripts load with Resources.Load, rebuilt as plain objects with the fields the
// scripts use. Every popup root has a UIPanel, a sprite and a label.
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Constants;
using Assets.Scripts.Game.GameObject;
using Assets.Scripts.UI.LevelList;
using Assets.Scripts.UI.Popups;
using UnityEngine;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// Each registration pairs a Resources path with a function that builds a fresh object for it.
    /// Popups are put together with Build.Popup, so they carry the panel, backdrop and caption.
    /// Their scripts' fields are then set by hand or by Build.Fill.
    /// </summary>
    internal static class Prefabs
    {
        private const string Popups = "Prefabs/UI/Popups/";

        public static void Register()
        {
            World.RegisterPrefab(Popups + "DarkAlpha", () =>
            {
                // The dark overlay is just a sprite. Its name is in Display's plain list, so the
                // show command leaves it out.
                var dark = Node("DarkAlpha");
                dark.AddComponent<UISprite>().spriteName = "dark_alpha";
                return dark;
            });
            World.RegisterPrefab(Popups + "PopupLoadOut", PopupLoadOut);
            World.RegisterPrefab(Popups + "PopupWinLose", PopupWinLose);
            // Popups made by FilledPopup share depth 10, while PopupWinLose (12) and PopupSettings
            // (14) sit higher. Commands.Layer ranks taps inside a PopupBase by its panel depth, so
            // the higher one wins when several are open.
            World.RegisterPrefab(Popups + "PopupInfoMath", () => FilledPopup<PopupInfoMath>("PopupInfoMath", 10));
            World.RegisterPrefab(Popups + "PopupSettings", PopupSettings);
            World.RegisterPrefab(Popups + "PopupFreeGame", () => FilledPopup<PopupFreeGame>("PopupFreeGame", 10));
            World.RegisterPrefab(Popups + "PopupInfoUpDate", () =>
            {
                var popup = FilledPopup<PopupInfoUpdate>("PopupInfoUpDate", 10);
                // The Settings button is added after filling, as a plain child of the popup root.
                Button("Settings", popup);
                return popup;
            });
            World.RegisterPrefab("Prefabs/UI/ListView/UITaskItemPlay", LevelRow);
            World.RegisterPrefab("Prefabs/UI/Stats/UIStatsItem", () => Filled<UIStatsItem>("UIStatsItem"));
            World.RegisterPrefab("Prefabs/UI/Game/UIMoveProgress", () => Filled<UIMessageGame>("UIMoveProgress"));
            World.RegisterPrefab("Prefabs/UI/UIText/UIText", () =>
            {
                var text = Node("UIText");
                text.AddComponent<UIPanel>();
                Fill(text.AddComponent<UIText>());
                return text;
            });
            foreach (var piece in Strings.UriResourceDictionaryPiece)
            {
                // The object takes the path's last segment as its name, so a value "x/y/z" names
                // it "z". On a path with no '/', LastIndexOf returns -1 and the name is the whole
                // string.
                var name = piece.Value.Substring(piece.Value.LastIndexOf('/') + 1);
                World.RegisterPrefab(piece.Value, () =>
                {
                    var go = Node(name);
                    go.AddComponent<MeshRenderer>();
                    go.AddComponent<BaseGameObject>();
                    return go;
                });
            }
            World.RegisterPrefab(Strings.UriResourceDictionaryOtherObject[GameTypeEnum.ChessCell], () =>
            {
                var cell = Node("Cell");
                cell.AddComponent<MeshRenderer>();
                // The cell gets a BoxCollider so Commands.Click can tap it by name; the board
                // below has none.
                cell.AddComponent<BoxCollider>();
                return cell;
            });
            World.RegisterPrefab(Strings.UriResourceDictionaryOtherObject[GameTypeEnum.ChessBoard], () =>
            {
                var board = Node("ChessBoard");
                board.AddComponent<MeshRenderer>();
                return board;
            });
        }

        private static GameObject Filled<T>(string name) where T : Component
        {
            var go = Node(name);
            Fill(go.AddComponent<T>());
            return go;
        }

        private static GameObject FilledPopup<T>(string name, int depth) where T : Component
        {
            var popup = Popup(name, depth);
            var component = popup.AddComponent<T>();
            // BtnClose is set before Fill because Fill skips fields that already hold a live
            // object. The popup therefore keeps this button, named BtnClose under the root, and
            // Fill makes children only for the fields still empty.
            Set(component, "BtnClose", Button("BtnClose", popup));
            Fill(component);
            return popup;
        }

        private static GameObject PopupLoadOut()
        {
            var popup = Popup("PopupLoadOut", 10);
            var loadOut = popup.AddComponent<PopupLoadOut>();
            Set(loadOut, "BtnClose", Button("BtnClose", popup));
            // The play button is named BtnPlay, which is the name a click command uses, while the
            // script reaches it through its _nextLevel field.
            Set(loadOut, "_nextLevel", Button("BtnPlay", popup));
            Fill(loadOut);
            // The star view is built and filled as its own child. Its three sprites are then named
            // and switched off, for the scripts to switch on later.
            Hide(Stars(Fill(Node("UIStar", popup).AddComponent<UIStar>())));
            return popup;
        }

        private static GameObject PopupWinLose()
        {
            var popup = Popup("PopupWinLose", 12);
            var winLose = popup.AddComponent<PopupWinLose>();
            Set(winLose, "BtnClose", Button("BtnClose", popup));
            // PopupWinLose points its _nextLevel field at a button named BtnShare.
            Set(winLose, "_nextLevel", Button("BtnShare", popup));
            Fill(winLose);
            return popup;
        }

        private static GameObject PopupSettings()
        {
            var popup = Popup("PopupSettings", 14);
            // Fill is never called for the settings script: every field it uses is set explicitly.
            // The four piece toggles are passed as a list in Queen, Rook, Bishop, Knight order.
            var settings = popup.AddComponent<PopupSettings>();
            Set(settings, "BtnClose", Button("BtnClose", popup));
            Set(settings, "BtnLogin", Button("FaceBook", popup));
            Set(settings, "_chToggle", new[] { "Queen", "Rook", "Bishop", "Knight" }.Select(n => Child<UIToggle>(n, popup)).ToList());
            Set(settings, "ChMusic", Child<UIToggle>("ChMusic", popup));
            return popup;
        }

        /// <summary>The three star sprites of a star view, named "star".</summary>
        public static UISprite[] Stars(Component view)
        {
            // Get throws MissingFieldException if the view lacks a Star1, Star2 or Star3 field.
            // Those fields must already hold sprites, which Fill provides, before their names are
            // set.
            var stars = new[] { "Star1", "Star2", "Star3" }.Select(n => Get<UISprite>(view, n)).ToArray();
            foreach (var star in stars)
                star.spriteName = "star";
            return stars;
        }

        private static GameObject LevelRow()
        {
            var row = Node("UITaskItemPlay");
            var item = row.AddComponent<LevelItem>();
            var button = Child<UIButton>("Button", row);
            // The button and its label are set before Fill, so Fill leaves both alone, and the
            // label sits under the button rather than under the row.
            Set(item, "_button", button);
            Set(item, "_titleButton", Child<UILabel>("_titleButton", button.gameObject));
            Fill(item);
            // _solvedSprite and starItem exist only because Fill above created them.
            Get<UISprite>(item, "_solvedSprite").spriteName = "solved";
            Hide(Stars(Get<UIStarListItem>(item, "starItem")));
            return row;
        }
    }
}
