// Stand-in for Firebase Analytics (Firebase.Analytics): logs and keeps each event while collection is
// enabled. Nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        static bool collectionEnabled = true;

        /// <summary>The events logged so far, as "name parameter=value".</summary>
        public static readonly List<string> Events = new List<string>();

        internal static void Reset()
        {
            collectionEnabled = true;
            Events.Clear();
        }

        public static void SetAnalyticsCollectionEnabled(bool enabled) => collectionEnabled = enabled;
        public static void LogEvent(string name, string parameterName, int parameterValue) => LogEvent(name, parameterName, parameterValue.ToString());

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            if (!collectionEnabled) return;
            Events.Add(name + " " + parameterName + "=" + parameterValue);
            Debug.Log("Analytics " + Events[Events.Count - 1]);
        }
    }
}
