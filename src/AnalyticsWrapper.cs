/*
 * Builds analytics events for app, target, experience and error activity, plus a few generic
 * actions, and hands them to the AnalyticsManager. Each Log method starts from
 * GenerateDefaultEventData, which fills in the event name, the local time, app identity, session
 * counter and device fields, and then adds its own parameters. An Enqueue helper then lifts the
 * name out of the dictionary and tags the event with one AnalyticInterface flag. Every event waits
 * in a locked pending queue until ipAddressGetter returns a non-empty string; a one-shot 5 second
 * timer retries until then. Durations come from EventTimer: each Ended or Lost method stops the
 * key that its Started or Acquired partner started.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Hides away the details of the analytics TLD. Wraps all of the various
/// computed values needed for each event we wish to log and exposes simple function
/// calls that encapsulate the specifics of the logging.
/// </summary>
public class AnalyticsWrapper : IAnalyticsApp, IAnalyticsError, IAnalyticsExperience, IAnalyticsTarget
{
    #region AnalyticsManager, AnalyticsWrapper dependency variables, these are passed in at construction and stored in here for easy access
    /// <summary>
    /// Receives completed events through EnqueueEvent; MaybeCompleteEvents is the only caller.
    /// </summary>
    private readonly AnalyticsManager manager;

    // possible values: "Android", "Other"
    private readonly string deviceType;

    /// <summary>
    /// These identity values are fixed at construction and copied into every event by
    /// GenerateDefaultEventData.
    /// </summary>
    private readonly string galdarixAppId;
    private readonly string galdarixAppBrand;
    private readonly string galdarixAppVersion;
    private readonly string distinctId;
    private readonly string deviceOs;
    /// <summary>
    /// The getters are called each time a value is needed, not cached. The session count is read
    /// per event built, and the IP address at each completion attempt, so changes between calls are
    /// picked up.
    /// </summary>
    private readonly Func<int> sessionCountGetter;
    private readonly Func<Vector2> coordinatesGetter;
    private readonly Func<string> ipAddressGetter;
    #endregion

    #region Incomplete event handling variables, this is what allows for needed/required values that cannot be accurately calculated at logging invocation time to be added later
    /// <summary>
    /// Created on the first failed flush and started again on each later one, so only one retry
    /// is ever pending; AutoReset is off.
    /// </summary>
    private System.Timers.Timer flushTimer;
    /// <summary>
    /// AddToQueue sets this to false before its completion attempt; while it is false,
    /// MaybeCompleteEvents needs no coordinates and adds none.
    /// </summary>
    private bool gpsEnabled;
    /// <summary>
    /// Events wait here until an IP address is available. Enqueue and drain both take the lock,
    /// since the drain can run on a timer thread.
    /// </summary>
    private Queue<AnalyticEvent> incompleteEvents = new Queue<AnalyticEvent>();

    /// <summary>
    /// Guards incompleteEvents only; flushTimer creation and the gpsEnabled writes happen outside
    /// it.
    /// </summary>
    private readonly object incompleteEventsLock = new object();
    #endregion

    #region "constructor"
    /// <summary>
    /// Dependencies are stored as given, with no null checks; deviceType is the only value computed
    /// here.
    /// </summary>
    public AnalyticsWrapper(
        AnalyticsManager manager,
        string galdarixAppId,
        string galdarixAppBrand,
        string galdarixAppVersion,
        string distinctId,
        string deviceOs,
        Func<int> sessionCountGetter,
        Func<Vector2> coordinatesGetter,
        Func<string> ipAddressGetter)
    {
        this.manager = manager;
        this.galdarixAppId = galdarixAppId;
        this.galdarixAppBrand = galdarixAppBrand;
        this.galdarixAppVersion = galdarixAppVersion;
        this.distinctId = distinctId;
        this.deviceOs = deviceOs;
        this.sessionCountGetter = sessionCountGetter;
        this.coordinatesGetter = coordinatesGetter;
        this.ipAddressGetter = ipAddressGetter;

        deviceType = "Other";

        // Only Unity's Android runtime platform switches the value, so every other platform,
        // editor platforms included, reports Other.
        if (Application.platform == RuntimePlatform.Android)
        {
            deviceType = "Android";
        }
    }
    #endregion

    #region IAnalyticsApp Implementation
    /// <summary>
    /// Besides the caller's values, adds the processor type, the memory size (Unity reports it in
    /// megabytes) and the graphics device name, all read from SystemInfo at call time.
    /// </summary>
    public void LogAppInstalled(string deviceModel, string resolution, string language)
    {
        Dictionary<string, string> appEventData = GenerateDefaultAppEventData(AnalyticsKeys.App.Log.INSTALLED);

        appEventData.Add(AnalyticsKeys.App.Parameters.DEVICE_MODEL, deviceModel);
        appEventData.Add(AnalyticsKeys.App.Parameters.RESOLUTION, resolution);
        appEventData.Add(AnalyticsKeys.App.Parameters.LANGUAGE, language);
        appEventData.Add(AnalyticsKeys.App.Parameters.PROCESSOR_TYPE, SystemInfo.processorType);
        appEventData.Add(AnalyticsKeys.App.Parameters.SYSTEM_MEMORY_SIZE, SystemInfo.systemMemorySize.ToString());
        appEventData.Add(AnalyticsKeys.App.Parameters.GRAPHICS_DEVICE_NAME, SystemInfo.graphicsDeviceName);

        EnqueueAppEvent(appEventData);
    }

    public void LogAppUpgraded(string oldVersion, string newVersion)
    {
        Dictionary<string, string> appEventData = GenerateDefaultAppEventData(AnalyticsKeys.App.Log.UPGRADED);

        // These two keys are camelCase (oldVersion, newVersion), unlike the other keys; the
        // hardware fields match LogAppInstalled.
        appEventData.Add(AnalyticsKeys.App.Parameters.OLD_VERSION, oldVersion);
        appEventData.Add(AnalyticsKeys.App.Parameters.NEW_VERSION, newVersion);
        appEventData.Add(AnalyticsKeys.App.Parameters.PROCESSOR_TYPE, SystemInfo.processorType);
        appEventData.Add(AnalyticsKeys.App.Parameters.SYSTEM_MEMORY_SIZE, SystemInfo.systemMemorySize.ToString());
        appEventData.Add(AnalyticsKeys.App.Parameters.GRAPHICS_DEVICE_NAME, SystemInfo.graphicsDeviceName);

        EnqueueAppEvent(appEventData);
    }

    public void LogSessionStarted(string network)
    {
        // Starts the Session timer; LogSessionEnded stops the same key and reports its value as
        // duration.
        EventTimer.StartTimer("Session");

        Dictionary<string, string> appEventData = GenerateDefaultAppEventData(AnalyticsKeys.App.Log.SESSION_STARTED);

        appEventData.Add(AnalyticsKeys.App.Parameters.NETWORK, network);

        EnqueueAppEvent(appEventData);
    }

    public void LogSessionEnded()
    {
        // The duration is read before the dictionary is built, so the event's time field is
        // stamped slightly after the timer stops.
        string duration = EventTimer.StopTimer("Session").ToString();

        Dictionary<string, string> appEventData = GenerateDefaultAppEventData(AnalyticsKeys.App.Log.SESSION_ENDED);

        appEventData.Add(AnalyticsKeys.App.Parameters.DURATION, duration);

        EnqueueAppEvent(appEventData);
    }

    public void LogOutsideEventStarted(string outsideActivityCounter,
        string outsideActivityType, string outsideActivityName, string outsideActivityUrl,
        string userExperienceCounter, string targetAcquisitionCounter,
        string experienceId, string targetId, string projectId, string projectFolder)
    {
        // All outside activities share the single timer key OutsideEvent, whereas targets are
        // timed per target id.
        EventTimer.StartTimer("OutsideEvent");

        Dictionary<string, string> appEventData = GenerateDefaultAppEventData(AnalyticsKeys.App.Log.OUTSIDE_ACTIVITY_STARTED);

        appEventData.Add(AnalyticsKeys.App.Parameters.OUTSIDE_ACTIVITY_COUNTER, outsideActivityCounter);
        appEventData.Add(AnalyticsKeys.App.Parameters.OUTSIDE_ACTIVITY_TYPE, outsideActivityType);
        appEventData.Add(AnalyticsKeys.App.Parameters.OUTSIDE_ACTIVITY_NAME, outsideActivityName);
        appEventData.Add(AnalyticsKeys.App.Parameters.OUTSIDE_ACTIVITY_URL, outsideActivityUrl);

        appEventData.Add(AnalyticsKeys.App.Parameters.USER_EXPERIENCE_COUNTER, userExperienceCounter);
        // The acquisition counter key comes from Target.Parameters because App.Parameters has
        // none; none of these keys equals a core key, so Add does not throw.
        appEventData.Add(AnalyticsKeys.Target.Parameters.ACQUISITION_COUNTER, targetAcquisitionCounter);
        appEventData.Add(AnalyticsKeys.App.Parameters.EXPERIENCE_ID, experienceId);
        appEventData.Add(AnalyticsKeys.App.Parameters.TARGET_ID, targetId);
        appEventData.Add(AnalyticsKeys.App.Parameters.PROJECT_ID, projectId);
        appEventData.Add(AnalyticsKeys.App.Parameters.PROJECT_FOLDER, projectFolder);

        EnqueueAppEvent(appEventData);
    }

    public void LogOutsideEventEnded(string outsideActivityCounter,
        string outsideActivityType, string outsideActivityName, string outsideActivityUrl,
        string userExperienceCounter, string targetAcquisitionCounter,
        string experienceId, string targetId, string projectId, string projectFolder,
        string reasonEnded)
    {
        // Stops the OutsideEvent timer that LogOutsideEventStarted started.
        string duration = EventTimer.StopTimer("OutsideEvent").ToString();

        Dictionary<string, string> appEventData = GenerateDefaultAppEventData(AnalyticsKeys.App.Log.OUTSIDE_ACTIVITY_ENDED);

        appEventData.Add(AnalyticsKeys.App.Parameters.OUTSIDE_ACTIVITY_COUNTER, outsideActivityCounter);
        appEventData.Add(AnalyticsKeys.App.Parameters.OUTSIDE_ACTIVITY_TYPE, outsideActivityType);
        appEventData.Add(AnalyticsKeys.App.Parameters.OUTSIDE_ACTIVITY_NAME, outsideActivityName);
        appEventData.Add(AnalyticsKeys.App.Parameters.OUTSIDE_ACTIVITY_URL, outsideActivityUrl);

        appEventData.Add(AnalyticsKeys.App.Parameters.USER_EXPERIENCE_COUNTER, userExperienceCounter);
        appEventData.Add(AnalyticsKeys.Target.Parameters.ACQUISITION_COUNTER, targetAcquisitionCounter);
        appEventData.Add(AnalyticsKeys.App.Parameters.EXPERIENCE_ID, experienceId);
        appEventData.Add(AnalyticsKeys.App.Parameters.TARGET_ID, targetId);
        appEventData.Add(AnalyticsKeys.App.Parameters.PROJECT_ID, projectId);
        appEventData.Add(AnalyticsKeys.App.Parameters.PROJECT_FOLDER, projectFolder);

        appEventData.Add(AnalyticsKeys.App.Parameters.DURATION, duration);
        appEventData.Add(AnalyticsKeys.App.Parameters.REASON_ENDED, reasonEnded);

        EnqueueAppEvent(appEventData);
    }

    /// <summary>
    /// The default eventName equals the value of AnalyticsKeys.App.Log.MENU_BUTTON_PRESSED. Other
    /// names reuse the same single-field shape and are still tagged ApplicationAnalytics.
    /// </summary>
    public void LogButtonPressed(string buttonName, string eventName = "menu_button_pressed")
    {
        Dictionary<string, string> appEventData = GenerateDefaultAppEventData(eventName);

        appEventData.Add(AnalyticsKeys.App.Parameters.BUTTON_NAME, buttonName);

        EnqueueAppEvent(appEventData);
    }

    /// <summary>
    /// Returns the data dictionary we can add relevant information to, which will then be sent to the appropriate analytics manager function to be enqueued.
    /// </summary>
    /// <returns>The data to be added to.</returns>
    private Dictionary<string, string> GenerateDefaultAppEventData(string eventName)
    {
        // Adds no app-specific fields; it only forwards to GenerateDefaultEventData.
        return GenerateDefaultEventData(eventName);
    }

    /// <summary>
    /// If all dependent information is present, log the app event.
    /// </summary>
    /// <param name="analyticsData">Analytics data.</param>
    private void EnqueueAppEvent(Dictionary<string, string> analyticsData)
    {
        // The event name travels inside the dictionary only until here. It is read and then
        // removed, so the AnalyticEvent's data holds just parameters. The indexer throws
        // KeyNotFoundException for a dictionary that was not built by GenerateDefaultEventData.
        string eventName = analyticsData[AnalyticsKeys.EVENT_NAME];
        analyticsData.Remove(AnalyticsKeys.EVENT_NAME);
        // This flag decides which back-ends accept the event: AnalyticsImplementation.AddEvent
        // keeps it only if the flag shares a bit with the back-end's interfaces.
        AddToQueue(new AnalyticEvent(eventName, analyticsData, AnalyticInterface.ApplicationAnalytics));
    }

    #endregion

    #region IAnalyticsTarget Implementation
    public void LogTargetAcquired(AnalyticsDefaultTargetParameters defaultTargetParameters)
    {
        // The timer is keyed by target id, so different targets use different keys. LogTargetLost
        // must receive the same targetId to stop this one.
        EventTimer.StartTimer(defaultTargetParameters.targetId);

        Dictionary<string, string> analyticsData = GenerateDefaultTargetEventData(AnalyticsKeys.Target.Log.ACQUIRED, defaultTargetParameters);

        // Target events are tagged TargetAnalytics here, so back-ends filtered to
        // TargetAnalytics receive them.
        EnqueueTargetEvent(analyticsData);
    }

    public void LogTargetLost(AnalyticsDefaultTargetParameters defaultTargetParameters)
    {
        // The duration comes from the timer keyed by the same targetId that LogTargetAcquired
        // started.
        string timeAcquired = EventTimer.StopTimer(defaultTargetParameters.targetId).ToString();

        Dictionary<string, string> analyticsData = GenerateDefaultTargetEventData(AnalyticsKeys.Target.Log.LOST, defaultTargetParameters);

        analyticsData.Add(AnalyticsKeys.Target.Parameters.DURATION, timeAcquired);

        EnqueueTargetEvent(analyticsData);
    }

    private Dictionary<string, string> GenerateDefaultTargetEventData(string eventName, AnalyticsDefaultTargetParameters defaultTargetParameters)
    {
        // Adds the four target fields to the core fields; none of their keys equals a core key, so
        // the Add calls cannot collide.
        Dictionary<string, string> galdarixEventDict = GenerateDefaultEventData(eventName);

        galdarixEventDict.Add(AnalyticsKeys.Target.Parameters.ACQUISITION_COUNTER, defaultTargetParameters.targetAcquisitionCounter);
        galdarixEventDict.Add(AnalyticsKeys.Target.Parameters.ID, defaultTargetParameters.targetId);
        galdarixEventDict.Add(AnalyticsKeys.Target.Parameters.PROJECT_ID, defaultTargetParameters.projectId);
        galdarixEventDict.Add(AnalyticsKeys.Target.Parameters.PROJECT_FOLDER, defaultTargetParameters.projectFolder);

        return galdarixEventDict;
    }

    /// <summary>
    /// The target log methods above queue their events through this method.
    /// </summary>
    private void EnqueueTargetEvent(Dictionary<string, string> analyticsData)
    {
        // Same name extraction as EnqueueAppEvent, with TargetAnalytics as the membership flag.
        string eventName = analyticsData[AnalyticsKeys.EVENT_NAME];
        analyticsData.Remove(AnalyticsKeys.EVENT_NAME);
        AddToQueue(new AnalyticEvent(eventName, analyticsData, AnalyticInterface.TargetAnalytics));
    }

    #endregion

    #region IAnalyticsExperience implementation
    public void LogExperienceStarted(AnalyticsDefaultExperienceParameters defaultExperienceParameters, string initiatingChapter, string autoPlay)
    {
        // The single Experience key pairs with LogExperienceEnded, which stops it to produce the
        // duration.
        EventTimer.StartTimer("Experience");

        Dictionary<string, string> analyticsData = GenerateDefaultExperienceEventData(AnalyticsKeys.Experience.Log.STARTED, defaultExperienceParameters);

        analyticsData.Add(AnalyticsKeys.Experience.Parameters.INITIATING_CHAPTER, initiatingChapter);
        analyticsData.Add(AnalyticsKeys.Experience.Parameters.AUTO_PLAY, autoPlay);

        EnqueueExperienceEvent(analyticsData);
    }

    public void LogExperienceEnded(AnalyticsDefaultExperienceParameters defaultExperienceParameters, string destinationChapter, string autoPlay, string reasonEnded)
    {
        // The duration is taken from the Experience timer started by LogExperienceStarted.
        string duration = EventTimer.StopTimer("Experience").ToString();

        Dictionary<string, string> analyticsData = GenerateDefaultExperienceEventData(AnalyticsKeys.Experience.Log.ENDED, defaultExperienceParameters);

        analyticsData.Add(AnalyticsKeys.Experience.Parameters.DESTINATION_CHAPTER, destinationChapter);
        analyticsData.Add(AnalyticsKeys.Experience.Parameters.AUTO_PLAY, autoPlay);
        analyticsData.Add(AnalyticsKeys.Experience.Parameters.REASON_ENDED, reasonEnded);
        analyticsData.Add(AnalyticsKeys.Experience.Parameters.DURATION, duration);

        EnqueueExperienceEvent(analyticsData);
    }

    private Dictionary<string, string> GenerateDefaultExperienceEventData(string eventName, AnalyticsDefaultExperienceParameters defaultExperienceParameters)
    {
        Dictionary<string, string> galdarixEventDict = GenerateDefaultEventData(eventName);

        galdarixEventDict.Add(AnalyticsKeys.Experience.Parameters.COUNTER, defaultExperienceParameters.userExperienceCounter);
        galdarixEventDict.Add(AnalyticsKeys.Experience.Parameters.ID, defaultExperienceParameters.experienceId);
        galdarixEventDict.Add(AnalyticsKeys.Experience.Parameters.TYPE, defaultExperienceParameters.experienceType);
        galdarixEventDict.Add(AnalyticsKeys.Experience.Parameters.NAME, defaultExperienceParameters.experienceName);
        galdarixEventDict.Add(AnalyticsKeys.Experience.Parameters.URL, defaultExperienceParameters.experienceUrl);

        // The acquisition counter key comes from Target.Parameters, while the next three come from
        // Experience.Parameters; those have the same string values as the Target keys.
        galdarixEventDict.Add(AnalyticsKeys.Target.Parameters.ACQUISITION_COUNTER, defaultExperienceParameters.targetAcquisitionCounter);
        galdarixEventDict.Add(AnalyticsKeys.Experience.Parameters.TARGET_ID, defaultExperienceParameters.targetId);
        galdarixEventDict.Add(AnalyticsKeys.Experience.Parameters.PROJECT_ID, defaultExperienceParameters.projectId);
        galdarixEventDict.Add(AnalyticsKeys.Experience.Parameters.PROJECT_FOLDER, defaultExperienceParameters.projectFolder);

        return galdarixEventDict;
    }

    private void EnqueueExperienceEvent(Dictionary<string, string> analyticsData)
    {
        string eventName = analyticsData[AnalyticsKeys.EVENT_NAME];
        analyticsData.Remove(AnalyticsKeys.EVENT_NAME);
        // Same name extraction as EnqueueAppEvent, tagged ExperienceAnalytics.
        AddToQueue(new AnalyticEvent(eventName, analyticsData, AnalyticInterface.ExperienceAnalytics));
    }
    #endregion

    #region IAnalyticsError Implementation

    public void LogError(AnalyticsDefaultErrorParameters defaultErrorParameters)
    {
        // Error events carry only the core fields plus code and name. They are tagged
        // ErrorAnalytics, the one flag that the debug back-end accepts by default.
        Dictionary<string, string> analyticsData = GenerateDefaultErrorEventData(AnalyticsKeys.Error.Log.ERROR, defaultErrorParameters);

        EnqueueErrorEvent(analyticsData);
    }

    private Dictionary<string, string> GenerateDefaultErrorEventData(string eventName, AnalyticsDefaultErrorParameters defaultErrorParameters)
    {
        Dictionary<string, string> galdarixEventDict = GenerateDefaultEventData(eventName);

        galdarixEventDict.Add(AnalyticsKeys.Error.Parameters.CODE, defaultErrorParameters.errorCode);
        galdarixEventDict.Add(AnalyticsKeys.Error.Parameters.NAME, defaultErrorParameters.errorName);

        return galdarixEventDict;
    }

    private void EnqueueErrorEvent(Dictionary<string, string> analyticsData)
    {
        string eventName = analyticsData[AnalyticsKeys.EVENT_NAME];
        analyticsData.Remove(AnalyticsKeys.EVENT_NAME);
        // Same name extraction as the other Enqueue helpers, tagged ErrorAnalytics.
        AddToQueue(new AnalyticEvent(eventName, analyticsData, AnalyticInterface.ErrorAnalytics));
    }

    #endregion

    #region generalized analytics function calls

    public void LogGameStarted(string experienceId, string targetId, string projectId, string projectFolder, string replay)
    {
        // The Game timer pairs with LogGameEnded. This and the other generic events use literal
        // event names and go through EnqueueAppEvent, so all are tagged ApplicationAnalytics.
        EventTimer.StartTimer("Game");

        Dictionary<string, string> appEventData = GenerateDefaultAppEventData("game_start");

        appEventData.Add(AnalyticsKeys.Experience.Parameters.ID, experienceId);
        appEventData.Add(AnalyticsKeys.Experience.Parameters.TARGET_ID, targetId);
        appEventData.Add(AnalyticsKeys.Experience.Parameters.PROJECT_ID, projectId);
        appEventData.Add(AnalyticsKeys.Experience.Parameters.PROJECT_FOLDER, projectFolder);
        // Literal keys like this are not in AnalyticsKeys. A literal that repeated a core key or
        // another added key would make Add throw ArgumentException.
        appEventData.Add("replay", replay);

        EnqueueAppEvent(appEventData);
    }

    public void LogGameEnded(string experienceId, string targetId, string projectId, string projectFolder, string reasonEnded, string gameScore, string cameraPosition, string cameraOrietation)
    {
        string duration = EventTimer.StopTimer("Game").ToString();

        Dictionary<string, string> appEventData = GenerateDefaultAppEventData("game_ended");

        appEventData.Add(AnalyticsKeys.Experience.Parameters.ID, experienceId);
        appEventData.Add(AnalyticsKeys.Experience.Parameters.TARGET_ID, targetId);
        appEventData.Add(AnalyticsKeys.Experience.Parameters.PROJECT_ID, projectId);
        appEventData.Add(AnalyticsKeys.Experience.Parameters.PROJECT_FOLDER, projectFolder);
        // This literal has the same value as App.Parameters.REASON_ENDED.
        appEventData.Add("reason_ended", reasonEnded);
        appEventData.Add("game_score", gameScore);
        appEventData.Add("camera_position", cameraPosition);
        appEventData.Add("camera_orientation", cameraOrietation);
        // The duration is added last, after all eight caller values.
        appEventData.Add(AnalyticsKeys.App.Parameters.DURATION, duration);

        EnqueueAppEvent(appEventData);
    }

    public void LogShareButtonPressed(string experienceId, string targetId, string projectId, string projectFolder)
    {
        // Share events carry only the experience identifiers; no timer is involved.
        Dictionary<string, string> analyticsData = GenerateDefaultAppEventData("share_button_pressed");

        analyticsData.Add(AnalyticsKeys.Experience.Parameters.ID, experienceId);
        analyticsData.Add(AnalyticsKeys.Experience.Parameters.TARGET_ID, targetId);
        analyticsData.Add(AnalyticsKeys.Experience.Parameters.PROJECT_ID, projectId);
        analyticsData.Add(AnalyticsKeys.Experience.Parameters.PROJECT_FOLDER, projectFolder);

        EnqueueAppEvent(analyticsData);
    }

    public void LogExperienceShared(string experienceId, string targetId, string projectId, string projectFolder, string shareService)
    {
        Dictionary<string, string> analyticsData = GenerateDefaultAppEventData("experience_shared");

        analyticsData.Add(AnalyticsKeys.Experience.Parameters.ID, experienceId);
        analyticsData.Add(AnalyticsKeys.Experience.Parameters.TARGET_ID, targetId);
        analyticsData.Add(AnalyticsKeys.Experience.Parameters.PROJECT_ID, projectId);
        analyticsData.Add(AnalyticsKeys.Experience.Parameters.PROJECT_FOLDER, projectFolder);
        // The key share_service is literal, like the other generic keys.
        analyticsData.Add("share_service", shareService);

        EnqueueAppEvent(analyticsData);
    }

    public void LogReaction(string element1, string element2)
    {
        Dictionary<string, string> analyticsData = GenerateDefaultAppEventData("reaction");

        // Both elements are stored under literal keys, with no identifiers beyond the core fields.
        analyticsData.Add("element1", element1);
        analyticsData.Add("element2", element2);
        EnqueueAppEvent(analyticsData);
    }

    public void LogAnatomySystemOn(string system_name, string targetId, string targetAcquisitionCounter)
    {
        // The same shape is used by LogAnatomySystemOff, which differs only in the event name
        // system_off.
        Dictionary<string, string> analyticsData = GenerateDefaultAppEventData("system_on");

        analyticsData.Add("system_name", system_name);
        analyticsData.Add(AnalyticsKeys.App.Parameters.TARGET_ID, targetId);
        analyticsData.Add(AnalyticsKeys.Target.Parameters.ACQUISITION_COUNTER, targetAcquisitionCounter);

        EnqueueAppEvent(analyticsData);
    }

    public void LogAnatomySystemOff(string system_name, string targetId, string targetAcquisitionCounter)
    {
        Dictionary<string, string> analyticsData = GenerateDefaultAppEventData("system_off");

        analyticsData.Add("system_name", system_name);
        analyticsData.Add(AnalyticsKeys.App.Parameters.TARGET_ID, targetId);
        analyticsData.Add(AnalyticsKeys.Target.Parameters.ACQUISITION_COUNTER, targetAcquisitionCounter);

        EnqueueAppEvent(analyticsData);
    }

    #endregion

    #region generic galdarix event dictionary generator
    /// <summary>
    /// Returns a generic Galdarix event dictionary containing the event name, timestamp, app id, brand, version,
    /// distinct id, session counter, device OS and device type
    /// </summary>
    /// <returns>The default event data.</returns>
    /// <param name="eventName"> The name of the event.</param>
    private Dictionary<string, string> GenerateDefaultEventData(string eventName)
    {
        // Create and populate dictionary values
        Dictionary<string, string> galdarixEventDict = new Dictionary<string, string>()
        {
            { AnalyticsKeys.EVENT_NAME, eventName },
            { AnalyticsKeys.Core.TIME, DateTime.Now.ToString() },
            { AnalyticsKeys.Core.GALDARIX_APP_ID, galdarixAppId },
            { AnalyticsKeys.Core.GALDARIX_APP_BRAND, galdarixAppBrand },
            { AnalyticsKeys.Core.GALDARIX_APP_VERSION, galdarixAppVersion },
            { AnalyticsKeys.Core.DISTINCT_ID, distinctId },
            { AnalyticsKeys.Core.SESSION_COUNTER, sessionCountGetter().ToString() },
            { AnalyticsKeys.Core.DEVICE_OS, deviceOs },
            { AnalyticsKeys.Core.DEVICE_TYPE, deviceType }
        };

        // Each call returns a new dictionary, so callers can add and remove keys freely. The time
        // is DateTime.Now, formatted by the current culture, and the session count is read now
        // rather than when the event is sent. Callers must not add a key that is already here; for
        // example, App.Parameters.DEVICE_OS_VERSION has the same value as Core.DEVICE_OS.
        return galdarixEventDict;
    }
    #endregion

    #region event data handling

    /// <summary>
    /// Gets a value indicating whether this <see cref="AnalyticsWrapper"/> can get the coordinate data
    /// for inclusion in an event.
    /// </summary>
    /// <value><c>true</c> if can get coordinate data; otherwise, <c>false</c>.</value>
    private bool CanGetCoordinateData()
    {
        // Treats (0,0) as no position fix; MaybeCompleteEvents consults it only while gpsEnabled
        // is true.
        return coordinatesGetter() != Vector2.zero;
    }

    /// <summary>
    /// Adds the coordinate data to the provided dictionary and returns it.
    /// </summary>
    /// <param name="data">Data dictionary for eventing.</param>
    private Dictionary<string, string> AddCoordianteEventData(Dictionary<string, string> data)
    {
        Vector2 coordinate = coordinatesGetter();

        // Both (0,0) and (-1,-1) count as no position and add nothing. Latitude comes from y and
        // longitude from x, so a getter returning x 10, y 20 yields latitude 20 and longitude 10.
        if (coordinate != Vector2.zero && coordinate != new Vector2(-1, -1))
        {
            data.Add(AnalyticsKeys.Core.LATITUDE, coordinate.y.ToString());
            data.Add(AnalyticsKeys.Core.LONGITUDE, coordinate.x.ToString());
        }

        return data;
    }

    /// <summary>
    /// Are we connected to the internet and able to ascertain what our IP address is.
    /// </summary>
    /// <returns><c>true</c>, if we can get the IP address, <c>false</c> otherwise.</returns>
    private bool CanGetIPData()
    {
        // Only emptiness is checked; any non-empty string counts as an address.
        return !string.IsNullOrEmpty(ipAddressGetter());
    }

    /// <summary>
    /// Adds the IP address (if we can) to the supplied data.
    /// </summary>
    /// <param name="data">Data to add the value to.</param>
    private Dictionary<string, string> AddIPEventData(Dictionary<string, string> data)
    {
        // Calls the getter again rather than reusing CanGetIPData's result; an empty value adds no
        // key.
        string ipAddress = ipAddressGetter();

        if (!string.IsNullOrEmpty(ipAddress))
        {
            data.Add(AnalyticsKeys.Core.IP_ADDRESS, ipAddress);
        }

        return data;
    }

    /// <summary>
    /// Enqueue the given event, and inteligently enqueue pending events
    /// in the history, checking to see if rules for enqueing them have
    /// now been met. If necessary a timer will be started that will
    /// check again after 5 seconds to see if any further events can be enqueued
    /// due to the presence of the necessary conditions.
    /// </summary>
    /// <param name="newEvent">The event to enqueue.</param>
    private void AddToQueue(AnalyticEvent newEvent)
    {
        // The lock is released before the completion attempt, which takes it again for the drain.
        lock (incompleteEventsLock)
        {
            incompleteEvents.Enqueue(newEvent);
        }

        // Resetting the flag first means the check below never waits on coordinates when it is
        // reached from here.
        UpdateGPSAvailability();

        // This runs after every new event, so with an IP available this event and any earlier
        // waiting ones go to the manager at once, in logging order.
        MaybeCompleteEvents();
    }

    /// <summary>
    /// Updates the GPS availability.
    /// </summary>
    private void UpdateGPSAvailability()
    {
        // gpsEnabled is set to false here, so a completion attempt made through AddToQueue needs
        // only an IP address to release events.
        gpsEnabled = false;
    }

    /// <summary>
    /// Move any complete events to the enqueued state, and
    /// if there are any incomplete events then start a timer
    /// which will check back in 5 seconds to see if anything
    /// has become complete.
    /// </summary>
    private void MaybeCompleteEvents()
    {
        // Events are held until the IP getter returns a non-empty string; coordinates are required
        // as well only when gpsEnabled is true.
        if (CanGetIPData())
        {
            if (!gpsEnabled || CanGetCoordinateData())
            {
                lock (incompleteEventsLock)
                {
                    // Drains the whole queue in FIFO order under the lock. An AddToQueue on
                    // another thread blocks until the drain ends and then releases its own event.
                    while (incompleteEvents.Count > 0)
                    {
                        AnalyticEvent analyticEvent = incompleteEvents.Dequeue();

                        if (gpsEnabled)
                        {
                            // Coordinates are attached only when gpsEnabled is true;
                            // AddCoordianteEventData still skips (0,0) and (-1,-1).
                            analyticEvent.data = AddCoordianteEventData(analyticEvent.data);
                        }

                        // The IP is attached just before hand-off, so it reflects the address at
                        // completion time, not at logging time.
                        analyticEvent.data = AddIPEventData(analyticEvent.data);

                        // EnqueueEvent runs on whichever thread got here: the logging caller, or
                        // the timer's thread-pool thread.
                        manager.EnqueueEvent(analyticEvent);
                    }
                }
                // Returning here skips the retry timer once the queue has been drained.
                return;
            }
        }

        // Reached when no IP is available, or when GPS is on and no coordinates are; the queued
        // events stay in incompleteEvents untouched.
        if (flushTimer == null)
        {
            // The interval is 5000 ms, and with AutoReset false the timer fires once per Start.
            // The handler then either drains the queue or starts the timer again, giving a retry
            // every 5 seconds until an IP appears.
            flushTimer = new System.Timers.Timer(5000);
            flushTimer.AutoReset = false;
            flushTimer.Elapsed += HandleFlushTimerElapsed;
        }
        flushTimer.Start();
    }

    /// <summary>
    /// If we have to check for property completion through a timer,
    /// then we then attempt to complete incomplete events here.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">The event data.</param>
    private void HandleFlushTimerElapsed(System.Object sender, System.Timers.ElapsedEventArgs e)
    {
        // Runs on a thread-pool thread. It calls MaybeCompleteEvents without
        // UpdateGPSAvailability, so gpsEnabled keeps its last value.
        MaybeCompleteEvents();
    }
    #endregion
}
