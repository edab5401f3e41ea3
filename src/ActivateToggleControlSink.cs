/*
 * Exposes the host GameObject's own active state as a toggle: Value reads activeSelf, setting it
 * activates or deactivates the object and raises ValueChanged only on a real change, and Icon
 * returns the configured glyph only while the object is active.
 */
using System;
using UnityEngine;

public class ActivateToggleControlSink : ToggleControlSink
{
    [SerializeField]
    private string label;

    [SerializeField]
    private string icon = "\ue601";

    public override event Action<bool> ValueChanged;

    public override string Label
    {
        get
        {
            return label;
        }
    }

    public override string Icon
    {
        get
        {
            return gameObject.activeSelf ? icon : string.Empty;
        }
    }

    public override bool Value
    {
        get
        {
            return gameObject.activeSelf;
        }
        set
        {
            if (gameObject.activeSelf != value)
            {
                gameObject.SetActive(value);
                if (ValueChanged != null) ValueChanged(value);
            }
        }
    }
}
