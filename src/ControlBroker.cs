/*
 * Publishes the enabled broker's toggle sinks and opacity sink, filling them from components on
 * the same object when none are assigned; OpacityControl reads opacitySink from the current
 * instance.
 */
using UnityEngine;

public class ControlBroker : PinnedMonoBehaviour<ControlBroker>
{
	public ToggleControlSink[] toggleControlSinks;
	public OpacityControlSink opacitySink;

	private void Awake()
	{
		if (toggleControlSinks == null || toggleControlSinks.Length == 0)
		{
			toggleControlSinks = GetComponents<ToggleControlSink>();
		}
		if (opacitySink == null)
		{
			opacitySink = GetComponent<OpacityControlSink>();
		}
	}

	private void OnEnable()
	{
		instance = this;
	}

	private void OnDisable()
	{
		// Clears the shared instance only if another enabled broker has not already replaced it.
		if (instance == this)
		{
			instance = null;
		}
	}
}
