/*
 * Debug back-end that empties the queue it is handed and writes each event to the Unity log as its
 * name followed by "; key, value" for each data pair. For example, an event named error whose only
 * pair is error_code E1 logs "error; error_code, E1".
 */
using System.Collections.Generic;
using UnityEngine;

public class AnalyticsDebugImplementation : AnalyticsImplementation
{
    public AnalyticsDebugImplementation(AnalyticsManager parent, AnalyticInterface validInterfaces)
        : base(parent, validInterfaces)
    {
    }

	protected override void EventQueueFire (Queue<AnalyticEvent> queue)
	{
		while (queue.Count > 0)
		{
			AnalyticEvent analyticEvent = queue.Dequeue();
			string attributes = analyticEvent.name;
			foreach (KeyValuePair<string, string> kvp in analyticEvent.data)
			{
				attributes += "; "+kvp.Key+", "+kvp.Value;
			}
			Debug.Log("Analytics Debug Implementation: Firing Event: "+attributes);
		}
	}
}
