using System;
using System.Collections.Generic;
using System.IO;
using Assets.Scripts.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

namespace LittleEmpire2.GameLogic.Controller
{
    /// <summary>
    /// The player's mail box, kept in a MailCollection saved under the user's folder. Every request
    /// carries CurrentChecksum (MD5 of "ID_Flag_..."); where the server's list differs, it answers
    /// with its mail ids, each followed by its flag. Mails not held yet are downloaded, mails the
    /// server no longer has are dropped, and the flags of the rest are taken over.
    /// </summary>
    public class MailController
    {
        private static MailController instance;

        private MailCollection collection = new MailCollection();
        private string storagePath;
        private bool indicatorChecked;

        public event EventHandler Changed;

        public static MailController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MailController();
                }
                return instance;
            }
        }

        public byte[] CurrentChecksum
        {
            get { return collection.ListChecksum; }
        }

        public List<BaseItem> AllItems
        {
            get { return collection.SortedBaseItems; }
        }

        public List<MailItem> SystemMailItems
        {
            get { return collection.SystemMail; }
        }

        public List<MailItem> PlayerMailItems
        {
            get { return collection.PlayerMail; }
        }

        public List<ReportItem> AttackReportItems
        {
            get { return collection.AttackReport; }
        }

        public List<ReportItem> DefenseReportItems
        {
            get { return collection.DefenseReport; }
        }

        /// <summary>
        /// Each login loads the mail of that account and server; a missing or unreadable file
        /// starts an empty box.
        /// </summary>
        public void LoadDataFromStorage(string path)
        {
            storagePath = path;
            collection = new MailCollection();
            indicatorChecked = false;
            if (File.Exists(path))
            {
                object json = JSONUtils.Load(path);
                if (json != null)
                {
                    try
                    {
                        collection.FromJsonObject(json);
                    }
                    catch (Exception e)
                    {
                        Logger.LogWarning("Failed to read stored mail: " + e.Message);
                        collection = new MailCollection();
                    }
                }
            }
            TriggerChangeEvent();
        }

        /// <summary>
        /// mailIds holds pairs: a mail id, then its flag.
        /// </summary>
        public void ProcessMailIDData(List<long> mailIds)
        {
            Dictionary<long, long> serverFlags = new Dictionary<long, long>();
            for (int i = 0; i + 1 < mailIds.Count; i += 2)
            {
                serverFlags[mailIds[i]] = mailIds[i + 1];
            }

            List<long> removed = new List<long>();
            List<BaseItem> flagged = new List<BaseItem>();
            foreach (BaseItem item in collection.SortedBaseItems)
            {
                long flag;
                if (!serverFlags.TryGetValue(item.ID, out flag))
                {
                    removed.Add(item.ID);
                }
                else if (flag != item.Flag)
                {
                    flagged.Add(new BaseItem(item.ID, flag));
                }
                serverFlags.Remove(item.ID);
            }

            if (removed.Count > 0)
            {
                collection.RemoveItemSetOfIDs(removed);
            }
            if (flagged.Count > 0)
            {
                collection.UpdateItemFlags(flagged);
            }
            if (removed.Count > 0 || flagged.Count > 0)
            {
                Save();
                TriggerChangeEvent();
            }

            if (serverFlags.Count > 0)
            {
                // A delete, favourite or claim whose reply brought these ids keeps its callback.
                HttpMailSender.SendMailDownloadRequest(new List<long>(serverFlags.Keys), HttpMailHandler.MailOperationCallback);
            }
        }

        public void OnDownloadMailResponse(List<BaseItem> mails)
        {
            List<BaseItem> items = mails.FindAll(e => e != null);
            if (items.Count == 0)
            {
                return;
            }
            collection.AddOrUpdateItems(items);
            indicatorChecked = false;
            Save();
            TriggerChangeEvent();
        }

        public void TriggerChangeEvent()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The new-mail indicator shows while an unread mail is in the box and the box has not been
        /// opened since it came.
        /// </summary>
        public bool ShouldShowIndicator()
        {
            return !indicatorChecked && collection.SortedBaseItems.Exists(e => !e.IsRead && !e.IsRemovedFromSourceFolder);
        }

        public void SetIndicatorCheckedFlag(bool isChecked)
        {
            indicatorChecked = isChecked;
            TriggerChangeEvent();
        }

        private void Save()
        {
            if (string.IsNullOrEmpty(storagePath))
            {
                return;
            }
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(storagePath));
                JSONUtils.Save(collection.ToJsonObject(), storagePath);
            }
            catch (Exception e)
            {
                Logger.LogWarning("Failed to store mail: " + e.Message);
            }
        }
    }
}
