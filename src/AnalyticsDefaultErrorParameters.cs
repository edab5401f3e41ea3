/// <summary>
/// Contains all core parameters that all errors that are thrown from GALDARIX apps must send off.
/// </summary>
public struct AnalyticsDefaultErrorParameters
{
    /// <summary>
    /// These values are copied into an error event under error_code and error_name without change.
    /// </summary>
    public readonly string errorCode;
    public readonly string errorName;

    public AnalyticsDefaultErrorParameters(string errorCode, string errorName)
    {
        this.errorCode = errorCode;
        this.errorName = errorName;
    }
}
