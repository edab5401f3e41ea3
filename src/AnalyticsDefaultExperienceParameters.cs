/// <summary>
/// Contains all core parameters that all experiences that are thrown from GALDARIX apps must send off.
/// </summary>
public struct AnalyticsDefaultExperienceParameters
{
    /// <summary>
    /// Every field is a string, counters included, because AnalyticsWrapper copies each one
    /// straight into its string-to-string event dictionary.
    /// </summary>
    public readonly string userExperienceCounter;
    public readonly string experienceId;
    public readonly string experienceType;
    public readonly string experienceName;
    public readonly string experienceUrl;
    /// <summary>
    /// These four fields repeat the contents of AnalyticsDefaultTargetParameters, so experience
    /// events carry the same target identifiers as target events.
    /// </summary>
    public readonly string targetAcquisitionCounter;
    public readonly string targetId;
    public readonly string projectId;
    public readonly string projectFolder;

    /// <summary>
    /// Nothing is validated here; null or empty values are stored as given and passed on into the
    /// event data unchanged.
    /// </summary>
    public AnalyticsDefaultExperienceParameters(string userExperienceCounter, string experienceId, string experienceType, string experienceName, string experienceUrl, string targetAcquisitionCounter, string targetId, string projectId, string projectFolder)
    {
        this.userExperienceCounter = userExperienceCounter;
        this.experienceId = experienceId;
        this.experienceType = experienceType;
        this.experienceName = experienceName;
        this.experienceUrl = experienceUrl;
        this.targetAcquisitionCounter = targetAcquisitionCounter;
        this.targetId = targetId;
        this.projectId = projectId;
        this.projectFolder = projectFolder;
    }
}
