using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// The arena and loot battles the player may take revenge for, each named by the mail ID of
    /// its report.
    /// </summary>
    public class DataSysRevenge : DataSys
    {
        public enum RevengeBattleType
        {
            Arena,
            Grab,
        }

        public event Action<DataSysRevenge> Change;

        private Dictionary<RevengeBattleType, Dictionary<long, PBViewArenaRevenge>> revenges = new Dictionary<RevengeBattleType, Dictionary<long, PBViewArenaRevenge>>
        {
            { RevengeBattleType.Arena, new Dictionary<long, PBViewArenaRevenge>() },
            { RevengeBattleType.Grab, new Dictionary<long, PBViewArenaRevenge>() },
        };

        public DataSysRevenge(int id) : base(id)
        {
        }

        private void TriggerChangeEvent()
        {
            if (null != Change)
            {
                Change(this);
            }
        }

        public void CreateData(List<PBViewArenaRevenge> list, RevengeBattleType type)
        {
            foreach (PBViewArenaRevenge revenge in list)
            {
                revenges[type][revenge.mailId] = revenge;
            }
            TriggerChangeEvent();
        }

        public void DeleteData(List<PBViewArenaRevenge> list, RevengeBattleType type)
        {
            foreach (PBViewArenaRevenge revenge in list)
            {
                revenges[type].Remove(revenge.mailId);
            }
            TriggerChangeEvent();
        }

        public void ClearArenaRevengeData()
        {
            revenges[RevengeBattleType.Arena].Clear();
            TriggerChangeEvent();
        }

        public void ClearGrabRevengeData()
        {
            revenges[RevengeBattleType.Grab].Clear();
            TriggerChangeEvent();
        }

        /// <summary>
        /// A defence report can be avenged in the arena and a lost loot report by looting, while
        /// the server still holds its revenge; a null report cannot.
        /// </summary>
        public bool IsReportRevengable(ReportItem item)
        {
            if (item == null)
            {
                return false;
            }
            if (item.Type == MailType.DefenceReport)
            {
                return revenges[RevengeBattleType.Arena].ContainsKey(item.ID);
            }
            if (item.Type == MailType.GrabLostReport)
            {
                return revenges[RevengeBattleType.Grab].ContainsKey(item.ID);
            }
            return false;
        }
    }
}
