/*
 * Shows the detail of one alliance war report as a modal frame and asks the wrapper to run
 * "InitUI" on activation. The war id, both sides' PBWarDetail and the event list are static
 * fields. They are meant to be filled before activation and outlive the frame instance. Only the
 * "XMessage" GUI message is registered.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceBattleReportDetailFrame : GUIFrame
    {
        /// <summary>
        /// Static like Self, Opponent and Events, so these values persist after the frame closes
        /// and can be read without an instance.
        /// </summary>
        public static long WarId = 0;
        public static PBAllianceWarReportDetail.PBWarDetail Self;
        public static PBAllianceWarReportDetail.PBWarDetail Opponent;
        public static AllianceBattleReportDetailFrame Instance = null;
        public AllianceBattleReportDetailFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        public static bool RefreshOldData = false;
        /// <summary>
        /// Starts as an empty list rather than null, so code can iterate it before any report is
        /// loaded.
        /// </summary>
        public static List<PBAllianceWarReportDetail.PBWarEvent> Events = new List<PBAllianceWarReportDetail.PBWarEvent>();
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        private void HandleXMessage(GUIMsg msg)
        {
            // Only messages that are XGUIMsg instances get past this check.
            XGUIMsg xmsg = msg as XGUIMsg;
            if (xmsg == null)
            {
                return;
            }
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }
    }
}
