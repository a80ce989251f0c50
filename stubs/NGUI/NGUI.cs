// Replacement for the NGUI user-interface library, not NGUI's code: the widgets, buttons, toggles,
// grid, scroll view, panel and event listener the game's scripts call, doing their plain work.
// UICamera delivers the player's taps and drags, the part NGUI's own UICamera plays.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int depth;
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public Color gradientBottom = Color.white;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Material material;

    public void MakePixelPerfect()
    {
        if (mainTexture != null)
        {
            width = mainTexture.width;
            height = mainTexture.height;
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled
    }

    public State state;
}

public class UIButton : UIButtonColor
{
    /// <summary>Enabled when the script and its collider are; setting it switches the collider.</summary>
    public bool isEnabled
    {
        get
        {
            var box = GetComponent<BoxCollider>();
            return enabled && (box == null || box.enabled);
        }
        set
        {
            var box = GetComponent<BoxCollider>();
            if (box != null)
                box.enabled = value;
            state = value ? State.Normal : State.Disabled;
        }
    }
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIScrollBar : MonoBehaviour
{
    public float value;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
    public float width = 720f;
    public float height = 500f;
    public Vector2 clipOffset;
}

public class UIRoot : MonoBehaviour
{
}

/// <summary>Lays its children out in cells, one column, top to bottom.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public void AddChild(Transform trans)
    {
        if (trans == null)
            return;
        trans.parent = transform;
        Reposition();
    }

    public List<Transform> GetChildList()
    {
        return transform.Cast<Transform>().ToList();
    }

    public void Reposition()
    {
        var children = GetChildList();
        for (var i = 0; i < children.Count; i++)
            children[i].localPosition = new Vector3(0, -i * cellHeight, 0);
    }
}

/// <summary>A drag moves the panel's clip offset and raises onMomentumMove.</summary>
public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public OnDragNotification onMomentumMove;

    public void ResetPosition()
    {
        var panel = GetComponent<UIPanel>();
        if (panel != null)
            panel.clipOffset = Vector2.zero;
    }

    private void OnDrag(Vector2 delta)
    {
        var panel = GetComponent<UIPanel>();
        if (!enabled || panel == null)
            return;
        panel.clipOffset = panel.clipOffset - delta;
        if (onMomentumMove != null)
            onMomentumMove();
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    private void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }
}

/// <summary>Delivers taps and drags to objects, the part NGUI's input camera plays.</summary>
public static class UICamera
{
    /// <summary>A toggle flips first; then every script of the object hears OnClick.</summary>
    public static void Tap(GameObject go)
    {
        foreach (var toggle in go.GetComponents<UIToggle>())
            if (toggle.enabled)
                toggle.value = !toggle.value;
        go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    public static void Drag(GameObject go, Vector2 delta)
    {
        go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
    }
}

public static class NGUITools
{
    public static float soundVolume = 1f;

    /// <summary>Unparents a game object at once, so a grid no longer counts it, and destroys it at the end of the frame.</summary>
    public static void Destroy(Object obj)
    {
        var go = obj as GameObject ?? (obj as Transform)?.gameObject;
        if (go != null)
            go.transform.parent = null;
        Object.Destroy(go ?? obj);
    }

    public static void DestroyImmediate(Object obj)
    {
        Object.DestroyImmediate(obj);
    }

    public static T AddWidget<T>(GameObject go) where T : UIWidget
    {
        var child = new GameObject(typeof(T).Name);
        child.transform.parent = go.transform;
        return child.AddComponent<T>();
    }
}

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
    {
        var widgets = content.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
            return new Bounds(Vector3.zero, Vector3.zero);
        return new Bounds(content.position - relativeTo.position,
            new Vector3(widgets.Max(w => w.width), widgets.Max(w => w.height), 0));
    }
}
