/*
 * Modal frame showing VIP information through its UI wrapper. Active and Refresh both ask the
 * wrapper for UpdateVipInfo, and SetCurVipInfo asks for ShowCurVipInfo. A buy-diamond message
 * closes this frame before opening the diamond purchase frame, and a close message deactivates it
 * with the bubble sound.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;
using config;
using LittleEmpire2.Base.Sound;
namespace LittleEmpire2.GameLogic.UI
{
    class VipInfoFrame : GUIFrame
    {
        public static VipInfoFrame Instance = null;

        public VipInfoFrame(int id)
            :base(id)
        {
            Instance = this;
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("BuyDiamondMsg"), HandleBuyDiamondMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseVipInfoFrameMsg"), HandleCloseVipInfoFrameMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseVipInfoFrameMsg"), HandleCloseVipInfoFrameMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BuyDiamondMsg"), HandleBuyDiamondMsg);
        }

        private void HandleBuyDiamondMsg(GUIMsg Msg)
        {
            // The VIP frame is deactivated first, so the purchase frame opens in its place.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.VipInfoFrame);
			Utils.UIUtils.ShowBuyDiamondFrame();
        }

        public override void Active()
        {
            base.Active();

            Refresh();
        }

        public void Refresh()
        {
            CallWapperFunction("UpdateVipInfo", null);
        }
		
		public void SetCurVipInfo()
		{
			CallWapperFunction("ShowCurVipInfo", null);
		}

        void HandleCloseVipInfoFrameMsg(GUIMsg msg)
        {
            // Closing plays the same bubble sound as the other frames' close handlers.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.VipInfoFrame);
            App.SoundMgr.Play(AudioResources.bubble);
        }

    }
}
