// Stand-in for UnityEngine.Application: the running player's settings and paths.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
        WP8Player = 18, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, TizenPlayer = 23, PSP2 = 24, PS4 = 25, XboxOne = 27,
        SamsungTVPlayer = 28, WiiU = 30, tvOS = 31
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        static string dataRoot;

        /// <summary>Where the player keeps its data: UNITY_PLAYER_DATA, else a folder under the working directory.</summary>
        static string DataRoot
        {
            get
            {
                if (dataRoot == null)
                {
                    dataRoot = Environment.GetEnvironmentVariable("UNITY_PLAYER_DATA");
                    if (string.IsNullOrEmpty(dataRoot)) dataRoot = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
                    dataRoot = Path.GetFullPath(dataRoot);
                }
                return dataRoot;
            }
        }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string version { get; set; } = "1.0";
        public static string unityVersion { get { return "5.0.0f4"; } }
        public static string bundleIdentifier { get; set; } = "";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isQuitting { get; internal set; }

        /// <summary>The game's data (its Resources): UNITY_DATA_PATH, which the player sets, else a folder under the player's data.</summary>
        public static string dataPath
        {
            get
            {
                string shipped = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                return string.IsNullOrEmpty(shipped) ? Dir("Data") : Path.GetFullPath(shipped);
            }
        }
        public static string persistentDataPath { get { return Dir("Persistent"); } }
        public static string temporaryCachePath { get { return Dir("Cache"); } }
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }

        static string Dir(string name)
        {
            string p = Path.Combine(DataRoot, name);
            Directory.CreateDirectory(p);
            return p;
        }

        /// <summary>Loads the named scene at the end of the frame: the objects of the scene before go, except those
        /// kept by DontDestroyOnLoad. The stand-in's scenes hold no objects of their own. A scene the project does not
        /// hold (a NAME.unity file under dataPath) is an error, as in a player built without it, and nothing is loaded.</summary>
        public static void LoadLevel(string name)
        {
            if (string.IsNullOrEmpty(name) || !Directory.Exists(dataPath) || Directory.GetFiles(dataPath, name + ".unity", SearchOption.AllDirectories).Length == 0)
            {
                Debug.LogError("LoadLevel: the scene '" + name + "' is not in the project; nothing is loaded.");
                return;
            }
            PlayerLoop.AtFrameEnd(() =>
            {
                GameObject.UnloadScene();
                Debug.Log("Loaded level " + name);
            });
        }

        /// <summary>Adds the named scene to the loaded ones, done at the end of the frame; nothing is destroyed.</summary>
        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation { isDone = false };
            PlayerLoop.AtFrameEnd(() =>
            {
                op.isDone = true;
                Debug.Log("Loaded level " + levelName + " (additive)");
            });
            return op;
        }

        public static event Action quitting;

        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            Debug.Log("Application.Quit");
            quitting?.Invoke();
            PlayerLoop.SendQuit();
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        /// <summary>There is no screen to capture: no file is written.</summary>
        public static void CaptureScreenshot(string filename, int superSize) { }
    }

    public enum SystemLanguage
    {
        Afrikaans = 0, Arabic = 1, Basque = 2, Belarusian = 3, Bulgarian = 4, Catalan = 5, Chinese = 6, Czech = 7, Danish = 8, Dutch = 9,
        English = 10, Estonian = 11, Faroese = 12, Finnish = 13, French = 14, German = 15, Greek = 16, Hebrew = 17, Hugarian = 18, Hungarian = 18,
        Icelandic = 19, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23, Latvian = 24, Lithuanian = 25, Norwegian = 26, Polish = 27,
        Portuguese = 28, Romanian = 29, Russian = 30, SerboCroatian = 31, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Thai = 36,
        Turkish = 37, Ukrainian = 38, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42
    }
}
