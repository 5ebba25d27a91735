using System.IO;
using UnityEngine;

namespace LittleEmpire2.Base.ResMgr
{
    /// <summary>
    /// Loads the game's assets: those built into the package through Resources, the rest out of
    /// asset bundles through BundleMgr2. Also keeps the paths: the local folder downloads go to,
    /// the bundles in the package, and the remote bundle server with its backup.
    /// </summary>
    public class ResourceMgr
    {
        private const string BundleExtension = ".bundle";

        private static string localResPath;
        private static string localBundlePath;
        private static string inpackBundlePath;
        private static string remotePath = string.Empty;
        private static string backupRemotePath = string.Empty;

        private BundleMgr2 bundleMgr = new BundleMgr2();

        /// <summary>
        /// The folder that downloaded bundles and the game's local records go to, ending in '/'.
        /// </summary>
        public static string LocalResPath
        {
            get { return localResPath; }
        }

        /// <summary>
        /// The local folder as a URL for WWW, ending in '/'.
        /// </summary>
        public static string LocalBundlePath
        {
            get { return localBundlePath; }
        }

        /// <summary>
        /// The bundles shipped in the package, as a URL for WWW, ending in '/'.
        /// </summary>
        public static string InpackBundlePath
        {
            get { return inpackBundlePath; }
        }

        public static string UserSettingFile
        {
            get { return localResPath + "usersetting.dat"; }
        }

        /// <summary>
        /// The picture a share sends, where the engine writes screenshots.
        /// </summary>
        public static string RussiaShareFile
        {
            get { return Path.Combine(Application.persistentDataPath, "Share.png"); }
        }

        /// <summary>
        /// Sets the local paths; the first thing App.Start does.
        /// </summary>
        public static void InitLocalPath()
        {
            localResPath = Application.persistentDataPath + "/res/";
            localBundlePath = "file://" + localResPath;
            inpackBundlePath = "file://" + Application.streamingAssetsPath + "/";
        }

        /// <summary>
        /// The bundle server and its backup, as the server list response gives them.
        /// </summary>
        public static void SetRemotePath(string url, string backupUrl)
        {
            remotePath = WithSlash(url);
            backupRemotePath = WithSlash(backupUrl);
        }

        /// <summary>
        /// Swaps the bundle server with its backup, after a download failed.
        /// </summary>
        public static void ChangeRemotePath()
        {
            string path = remotePath;
            remotePath = backupRemotePath;
            backupRemotePath = path;
        }

        public static string BundleToRemoteUrl(string bundleName)
        {
            return remotePath + bundleName;
        }

        private static string WithSlash(string url)
        {
            if (string.IsNullOrEmpty(url) || url.EndsWith("/"))
            {
                return url ?? string.Empty;
            }
            return url + "/";
        }

        public void Start()
        {
            if (!Directory.Exists(localResPath))
            {
                Directory.CreateDirectory(localResPath);
            }
        }

        public void Update()
        {
            bundleMgr.Update();
        }

        public void Shutdown()
        {
            bundleMgr.Clear();
        }

        /// <summary>
        /// An asset built into the package, or one already loaded from a bundle; null if neither.
        /// </summary>
        public Object LoadRes(string name)
        {
            Object asset = bundleMgr.TryGetAsset(name);
            if (asset == null)
            {
                asset = Resources.Load(name);
            }
            return asset;
        }

        /// <summary>
        /// Loads resName out of the bundle bundleName and calls the listener with it: at once when
        /// it is cached, else when the bundle is here. Async requests wait in the queue queueId,
        /// higher priority first; sync ones are served as soon as their bundle is loaded.
        /// </summary>
        public void GetAsset(string resName, string bundleName, ResListener listener, bool loadAsync = true, int queueId = 0, int priority = 0)
        {
            BundleListener bl = new BundleListener();
            bl.resName = resName;
            bl.loadAsync = loadAsync;
            bl.queueId = queueId;
            bl.priority = priority;
            bl.callback = (name, asset) =>
            {
                if (listener != null && listener.callback != null)
                {
                    listener.callback(asset, listener.param);
                }
            };
            bundleMgr.GetBundle(bundleName + BundleExtension, bl);
        }

        public void GetAssetAsync(string resName, string bundleName, ResListener listener, int queueId = 0)
        {
            GetAsset(resName, bundleName, listener, true, queueId, 0);
        }
    }
}
