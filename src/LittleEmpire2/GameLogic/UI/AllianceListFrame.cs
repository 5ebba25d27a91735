/*
 * Shows the modal alliance list. "AllianceListCloseMsg" closes the list, and "AllianceListCreate"
 * opens AllianceCreateFrame on top without closing the list. Activation runs only the base
 * behaviour and makes no wrapper call.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using view;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceListFrame : GUIFrame
    {
        public static AllianceListFrame Instance = null;
        public AllianceListFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceListCloseMsg"), HandleCloseMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceListCreate"), HandleCreateMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceListCloseMsg"), HandleCloseMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceListCreate"), HandleCreateMessage);
        }

        private void HandleCloseMessage(GUIMsg msg)
        {
            // Closes by the fixed GameFrameID value, not this instance's ID.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceListFrame, false);
        }

        private void HandleCreateMessage(GUIMsg msg)
        {
            // The list stays active underneath the create form because nothing here deactivates
            // it.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceCreateFrame);
        }

        /// <summary>
        /// Unlike the other alliance frames, no wrapper function is called on activation.
        /// </summary>
        public override void Active()
        {
            base.Active();
        }
    }
}
