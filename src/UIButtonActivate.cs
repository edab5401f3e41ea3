using UnityEngine;

/// <summary>
/// Simple script that toggles the activation of an object.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick ()
	{
		// Always applies the fixed state, so repeated clicks do not toggle back.
		if (target != null) NGUITools.SetActive(target, state);
	}
}
