// The `show` command: the scene, the open popups, each active label, sprite, texture, toggle and
// button, and in the game the board as eight lines of piece letters (capitals white) with the
// camera's state.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.scripts.Constants;
using Assets.Scripts.Game.Manager;
using Assets.Scripts.UI.Popups;
using UnityEngine;

namespace Player
{
    internal static class Display
    {
        /// <summary>
        /// These sprite names are left out of the listing: the sprite Build.Widget gives every
        /// button and toggle, the popup backdrop from Build.Popup, and the DarkAlpha prefab's
        /// sprite. As a result, only sprites that tell objects apart are printed.
        /// </summary>
        private static readonly HashSet<string> PlainSprites = new HashSet<string> { "button", "popup_background", "dark_alpha" };

        public static void Show(TextWriter output)
        {
            output.WriteLine("scene: " + World.CurrentScene);
            // A popup is any active object carrying a PopupBase. Popups are listed by their Type
            // in World.All order, or as "none" when there are none.
            var popups = World.All.Select(o => o.GetComponent<PopupBase>()).Where(p => p != null && p.gameObject.activeInHierarchy).ToList();
            output.WriteLine("popups: " + (popups.Count == 0 ? "none" : string.Join(", ", popups.Select(p => p.Type))));
            // Only active roots are walked, and Walk skips inactive children, so objects switched
            // off by Build.Hide never appear.
            foreach (var root in World.All.Where(o => o.transform.parent == null && o.activeInHierarchy))
                Walk(root, 0, output);
            if (World.CurrentScene == "Game")
                ShowBoard(output);
        }

        /// <summary>
        /// Indentation counts only printed ancestors: an object with nothing to report writes no
        /// line and passes the same depth to its children. For example, UI Root and UiBaseMenu
        /// print nothing, so the menu's Title label appears at depth 0 with no indent.
        /// </summary>
        private static void Walk(GameObject go, int depth, TextWriter output)
        {
            var parts = new List<string>();
            var button = go.GetComponent<UIButton>();
            if (button != null)
                parts.Add("button " + (button.isEnabled ? "enabled" : "disabled"));
            var toggle = go.GetComponent<UIToggle>();
            if (toggle != null)
                parts.Add("toggle " + (toggle.value ? "[x]" : "[ ]"));
            var sprite = go.GetComponent<UISprite>();
            // A disabled sprite is reported as hidden whatever its name. An enabled one is shown
            // only when its name is non-empty and not in PlainSprites.
            if (sprite != null && !sprite.enabled)
                parts.Add("sprite hidden");
            else if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName) && !PlainSprites.Contains(sprite.spriteName))
                parts.Add("sprite [" + sprite.spriteName + "]");
            var texture = go.GetComponent<UITexture>();
            // A disabled texture is not reported at all; an enabled one with no texture shows
            // "none".
            if (texture != null && texture.enabled)
                parts.Add("texture " + (texture.mainTexture == null ? "none" : "[" + texture.mainTexture.name + "]"));
            var label = go.GetComponent<UILabel>();
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                parts.Add("\"" + label.text + "\"");
            if (parts.Count > 0)
                output.WriteLine(new string(' ', depth * 2) + go.name + ": " + string.Join(", ", parts));
            foreach (Transform child in go.transform)
                if (child.gameObject.activeInHierarchy)
                    Walk(child.gameObject, parts.Count > 0 ? depth + 1 : depth, output);
        }

        private static void ShowBoard(TextWriter output)
        {
            // Ranks run from 7 down to 0, so the first rank prints last, just above the file
            // letters. Each cell index is file * 8 + rank, the same numbering Board uses, so file
            // 4 on rank 0 reads cell 32, e1.
            for (var rank = 7; rank >= 0; rank--)
            {
                var line = new char[8];
                for (var file = 0; file < 8; file++)
                    line[file] = Letter((GameCells)(file * 8 + rank));
                output.WriteLine((rank + 1) + " " + new string(line));
            }
            output.WriteLine("  abcdefgh");
            var camera = World.All.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();
            if (camera != null)
            {
                // Atan2(x, z) of the forward vector is the heading about the vertical axis: 0
                // along +z and positive toward +x. The Game scene's camera at (0, 8, -8), looking
                // at the origin, has forward (0, -0.71, 0.71) and reports 0 degrees.
                var f = camera.transform.forward;
                output.WriteLine("camera: " + (camera.orthographic ? "top view" : "perspective") + ", " + (camera.enabled ? "on" : "off")
                                 + ", facing " + Mathf.RoundToInt(System.MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg) + " degrees");
            }
        }

        private static char Letter(GameCells cell)
        {
            try
            {
                var figure = ChessStorageManager.Instance.GetChessFigures(cell);
                if (figure == null)
                    return '.';
                var name = figure.ObjectType.ToString();
                // The letter is the sixth character of the type's name, the first one after a
                // five-letter colour prefix. So a name WhiteQueen gives 'q' and then 'Q'. Names
                // ending in Knight take 'n' so they do not share 'k' with the king.
                var letter = name.EndsWith("Knight") ? 'n' : char.ToLowerInvariant(name[5]);
                return name.StartsWith("White") ? char.ToUpperInvariant(letter) : letter;
            }
            catch (KeyNotFoundException)
            {
                // A cell missing from the storage prints as empty, the same as a cell with no
                // figure on it.
                return '.';
            }
        }
    }
}
