// Stand-in for the publishing channel's SDK (its user centre and WeChat share) that the channel
// bridge (ChannelDockingManager) talks to. No channel platform runs here: there is no channel
// name and nothing to show or share through.
using UnityEngine;

namespace PlatformServices
{
    public static class ChannelPlatform
    {
        /// <summary>The channel the build is published on: none.</summary>
        public static string Channel { get { return string.Empty; } }

        /// <summary>Opens the channel's user centre; there is none to open.</summary>
        public static void ShowUserCenter()
        {
            Debug.Log("No channel platform: no user centre to show.");
        }

        /// <summary>Shares a text on WeChat; false, as WeChat is not there.</summary>
        public static bool ShareToWeiXin(string text)
        {
            return false;
        }
    }
}
