/*
 * A popup with OK and Cancel messages that both close the frame. Only OK first sends the
 * extend-friend request through HttpSocialSender. The constructor stores the newest instance in
 * the static Instance field, where other code can reach it.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class ExtendFriendFrame : GUIFrame
    {
        public string Text = string.Empty;
        public ExtendFriendFrame(int id)
            : base(id)
        {
            ExtendFriendFrame.Instance = this;
        }

        public static ExtendFriendFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("ExtendFriendOkMsg"), HandleExtendFriendOkMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ExtendFriendCancelMsg"), HandleExtendFriendCancelMsg);
        }
        /// <summary>
        /// Removes the same two hashed message keys and handlers that RegisterHandlers adds, so the
        /// two lists must be changed together.
        /// </summary>
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ExtendFriendOkMsg"), HandleExtendFriendOkMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ExtendFriendCancelMsg"), HandleExtendFriendCancelMsg);
        }

        /// <summary>
        /// Sends the request before closing, so it goes out even though the frame then closes; no
        /// reply is checked here.
        /// </summary>
        void HandleExtendFriendOkMsg(GUIMsg msg)
        {
            HttpSocialSender.SendExtendFriendRequset();
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ExtendFriendFrame, false);
        }

        void HandleExtendFriendCancelMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ExtendFriendFrame, false);
        }
    }
}
