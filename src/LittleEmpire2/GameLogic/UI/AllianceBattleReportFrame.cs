/*
 * Shows the alliance battle report list as a modal frame and asks the wrapper to run "RefreshUI"
 * each time the frame is activated. A static RefreshOldData flag, false by default, is shared
 * across instances. The "XMessage" GUI message is registered and paired with unregistration.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceBattleReportFrame : GUIFrame
    {
        public static AllianceBattleReportFrame Instance = null;
        public AllianceBattleReportFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }
        
        /// <summary>
        /// Static, so its value survives between activations and is shared by all instances.
        /// </summary>
        public static bool RefreshOldData = false;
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
            XGUIMsg xmsg = msg as XGUIMsg;
            if (xmsg == null)
            {
                return;
            }
        }

        public override void Active()
        {
            base.Active();
            // Runs on every activation, so reopening the frame redraws it.
            CallWapperFunction("RefreshUI", null);
        }
    }
}
