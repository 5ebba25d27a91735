/*
 * Shows the modal dashboard for one alliance member. Activation asks the wrapper to run "InitUI".
 * The member being shown is kept in the static CachedMember field, which must be set before
 * activation. Only the "XMessage" GUI message is registered.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using view;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceHostDashBoardFrame : GUIFrame
    {
        public static AllianceHostDashBoardFrame Instance = null;
        /// <summary>
        /// Null until some caller assigns it. Because it is static, it keeps the last member shown
        /// after the frame closes.
        /// </summary>
        public static PBViewAllianceMember CachedMember = null;
        public AllianceHostDashBoardFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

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
            // Messages that are not XGUIMsg are ignored here.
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
