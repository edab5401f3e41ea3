using System.Collections.Generic;

/// <summary>
/// One logged event: its name, its attributes and the kind of analytics it belongs to.
/// </summary>
public class AnalyticEvent
{
    public string name;
    /// <summary>
    /// The wrapper replaces this as it adds the IP address.
    /// </summary>
    public Dictionary<string, string> data;
    public AnalyticInterface membership;

    public AnalyticEvent(string name, Dictionary<string, string> data, AnalyticInterface membership)
    {
        this.name = name;
        this.data = data;
        this.membership = membership;
    }
}
