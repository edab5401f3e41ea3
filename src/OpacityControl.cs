/*
 * Slides an opacity slider panel in and out and ties it to the opacity sink of the current
 * ControlBroker. The static sink and visible flag follow that sink: Attach moves the ValueChanged
 * subscription and copies the sink's state and alpha, OnSinkToggled calls UpdateVisibility on a
 * change, and slider moves write back to the sink's alpha. Inactivity hides the panel, and showing
 * the UI again re-reads the sink.
 */
using UnityEngine;

public class OpacityControl : PinnedMonoBehaviour<OpacityControl>
{
    private static OpacityControlSink sink;
    public UISlider slider;
	/// <summary>
	/// Off-screen local position where the panel rests while hidden.
	/// </summary>
	private Vector3 out_position = new Vector3(120, 0, 0);

    private static bool visible = false;

    public static void UpdateVisibility()
    {
        if (!ControlBroker.instance)
        {
            // With no broker there is no sink, so visible becomes false and the panel slides out.
            Attach(null);
        }
        else
        {
            Attach(ControlBroker.instance.opacitySink);
        }
        
        if (!OpacityControl.instance) { return; }

        if (visible)
        {
            // Activated first because AnimateOut deactivates the object when its tween ends, and
            // an inactive object does not animate.
            OpacityControl.instance.gameObject.SetActive(true);
            OpacityControl.instance.AnimateIn();
        }
        else
        {
            OpacityControl.instance.AnimateOut();
        }
    }

    public static void Hide() { if (OpacityControl.instance) { OpacityControl.instance.AnimateOut(); } }

    private void Awake()
    {
        PinInstance();
		transform.localPosition = out_position;

        EventDelegate.Set(slider.onChange, OnSliderChanged);

        // The panel starts active only if an attached sink was already showing.
        this.gameObject.SetActive(visible);

        InactivityHideUI.on_show_ui += HandleOnShowUI;
    }

    private void OnDestroy() {
        InactivityHideUI.on_show_ui -= HandleOnShowUI;
    }

    private void HandleOnShowUI(bool show)
    {
        if (show)
        {
            OpacityControl.UpdateVisibility();
        }

        else
        {
            AnimateOut();
        }
    }

    private void Start()
    {
        if (visible)
        {
            AnimateIn();
        }
    }

    private static void Attach(OpacityControlSink new_sink)
    {
        if (sink != null)
        {
            sink.ValueChanged -= OnSinkToggled;
        }
        
        sink = new_sink;

        if (sink != null)
        {
            sink.ValueChanged += OnSinkToggled;

            visible = sink.Value;

            if (OpacityControl.instance != null)
            {
                OpacityControl.instance.slider.value = sink.alpha;
            }
        }
        else
        {
            visible = false;
        }
    }

    private static void OnSinkToggled(bool new_value)
    {
        // XOR is true only when the sink's state differs from the flag, so repeated events for the
        // same state do nothing.
        if (visible ^ new_value)
        {
            visible = new_value;
            UpdateVisibility();
        }
    }

    private void OnSliderChanged()
    {
        // Unity's bool conversion also treats a destroyed sink as absent.
        if (!sink) { return; }
        sink.alpha = slider.value;
    }

    private void AnimateIn()
    {
        TweenPosition tween = TweenPosition.Begin(this.gameObject, 0.5f, Vector3.zero);
        tween.method = UITweener.Method.EaseInOut;
        tween.steeperCurves = true;
        // The position tween component is reused, so the deactivate callback left by AnimateOut is
        // cleared here; otherwise it would hide the panel after it slides in.
        EventDelegate.Set(tween.onFinished, null);
    }

    private void AnimateOut()
    {
        TweenPosition tween = TweenPosition.Begin(this.gameObject, 0.5f, out_position);
        tween.method = UITweener.Method.EaseInOut;
        tween.steeperCurves = true;
        EventDelegate.Set(tween.onFinished, delegate() {
            this.gameObject.SetActive(false);
        });
    }
}
