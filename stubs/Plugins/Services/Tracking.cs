// Stand-in for the analytics and ad-tracking SDKs (TalkingData, Adjust, the iOS ad conversion
// tracker) that the game's tracking bridges report to: each event is written to the log and
// goes nowhere else.
using UnityEngine;

namespace PlatformServices
{
    public static class Tracking
    {
        public static void Track(string tracker, string eventName, string value)
        {
            Debug.Log("[" + tracker + "] " + eventName + (string.IsNullOrEmpty(value) ? string.Empty : " " + value));
        }
    }
}
