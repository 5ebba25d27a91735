/*
 * Runs the modal mail window. On every activation it marks the mail indicator as checked through
 * MailController.Instance, and it closes itself when the view sends the CloseMailUIFrame message.
 */
using UI = UnityEngine.UI;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Storage.Data;
using LittleEmpire2.GameLogic.Storage;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class MailUIFrame : GUIFrame
    {
        public MailUIFrame(int id) : base(id)
        {
            this.isModal = true;
        }


        #region GUIMsg Handlers
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseMailUIFrame"), this.OnCloseMailUIFrame);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            // Unregisters its own handler before the base, the reverse of registration.
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseMailUIFrame"), this.OnCloseMailUIFrame);
            base.UnRegisterHandlers(mgr);
        }
        #endregion
        #region Callbacks

        public override void Active()
        {
            base.Active();

            // Runs after base.Active, so opening the window sets the checked flag each time.
            MailController.Instance.SetIndicatorCheckedFlag(true);
        }

        public void OnCloseMailUIFrame(GUIMsg message)
        {
            Logger.Log("MailUIFrame: Close button clicked.");
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MailUIFrame);
        }
        #endregion
    }
}
