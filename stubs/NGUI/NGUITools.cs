// Stand-in for NGUI (UI library): small working replacement, only the members the app calls.
using System.Globalization;
using UnityEngine;

public static class NGUITools
{
	/// <summary>The first live camera that draws the given layer.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Object.FindObjectsOfType<Camera>())
			if ((cam.cullingMask & mask) != 0) return cam;
		return null;
	}

	/// <summary>The component on go or on its nearest parent that has one.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

	/// <summary>The audio device: reports the clip played, with its volume and pitch, on the console.</summary>
	public static void PlaySound(AudioClip clip, float volume, float pitch)
	{
		if (clip == null) return;
		System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
			"PlaySound {0} volume {1} pitch {2}", clip.name, volume, pitch));
	}
}
