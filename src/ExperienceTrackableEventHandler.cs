/*
 * Spawns and toggles a per-target experience as its target is tracked or lost, and lets one target
 * at a time drive the shared reticle, portal wheel and opacity. Registration follows OnEnable and
 * OnDisable. TRACKED lazily creates the experience under this transform and an optional UI object,
 * shows both, resets the inactivity timer, bumps a persisted acquisition count and logs analytics.
 * NOT_FOUND hides them and logs a loss once this handler has seen a find.
 */
using UnityEngine;

public class ExperienceTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    public GameObject experience_prefab;
    public GameObject experience_ui_prefab;

    public GameObject experience_instance;
    private GameObject experience_ui_instance;
    private TrackableBehaviour trackable_behaviour;
    /// <summary>
    /// Shared by all handlers: the game object whose find last claimed the reticle, wheel and
    /// opacity, or null after that target was lost.
    /// </summary>
    private static GameObject active_target = null;
    public static string currentTargetFound;

    // analytics specific variables
    private int trackingFoundCounter = 0;

    void OnEnable()
    {
        trackable_behaviour = GetComponent<TrackableBehaviour>();
        trackable_behaviour.RegisterTrackableEventHandler(this);
    }

    void OnDisable()
    {
        trackable_behaviour.UnregisterTrackableEventHandler(this);
    }

    public void OnTrackableStateChanged(TrackableBehaviour.Status previous_status, TrackableBehaviour.Status new_status)
    {
        // Transitions to or from UNKNOWN are ignored; DETECTED, EXTENDED_TRACKED and other
        // statuses fall through the switch and do nothing.
        if (previous_status == TrackableBehaviour.Status.UNKNOWN || new_status == TrackableBehaviour.Status.UNKNOWN)
        {
            // nothing changed
            return;
        }

        switch (new_status)
        {
            case TrackableBehaviour.Status.TRACKED:
                OnTrackingFound();
                break;
            case TrackableBehaviour.Status.NOT_FOUND:
                OnTrackingLost();
                break;
        }
    }

    private void OnTrackingFound()
    {
        trackingFoundCounter += 1;

        if (experience_instance == null)
        {
            experience_instance = (GameObject)Instantiate(experience_prefab);
            Transform t = experience_instance.transform;
            // The experience is parented to this target so it moves with it; the UI instance is
            // not parented.
            t.parent = transform;
            t.MakeLocalIdentity();
        }

        if (experience_ui_instance == null && experience_ui_prefab != null)
        {
            experience_ui_instance = (GameObject)Instantiate(experience_ui_prefab);
        }

        experience_instance.SetActive(true);
        if (experience_ui_instance != null)
        {
            experience_ui_instance.SetActive(true);
        }

        // the Acquire animation should only play once at a time
        if (active_target != gameObject)
        {
            // This is skipped when this target is already active, so re-tracking the same target
            // does not replay the acquire animation.
            active_target = gameObject;
            TargetReticle.OnTrackingFound();

            // show portal (maybe)
            Wheel.Show();

            OpacityControl.UpdateVisibility();
        }

        // reset timer
        InactivityHideUI.ResetTimer();

        // increase target acquisition count
        PlayerPrefs.SetInt("TargetAcquisitionCounter", PlayerPrefs.GetInt("TargetAcquisitionCounter", 0) + 1);

        // report to analytics
        string count = (PlayerPrefs.GetInt("TargetAcquisitionCounter")).ToString();
        // The count reported is the freshly incremented total: a stored 4 is written back as 5 and
        // sent as "5".
        string targetName = gameObject.name;
        currentTargetFound = gameObject.name;
        string portalType = "Anatomy4D";
        string viewer = "Non-Portal";
        AnalyticsDefaultTargetParameters analyticsParams = new AnalyticsDefaultTargetParameters(count, targetName, portalType, viewer);
        ApplicationManager.analyticsWrapper.LogTargetAcquired(analyticsParams);
    }

    private void OnTrackingLost()
    {
        // we should only log a target lost if we previously tracked the target.
        if ( trackingFoundCounter > 0 )
        {
            // trackingFoundCounter is per instance and never reset, so after one find every later
            // loss is logged.
            string count = (PlayerPrefs.GetInt("TargetAcquisitionCounter")).ToString();
            string targetName = gameObject.name;
            string portalType = "Anatomy4D";
            string viewer = "Non-Portal";
            AnalyticsDefaultTargetParameters analyticsParams = new AnalyticsDefaultTargetParameters(count, targetName, portalType, viewer);
            ApplicationManager.analyticsWrapper.LogTargetLost(analyticsParams);
        }

        if (experience_instance)
        {
            experience_instance.SetActive(false);
        }

        if (experience_ui_instance)
        {
            experience_ui_instance.SetActive(false);
        }

        // A target lost while another holds active_target leaves the shared reticle, wheel and
        // opacity alone.
        if (active_target == gameObject)
        {
            active_target = null;

            // the Lose animation should only play if this is the active target
            TargetReticle.OnTrackingLost();

            // hide portal
            Wheel.Hide();

            OpacityControl.UpdateVisibility();
        }
    }
}
