/*
 * A modal, blurred frame without the resource bar, whose content is built by the wrapper's
 * InitFundFrame. That call runs both on activation and from Refresh. Its one message,
 * CloseFundFrame, hides the frame and plays the bubble sound.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base;

namespace LittleEmpire2.GameLogic.UI
{
    class FundFrame : GUIFrame
    {
        public static FundFrame Instance = null;
		
        public FundFrame(int id)
            :base(id)
        {
            Instance = this;
			
            isModal = true;
			needResBarType = ENeedResBarType.eNotNeed;
            needBlurScene = true;
        }
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseFundFrame"), HandleCloseFundFrame);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseFundFrame"), HandleCloseFundFrame);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitFundFrame", null);

        }
        /// <summary>
        /// Re-runs the same wrapper setup as Active, so outside code can redraw the open frame
        /// without reactivating it.
        /// </summary>
        public void Refresh()
        {
            CallWapperFunction("InitFundFrame", null);
        }

        void HandleCloseFundFrame(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FundFrame);
            App.SoundMgr.Play(Base.Sound.AudioResources.bubble);
        }
       
    }
}
