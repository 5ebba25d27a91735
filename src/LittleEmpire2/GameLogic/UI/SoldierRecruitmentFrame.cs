/*
 * A modal recruitment screen that lets the player queue soldiers for the building in SelectObj,
 * one recruitment unit at a time, before sending the queue to the server. Active snapshots the
 * user's used population and gold, then rebuilds the soldier list and the queue list of the unit
 * under DataSysSoldierRecruitment.CurrentId. Adding a soldier checks gold, free population and
 * building space, reserves the cost at once and merges it into the queue; removing one gives the
 * cost back. Close, previous and next empty the current unit's queue and restore the snapshots,
 * while OK sends the queue and keeps the reserved amounts.
 */
#region

using System;
using System.Collections.Generic;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using config;
using LittleEmpire2.GameLogic.GameState;

#endregion

namespace LittleEmpire2.GameLogic.UI
{
    internal class SoldierRecruitmentFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor, so it points to the most recently built frame.
        /// </summary>
        public static SoldierRecruitmentFrame Instance = null;

        /// <summary>
        /// The building whose queue is edited. It must be set before Active, since GetEmptySpace,
        /// new queue entries and the OK request all read it.
        /// </summary>
        public LogicObj SelectObj = null;
        //关闭时清空招募队列
        private int OriUsedPopulation = 0;
        /// <summary>
        /// OriUsedPopulation and OriGold are taken in Active before anything is queued, so
        /// restoring them undoes every reservation made while the frame was open.
        /// </summary>
        private int OriGold = 0;
        /// <summary>
        /// Set by close or OK and cleared by Active, so only the first of a close and an OK message
        /// acts; a later one neither restores the snapshots nor sends again.
        /// </summary>
        private bool Closed = false;

        /// <summary>
        /// Overwritten by each GetEmptySpace call.
        /// </summary>
        public int EmptySpace = 0;
        public int TotalCostGold = 0;

        #region Construction and Destruction
        public SoldierRecruitmentFrame(int id) : base(id)
        {
            SoldierRecruitmentFrame.Instance = this;
            isModal = true;
            needResBarType = ENeedResBarType.eNeed;
        }
        #endregion

        #region Override

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("SoldierItemMsg"), HandleSoldierItemMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("RecruitmentItemMsg"), HandleRecruitmentItemMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SoldierRecruimentCloseMsg"), HandleCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SoldierRecruimentOkMsg"), HandleOkMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("PreRecruitMsg"), HandlePreRecruitMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("NextRecruitMsg"), HandleNextRecruitMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SoldierItemInfoMsg"), HandleSoldierItemInfoMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SoldierItemMsg"), HandleSoldierItemMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("RecruitmentItemMsg"), HandleRecruitmentItemMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("PreRecruitMsg"), HandlePreRecruitMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("NextRecruitMsg"), HandleNextRecruitMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SoldierItemInfoMsg"), HandleSoldierItemInfoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SoldierRecruimentCloseMsg"), HandleCloseMsg);
        }

        public override void Active()
        {
            base.Active();
            DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // The snapshots are taken before any list is rebuilt. Each previous or next switch
            // restores the values and then reaches here again, so the new snapshots match the
            // restored values.
            OriUsedPopulation = User.ViewUser.usedPopulation;
            OriGold = User.ViewUser.gold;

            RefreshSoldier();
            // The queue list is cleared here because RefreshRecruitment only adds items.
            CallWapperFunction("RecruitmentItemClear", null);
            RefreshRecruitment();

            CallWapperFunction("RefreshSoldierRecruitmentFrame", null);

            // SetGroup is false on open; adding a soldier sets it true, and removing the last
            // queued entry sets it false again.
            CallWapperFunction("SetGroup", false);

            Closed = false;
        }

        public void RefreshSoldier()
        {
            // Clears the soldier list first, then adds one item per SoldierRecruitmentInfo of the
            // current unit, so repeated calls do not stack items.
            CallWapperFunction("SoldierItemClear", null);

            DataSysSoldierRecruitment DataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
            SoldierRecruitmentUnit RecruitmentUnit = DataSysSoldierRecruitment.Units[DataSysSoldierRecruitment.CurrentId];
            foreach (var i in RecruitmentUnit.SoldierRecruitmentInfos)
            {
                Logger.LogWarning("RefreshSoldierRefreshSoldierRefreshSoldier");
                CallWapperFunction("AddSoldierItem", i);
            }
        }

        /// <summary>
        /// Adds one queue item per SoldierProduceInfo of the current unit and then asks the wrapper
        /// to reposition; it does not clear the list itself.
        /// </summary>
        public void RefreshRecruitment()
        {
            DataSysSoldierRecruitment DataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
            SoldierRecruitmentUnit RecruitmentUnit = DataSysSoldierRecruitment.Units[DataSysSoldierRecruitment.CurrentId];

            foreach (var i in RecruitmentUnit.SoldierProduceInfos)
            {
                CallWapperFunction("AddRecruitmentItem", i);
            }
            CallWapperFunction("RepositionNow", null);
        }

        /// <summary>
        /// Returns the building's queue space left: the produceSoldierCount from the upgrade config
        /// for its type and level, minus the ProduceNum of every queued entry. For example, a
        /// capacity of 10 with entries of 3 and 4 leaves 3. The result can fall below zero, and it
        /// is also stored in EmptySpace.
        /// </summary>
        public int GetEmptySpace()
        {
            DataSysSoldierRecruitment DataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
            var ObjSelect = (SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp);
            var conf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(ObjSelect.BuildingData.type, ObjSelect.BuildingData.level);
            EmptySpace = conf.produceSoldierCount;

            SoldierRecruitmentUnit RecruitmentUnit = DataSysSoldierRecruitment.Units[DataSysSoldierRecruitment.CurrentId];
            foreach (var i in RecruitmentUnit.SoldierProduceInfos)
            {
                EmptySpace -= i.ProduceNum;
            }
            return EmptySpace;
        }
        void HandleSoldierItemMsg(GUIMsg msg)
        {
            App.SoundMgr.Play(AudioResources.clickbutton);
            Logger.Log("HandleSoldierItemMsgHandleSoldierItemMsg");
            DataSysUser DataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            SoldierItemMsg MyMsg = msg as SoldierItemMsg;

            MessageBoxFrame Messagebox = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MessageBoxFrame) as MessageBoxFrame;

            // The three checks run in this order, and each returns before any value changes. Short
            // gold opens the shop's insufficient-gold flow; population and space failures show a
            // toast.
            if (DataUser.ViewUser.gold < MyMsg.Info.CostGold)
            {
                ShopFrame.Instance.DealInsufficientGold();
                return;
            }

            // Free population is the maximum minus what is used, including amounts this frame has
            // reserved. With a maximum of 50, 45 used and a cost of 6, only 5 is free, so the add
            // is refused.
            if (DataUser.GetMaxPopulation() - DataUser.ViewUser.usedPopulation < MyMsg.Info.CostPopulation)
            {
                string strContent = MultilanguageMgr.GetMutiText("text_186");
                UICommon.ShowToast(strContent, 0);
                return;
            }
            // Space is checked as a whole count, so a building with one slot left still accepts
            // the next soldier.
            if (GetEmptySpace() <= 0)
            {
                string strContent = MultilanguageMgr.GetMutiText("text_185");
                UICommon.ShowToast(strContent, 0);
                return;
            }
            DataSysSoldierRecruitment DataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
            var ObjSelect = (SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp);
            var conf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(ObjSelect.BuildingData.type, ObjSelect.BuildingData.level);
            SoldierRecruitmentUnit RecruitmentUnit = DataSysSoldierRecruitment.Units[DataSysSoldierRecruitment.CurrentId];


            // Population and gold are reserved locally at once, and close restores them from
            // OriUsedPopulation and OriGold.
            DataUser.ViewUser.usedPopulation += MyMsg.Info.CostPopulation;
            DataUser.ViewUser.gold -= MyMsg.Info.CostGold;

            // Entries are matched by level and type. A match gets one more soldier and the
            // soldier's SpendTime added to LeftTime, so two queued with LeftTime 60 and SpendTime
            // 30 become three with LeftTime 90.
            bool Sign = false;
            foreach (var i in RecruitmentUnit.SoldierProduceInfos)
            {
                if (MyMsg.Info.Level == i.Level && MyMsg.Info.Type == i.Type)
                {
                    Sign = true;
                    i.ProduceNum += 1;
                    i.LeftTime += MyMsg.Info.SpendTime;
                }
            }
            // With no match, a new entry starts at one soldier with all three times set to
            // SpendTime. It is owned by the selected building's ServerId and carries the
            // per-soldier costs.
            if (!Sign)
            {
                SoldierProduceInfo Info = new SoldierProduceInfo();
                Info.Level = MyMsg.Info.Level;
                Info.Type = MyMsg.Info.Type;
                Info.LeftTime = MyMsg.Info.SpendTime;
                Info.PerLeftTime = MyMsg.Info.SpendTime;
                Info.PerNeedTime = MyMsg.Info.SpendTime;
                Info.Name = MyMsg.Info.Name;
                Info.ProduceNum = 1;
                Info.OwnerId = SelectObj.ServerId;
                Info.CostPopulation = MyMsg.Info.CostPopulation;
                Info.CostGold = MyMsg.Info.CostGold;
                RecruitmentUnit.SoldierProduceInfos.Add(Info);
            }

            // SetGroup is turned on now that the queue holds at least one entry.
            RefreshRecruitment();
            CallWapperFunction("SetGroup", true);
            CallWapperFunction("RefreshSoldierRecruitmentFrame", null);
            CallWapperFunction("InvalidatePanel", null);
        }

        void HandleRecruitmentItemMsg(GUIMsg msg)
        {
            App.SoundMgr.Play(AudioResources.clickbutton);
            Logger.Log("HandleRecruitmentItemMsgHandleRecruitmentItemMsg");
            DataSysUser DataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataSysSoldierRecruitment DataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
            RecruitmentItemMsg MyMsg = msg as RecruitmentItemMsg;

            // Population and gold are given back before the queue is searched, even if no entry
            // matches.
            DataUser.ViewUser.usedPopulation -= MyMsg.Info.CostPopulation;
            DataUser.ViewUser.gold += MyMsg.Info.CostGold;

            SoldierRecruitmentUnit RecruitmentUnit = DataSysSoldierRecruitment.Units[DataSysSoldierRecruitment.CurrentId];
            SoldierProduceInfo ProduceInfo = null;
            // Each matching entry loses one soldier and one PerNeedTime from LeftTime. An entry
            // that reaches zero is kept in ProduceInfo and removed after the loop, since a
            // collection cannot be changed during its foreach.
            foreach (var i in RecruitmentUnit.SoldierProduceInfos)
            {
                if (MyMsg.Info.Level == i.Level && MyMsg.Info.Type == i.Type)
                {
                    i.ProduceNum -= 1;
					i.LeftTime -= MyMsg.Info.PerNeedTime;
                    if (i.ProduceNum == 0)
                        ProduceInfo = i;
                }
            }
            if (ProduceInfo != null)
            {
                RecruitmentUnit.SoldierProduceInfos.Remove(ProduceInfo);
                // The queue list is cleared only when an entry goes away, so the following refresh
                // redraws it without the removed item.
                CallWapperFunction("RecruitmentItemClear", null);
            }

            RefreshRecruitment();
            CallWapperFunction("RefreshSoldierRecruitmentFrame", null);
            CallWapperFunction("InvalidatePanel", null);
            // An empty queue turns SetGroup off, as on open.
            if (RecruitmentUnit.SoldierProduceInfos.Count == 0)
                CallWapperFunction("SetGroup", false);
        }

        void HandleCloseMsg(GUIMsg msg)
        {
            if (!Closed)
            {
                DataSysSoldierRecruitment DataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
                // Only the unit under CurrentId is emptied; the queues of other units are left as
                // they are.
                foreach (var k in DataSysSoldierRecruitment.Units.Keys)
                {
                    if (k == DataSysSoldierRecruitment.CurrentId)
                        DataSysSoldierRecruitment.Units[k].SoldierProduceInfos.Clear();
                }
                DataSysUser DataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                // Restoring the snapshots drops every reservation made since Active.
                DataUser.ViewUser.usedPopulation = OriUsedPopulation;
                DataUser.ViewUser.gold = OriGold;
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SoldierRecruitmentFrame, false);
                Closed = true;
                App.SoundMgr.Play(AudioResources.bubble);
            }
        }

        void HandleOkMsg(GUIMsg msg)
        {
            if (!Closed)
            {
                // The request is built from SelectObj. The reserved population and gold are not
                // restored here, so the local values keep the queued costs.
                Http_Building_Sender.BuildingProduceRequest(SelectObj);

                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SoldierRecruitmentFrame, false);
                App.SoundMgr.Play(AudioResources.produce4);//开始训练
                Closed = true;
            }
        }

        void HandlePreRecruitMsg(GUIMsg msg)
        {
            DataSysSoldierRecruitment DataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
            // The unit left drops its unsent queue and gives back the population and gold it took,
            // as on close, since Active retakes the snapshots for the next unit.
            DataSysSoldierRecruitment.Units[DataSysSoldierRecruitment.CurrentId].SoldierProduceInfos.Clear();
            DataSysUser DataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataUser.ViewUser.usedPopulation = OriUsedPopulation;
            DataUser.ViewUser.gold = OriGold;
            // Takes the key before CurrentId in dictionary order, the last one from the first, and
            // next takes the key after it, so every unit is reached. With one unit, CurrentId stays
            // the same.
            List<long> Keys = new List<long>(DataSysSoldierRecruitment.Units.Keys);
            DataSysSoldierRecruitment.CurrentId = Keys[(Keys.IndexOf(DataSysSoldierRecruitment.CurrentId) + Keys.Count - 1) % Keys.Count];
            // The selected building follows the unit, since the space check, a new entry's owner
            // and the produce request on OK read SelectObj.
            SelectObj = App.Game.LogicSceneMgr.GetObjByServerId(DataSysSoldierRecruitment.CurrentId);

            // Deactivating and activating again reruns Active, which retakes the snapshots and
            // rebuilds both lists for the new unit.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SoldierRecruitmentFrame);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.SoldierRecruitmentFrame);
        }

        void HandleNextRecruitMsg(GUIMsg msg)
        {
            DataSysSoldierRecruitment DataSysSoldierRecruitment = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
            DataSysSoldierRecruitment.Units[DataSysSoldierRecruitment.CurrentId].SoldierProduceInfos.Clear();
            DataSysUser DataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataUser.ViewUser.usedPopulation = OriUsedPopulation;
            DataUser.ViewUser.gold = OriGold;
            // With keys a, b, c and CurrentId a, the index becomes (0 + 1) % 3 = 1, giving b; from
            // c it wraps back to a.
            List<long> Keys = new List<long>(DataSysSoldierRecruitment.Units.Keys);
            DataSysSoldierRecruitment.CurrentId = Keys[(Keys.IndexOf(DataSysSoldierRecruitment.CurrentId) + 1) % Keys.Count];
            SelectObj = App.Game.LogicSceneMgr.GetObjByServerId(DataSysSoldierRecruitment.CurrentId);

            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SoldierRecruitmentFrame);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.SoldierRecruitmentFrame);
        }
        void HandleSoldierItemInfoMsg(GUIMsg msg)
        {
            // Info is handed over before activation because SoldierInformationFrame.Active passes
            // it to its init call.
            SoldierItemInfoMsg MyMsg = msg as SoldierItemInfoMsg;
            SoldierInformationFrame SoldierInfo = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.SoldierInformationFrame) as SoldierInformationFrame;
            SoldierInfo.Info = MyMsg.Info;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.SoldierInformationFrame);
        }

        #endregion
    }
}
