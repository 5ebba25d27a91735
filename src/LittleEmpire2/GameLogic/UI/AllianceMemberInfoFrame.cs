/*
 * Shows one player's info window for the alliance. On activation it passes the static ShowPanel
 * flag to the wrapper's InitMemberInfo, and the close message deactivates the frame. Each member
 * action is bound to a message hash in matching register and unregister lists. Because ShowPanel
 * and User are static, the next activation uses whatever values were set last, whichever instance
 * set them.
 */
using config;
using LittleEmpire2;
using rpc;
using UnityEngine;

using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using UnityEngine.UI;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.HttpMsgSender;



namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 玩家个人信息
    /// </summary>
    class AllianceMemberInfoFrame : GUIFrame
    {
        /// <summary>
        /// Read on every Active and forwarded unchanged to InitMemberInfo. Nothing here resets it,
        /// so it keeps its last value between openings.
        /// </summary>
        public static bool ShowPanel = false;
        /// <summary>
        /// Static, so one shared value serves every instance of this frame; it is neither assigned
        /// nor read inside this class.
        /// </summary>
        public static view.PBViewUserSimple User;

        public AllianceMemberInfoFrame(int id)
            : base(id)
        {
            // Keeps the static Instance on the latest constructed frame, for code that needs it
            // without going through GUIFrameMgr.
            Instance = this;
        }

        public static AllianceMemberInfoFrame Instance = null;

        #region Msg
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // Every name registered here has a matching UnRegisterHandler call below, so a new
            // button needs an entry in both lists.
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberClose"), HandleAllianceMemberClose);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberApplyFriend"), HandleAllianceMemberApplyFriend);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberEmail"), HandleAllianceMemberEmail);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberView"), HandleAllianceMemberView);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberAppoint"), HandleAllianceMemberAppoint);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberExpel"), HandleAllianceMemberExpel);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceMemberTransfer"), HandleAllianceMemberTransfer);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceAgreeApply"), HandleAllianceAgreeApply);     
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberClose"), HandleAllianceMemberClose);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberApplyFriend"), HandleAllianceMemberApplyFriend);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberEmail"), HandleAllianceMemberEmail);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberView"), HandleAllianceMemberView);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberAppoint"), HandleAllianceMemberAppoint);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberExpel"), HandleAllianceMemberExpel);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMemberTransfer"), HandleAllianceMemberTransfer);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceAgreeApply"), HandleAllianceAgreeApply);           
        }

        public override void Active()
        {
            base.Active();

            // Runs after base.Active, with ShowPanel as the wrapper's only argument.
            CallWapperFunction("InitMemberInfo", ShowPanel);
        }

        private void HandleAllianceMemberClose(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceMemberInfoFrame);
        }

        private void HandleAllianceMemberApplyFriend(GUIMsg msg)
        {

        }

        private void HandleAllianceMemberEmail(GUIMsg msg)
        {

        }

        private void HandleAllianceMemberView(GUIMsg msg)
        {

        }

        private void HandleAllianceMemberAppoint(GUIMsg msg)
        {

        }

        private void HandleAllianceMemberExpel(GUIMsg msg)
        {

        }

        private void HandleAllianceMemberTransfer(GUIMsg msg)
        {
            
        }

        private void HandleAllianceAgreeApply(GUIMsg msg)
        {
            
        }

        #endregion
    }
}
