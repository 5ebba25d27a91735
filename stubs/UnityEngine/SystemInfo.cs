// Stand-in for UnityEngine.SystemInfo: what the player tells of the machine it runs on.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string deviceId;

        public static string deviceModel { get { return "PC"; } }
        public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
        public static bool supportsImageEffects { get { return false; } }
        public static int graphicsShaderLevel { get { return 30; } }

        /// <summary>The same for every run on this machine and user.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (deviceId == null)
                {
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    deviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return deviceId;
            }
        }
    }
}
