/*
 * Modal frame with a blurred background. It has no handlers of its own; on Active it asks the
 * wrapper to set itself up through InitRob.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    public class ResourceRobFrame : GUIFrame
    {
        public static ResourceRobFrame Instance = null;

        public ResourceRobFrame(int id)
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

            // Runs after base.Active, so the wrapper is initialised each time the frame opens.
            CallWapperFunction("InitRob");
        }
    }
} 
