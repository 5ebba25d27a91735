/*
 * A modal screen listing soldier upgrades for the building in SelectObj, which must be set before
 * activation because Refresh reads its ServerId. Each Active call runs Refresh. Refresh clears the
 * list, has DataSysSoldierUpgrade build its upgrade infos for that building and adds one item per
 * info. Choosing an item hands its info to SoldierUpgradeInformationFrame and opens it on top; the
 * close message deactivates this frame and plays the bubble sound.
 */
using System;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.UI
{
    internal class SoldierUpgradeFrame : GUIFrame
    {
        public static SoldierUpgradeFrame Instance = null;

        public LogicObj SelectObj = null;

        #region Construction and Destruction
        public SoldierUpgradeFrame(int id) : base(id)
        {
            SoldierUpgradeFrame.Instance = this;
            isModal = true;
            needResBarType = ENeedResBarType.eNeed;
        }
        #endregion

        #region Override

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("SoldierUpgradeCloseMsg"), HandleSoldierUpgradeCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SoldierUpgradeItemInfoMsg"), HandleSoldierUpgradeItemInfoMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SoldierUpgradeCloseMsg"), HandleSoldierUpgradeCloseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SoldierUpgradeItemInfoMsg"), HandleSoldierUpgradeItemInfoMsg);			
        }

        public override void Active()
        {
            base.Active();
            Refresh();
        }

        public void Refresh()
        {
            // Clearing first keeps repeated refreshes from stacking items.
            CallWapperFunction("SoldierUpgradeItemClear", null);

            DataSysSoldierUpgrade DataSysSoldierUpgrade = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERUPGRADE) as DataSysSoldierUpgrade;
            // InitSoldierUpgradeInfo runs before the loop because SoldierUpgradeInfos is read
            // right after it for this building.
            DataSysSoldierUpgrade.InitSoldierUpgradeInfo(SelectObj.ServerId);

            foreach (var i in DataSysSoldierUpgrade.SoldierUpgradeInfos)
            {
                CallWapperFunction("AddSoldierUpgradeItem", i);
            }
        }

        void HandleSoldierUpgradeCloseMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SoldierUpgradeFrame);
            App.SoundMgr.Play(AudioResources.bubble);
        }

        void HandleSoldierUpgradeItemInfoMsg(GUIMsg msg)
        {
            // Info is set before activation because the information frame's Active passes it to
            // its init call. SelectObj stays on this frame, and the information frame reads it
            // from here when the upgrade is confirmed.
            SoldierUpgradeItemInfoMsg MyMsg = msg as SoldierUpgradeItemInfoMsg;
			SoldierUpgradeInformationFrame SoldierInfo = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.SoldierUpgradeInformationFrame) as SoldierUpgradeInformationFrame;
			SoldierInfo.Info = MyMsg.Info;
			App.Game.GUIFrameMgr.Active((int)GameFrameID.SoldierUpgradeInformationFrame);
        }

        #endregion
    }
}
