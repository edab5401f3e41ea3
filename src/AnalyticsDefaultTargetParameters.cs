/// <summary>
/// Contains all core parameters that all targets that are thrown from GALDARIX apps must send off.
/// </summary>
public struct AnalyticsDefaultTargetParameters
{
    /// <summary>
    /// These fields are added to both target_acquired and target_lost. The target id also keys the
    /// timer that measures how long the target stayed acquired.
    /// </summary>
    public readonly string targetAcquisitionCounter;
    public readonly string targetId;
    public readonly string projectId;
    public readonly string projectFolder;

    public AnalyticsDefaultTargetParameters(string targetAcquisitionCounter, string targetId, string projectId, string projectFolder)
    {
        this.targetAcquisitionCounter = targetAcquisitionCounter;
        this.targetId = targetId;
        this.projectId = projectId;
        this.projectFolder = projectFolder;
    }
}
