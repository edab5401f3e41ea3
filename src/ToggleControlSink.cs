/*
 * Defines the toggle contract of a label, an icon, a boolean Value and a ValueChanged event; every
 * implementation here raises the event only when Value actually changes.
 */
using UnityEngine;
using System;

public abstract class ToggleControlSink : MonoBehaviour
{
	public abstract event Action<bool> ValueChanged;
	public abstract string Label { get; }
	public abstract string Icon { get; }
	public abstract bool Value { get; set; }
}
