using System.Text.Json;
using UnityEngine;

/// <summary>
/// Builds the app's analytics on wake: a manager, a debug and a Mixpanel implementation, and the
/// wrapper the scripts log through.
/// </summary>
public class ApplicationManager : MonoBehaviour
{
    public static AnalyticsWrapper analyticsWrapper;

    public string appId = "";
    public string appBrand = "";
    public string mixpanelToken = "";

    public AnalyticInterface debugInterfaces = AnalyticInterface.ApplicationAnalytics | AnalyticInterface.TargetAnalytics
        | AnalyticInterface.ExperienceAnalytics | AnalyticInterface.ErrorAnalytics;
    public AnalyticInterface mixpanelInterfaces = AnalyticInterface.ApplicationAnalytics | AnalyticInterface.TargetAnalytics
        | AnalyticInterface.ExperienceAnalytics | AnalyticInterface.ErrorAnalytics;

    void Awake()
    {
        AnalyticsManager manager = gameObject.AddComponent<AnalyticsManager>();

        MixpanelSerializer serializer = data => JsonSerializer.Serialize(data);

        // Each implementation subscribes itself to the manager as it is created.
        new AnalyticsDebugImplementationData(debugInterfaces).Create(manager);
        new MixpanelImplementationData(mixpanelInterfaces, mixpanelToken, serializer).Create(manager);

        // The getters are called again for every event, some from a timer thread.
        analyticsWrapper = new AnalyticsWrapper(manager, appId, appBrand, AppVersion.version,
            SystemInfo.deviceUniqueIdentifier, SystemInfo.operatingSystem,
            () => PlayerPrefs.GetInt("AppStartCounter", 0),
            () => new Vector2(Input.location.lastData.longitude, Input.location.lastData.latitude),
            () => Network.player.ipAddress);
    }
}

// Imported by a few scripts; the analytics classes themselves are in the global namespace.
namespace ApplicationAnalytics
{
}
