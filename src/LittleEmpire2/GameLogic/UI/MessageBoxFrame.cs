/*
 * Non-modal message box that shows Text through the wrapper on activation. On the OK message it
 * invokes OnMessageBoxConfirm and then closes itself. Because DeActive clears the event,
 * subscribers get at most one confirm per showing and must subscribe again each time the box is
 * opened.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    internal class MessageBoxFrame : GUIFrame
    {
        public MessageBoxFrame(int id) : base(id)
        {
            Instance = this;
            isModal = false;
        }

        public static MessageBoxFrame Instance = null;
        /// <summary>
        /// Read by Refresh, which Active calls, so it should be set before activation; a later
        /// change needs another Refresh call to appear.
        /// </summary>
        public string Text = string.Empty;

        public event MessageBoxEventHandler OnMessageBoxConfirm;


        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("MessageBoxOkMsg"), HandleOk);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("MessageBoxOkMsg"), HandleOk);
        }

        public override void Active()
        {
            base.Active();
            Refresh();
        }

        private void HandleOk(GUIMsg msg)
        {
            if (OnMessageBoxConfirm != null)
            {
                OnMessageBoxConfirm();
            }

            // Closing after the callback means DeActive clears the event only once the subscribers
            // have run.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MessageBoxFrame);
        }

        public void Refresh()
        {
            CallWapperFunction("SetMessageBoxDesc", Text);
        }

        public override void DeActive()
        {
            base.DeActive();
            OnMessageBoxConfirm = null;
        }
    }
}
