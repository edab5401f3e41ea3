/*
 * Shows one toggle sink on a wheel spoke. Attach binds a sink and copies its label and icon. A
 * click flips the sink's value and, when a target has been found, logs the new state for
 * analytics. Each late update keeps the control upright and slides and fades the label by the
 * control's place on the ring.
 */
using UnityEngine;

public class WheelToggleControl : MonoBehaviour {
	const float min_angle = 200f;
	const float max_angle = 250f;
	const float angle_range = (max_angle - min_angle);

	public UILabel icon;
	public UILabel label;

	ToggleControlSink sink;

	Transform label_transform;
	float initial_x;

	void Awake() {
		label_transform = label.cachedTransform;
		initial_x = label_transform.localPosition.x;
	}

	void OnDestroy() {
		if (sink != null) {
			sink.ValueChanged -= OnSinkValueChanged;
		}
	}

	public void Attach(ToggleControlSink new_sink) {
		// Unsubscribing from the previous sink keeps a rebuilt wheel from updating this control
		// for a sink it no longer shows.
		if (sink != null) {
			sink.ValueChanged -= OnSinkValueChanged;
		}

		sink = new_sink;
		sink.ValueChanged += OnSinkValueChanged;
		label.text = sink.Label;
		icon.text = sink.Icon;
		icon.alpha = sink.Value ? 1 : 0;
	}

	void OnSinkValueChanged(bool new_value) {
		icon.text = sink.Icon;
	}

	void OnClick() {
		sink.Value = !sink.Value;
		LogSystemToggle ();
	}

	void LogSystemToggle()
	{
		if(ExperienceTrackableEventHandler.currentTargetFound != null)
		{
			string systemNameStr = label.text;
			string targetNameStr = ExperienceTrackableEventHandler.currentTargetFound;
			string acqCountStr = PlayerPrefs.GetInt("TargetAcquisitionCounter").ToString();

			if (sink.Value == true)
			{
				ApplicationManager.analyticsWrapper.LogAnatomySystemOn(systemNameStr, targetNameStr, acqCountStr);
			}
			else if (sink.Value == false)
			{
				ApplicationManager.analyticsWrapper.LogAnatomySystemOff(systemNameStr, targetNameStr, acqCountStr);
			}
		}
	}

	void LateUpdate() {
		transform.rotation = Quaternion.identity;

		// With world rotation reset, the local z angle is the inverse of the spoke's turn; 225
		// degrees gives t 0.5, a label shift of 67.5 and alpha 0.75.
		float azimuth = Mathf.Clamp(transform.localEulerAngles.z, min_angle, max_angle);
		float t = (azimuth - min_angle) / angle_range;

		label_transform.localPosition = new Vector3(initial_x + (135f * t), 0f, 0f);

		float alpha = Mathf.Clamp01(1.0f - t + 0.25f);
		label.alpha = alpha;
		icon.alpha = alpha;
	}
}
