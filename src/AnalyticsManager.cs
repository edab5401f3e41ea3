using System;
using UnityEngine;

/// <summary>
/// Hands each complete event to the implementations and, every interval seconds, tells them to
/// send what they hold.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
    public event Action<AnalyticEvent> EventAdded;
    public event Action AnalyticEventsFired;

    public float interval = 5f;

    private float elapsed;

    /// <summary>
    /// Also called from the wrapper's retry timer thread, so it uses nothing of Unity's.
    /// </summary>
    public void EnqueueEvent(AnalyticEvent analyticEvent)
    {
        Action<AnalyticEvent> handler = EventAdded;
        if (handler != null)
        {
            handler(analyticEvent);
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < interval)
        {
            return;
        }
        elapsed = 0f;

        Action handler = AnalyticEventsFired;
        if (handler != null)
        {
            handler();
        }
    }
}
