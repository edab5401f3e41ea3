/*
 * Presents several toggle sinks as one. The first element supplies Label, Icon and Value, so the
 * array must not be empty. Setting Value pushes the new state to every element but raises this
 * sink's ValueChanged only once.
 */
using System;
using UnityEngine;

public class CompositeToggleControlSink : ToggleControlSink
{
    public ToggleControlSink[] sinks;

    public override event Action<bool> ValueChanged;

    public override string Label
    {
        get
        {
            return sinks[0].Label;
        }
    }

    public override string Icon
    {
        get
        {
            return sinks[0].Icon;
        }
    }

    public override bool Value
    {
        get
        {
            return sinks[0].Value;
        }
        set
        {
            if (sinks[0].Value != value)
            {
                for (int i = 0; i < sinks.Length; i++)
                {
                    sinks[i].Value = value;
                }
                if (ValueChanged != null) ValueChanged(value);
            }
        }
    }
}
