/*
 * Factory data for the debug back-end. By default it accepts only ErrorAnalytics events, and
 * Create builds a back-end that subscribes itself to the given manager.
 */
using UnityEngine;

public class AnalyticsDebugImplementationData : AnalyticsImplementationData
{
    public AnalyticInterface interfaces = AnalyticInterface.ErrorAnalytics;

    public AnalyticsDebugImplementationData()
    {
    }
    public AnalyticsDebugImplementationData(AnalyticInterface interfaces)
    {
        this.interfaces = interfaces;
    }

    public override AnalyticsImplementation Create(AnalyticsManager container)
    {
        return new AnalyticsDebugImplementation(container, interfaces);
    }
}
