// Stand-in for the Google Analytics plugin (not here): sends nothing, prints each event.
using UnityEngine;

public static class GoogleAnalyticsV4
{
    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) =>
        Debug.Log("Analytics event: " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
}
