// Stand-in for Unity Analytics: custom events are taken and nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) { }
    }
}
