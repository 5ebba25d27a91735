/*
 * Defines a modal GUI frame that does not blur the scene. Its constructor publishes the newest
 * instance through the static Instance. Each activation asks the wrapper to run InitUI, and while
 * registered the frame listens for the XMessage GUI message.
 */
namespace LittleEmpire2.GameLogic.UI
{
    using LittleEmpire2.Base.Util;
    using System.Runtime.CompilerServices;

    internal class ScrollShowInfoFrame : GUIFrame
    {
        public static ScrollShowInfoFrame Instance = null;
        public static view.PBViewHeroArtifact ScrollView;

        public ScrollShowInfoFrame(int id) : base(id)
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

        private void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xMsg = msg as XGUIMsg;
            if (xMsg != null)
            {
            }
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // Messages posted under XMessage reach HandleXMessage only between this call and the
            // matching UnRegisterHandlers. Any message that is not an XGUIMsg is ignored there.
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(this.HandleXMessage));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), new GUIMsgMgr.GUIMsgHandler(this.HandleXMessage));
        }
    }
}
