/*
 * A modal frame with a blurred background and no handlers or logic beyond the base class.
 * ReceiveRewardFrame reaches it through Instance to call RefreshToNormal on its wrapper when a
 * reward view closes over it.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    public class RandomEventFrame : GUIFrame
    {
        /// <summary>
        /// Assigned by the constructor; other frames use it to call into this frame's wrapper.
        /// </summary>
        public static RandomEventFrame Instance = null;

        public RandomEventFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = true;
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
        }
    }
}
