/*
 * Drives the mail compose window. On activation it hands the view the alliance flag and then the
 * original mail for the receiver. The send button is passed to the view only when an original mail
 * with a sender is present. The close button notifies the view and then deactivates the frame.
 */
using System;


using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.Storage;

using StorageData = LittleEmpire2.GameLogic.Storage.Data;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// Mail compose window; OriginMailItem and IsAllianceMail are set by the caller, its callers
    /// just after activation: the view shows the receiver once it starts and reads both at send.
    /// </summary>
    public class MailComposeFrame : GUIFrame
    {
        public LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailItem OriginMailItem;
        public bool IsAllianceMail = false;
        public MailComposeFrame(int id) : base(id)
        {
            this.isModal = true;
        }

        #region GUIMsg Handlers
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("OnUICloseBtn"), this.OnUICloseBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("OnUISendBtn"), this.OnUISendBtn);
        }

        /// <summary>
        /// Removes this frame's handlers before calling the base, which is the reverse of the order
        /// in RegisterHandlers.
        /// </summary>
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnUICloseBtn"), this.OnUICloseBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnUISendBtn"), this.OnUISendBtn);
            base.UnRegisterHandlers(mgr);
        }
        #endregion
        #region Callbacks
        private void OnUICloseBtn(GUIMsg message)
        {
            // The view is told first so it can react before the frame is deactivated by its own
            // id.
            this.CallWapperFunction("OnCloseBtn", null);
            App.Game.GUIFrameMgr.DeActive(this.id);
        }

        private void OnUISendBtn(GUIMsg message)
        {
            // With no origin mail, or a SenderID of -1, a send click does nothing and the view is
            // not called.
            if (OriginMailItem != null
                && OriginMailItem.SenderID != -1)
            {
                // OnSendSuccess is passed to the view as a callback; it only writes a log line.
                this.CallWapperFunction("OnSendBtn", new Action(this.OnSendSuccess));
            }
        }
        private void OnSendSuccess()
        {
            Logger.Log("Mail sent successfully.");
        }

        #endregion

        public override void Active()
        {
            base.Active();

            // The alliance flag is set before the receiver, in that fixed order, on every
            // activation.
            CallWapperFunction("SetAllianceMail", IsAllianceMail);
            CallWapperFunction("SetOriginMailOfReceiver", OriginMailItem);
        }
    }
}
