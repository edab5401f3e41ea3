// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class UITable : MonoBehaviour
{
	/// <summary>Stacks the active children top to bottom, in child order, by their widget heights.</summary>
	public void Reposition()
	{
		float y = 0f;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (!child.gameObject.activeSelf) continue;
			UIWidget w = child.GetComponent<UIWidget>();
			float h = (w != null) ? w.height : 0f;
			Vector3 pos = child.localPosition;
			pos.y = y - h * 0.5f;
			child.localPosition = pos;
			y -= h;
		}
	}
}
