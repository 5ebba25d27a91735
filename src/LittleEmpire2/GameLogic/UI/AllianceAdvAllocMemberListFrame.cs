/*
 * Modal, blurred member list for allocating an alliance adventure reward. The caller sets
 * RewardGid, Active passes it to the wrapper's InitApplyList, and a close message deactivates the
 * frame.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    public class AllianceAdvAllocMemberListFrame : GUIFrame
    {
        /// <summary>
        /// Must be set before activation. It is not cleared on close, so reopening without setting
        /// it reuses the last id.
        /// </summary>
        public int RewardGid;
        public AllianceAdvAllocMemberListFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = true;
        }
        public static AllianceAdvAllocMemberListFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseAllocMemberListMsg"), HandleCloseAllocMemberListMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseAllocMemberListMsg"), HandleCloseAllocMemberListMsg);
        }
        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitApplyList", RewardGid);
        }
        private void HandleCloseAllocMemberListMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID);
        }
    }
}
