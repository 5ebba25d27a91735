/*
 * A modal confirmation for one soldier upgrade: the caller sets Info before activation, and Active
 * passes it to SoldierUpgradeInformationFrameInit. On confirm, the info is stored as the data
 * system's UpgradeInfo and gold is checked. The upgrade request is then sent for the building
 * selected in SoldierUpgradeFrame before both frames close.
 */
using System;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    internal class SoldierUpgradeInformationFrame : GUIFrame
    {
        public static SoldierUpgradeInformationFrame Instance = null;

        public SoldierUpgradeInfo Info;

        public SoldierUpgradeInformationFrame(int id) : base(id)
        {
            SoldierUpgradeInformationFrame.Instance = this;
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseSoldierUpgradeInformationMsg"), HandleCloseSoldierUpgradeInformationMsg);
			mgr.RegisterHandler(SysUtil.StringToHash("SoldierInformationOkMsg"), HandleSoldierInformationOkMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseSoldierUpgradeInformationMsg"), HandleCloseSoldierUpgradeInformationMsg);
			mgr.UnRegisterHandler(SysUtil.StringToHash("SoldierInformationOkMsg"), HandleSoldierInformationOkMsg);
        }

		public override void Active()
		{
			base.Active();
			CallWapperFunction("SoldierUpgradeInformationFrameInit", Info);
		}

        void HandleCloseSoldierUpgradeInformationMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SoldierUpgradeInformationFrame);
            App.SoundMgr.Play(AudioResources.bubble);
        }

		void HandleSoldierInformationOkMsg(GUIMsg msg)
		{
            DataSysSoldierUpgrade DataSysSoldierUpgrade = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERUPGRADE) as DataSysSoldierUpgrade;
            // UpgradeInfo is written before the gold check, so it holds this info even when the
            // player is sent to the shop.
            DataSysSoldierUpgrade.UpgradeInfo = Info;
            DataSysUser DataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // With too little gold the frame stays open and nothing is sent. Unlike recruitment,
            // no gold is taken locally here.
            if(DataUser.ViewUser.gold < Info.CostGold)
            {
                ShopFrame.Instance.DealInsufficientGold();
                return;
            }

            SoldierUpgradeFrame SoldierUpgradeFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.SoldierUpgradeFrame) as SoldierUpgradeFrame;
            Http_Building_Sender.BuildingUpgradeSoldierRequest(SoldierUpgradeFrame.SelectObj);

			// This frame is closed before the upgrade list beneath it.
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SoldierUpgradeInformationFrame);
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SoldierUpgradeFrame);
		}
    }
}
