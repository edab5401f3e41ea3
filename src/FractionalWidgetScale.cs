/*
 * Sizes this object's widget to a fraction of another rect's world size, minus padding on each
 * side. Then, in its first Update only, it asks the nearest parent UITable to reposition and
 * disables itself.
 */
using UnityEngine;

public class FractionalWidgetScale : MonoBehaviour
{
	public UIRect rect;

	public Vector2 scale;

	public Vector2 padding;

	private UIWidget widget;

	[ContextMenu("Execute")]
	private void Start()
	{
		if (rect == null)
		{
			return;
		}

		// worldCorners 0 and 2 are opposite corners, so their difference is the width and height;
		// e.g. 400 by 300 with scale 0.5 and padding (10, 5) gives 180 by 140, and a side that
		// comes out non-positive is left unchanged.
		Vector2 size = ((Vector2)rect.worldCorners[2] - (Vector2)rect.worldCorners[0]);
		size.Scale(scale);
		size -= padding * 2f;

		int width = Mathf.FloorToInt(size.x);
		int height = Mathf.FloorToInt(size.y);
		widget = GetComponent<UIWidget>();
		if (width > 0)
		{
			widget.width = width;
		}
		if (height > 0)
		{
			widget.height = height;
		}
		widget.ResizeCollider();
		widget.MarkAsChanged();
	}

	private void Update()
	{
		UITable parent = NGUITools.FindInParents<UITable>(gameObject);
		if (parent != null)
		{
			parent.Reposition();
		}
		enabled = false;
	}
}
