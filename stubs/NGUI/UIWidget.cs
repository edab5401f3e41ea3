// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	protected override Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>Fits the collider on this object, if any, to the widget.</summary>
	public void ResizeCollider()
	{
		Collider c = collider;
		if (c == null) return;
		c.center = Vector3.zero;
		c.size = new Vector3(width, height, 0f);
	}

	/// <summary>Nothing is drawn here, so there is no geometry to rebuild.</summary>
	public void MarkAsChanged() { }
}
