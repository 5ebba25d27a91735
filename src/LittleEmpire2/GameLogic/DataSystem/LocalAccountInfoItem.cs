/*
 * Keeps the accounts played on this device as one serializable list held by a lazily created
 * singleton. The record file's path is asked of the local-account data system on each load and
 * save, so both need App.Game's DataSysMgr to hold DS_LOCAL_ACCOUNT. Saving rebuilds the whole
 * list from the server's account views and writes it at once.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Base.Util;
using LittleEmpire2.GameLogic.Storage;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// The accounts played on this device, kept in the local record file of DataSysLocalAccount
    /// (GetLocalRecordPath() + LocalUserRecord_UserInfoData). Read once, on first use.
    /// </summary>
    [Serializable]
    public class LocalAccountInfoItem : IUpgradable
    {
        [Serializable]
        public class LocalAccItem
        {
            public long Id;
            public string Email;
            public string Password;
            public bool RegFinished;
            public int LastServerId;
            public string LastServerName;
            public string LastUserName;
            public string DeviceId;
            public string ChannelName;
            public string ChannelUserId;
            public string DeviceModel;
        }

        [NonSerialized]
        private static LocalAccountInfoItem instance;

        /// <summary>
        /// One entry per account written; nothing here checks Id for duplicates.
        /// </summary>
        public List<LocalAccItem> LocalAccountDic = new List<LocalAccItem>();

        public static LocalAccountInfoItem Instance
        {
            get
            {
                if (instance == null)
                {
                    // A null from Load gives an empty record, which reaches disk only at the next
                    // UpdateDataToToLocalDisk.
                    instance = SerializeUtils.Load<LocalAccountInfoItem>(GetRecordFile()) ?? new LocalAccountInfoItem();
                }
                return instance;
            }
        }

        private static string GetRecordFile()
        {
            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            return localAccount.GetLocalRecordPath() + DataSysLocalAccount.LocalUserRecord_UserInfoData;
        }

        /// <summary>
        /// Replaces the record with the accounts given and writes it.
        /// </summary>
        public void UpdateDataToToLocalDisk(Dictionary<long, PBViewUserAccount> accounts)
        {
            // Clearing first makes the list mirror the dictionary: an account absent from accounts
            // leaves the record, and an empty dictionary writes an empty list.
            LocalAccountDic.Clear();
            foreach (PBViewUserAccount account in accounts.Values)
            {
                LocalAccountDic.Add(new LocalAccItem
                {
                    Id = account.id,
                    Email = account.email,
                    Password = account.password,
                    RegFinished = account.reg_finished,
                    LastServerId = account.lastServerId,
                    LastServerName = account.lastServerName,
                    LastUserName = account.lastUserName,
                    DeviceId = account.deviceId,
                    ChannelName = account.channelName,
                    ChannelUserId = account.channelUserId,
                    DeviceModel = account.deviceModel,
                });
            }
            // The whole instance is written, so the file holds just LocalAccountDic.
            SerializeUtils.Save(this, GetRecordFile());
        }

        /// <summary>
        /// Nothing is carried over from a record of an earlier type.
        /// </summary>
        public void InitFromPreviousVersion(object preObj)
        {
        }
    }
}
