/*
 * Keeps the alliance logs in memory as one list. LoadData reads that list from a JSON file, and
 * UpdateNewReports merges the server's logs into it, keeps it ordered by logId and writes it back.
 * LoadData sets the path that Save writes to, so until it has run, merges stay in memory only. A
 * failed read or write is logged as a warning and not thrown, and a failed read leaves an empty
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Base.Util;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using view;

namespace LittleEmpire2.GameLogic.Controller
{
    /// <summary>
    /// The alliance's log, kept under the user's folder. Each request carries LatestLogID, and the
    /// server sends only the logs after it.
    /// </summary>
    public class AllianceReportController
    {
        private static AllianceReportController instance;

        private string storagePath;

        public List<PBViewAllianceLog> Data = new List<PBViewAllianceLog>();

        public static AllianceReportController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AllianceReportController();
                }
                return instance;
            }
        }

        public long LatestLogID
        {
            get
            {
                // Starts at 0, so an empty list gives 0; logs with ids 3, 9 and 5 give 9.
                long latest = 0;
                foreach (PBViewAllianceLog log in Data)
                {
                    latest = Math.Max(latest, log.logId);
                }
                return latest;
            }
        }

        public void LoadData(string path)
        {
            storagePath = path;
            // Replaced before the checks, so a missing or non-list file leaves an empty list
            // instead of the logs of a previous path.
            Data = new List<PBViewAllianceLog>();
            if (!File.Exists(path))
            {
                return;
            }
            List<object> json = JSONUtils.Load(path) as List<object>;
            if (json == null)
            {
                return;
            }
            try
            {
                foreach (object obj in json)
                {
                    PBViewAllianceLog log = new PBViewAllianceLog();
                    log.FromJsonObject(obj);
                    Data.Add(log);
                }
            }
            catch (Exception e)
            {
                Logger.LogWarning("Failed to read stored alliance reports: " + e.Message);
                // Drops the logs read before the failure, so a partly readable file gives no logs
                // at all.
                Data = new List<PBViewAllianceLog>();
            }
        }

        /// <summary>
        /// A log already held (same id) is not added twice.
        /// </summary>
        public void UpdateNewReports(List<PBViewAllianceLog> logs)
        {
            foreach (PBViewAllianceLog log in logs)
            {
                if (!Data.Exists(e => e.logId == log.logId))
                {
                    Data.Add(log);
                }
            }
            // Sorting after the merge keeps the list ascending by logId, whatever order the server
            // sent.
            Data.Sort((a, b) => a.logId.CompareTo(b.logId));
            Save();
        }

        private void Save()
        {
            if (string.IsNullOrEmpty(storagePath))
            {
                return;
            }
            try
            {
                // Creates the file's folder first, since it may not exist yet at the first save.
                Directory.CreateDirectory(Path.GetDirectoryName(storagePath));
                JSONUtils.Save(Data.ConvertAll(e => e.ToJsonObject()), storagePath);
            }
            catch (Exception e)
            {
                Logger.LogWarning("Failed to store alliance reports: " + e.Message);
            }
        }
    }
}
