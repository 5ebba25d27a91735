/*
 * Defines a modal, unblurred frame whose only work is asking the UI wrapper to build the hero list
 * each time it opens; the handler overrides add nothing beyond the base registrations.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
namespace LittleEmpire2.GameLogic.UI{
    public class CrossArenaHerosFrame : GUIFrame
    {
        public static CrossArenaHerosFrame Instance = null;
        public BattleItemInfo Info = null;

        public CrossArenaHerosFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
        }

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
            CallWapperFunction("InitHeros", null);
        }
    }
}
