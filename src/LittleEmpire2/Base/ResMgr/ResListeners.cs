/*
 * Holds the callback objects that resource requests carry. BundleListener describes one asset
 * request to BundleMgr2 (resource name, queue id, priority, and sync or async) and can start its
 * bundle's download through Require.
 */
using System;
using UnityEngine;

namespace LittleEmpire2.Base.ResMgr
{
    public class LevelListener
    {
        public delegate void OnLevelLoaded(string nameScene);

        public OnLevelLoaded callback;
    }

    public class ResListener
    {
        public delegate void OnResLoaded(UnityEngine.Object obj,string param);

        public OnResLoaded callback;

        public string param;
        public ResListener(OnResLoaded cb = null ,string pa = "")
        {
            this.callback = cb;
            this.param = pa;
        }
    }

    public class BundleListener
    {
        public delegate void OnBundleLoaded(string resName, UnityEngine.Object asset);

        // when multiple cb called,the lower index is called firstly.
        // default to load ASAP
        public int queueId;

        // same priority loaded by enqueue orders
        public int priority;

        // same asset load at same time ,call the callbacks .
        public OnBundleLoaded callback;

        public string resName;

        private string bundleName;

        private string filePath;

        // simulate sync
        public bool loadAsync = true;

        public string BundleName
        {
            get
            {
                return bundleName;
            }
            set
            {
                bundleName = value;
            }
        }

        public void Require(DownLoadTask.OnWWWFileLoaded callback)
        {
            // BundleName must be set before this call, as GetBundle does. The download starts at
            // once through the shared DownloadBehaviour, outside its priority queues, with
            // downloadToCache on.
            var task = new DownLoadTask((www, canCache) =>
            {
                // The null check lets a caller start the download without a callback.
                if (callback!=null)
                {
                    callback(www,canCache);
                }
            }, bundleName, true);
            LittleEmpire2.GameLogic.GameState.BundleDownLoadState.GetDownloadBehaviour().StartTask(task);
        }
    }
}
