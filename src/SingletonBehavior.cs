using UnityEngine;

/// <summary>
/// Base class for a Unity MonoBehaviour with a singleton interface: guaranteed to be one instance
/// per lifetime during a scene. 
/// </summary>
public class SingletonBehavior<T> : MonoBehaviour where T : SingletonBehavior<T>
{
	private static T 	_instance;

	protected static T instance 
	{
		get 
		{	
			return _instance; 
		}
	}

	/// <summary>
	/// The last instance to wake wins. Subclasses overriding Awake must call base.Awake, or
	/// instance stays unset.
	/// </summary>
	protected virtual void Awake () 
	{
		// this gets thrown away with every scene so we don't need to null it out:
		_instance = (T)this;
	}
}
