/*
 * Downloads asset bundles with coroutines. A DownLoadTask fetches one file: it waits while the
 * device is offline, requests the file and watches its progress with a stall timeout. On failure
 * it retries itself, switching the remote path and backing off. DownloadBehaviour groups tasks
 * into DownloadQueues by priority, lowest value first. Each frame it starts RunningTask workers on
 * the current queue, and each worker pulls tasks one after another until the queue is empty and
 * then deregisters itself. StartTask bypasses the queues and runs a task at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LBE;
using UnityEngine;
using Object = UnityEngine.Object;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.Base.ResMgr
{
    public class DownLoadTask
    {
        public delegate void OnWWWFileLoaded(WWW www, bool canCache);

        private const float timeOut = 60f;
        /// <summary>
        /// Shared by all tasks. It counts seconds spent offline so the message is not shown every
        /// second.
        /// </summary>
        private static int showToastCount = 0;

        private bool errorDialog;
  
        private string bundleName; // bundleName
        private OnWWWFileLoaded listener;

        private float timeWaiting;
        private float proccess;
        private int retryCount;

        private bool downloadToCache = true;

        public float Proccess
        {
            get { return proccess; }
        }

        public string BundleName
        {
            get { return bundleName; }
        }

        private static IEnumerator CheckNetworkReachable()
        {
            // The box is shown when the counter is 0, and the counter resets after passing 10.
            // While offline, the message therefore appears in seconds 1, 12, 23 and so on.
            showToastCount = 0;
            while (Application.internetReachability == NetworkReachability.NotReachable)
            {
                if (showToastCount == 0)
                {
                    UICommon.ShowMessageBox("There is no avaliable network!");
                }
                showToastCount++;
                if (showToastCount > 10)
                {
                    showToastCount = 0;
                }

                yield return new WaitForSeconds(1);
            }
        }

        public DownLoadTask(OnWWWFileLoaded listener, string bundleName, bool downloadToCache, bool errorDialog = false)
        {
            this.bundleName = bundleName;
            this.listener = listener;
            this.downloadToCache = downloadToCache;
            this.errorDialog = errorDialog;
        }

        public IEnumerator ReqWWW(DownloadBehaviour behaviour)
        {
           
            if (string.IsNullOrEmpty(bundleName))
            {
                Logger.LogWarning("WWWFileUrl is null");
                yield break;
            }

            yield return CheckNetworkReachable();

            if (retryCount > 0)
            {
                ResourceMgr.ChangeRemotePath(); // 切换下载备份下载路径
            }

           
            bundleName = bundleName.ToLowerFast();

            // Names containing "checksum" are fetched straight from the remote URL. Every other
            // bundle goes through App.BundleChecksumMgr, which is told whether this is a retry.
            bool isChecksum = bundleName.Contains("checksum");
            WWW assetWWW;
            if (isChecksum)
            {
                assetWWW = new WWW(ResourceMgr.BundleToRemoteUrl(bundleName));
            }
            else
            {
                assetWWW = App.BundleChecksumMgr.GetWWW(bundleName, downloadToCache, retryCount > 0);
                if (retryCount>1)
                {
                    // Backoff starts on the third attempt: retryCount 2 waits 4 s, 3 waits 8 s and
                    // 4 waits 16 s.
                    yield return new WaitForSeconds(1<<retryCount);
                }
            }

            // The timeout measures time without progress, not total time. timeWaiting grows only
            // while progress is unchanged between frames and resets whenever progress moves. A
            // slow but moving download keeps going, while 60 s with no change ends it as
            // "timeout".
            timeWaiting = 0;

            string error = null; // www.error

            while (!assetWWW.isDone)
            {
                if (!string.IsNullOrEmpty(assetWWW.error))
                {
                    break;
                }
                if (proccess == assetWWW.progress)
                {
                    timeWaiting += Time.deltaTime;
                    if (timeWaiting > timeOut)
                    {
                        error = "timeout";
                        break;
                    }
                }
                else
                {
                    timeWaiting = 0;
                    proccess = assetWWW.progress;
                }
                yield return null;
            }
            if (!string.IsNullOrEmpty(assetWWW.error))
            {
                error = assetWWW.error;
            }
            // Success needs isDone and no error. The listener runs at most once, and the WWW is
            // disposed right after, so the listener must take what it needs during the call.
            // canCache is passed as true on every success.
            if (assetWWW.isDone && string.IsNullOrEmpty(error))
            {
                proccess = 1;
                var canCache = true;
                if (listener != null)
                {
                    listener(assetWWW, canCache);
                    listener = null;
                }
                assetWWW.Dispose();
                assetWWW = null;
                App.BundleChecksumMgr.OnBundleLoaded(bundleName);


                
            }
            else
            {
                Logger.LogRed("download error: " + assetWWW.url + ":" + error);
                // www errored , maybe network
                proccess = 0;
                assetWWW = null;

                if (errorDialog)
                {
                  
                }

                // The retry runs as a nested coroutine that this one waits on. Whoever awaits
                // ReqWWW, such as a RunningTask, resumes only when the whole chain of attempts
                // ends, and attempts continue until one succeeds.
                retryCount++;
                yield return behaviour.StartCoroutine(ReqWWW(behaviour));
            }
        }
    }

    /// <summary>
    /// Holds the pending tasks of one priority in arrival order. totalCount counts every task ever
    /// added and is not decreased when tasks are taken, so TotalCount minus Count is the number
    /// handed out.
    /// </summary>
    internal class DownloadQueue
    {
        public uint priority;
        private int totalCount;

        private Queue<DownLoadTask> tasks = new Queue<DownLoadTask>();

        public DownloadQueue(uint priority)
        {
            this.priority = priority;
        }

        public int Count
        {
            get { return tasks.Count; }
        }

        public int TotalCount
        {
            get { return totalCount; }
        }

        public string[] TasksName
        {
            get
            {
                var names = new string[tasks.Count];
                int i = 0;
                foreach (var task in tasks)
                {
                    names[i++] = Path.GetFileName(task.BundleName);
                }
                return names;
            }
        }

        public void AddTask(DownLoadTask.OnWWWFileLoaded listener, string bundleName, bool downloadToCache, bool erriorDialog)
        {
            tasks.Enqueue(new DownLoadTask(listener, bundleName, downloadToCache, erriorDialog));
            totalCount++;
        }

        public DownLoadTask ProcessNextTask()
        {
            if (tasks.Count > 0)
            {
                return tasks.Dequeue();
            }
            return null;
        }
    }

    internal class RunningTask
    {
        private DownloadBehaviour owner;
        private DownLoadTask task;

        public RunningTask(DownloadBehaviour owner)
        {
            this.owner = owner;
        }

        public float Proccess
        {
            get
            {
                if (task != null)
                    return task.Proccess;
                return 0;
            }
        }

        public void Run(DownloadQueue queue)
        {
            owner.StartCoroutine(StartTask(queue));
        }

        /// <summary>
        /// Each task is awaited to completion, including its retries, before the next one is taken.
        /// Workers on the same queue split its tasks because Dequeue gives each task to one worker.
        /// Removing itself at the end lets Update start new workers or switch queues.
        /// </summary>
        private IEnumerator StartTask(DownloadQueue queue)
        {
            while (true)
            {
                this.task = queue.ProcessNextTask();
                if (task == null)
                    break;
                yield return owner.StartCoroutine(task.ReqWWW(owner));
            }
            owner.RemoveRunning(this);
        }
    }

    public class DownloadBehaviour : MonoBehaviour
    {
        private readonly int maxConcurrent;

        private DownloadQueue runningQueue;
        /// <summary>
        /// Sorted by ascending priority, with the head next to run; queuesDic finds a queue by
        /// priority without walking the list.
        /// </summary>
        private LinkedList<DownloadQueue> queues = new LinkedList<DownloadQueue>();
        private Dictionary<uint, DownloadQueue> queuesDic = new Dictionary<uint, DownloadQueue>();
        /// <summary>
        /// Not decreased per task. It is reset to 0 only when everything has finished or on Clear.
        /// </summary>
        private int totalCount;//pending tasks

        private List<RunningTask> runningTasks = new List<RunningTask>();

        public DownloadBehaviour()
        {
            // Concurrency follows the network type when the component is created: 4 on carrier
            // data and 1 otherwise. Offline, each task waits for the network itself.
            switch (Application.internetReachability)
            {
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    maxConcurrent = 4;
                    break;
                case NetworkReachability.NotReachable:
                    maxConcurrent = 1;
                    break;
                default:
                    maxConcurrent = 1;
                    break;
            }
        }

        public float WholeProcess
        {
            get
            {
                if (totalCount == 0)
                {
                    return 1f;
                }
                if (runningQueue != null)
                {
                    int allCount = 0;
                    foreach (var queue in queues)
                    {
                        allCount += queue.TotalCount;
                    }
                    // Queues still in the list count as fully unfinished, and the running queue
                    // then earns back its share multiplied by Process. Example: 10 tasks, a
                    // running queue of 4 and a waiting queue of 6, with Process 0.5, gives 1 -
                    // 10/10 + 0.5 × 4/10 = 0.2. Queues already removed count as done.
                    var who2Rw = runningQueue.TotalCount / (float)totalCount;
                    return 1f - allCount / (float)totalCount + Process * who2Rw;
                }
                return 1f;
            }
        }

        public float Process
        {
            get
            {
                if (runningQueue != null)
                {
                   
                    // Finished tasks count fully and running tasks by their own progress. Example:
                    // 4 tasks, 1 still queued and two running at 0.5 and 0.25 give 0.75/4 +
                    // (4-1-2)/4 = 0.4375.
                    var all = (float)runningQueue.TotalCount;
                    var rc = runningQueue.Count;
                    float p = 0;
                    foreach (var runningTask in runningTasks)
                    {
                        p += runningTask.Proccess;
                    }
                    p *= 1f / all;
                    p += (all - rc - runningTasks.Count) / all;
                    return p;
                }
                return 1f;
            }
        }

        public int GetRequiredTasksCount(uint maxPrirority)
        {
            int count = 0;
            // Counts tasks still waiting in the queues for priorities 0 through maxPrirority
            // inclusive; tasks already taken by workers are not included.
            for (uint i = 0; i <= maxPrirority; i++)
            {
                if (queuesDic.ContainsKey(i))
                {
                    count += queuesDic[i].Count;
                }
            }
            return count;
        }

        public void Clear()
        {
            // Worker coroutines already started keep running on the queue they hold.
            runningQueue = null;
            runningTasks.Clear();
            queues.Clear();
            queuesDic.Clear();
            totalCount = 0;
        }

        public void AddTask(ChecksumData data, DownLoadTask.OnWWWFileLoaded listener, bool downloadToCache, bool errorDialog)
        {
            var p = data.priority;
            DownloadQueue queue;
            if (queuesDic.ContainsKey(p))
            {
                queue = queuesDic[p];
            }
            else
            {
                queue = new DownloadQueue(p);
                queuesDic[p] = queue;
                // Inserts before the first queue with a larger priority to keep the order
                // ascending. For example, existing 0, 2, 5 plus a new 3 gives 0, 2, 3, 5.
                var added = false;
                for (var n = queues.First; n != null; n = n.Next)
                {
                    if (n.Value.priority > p)
                    {
                        queues.AddBefore(n, queue);
                        added = true;
                        break;
                    }
                }
                if (!added)
                {
                    queues.AddLast(queue);
                }
            }
            queue.AddTask(listener, data.bundleName, downloadToCache, errorDialog);
            totalCount++;
            enabled = true;
        }

        private void Update()
        {
            if (totalCount == 0)
            {
                return;
            }
            if (queues.Count == 0 && runningTasks.Count == 0)
            {
                //finished...
                totalCount = 0;
                enabled = false;
                return;
            }

            // Queues switch only when every worker has finished, so tasks of different priorities
            // never download at the same time. The drained running queue is removed from the list
            // and from the lookup by priority.
            if (runningTasks.Count == 0)
            {
                if (runningQueue != null && runningQueue.Count == 0)
                {
                    if (queues.Remove(runningQueue))
                    {
                        queuesDic.Remove(runningQueue.priority);
                    }
                }
                if (queues.Count > 0)
                {
                    runningQueue = queues.First.Value;
                }
            }

            // StartCoroutine runs each new worker until its first yield, so the worker dequeues a
            // task before the next check. A queue with 2 tasks and a limit of 4 therefore gets 2
            // workers.
            while (runningTasks.Count < maxConcurrent)
            {
                if (runningQueue.Count == 0)
                {
                    break;
                }
                AddRunning();
            }
        }

        private void AddRunning()
        {
            var runningTask = new RunningTask(this);
            runningTask.Run(runningQueue);
            runningTasks.Add(runningTask);
        }

        internal void RemoveRunning(RunningTask runningTask)
        {
            runningTasks.Remove(runningTask);
        }

        internal void StartTask(DownLoadTask task)
        {
            // The task starts immediately outside the queues and is not counted in totalCount or
            // in the progress values.
            StartCoroutine(task.ReqWWW(this));
        }
    }
}
