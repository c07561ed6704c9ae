// Stand-in for the GoogleAnalyticsForApps plugin: each event and page view is recorded here and
// logged; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsForApps
{
    // Every hit the game made, in order, as its log line.
    internal static readonly List<string> hits = new List<string>();

    public GoogleAnalyticsForApps(string profileId, string appName, string appVersion, MonoBehaviour owner)
    {
    }

    public void TrackEvent(string category, string action, string label, int value = 0)
    {
        Record("event category=" + category + " action=" + action + " label=" + label + " value=" + value);
    }

    public void TrackPageview(string page, string hostName, string title)
    {
        Record("pageview page=" + page + " host=" + hostName + " title=" + title);
    }

    void Record(string hit)
    {
        hits.Add(hit);
        Debug.Log("[GoogleAnalytics] " + hit);
    }
}
