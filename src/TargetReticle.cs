/*
 * Animates two corner indicators that sweep in while no target is tracked and sweep out once one
 * is found. The static OnTrackingFound and OnTrackingLost record a desired mode and step the
 * scene's instance. UpdateMode advances the cycle LeftAcquire, EnterAcquire, Acquire, LeaveAcquire
 * toward desired_mode. Each moving stage starts two tweens, and tweens_pending makes the next
 * stage wait until both finish.
 */
using UnityEngine;

public class TargetReticle : SingletonBehavior<TargetReticle>
{
    // the left and right L7 indicators
    public GameObject l7_left;
    public GameObject l7_right;
    private Vector3 initial_l7_left_position;
    private Vector3 initial_l7_right_position;
    Vector2 extent;
    enum Mode { EnterAcquire, Acquire, LeaveAcquire, LeftAcquire };
    /// <summary>
    /// Both start in LeftAcquire, the hidden state; Start then picks the desired mode from the
    /// static tracked flag.
    /// </summary>
    Mode mode = Mode.LeftAcquire;
    Mode desired_mode = Mode.LeftAcquire;
    int tweens_pending;

    /// <summary>
    /// It is static so that a find or loss reported before the instance exists is still honoured in
    /// Start.
    /// </summary>
    static bool tracked = false;

    public static void OnTrackingFound()
    {
        tracked = true;
        if (instance)
        {
            instance.desired_mode = Mode.LeftAcquire;
            // Only the stable states react at once; during a transition desired_mode is just
            // stored, and FinishEnteringMode's UpdateMode call picks it up.
            if ((instance.mode == Mode.Acquire) || (instance.mode == Mode.LeftAcquire))
            {
                instance.CancelInvoke();
                instance.UpdateMode();
            }
        }
    }

    public static void OnTrackingLost()
    {
        tracked = false;
        if (instance)
        {
            instance.desired_mode = Mode.Acquire;
            if ((instance.mode == Mode.Acquire) || (instance.mode == Mode.LeftAcquire))
            { 
                instance.CancelInvoke();
                // The loss is acted on after one second, and a find within that second cancels the
                // invoke, so brief dropouts replay nothing.
                instance.Invoke("UpdateMode", 1f);
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
        initial_l7_left_position = l7_left.transform.localPosition;
        initial_l7_right_position = l7_right.transform.localPosition;
        
        UXMetrics metrics = UXMetrics.Find(gameObject);
            // Half the metrics size, so extent is the distance from the center to each edge.
            extent = new Vector2(metrics.width, metrics.height) * 0.5f;
    }

    void Start()
    {
        l7_left.GetComponentInChildren<UIWidget>().alpha = 0;
        l7_right.GetComponentInChildren<UIWidget>().alpha = 0;
        instance.desired_mode = tracked ? Mode.LeftAcquire : Mode.Acquire;
        instance.CancelInvoke();

        UpdateMode();
    }

    void UpdateMode()
    {
        // Each call moves at most one state; any other pair, such as Acquire with Acquire desired,
        // leaves the mode unchanged.
        if ((mode == Mode.LeftAcquire) && (desired_mode == Mode.Acquire))
        {
            mode = Mode.EnterAcquire;
            EnterAcquireMode();
        }
        else if ((mode == Mode.EnterAcquire) && (desired_mode == Mode.Acquire))
        {
            mode = Mode.Acquire;
        }
        else if ((mode == Mode.Acquire) && (desired_mode == Mode.LeftAcquire))
        {
            mode = Mode.LeaveAcquire;
            LeaveAcquireMode();
        }
        else if ((mode == Mode.LeaveAcquire) && (desired_mode == Mode.LeftAcquire))
        {
            mode = Mode.LeftAcquire;
        }
    }

    void EnterAcquireMode()
    {
        // Both fade tweens call EnterAcquireModeStage2, and the count lets only the second
        // callback continue.
        tweens_pending = 2;
        l7_left.GetComponentInChildren<UIWidget>().alpha = 0;
        l7_left.transform.localPosition = initial_l7_left_position;
        {
            TweenColor tween = TweenColor.Begin(l7_left, 0.4f, Color.white);
            tween.method = UITweener.Method.EaseInOut;
            tween.steeperCurves = true;
            EventDelegate.Set(tween.onFinished, () => EnterAcquireModeStage2());
        }

        l7_right.GetComponentInChildren<UIWidget>().alpha = 0;
        l7_right.transform.localPosition = initial_l7_right_position;
        {
            TweenColor tween = TweenColor.Begin(l7_right, 0.4f, Color.white);
            tween.method = UITweener.Method.EaseInOut;
            tween.steeperCurves = true;
            EventDelegate.Set(tween.onFinished, () => EnterAcquireModeStage2());
        }
    }

    void EnterAcquireModeStage2()
    {
        if ((--tweens_pending) != 0)
            return;

        tweens_pending = 2;
        // The corners sit 120 units inside the edges; with an extent of (400, 300), p0 is (-280,
        // -180) and p1 is (280, 180).
        Vector3 p0 = new Vector3(-extent.x + 120f, -extent.y + 120f);
        Vector3 p1 = new Vector3(extent.x - 120, extent.y - 120f);
        {
            TweenPosition tween = TweenPosition.Begin(l7_left, 0.6f, p0);
            tween.method = UITweener.Method.EaseIn;
            tween.steeperCurves = true;
            EventDelegate.Set(tween.onFinished, () => FinishEnteringMode(Mode.Acquire));
        }
        {
            TweenPosition tween = TweenPosition.Begin(l7_right, 0.6f, p1);
            tween.method = UITweener.Method.EaseIn;
            tween.steeperCurves = true;
            EventDelegate.Set(tween.onFinished, () => FinishEnteringMode(Mode.Acquire));
        }
    }

    void LeaveAcquireMode()
    {
        tweens_pending = 2;
        // The targets lie 1000 units past the sides and 50 past the top and bottom, which pushes
        // both indicators off screen.
        Vector3 p0 = new Vector3(-extent.x - 1000f, -extent.y - 50f);
        Vector3 p1 = new Vector3(extent.x + 1000f, extent.y + 50f);
        {
            TweenPosition tween = TweenPosition.Begin(l7_left, 0.5f, p0);
            tween.method = UITweener.Method.EaseIn;
            tween.steeperCurves = true;
            EventDelegate.Set(tween.onFinished, () => FinishEnteringMode(Mode.LeftAcquire));
        }
        {
            TweenPosition tween = TweenPosition.Begin(l7_right, 0.5f, p1);
            tween.method = UITweener.Method.EaseIn;
            tween.steeperCurves = true;
            EventDelegate.Set(tween.onFinished, () => FinishEnteringMode(Mode.LeftAcquire));
        }
    }

    void FinishEnteringMode(Mode new_mode)
    {
        if ((--tweens_pending) != 0)
            return;

        // Once both tweens finish, the mode becomes stable, and UpdateMode starts the next
        // transition at once if desired_mode changed in the meantime.
        mode = new_mode;
        UpdateMode();
    }
}
