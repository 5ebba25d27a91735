/*
 * Modal frame without scene blur that only registers the base handlers and runs the base
 * activation, adding no messages or content of its own. The constructor stores the frame in the
 * static Instance, so it holds the most recently constructed one.
 */
using config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    public class MasterSlaveFrame : GUIFrame
    {
        public MasterSlaveFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
        }

        public static MasterSlaveFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();
        }
    }
}
