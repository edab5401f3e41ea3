/*
 * Exposes whether the host's legacy Animation component is enabled as a toggle, picks iconOn or
 * iconOff to match, and raises ValueChanged only when the setter actually flips the enabled flag.
 */
using System;
using UnityEngine;

public class AnimationToggleControlSink : ToggleControlSink
{
    [SerializeField]
    private string label;

    [SerializeField]
    private string iconOn = "\ue601";

    [SerializeField]
    private string iconOff = string.Empty;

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
            return animation.enabled ? iconOn : iconOff;
        }
    }

    public override bool Value
    {
        get
        {
            return animation.enabled;
        }
        set
        {
            if (animation.enabled != value)
            {
                animation.enabled = value;
                if (ValueChanged != null) ValueChanged(value);
            }
        }
    }
}
