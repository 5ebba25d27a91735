/*
 * Modal information frame with a blurred background and no handlers of its own. Its only logic is
 * asking the wrapper to set itself up through InitRussiaShareInfo after the base activation.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    using LittleEmpire2.GameLogic.DataSystem;
    using UnityEngine;
    using view;

    public class RussiaShareInfoFrame : GUIFrame
    {
        public static RussiaShareInfoFrame Instance = null;

        public RussiaShareInfoFrame(int id)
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

            // Runs on every activation, so the wrapper is set up again each time the frame opens.
            CallWapperFunction("InitRussiaShareInfo");
        }
    }
} 
