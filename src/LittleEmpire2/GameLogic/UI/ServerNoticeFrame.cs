/*
 * Shows a modal notice frame fed with a list of notification views. ShowDescriptionDialog stores
 * the list in notis and activates the frame, and Active then has the wrapper run InitUI. The
 * constructor publishes the newest instance through the static Instance.
 */
namespace LittleEmpire2.GameLogic.UI
{
    using LittleEmpire2.Base.Util;
    using System.Collections.Generic;
    using view;

    /// <summary>
    /// Modal notice popup. Callers hand it the notices through ShowDescriptionDialog rather than
    /// activating ServerNoticeFrame directly.
    /// </summary>
    internal class ServerNoticeFrame : GUIFrame
    {
        public static ServerNoticeFrame Instance = null;
        public List<PBViewNotification> notis;

        public ServerNoticeFrame(int id) : base(id)
        {
            Instance = this;
            base.isModal = true;
            base.needBlurScene = false;
        }

        public override void Active()
        {
            base.Active();
            base.CallWapperFunction("InitUI", null);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public void ShowDescriptionDialog(List<PBViewNotification> notis)
        {
            // An empty list leaves both notis and the frame untouched. A null list throws at Count
            // before anything is stored.
            if (notis.Count > 0)
            {
                this.notis = notis;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ServerNoticeFrame);
            }
        }
    }
}
