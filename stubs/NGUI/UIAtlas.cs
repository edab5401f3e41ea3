// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	/// <summary>The atlas whose sprites are used in place of this one's.</summary>
	public UIAtlas replacement;
}
