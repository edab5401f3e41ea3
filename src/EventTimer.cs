using System;
using System.Collections.Generic;

/// <summary>
/// Named wall-clock timers, usable from any thread.
/// </summary>
public static class EventTimer
{
    private static readonly Dictionary<string, DateTime> starts = new Dictionary<string, DateTime>();
    private static readonly object startsLock = new object();

    /// <summary>
    /// Starts (or restarts) the timer under this key.
    /// </summary>
    public static void StartTimer(string key)
    {
        lock (startsLock)
        {
            starts[key] = DateTime.Now;
        }
    }

    /// <summary>
    /// Returns the seconds since the key's start and forgets it; 0 for a key never started.
    /// </summary>
    public static float StopTimer(string key)
    {
        lock (startsLock)
        {
            DateTime start;
            if (!starts.TryGetValue(key, out start))
            {
                return 0f;
            }
            starts.Remove(key);
            return (float)(DateTime.Now - start).TotalSeconds;
        }
    }
}
