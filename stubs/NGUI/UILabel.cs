// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class UILabel : UIWidget
{
	public string text = "";

	public Transform cachedTransform { get { return transform; } }
}
