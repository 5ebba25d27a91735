/*
 * Shows the modal alliance icon picker and asks the wrapper to run "InitUI" on activation.
 * "AllianceIconCloseMsg" closes the frame, and "AllianceIconCreateMsg" is routed to
 * HandleAllianceIconCreate. The static OpenType tells the view how the picker was opened and keeps
 * its value between openings.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceIconChooseFrame : GUIFrame
    {
        /// <summary>
        /// Static and 0 by default. It is not reset on close, so a caller that does not set it gets
        /// the previous value.
        /// </summary>
        public static int OpenType = 0;
        public static AllianceIconChooseFrame Instance = null;
        public AllianceIconChooseFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // The close message goes to the handler named HandleChooseMessage, which closes this
            // frame.
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceIconCloseMsg"), HandleChooseMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceIconCreateMsg"), HandleAllianceIconCreate);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceIconCloseMsg"), HandleChooseMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceIconCreateMsg"), HandleAllianceIconCreate);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }

        private void HandleChooseMessage(GUIMsg msg)
        {
            // Closes by the fixed GameFrameID value, not this instance's ID.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceIconChooseFrame, false);
        }

        private void HandleAllianceIconCreate(GUIMsg msg)
        { 
        
        }
    }
}
