/*
 * Loads assets out of downloaded AssetBundles and caches each loaded asset by resource name.
 * GetBundle answers from that cache when it can. Otherwise a synchronous request waits in a
 * per-bundle list until the download calls WWWLoaded, and an asynchronous request joins the
 * priority-ordered RequestQueue for its queue id. Update must run each frame: it advances every
 * RequestQueue, drops drained ones, and unloads all bundles once nothing is waiting. A bundle name
 * stays in a pending set from its download request until WWWLoaded stores the bundle, so each
 * bundle is requested once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace LittleEmpire2.Base.ResMgr
{
    public class BundleMgr2
    {
        /// <summary>
        /// Serves the asynchronous listeners of one queue id in order. The head listener is the one
        /// being resolved, and at most one asset load runs per queue.
        /// </summary>
        private class RequestQueue
        {
            public int id;
            private BundleMgr2 mgr;
            private LinkedList<BundleListener> listeners = new LinkedList<BundleListener>();

            private AssetBundleRequest request;

            public RequestQueue(BundleMgr2 mgr, int id)
            {
                this.mgr = mgr;
                this.id = id;
            }

            public void Clear()
            {
                request = null;
                listeners.Clear();
            }

            public void Add(BundleListener listener)
            {
                // Walks from the tail and inserts after the last listener whose priority is at
                // least the new one, so higher values come first and equal values keep arrival
                // order. With priorities 5,3,3, a new 3 lands after the last 3 and a new 4 lands
                // after the 5. While a load is running, the head is skipped so it cannot be
                // displaced.
                for (var n = listeners.Last; n != null; n = n.Previous)
                {
                    if (request != null && n == listeners.First)
                    {
                        continue;
                    }
                    if (n.Value.priority >= listener.priority)
                    {
                        listeners.AddAfter(n, listener);
                        return;
                    }
                }
                // Reached when no listener has an equal or higher priority. The listener goes
                // right behind the head if a load is running, otherwise at the front.
                if (request != null && listeners.First != null)
                {
                    listeners.AddAfter(listeners.First, listener);
                }
                else
                {
                    listeners.AddFirst(listener);
                }
            }

            //when return false,mean that doing is paused becease of downloading.
            public bool Update()
            {
                // Returns true only for an empty queue, which lets the manager remove it. A queue
                // that empties inside the loop below still returns false and is removed on the
                // next Update.
                if (listeners.Count == 0)
                {
                    return true;
                }
                // The finished load is cached under the head's resource name, so the loop below
                // finds it cached, calls the head back and moves on.
                if (request != null && request.isDone)
                {
                    var l = listeners.First.Value;
                    mgr.bundleAssets[l.resName] = request.asset;
                    request = null;
                }

                // Cached assets are delivered one after another in a single call. The loop stops
                // at the first listener that must wait for a download or that has just started an
                // async load.
                while (request == null && listeners.Count > 0)
                {
                    var l = listeners.First.Value;
                    var name = l.resName;
                    if (!mgr.bundleAssets.ContainsKey(name))
                    {
                        var bundleName = l.BundleName;
                        if (!mgr.bundles.ContainsKey(bundleName))
                        {
                            if (!mgr.bundleNames.Contains(bundleName))
                            {
                                mgr.bundleNames.Add(bundleName);
                                // Only the first listener that needs a bundle starts its download;
                                // later ones wait until WWWLoaded adds the bundle.
                                l.Require((www, canCache) => mgr.WWWLoaded(www));
                            }
                            break;
                        }
                        //check if loaded
                        var bl = mgr.bundles[bundleName];
                        request = bl.LoadAsync(name, typeof (UnityEngine.Object));
                        break;
                    }
                    l.callback(name, mgr.bundleAssets[name]);
                    listeners.RemoveFirst();
                }
                return false;
            }
        }

        private HashSet<string> bundleNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, UnityEngine.Object> bundleAssets = new Dictionary<string, UnityEngine.Object>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<int, RequestQueue> queues = new Dictionary<int, RequestQueue>();
        private List<int> queueRmList = new List<int>();

        /// <summary>
        /// Synchronous listeners waiting for a bundle download, keyed by bundle name; WWWLoaded
        /// serves and removes them.
        /// </summary>
        private Dictionary<string, List<BundleListener>> syncListeners = new Dictionary<string, List<BundleListener>>(StringComparer.OrdinalIgnoreCase);

        public BundleMgr2()
        {
        }

        public void Clear()
        {
            syncListeners.Clear();
            foreach (var q in queues.Values)
            {
                q.Clear();
            }
            queues.Clear();
            // Emptying the pending set makes WWWLoaded ignore any downloads that finish after this
            // call.
            bundleNames.Clear();
            foreach (var item in bundles.Values)
            {
                // Unload(false) releases the bundle but keeps the assets already loaded from it.
                item.Unload(false);
            }
            bundles.Clear();
            bundleAssets.Clear();
        }

        internal UnityEngine.Object TryGetAsset(string resName)
        {
            if (bundleAssets.ContainsKey(resName))
            {
                return bundleAssets[resName];
            }
            return null;
        }

        internal void GetBundle(string bundleName, BundleListener listener)
        {
            if (string.IsNullOrEmpty(bundleName))
            {
                Logger.LogWarning("FilePath is null");
                return;
            }
            if (listener == null)
            {
                Logger.LogWarning("listener is null: ");
                return;
            }
            else
            {
                var resName = listener.resName;
                if (bundleAssets.ContainsKey(resName))
                {
                    listener.callback(resName, bundleAssets[resName]);
                    return;
                }
                else
                {
                    listener.BundleName = bundleName;
                }
            }

            if (!listener.loadAsync)
            {
                if (!bundles.ContainsKey(bundleName))
                {
                    if (!bundleNames.Contains(bundleName))
                    {
                        bundleNames.Add(bundleName);
                        listener.Require((www, canCache) => WWWLoaded(www));
                    }
                    List<BundleListener> li;
                    syncListeners.TryGetValue(bundleName, out li);
                    if (li == null)
                    {
                        li = new List<BundleListener>();
                        syncListeners.Add(bundleName, li);
                    }
                    li.Add(listener);
                }
                else
                {
                    var bb = bundles[bundleName];
                    var resName = listener.resName;
                    // With the bundle already in memory, a synchronous request is answered at once
                    // with a blocking Load.
                    var asset = bb.Load(resName);
                    bundleAssets.Add(resName, asset);
                    listener.callback(resName, asset);
                }
            }
            else
            {
                RequestQueue queue;
                queues.TryGetValue(listener.queueId, out queue);
                if (queue == null)
                {
                    queue = new RequestQueue(this, listener.queueId);
                    queues.Add(queue.id, queue);
                }
                queue.Add(listener);
            }

        }

        public void Update()
        {
            if (queues.Count > 0)
            {
                queueRmList.Clear();
                // Iterates over a copy because callbacks fired inside RequestQueue.Update can call
                // GetBundle and add a queue.
                foreach (var kv in new List<KeyValuePair<int, RequestQueue>>(queues))
                {
                    if (kv.Value.Update())
                    {
                        queueRmList.Add(kv.Key);
                    }
                }
                if (queueRmList.Count > 0)
                {
                    foreach (var q in queueRmList)
                    {
                        queues.Remove(q);
                    }
                }
            }
            else if (syncListeners.Count == 0 && bundles.Count > 0)
            {
                foreach (var item in bundles.Values)
                {
                    item.Unload(false);
                }
                bundles.Clear();
            }
        }

        internal void WWWLoaded(WWW www)
        {
            // Only the last URL segment is used as the key, for example ".../units.bundle" gives
            // "units.bundle". It is compared with the names given to GetBundle, ignoring case.
            var filename = System.IO.Path.GetFileName(www.url);
            if (bundleNames.Contains(filename))
            {
                var bundle = www.assetBundle;
                bundles.Add(filename, bundle);

                if (syncListeners.ContainsKey(filename))
                {
                    var list = syncListeners[filename];
                    foreach (var bl in list)
                    {
                        var resName = bl.resName;
                        UnityEngine.Object o;
                        // When two waiting listeners ask for the same resource, they share one
                        // Load because the second finds the asset already cached.
                        bundleAssets.TryGetValue(resName, out o);
                        if (o == null)
                        {
                            o = bundle.Load(resName);
                            bundleAssets.Add(resName, o);
                        }
                        bl.callback(resName, o);
                    }
                    syncListeners.Remove(filename);
                }

                bundleNames.Remove(filename);
            }
        }
    }
}
