/*
 * Lays out a ring of toggle controls around a hub, lets the user spin the ring by dragging inside
 * an input circle, and settles it onto evenly spaced detents. Awake builds a fixed pool of
 * maxSpokes spokes once. RebuildControls runs from Start, from Show when an instance exists, and
 * from the context menu. It spreads the broker's toggle sinks over as many spokes as make a whole
 * multiple of the sink count, then scales the hub and shelf in. Each Update first lets HandleInput
 * set hub_velocity from the mouse, then decays that velocity or eases hub_angle onto the nearest
 * detent.
 */
using UnityEngine;

public class Wheel : PinnedMonoBehaviour<Wheel> {
	public float radius = 685;
	public float inputRadius = 700;

	public GameObject toggleControlPrefab;

	public int maxSpokes = 40;
	public Transform hubHolder;
	public GameObject shelf;
	GameObject[] spokes;
	WheelToggleControl[] controls;

	GameObject hub_obj;
	Transform hub_transform;

	float hub_velocity;
	float hub_angle;
	float detent_angle;

	/// <summary>
	/// Static so that Show or Hide called before an instance exists still decides whether Awake
	/// leaves the wheel active.
	/// </summary>
	static bool visible = false;

	/// <summary>
	/// Set in Start from UXMetrics; HandleInput compares mouse positions against these in screen
	/// pixels.
	/// </summary>
	float screen_input_radius;
	Vector3 screen_hub_origin;

	static Vector3 out_scale = new Vector3(0.1f, 0.1f, 0.1f);

	bool is_mouse_down = false;
	bool slowing_down = false;
	float last_azimuth = 0f;

	/// <summary>
	/// Easing segment used while slowing_down: hub_angle moves from angle_from to angle_to as
	/// angle_from_time climbs toward angle_to_time.
	/// </summary>
	float angle_from = 0f;
	float angle_to = 0f;
	float angle_from_time = 0;
	float angle_to_time = 0;

	public static void Show() {
		visible = true;

		if (!instance) {
			return;
		}

		instance.gameObject.SetActive(true);
		instance.RebuildControls();
	}

	public static void Hide() {
		visible = false;

		if (instance) {
			instance.gameObject.SetActive(false);
		}
	}

	void Awake() {
		this.PinInstance();

		BuildSpokes();

		gameObject.SetActive(visible);

		InactivityHideUI.on_show_ui += HandleOnShowUI;
	}

	void OnDestroy() {
		InactivityHideUI.on_show_ui -= HandleOnShowUI;
	}

	void HandleOnShowUI(bool show) {
		if (show) {
			AnimateIn();
		} else {
			AnimateOut();
		}
	}

	void Start() {
      UXMetrics uxm = UXMetrics.Find(gameObject);

      screen_input_radius = inputRadius * uxm.screen_from_du;
      screen_hub_origin = uxm.camera.WorldToScreenPoint(hubHolder.position);

      RebuildControls();
	}

	void BuildSpokes() {
		if (hub_obj) {
			Destroy(hub_obj);
		}

		hub_obj = new GameObject("Hub");
		hub_transform = hub_obj.transform;
		hub_transform.Reparent(hubHolder);

		spokes = new GameObject[maxSpokes];
		controls = new WheelToggleControl[maxSpokes];

		for (int i = 0; i < maxSpokes; i++) {
			GameObject spoke_obj = new GameObject("Spoke " + i);
			GameObject toggle_control_obj = (GameObject) Instantiate(toggleControlPrefab);

			Transform spoke_transform = spoke_obj.transform;
			spoke_transform.Reparent(hub_transform);

			Transform toggle_control_transform = toggle_control_obj.transform;
			// Each control sits radius units out along its spoke's local x axis, so rotating the
			// spoke places the control on the ring.
			toggle_control_transform.localPosition = new Vector3(radius, 0, 0);
			toggle_control_transform.Reparent(spoke_transform);

			WheelToggleControl wheel_toggle_control = toggle_control_obj.GetComponent<WheelToggleControl>();

			spokes[i] = spoke_obj;
			controls[i] = wheel_toggle_control;
		}
	}

	[ContextMenu("Rebuild Controls")]
	void RebuildControls() {
		ControlBroker broker = ControlBroker.instance;  
		if (!broker) {
			Debug.Log("No broker...");
			return;
		}

		ToggleControlSink[] sinks = broker.toggleControlSinks;

		// Only a whole multiple of the sink count is used, so the sinks repeat evenly; 40 spokes
		// and 3 sinks give repeats 13 and nvalid 39, leaving one spoke hidden.
		int nsinks = broker.toggleControlSinks.Length;
		int repeats = maxSpokes / nsinks;
		int nvalid = repeats * nsinks;

		// With nvalid 39, detents are about 9.23 degrees apart, the same spacing as the spokes.
		detent_angle = 360f / nvalid;
		int i = 0;

		for (; i < nvalid; i++) {
			GameObject spoke = spokes[i];
			float angle = 360f * i / nvalid;

			spoke.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);

			WheelToggleControl control = controls[i];

			// i % nsinks cycles through the sinks, so spoke i and spoke i + nsinks show the same
			// sink.
			control.Attach(sinks[i % nsinks]);

			spokes[i].SetActive(true);
		}

		for (; i < maxSpokes; i++) {
			spokes[i].SetActive(false);
		}

		hub_transform.localScale = out_scale;

		TweenScale tween = TweenScale.Begin(hub_obj, 0.5f, Vector3.one);
		tween.method = UITweener.Method.EaseInOut;

		shelf.transform.localScale = out_scale;
		tween = TweenScale.Begin(shelf, 0.5f, Vector3.one);
		tween.method = UITweener.Method.EaseInOut;

		// Clearing the motion state starts the rebuilt wheel at rest at angle zero.
		is_mouse_down = false;
		slowing_down = false;
		hub_velocity = 0;
		hub_angle = 0f;
	}

	void AnimateIn() {
		hub_transform.localScale = out_scale;
		TweenScale tween = TweenScale.Begin(hub_obj, 0.5f, Vector3.one);
		tween.method = UITweener.Method.EaseInOut;

		shelf.transform.localScale = out_scale;
		tween = TweenScale.Begin(shelf, 0.5f, Vector3.one);
		tween.method = UITweener.Method.EaseInOut;
	}

	void AnimateOut() {
		TweenScale tween = TweenScale.Begin(hub_obj, 0.5f, out_scale);
		tween.method = UITweener.Method.EaseInOut;
		tween = TweenScale.Begin(shelf, 0.5f, out_scale);
		tween.method = UITweener.Method.EaseInOut;
	}

	void Update() {
		if (hub_transform == null || NavigationController.IsMenuActive()) {
			return;
		}

		HandleInput();

		// Once the wheel is released and turning slower than 15 degrees per second, a single snap
		// is set up; slowing_down keeps it from being set up again each frame.
		float detent_threshold = 15.0f;

		if (!is_mouse_down && !slowing_down && Mathf.Abs(hub_velocity) < detent_threshold) {
			slowing_down = true;

			// Rounds to the nearest detent: with detent 10 and hub_angle 37, index 3 and remainder
			// 0.7 become index 4 and destination 40.
			int detent_index = Mathf.FloorToInt(hub_angle / detent_angle);
			float remainder = Mathf.Repeat(hub_angle, detent_angle) / detent_angle;
			if (remainder > 0.5f) {
				detent_index++;
			}

			float destination = detent_index * detent_angle; 

			angle_from = hub_angle;
			angle_to = destination;
			angle_from_time = 0;
			angle_to_time = .15f;
		} else {
			if (Mathf.Abs(hub_velocity) < 0.1f) {
				hub_velocity = 0.0f;
			} else {
				// Deceleration is proportional to speed: at 100 degrees per second and a 0.02 s
				// frame, the speed falls by 1.6 to 98.4.
				float acceleration_magnitude = Mathf.Abs(hub_velocity) * 0.8f;
				float acceleration = -acceleration_magnitude * Mathf.Sign(hub_velocity);
				hub_velocity += acceleration * Time.deltaTime;
			}
		}

		if (slowing_down) {
			// SmoothStep clamps its t, so after 0.15 s hub_angle rests on the detent until a new
			// drag clears slowing_down.
			hub_angle = Mathf.SmoothStep(angle_from, angle_to, angle_from_time / angle_to_time);
			angle_from_time += Time.deltaTime;
		} else {
			hub_angle += hub_velocity * Time.deltaTime;
		}

		// hub_angle itself is unbounded; only the shown rotation is wrapped into 0 to 360.
		hub_transform.localEulerAngles = new Vector3(0, 0, Mathf.Repeat(hub_angle, 360f));
	}

	void HandleInput() {
		Vector3 mouse_position = Input.mousePosition;
		// displacement points from the mouse to the hub, and the azimuth is wrapped into 0 to 2π;
		// only differences between azimuths are used.
		Vector3 displacement = screen_hub_origin - mouse_position;
		float distance = displacement.magnitude;
		float azimuth = Mathf.Atan2(displacement.y, displacement.x) - (Mathf.PI / 2.0f);

		if (azimuth < 0) {
			azimuth += Mathf.PI * 2.0f;
		}

		// Only a held button inside the input circle drags; the first such frame records the start
		// azimuth and stops any spin, so the wheel does not jump.
		if (Input.GetMouseButton(0) && distance <= screen_input_radius) {
			if (!is_mouse_down) {
				is_mouse_down = true;
				last_azimuth = azimuth;
				hub_velocity = 0f;
			}

			float theta = azimuth - last_azimuth;
			// Across the wrap from 2π to 0 the change is taken the short way round.
			if (theta > Mathf.PI) {
				theta -= Mathf.PI * 2.0f;
			} else if (theta < -Mathf.PI) {
				theta += Mathf.PI * 2.0f;
			}
			// A 0.1 rad change in a 0.02 s frame gives about 286 degrees per second, which Update
			// adds to hub_angle.
			hub_velocity = theta * Mathf.Rad2Deg / Time.deltaTime;
			slowing_down = false;
		} else {
			if (Input.GetMouseButtonUp(0)) {
				// Releasing the button halves the fling speed before it starts to decay.
				hub_velocity = hub_velocity / 2;
			}

			is_mouse_down = false;
		}

		// last_azimuth follows the mouse even when it is not dragging.
		last_azimuth = azimuth;
	}

	/// <summary>
	/// Editor gizmos draw the control ring, the input circle and a line for every possible spoke,
	/// whatever the sink count.
	/// </summary>
	void OnDrawGizmos() {
		if (!hubHolder) {
			return;
		}

		Gizmos.matrix = Matrix4x4.identity;
		Gizmos.color = new Color(0f, .5f, 1f, 0.25f);

		Gizmos.DrawWireSphere(hubHolder.position, radius);
		Gizmos.DrawWireSphere(hubHolder.position, inputRadius);

		Gizmos.color = Color.blue;
		for (int i = 0; i < maxSpokes; i++) {
			Quaternion angle = Quaternion.AngleAxis(360f * i / maxSpokes, Vector3.forward);
			Matrix4x4 orbit = hubHolder.localToWorldMatrix * Matrix4x4.TRS(Vector3.zero, angle, Vector3.one); 

			Vector3 point = orbit.MultiplyPoint3x4(Vector3.right * radius);
			Gizmos.DrawLine(hubHolder.position, point);
		}
	}
}
