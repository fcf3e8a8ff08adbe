// Stand-in for Unity Analytics: custom events are recorded in a list, nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<(string name, IDictionary<string, object> data)> events = new List<(string, IDictionary<string, object>)>();
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) => events.Add((customEventName, eventData));
    }
}
