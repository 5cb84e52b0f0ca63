// Stand-in for the analytics service's SDK: it prints each event with its parameters to the log.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AnalyticsService
{
    public static void LogEvent(string eventName, IEnumerable<KeyValuePair<string, object>> parameters)
    {
        Debug.Log(string.Join(" ", new[] { "[analytics]", eventName }.Concat(parameters.Select(p => p.Key + "=" + p.Value))));
    }
}
