/*
 * Modal frame that blurs the scene and stores its newest instance in Instance. On each activation
 * it asks its wrapper to run InitUI, and it registers no messages beyond the base class.
 */
namespace LittleEmpire2.GameLogic.UI
{
    using LittleEmpire2.Base.Util;

    public class ServerPartyFrame : GUIFrame
    {
        public static ServerPartyFrame Instance = null;

        public ServerPartyFrame(int id) : base(id)
        {
            Instance = this;
            base.isModal = true;
            base.needBlurScene = true;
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
    }
}
