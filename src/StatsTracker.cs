/*
 * Provides a static entry point that takes a StatsVars value to track.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatsTracker {

    /// <summary>
    /// Tracks the specified web event.
    /// </summary>
    /// <param name="var">The stats variable.</param>
    public static void Track(StatsVars var)
    {
        StatsManager.LogCustomEvent(var.ToString(), new Dictionary<string, object>());
    }
}
