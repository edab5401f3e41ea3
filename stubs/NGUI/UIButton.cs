// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	bool mEnabled = true;

	/// <summary>A disabled button's collider is off, so it takes no taps.</summary>
	public bool isEnabled
	{
		get { return mEnabled; }
		set
		{
			mEnabled = value;
			Collider c = collider;
			if (c != null) c.enabled = value;
		}
	}
}
