/*
 * Shows the latest BPM string from AnimScaleSpeedBPM in a label, starting blank and ignoring the
 * "-1" placeholder; it unsubscribes on destroy so the static event keeps no dead listener.
 */
using UnityEngine;

public class BPMLabel : MonoBehaviour
{
	public UILabel label;

	private void Awake()
	{
		label.text = string.Empty;
		AnimScaleSpeedBPM.onBPMChanged += OnBPMChanged;
	}

	private void OnDestroy()
	{
		AnimScaleSpeedBPM.onBPMChanged -= OnBPMChanged;
	}

	private void OnBPMChanged(string data)
	{
		if (data != "-1") {
			label.text = "BPM: " + data;
		}
	}
}
