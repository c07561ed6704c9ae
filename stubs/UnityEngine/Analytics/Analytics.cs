// Stand-in for the engine's Analytics, AnalyticsEvent and AnalyticsResult (UnityEngine.Analytics): each event is recorded
// here and logged; nothing is sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok
    }

    public static class Analytics
    {
        // Every event the game sent, in order: its name and a copy of its data.
        internal static readonly List<KeyValuePair<string, Dictionary<string, object>>> events = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Dictionary<string, object> data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            events.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, data));
            Debug.Log("[Analytics] " + customEventName + " {" + string.Join(", ", data.Select(e => e.Key + "=" + e.Value)) + "}");
            return AnalyticsResult.Ok;
        }
    }

    public static class AnalyticsEvent
    {
        public static AnalyticsResult Custom(string eventName, IDictionary<string, object> eventData = null)
        {
            return Analytics.CustomEvent(eventName, eventData);
        }
    }
}
