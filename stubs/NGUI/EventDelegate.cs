// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using System.Collections.Generic;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public static void Add(List<EventDelegate> list, Callback callback)
	{
		list.Add(new EventDelegate(callback));
	}

	/// <summary>Replaces the list's delegates with callback; null leaves it empty.</summary>
	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		if (callback != null) Add(list, callback);
	}

	/// <summary>Runs each delegate, from a copy so callbacks may change the list.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in new List<EventDelegate>(list)) d.mCallback();
	}
}
