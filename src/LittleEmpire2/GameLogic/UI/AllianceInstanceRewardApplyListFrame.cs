/*
 * Shows the list of members applying for one alliance instance reward. On activation it sends the
 * wrapper RewardCount via "SetRewardCount" and then RewardGid via "InitApplyList". Callers set
 * both fields before activating, and the "CloseRewardApplyListMsg" GUI message closes the frame.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceInstanceRewardApplyListFrame : GUIFrame
    {
        public static AllianceInstanceRewardApplyListFrame Instance = null;
        /// <summary>
        /// Both fields start at 0 and are never reset here, so each opening needs fresh values from
        /// the caller.
        /// </summary>
        public int RewardGid = 0;
        public int RewardCount = 0;

        public AllianceInstanceRewardApplyListFrame(int id)
            : base(id)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseRewardApplyListMsg"), HandleCloseRewardApplyListMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseRewardApplyListMsg"), HandleCloseRewardApplyListMsg);
        }

        public override void Active()
        {
            base.Active();

            // The count is sent before the list is initialised, so it is already in place when
            // "InitApplyList" runs.
            CallWapperFunction("SetRewardCount", RewardCount);
            CallWapperFunction("InitApplyList", RewardGid);
        }

        void HandleCloseRewardApplyListMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID, false);
        }
    }
}
