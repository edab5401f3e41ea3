/*
 * Switches between two exclusive objects as one toggle: true activates a and deactivates b, false
 * does the reverse, and Value and Icon follow a's active state.
 */
using System;
using UnityEngine;

public class ModeToggleControlSink : ToggleControlSink
{
    public GameObject a;
    public GameObject b;

    [SerializeField]
    private string label;

    [SerializeField]
    private string iconA = "\ue607";

    [SerializeField]
    private string iconB = "\ue608";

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
            return a.activeSelf ? iconA : iconB;
        }
    }

    public override bool Value
    {
        get
        {
            return a.activeSelf;
        }
        set
        {
            // Only a is checked, so a and b must start in opposite states; the setter then keeps
            // them that way and raises ValueChanged only on a change.
            if (a.activeSelf != value)
            {
                a.SetActive(value);
                b.SetActive(!value);
                if (ValueChanged != null) ValueChanged(value);
            }
        }
    }
}
