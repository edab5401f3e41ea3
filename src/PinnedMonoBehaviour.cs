using UnityEngine;

/// <summary>
/// Base class for a Unity MonoBehaviour that keeps a static reference to its first instance.
/// To hold application-level state.
/// </summary>
public abstract class PinnedMonoBehaviour<T> : MonoBehaviour where T : PinnedMonoBehaviour<T>
{
	// instance is a reference to the current pinned instance
	public static T instance;

	protected void PinInstance()
	{
		// A second live instance is ignored and the first stays pinned. A destroyed first instance
		// tests false, so a new one replaces it.
		if((instance != this) && instance)
		{
			Debug.LogWarning("Multiple instances of " + typeof(T).Name + " found. Ignoring.");
			return;
		}

		instance = (T)this;
	}

	/// <summary>
	/// Make sure that Awake is called on sub-classes of PinnedMonoBehavior, and pin them.
	/// </summary>
	void Awake()
	{
		PinInstance();
	}
}
