/*
 * Turns NGUI's OnClick message on this object into a Click event whose UIEventArgs.Info is the
 * game object's name, so handlers can tell sources apart by name.
 */
using System;
using UnityEngine;

public class UIEventRaiser : MonoBehaviour
{
    public event EventHandler<UIEventArgs> Click;

    private void OnClick()
    {
        OnClick(gameObject.name);
    }

    private void OnClick(string info)
    {
        EventHandler<UIEventArgs> handler = Click;
        if (handler != null) handler(this, new UIEventArgs(info));
    }
}

public class UIEventArgs : EventArgs
{
    public UIEventArgs(string info)
    {
        Info = info;
    }

    public string Info { get; private set; }
}
