/*
 * Holds the base and priority bundle manifests and decides, for each bundle, whether to load it
 * from the in-package path, the local download folder or a remote URL, and which bundles still
 * need downloading. ComputeNeedDownLoadBundles fills the static in-package and local name sets
 * that GetWWW consults; before its first run both sets are null and GetWWW always goes remote.
 * AddLocalBundles saves a downloaded bundle to the local folder and records its name.
 * OnBundleLoaded deletes that copy once Unity's cache holds the same version.
 */
using System.IO;
using System.Collections.Generic;

using UnityEngine;

namespace LittleEmpire2.Base.ResMgr
{
    public class BundleChecksumMgr
    {
        private const string Checksum_TXT_Base = "basechecksum.txt";
        private const string Checksum_TXT_Priority = "pchecksum.txt";

        public static string BaseChecksum_txt;
        public static string Priority_txt;
        public const uint requiredMaxPriority = 9;

        //bundle in pack file
        private static HashSet<string> inpackBundles = null;
        /// <summary>
        /// File names of bundles present in LocalResPath; static, so all instances share them.
        /// </summary>
        private static HashSet<string> localBundles = null;

        /// <summary>
        /// Gets exactly two entries in the constructor; looking up any other module throws
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<BundleCheckModule, BundleChecksumData> checkSumDic = new Dictionary<BundleCheckModule, BundleChecksumData>();

        public BundleChecksumMgr()
        {
            checkSumDic.Add(BundleCheckModule.eBasic, new BundleChecksumData(Checksum_TXT_Base));
            checkSumDic.Add(BundleCheckModule.ePriority, new BundleChecksumData(Checksum_TXT_Priority));
        }

        public void Start()
        {
            // CheckLocalBundles and AddLocalBundles need this folder to exist.
            if (!Directory.Exists(ResourceMgr.LocalResPath))
            {
                Directory.CreateDirectory(ResourceMgr.LocalResPath);
            }
        }

        public void Shutdown()
        {

        }

        public BundleChecksumData GetChecksumData(BundleCheckModule module)
        {
            return checkSumDic[module];
        }

        public ChecksumData GetChecksum(string bundleName)
        {
            return checkSumDic[BundleCheckModule.eBasic].GetChecksum(bundleName);
        }

        public ChecksumData GetScene(string sceneName)
        {
            return checkSumDic[BundleCheckModule.eBasic].GetSceneChecksum(sceneName);
        }

        public WWW GetWWW(string bundleName, bool downloadToCache = true, bool forceRemote = false)
        {
            bool isRemote = false;
            string url;

            // Source order is forced remote, then in-package, then local file, then remote; e.g. a
            // bundle with a local copy and no force loads from LocalBundlePath.
            if (forceRemote)
            {
                url = ResourceMgr.BundleToRemoteUrl(bundleName);
                isRemote = true;
            }
            else if (inpackBundles != null && inpackBundles.Contains(bundleName))
            {
                url = ResourceMgr.InpackBundlePath + bundleName;                
            }
            else if (localBundles != null && localBundles.Contains(bundleName))
            {
                url = ResourceMgr.LocalBundlePath + bundleName;                
            }
            else
            {
                url = ResourceMgr.BundleToRemoteUrl(bundleName);                
                isRemote = true;
            }

            WWW www = null;
            ChecksumData cs = GetChecksum(bundleName);

            if (cs != null)
            {
                // With a manifest entry the load goes through Unity's versioned cache, keyed by
                // URL and smallVersion, with a CRC check. The exception is a remote bundle that
                // the caller doesn't want cached and that isn't cached yet, which is fetched
                // directly.
                if (!downloadToCache && isRemote && !Caching.IsVersionCached(url, cs.smallVersion))
                {
                    www = new WWW(url);
                }
                else
                {
                    www = WWW.LoadFromCacheOrDownload(url, cs.smallVersion, cs.crc);
                }
            }

            // Bundles missing from the base manifest are fetched directly, without caching.
            if (www == null)
            {
                www = new WWW(url);
            }
            return www;
        }

        public List<ChecksumData> ComputeNeedDownLoadBundles()
        {
            BundleChecksumData basechecksum = GetChecksumData(BundleCheckModule.eBasic);
            BundleChecksumData priorityChecksum = GetChecksumData(BundleCheckModule.ePriority);
            inpackBundles = priorityChecksum.GetBundleKeySet();
            inpackBundles.Clear();

            localBundles = CheckLocalBundles();

            List<ChecksumData> list = new List<ChecksumData>();
            foreach (var item in basechecksum.checksumDic)
            {
                ChecksumData cd = item.Value;

                // Bundles whose name contains string_extra are always listed, whether local or
                // cached or not. Their priority is raised by 10 on the shared record itself, so a
                // second call raises it again: 2 becomes 12, then 22.
                if (cd.bundleName.Contains("string_extra"))
                {
                    cd.priority = cd.priority + 10;
                    list.Add(cd);
                    continue;
                }

                if (localBundles.Contains(item.Key))
                {
                    continue;
                }

                if (inpackBundles.Contains(item.Key) && item.Value.priority > 0)
                {
                    continue;
                }

                // Other bundles are listed only when Unity's cache lacks this name at its
                // smallVersion.
                if (!Caching.IsVersionCached(cd.bundleName, cd.smallVersion))
                {
                    list.Add(cd);
                }
            }

            return list;
        }

        /// <summary>
        /// Writes the downloaded bytes to LocalResPath under the last path segment of the URL,
        /// overwriting any existing file, and records that name. localBundles must already be
        /// filled by ComputeNeedDownLoadBundles. Nothing happens when the download has no bytes.
        /// </summary>
        public void AddLocalBundles(WWW www)
        {
            if (www.bytes != null)
            {
                string fileName = Path.GetFileName(www.url);
                string path = ResourceMgr.LocalResPath + fileName;
                using (FileStream outStream = new FileStream(path, FileMode.Create))
                {
                    outStream.Write(www.bytes, 0, www.bytes.Length);
                    outStream.Close();
                }

                localBundles.Add(fileName);
            }
        }

        /// <summary>
        /// Drops the local copy of a bundle once Unity reports it cached at its smallVersion.
        /// Bundles without a local file or a manifest entry are left alone, and a failed delete is
        /// ignored.
        /// </summary>
        public void OnBundleLoaded(string bundleName)
        {
            if (localBundles != null && localBundles.Contains(bundleName))
            {
                ChecksumData cs = checkSumDic[BundleCheckModule.eBasic].GetChecksum(bundleName);
                if (cs != null && Caching.IsVersionCached(cs.bundleName, cs.smallVersion))
                {
                    localBundles.Remove(bundleName);
                    string path = ResourceMgr.LocalResPath + bundleName;
                    try
                    {
                        File.Delete(path);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Collects the file names, without directories, of .bundle and .unity3d files directly in
        /// LocalResPath, ignoring subfolders.
        /// </summary>
        private HashSet<string> CheckLocalBundles()
        {
            HashSet<string> bundleList = new HashSet<string>();

            string[] list = Directory.GetFiles(ResourceMgr.LocalResPath, "*.bundle");
            foreach (string file in list)
            {
                bundleList.Add(Path.GetFileName(file));
            }

            list = Directory.GetFiles(ResourceMgr.LocalResPath, "*.unity3d");
            foreach (string file in list)
            {
                bundleList.Add(Path.GetFileName(file));
            }

            return bundleList;
        }
    }
}
