// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public virtual float alpha { get; set; }

	/// <summary>Size in local units, centred on the transform.</summary>
	protected virtual Vector2 localSize { get { return Vector2.zero; } }

	/// <summary>Bottom-left, top-left, top-right, bottom-right, in world space.</summary>
	public Vector3[] worldCorners
	{
		get
		{
			Vector2 h = localSize * 0.5f;
			return new Vector3[] {
				transform.TransformPoint(new Vector3(-h.x, -h.y, 0f)),
				transform.TransformPoint(new Vector3(-h.x, h.y, 0f)),
				transform.TransformPoint(new Vector3(h.x, h.y, 0f)),
				transform.TransformPoint(new Vector3(h.x, -h.y, 0f)),
			};
		}
	}
}
