using System.Collections;
using UnityEngine;

namespace LittleEmpire2.Base.ResMgr
{
    /// <summary>
    /// Adds scenes to the one that is loaded. A scene listed in the checksums comes in its own
    /// bundle, which is fetched first and unloaded once the scene is in.
    /// </summary>
    public class LevelMgr
    {
        /// <summary>
        /// A coroutine step: yield it from a coroutine to wait until the scene is loaded.
        /// </summary>
        public static IEnumerator LoadAdditiveAsync(string sceneName)
        {
            AssetBundle bundle = null;
            ChecksumData checksum = App.BundleChecksumMgr.GetScene(sceneName);
            if (checksum != null)
            {
                WWW www = App.BundleChecksumMgr.GetWWW(checksum.bundleName);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    bundle = www.assetBundle;
                }
                else
                {
                    Logger.LogWarning("Scene bundle of " + sceneName + " did not load: " + www.error);
                }
                www.Dispose();
            }
            yield return Application.LoadLevelAdditiveAsync(sceneName);
            if (bundle != null)
            {
                bundle.Unload(false);
            }
        }
    }
}
