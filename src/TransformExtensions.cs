using UnityEngine;

public static class TransformExtensions
{
	public static void MakeLocalIdentity(this Transform t)
	{
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}

	/// <summary>
	/// Sets the parent, keeping the local position, rotation and scale.
	/// </summary>
	public static void Reparent(this Transform t, Transform parent)
	{
		Vector3 position = t.localPosition;
		Quaternion rotation = t.localRotation;
		Vector3 scale = t.localScale;

		t.parent = parent;

		t.localPosition = position;
		t.localRotation = rotation;
		t.localScale = scale;
	}
}
