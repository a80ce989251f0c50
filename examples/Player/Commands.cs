// Taps and drags as the Unity player delivers them: to the topmost active object of that name with
// an enabled collider; objects outside the UI (no UIRoot above, no widget) only while the main camera is on.
using System.Linq;
using Assets.Scripts.UI.Popups;
using UnityEngine;

namespace Player
{
    internal static class Commands
    {
        private const int DragSteps = 10;

        public static void Click(string name)
        {
            var target = World.All
                .Where(o => o.name == name && o.activeInHierarchy)
                .Where(o => o.GetComponent<BoxCollider>() != null && o.GetComponent<BoxCollider>().enabled)
                .Where(o => o.GetComponentInParent<UIRoot>() != null || o.GetComponent<UIWidget>() != null || Camera.main != null)
                .OrderBy(Layer).LastOrDefault();
            if (target == null)
            {
                World.Print("nothing to tap named " + name);
                return;
            }
            UICamera.Tap(target);
        }

        /// <summary>Popups lie over the scene, the deeper panel on top.</summary>
        private static int Layer(GameObject go)
        {
            var popup = go.GetComponentInParent<PopupBase>();
            return popup == null ? 0 : 1000 + popup.GetComponent<UIPanel>().depth;
        }

        public static void Drag(string name, float dx, float dy)
        {
            var target = World.All.LastOrDefault(o => o.name == name && o.activeInHierarchy);
            var start = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0);
            var step = new Vector2(dx / DragSteps, dy / DragSteps);
            Input.MouseDown(start);
            Program.Frame();
            for (var i = 1; i <= DragSteps; i++)
            {
                Input.mousePosition = start + new Vector3(step.x * i, step.y * i, 0);
                if (target != null)
                    UICamera.Drag(target, step);
                Program.Frame();
            }
            Input.MouseUp(start + new Vector3(dx, dy, 0));
            Program.Frame();
        }
    }
}
