/*
 * A modal frame without blur whose UI is built by the wrapper's InitUI on activation; it binds no
 * messages beyond the base ones.
 */
namespace LittleEmpire2.GameLogic.UI
{
    public class GlobalServerSelectFrame : GUIFrame
    {
        public static GlobalServerSelectFrame Instance = null;

        public GlobalServerSelectFrame(int id) : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = false;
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

        /// <summary>
        /// Returns true for every press.
        /// </summary>
        public override bool OnAndroidBackButton()
        {
            return true;
        }
    }
}
