/*
 * A modal, unblurred formation screen with little logic of its own: activation asks the UI wrapper
 * to run InitUI, and a close message deactivates it. The static Instance holds the latest
 * constructed frame so other code can reach it.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class FormationFrame : GUIFrame
    {
        public FormationFrame(int id)
            : base(id)
        {
            FormationFrame.Instance = this;
            isModal = true;
            needBlurScene = false;
        }

        public static FormationFrame Instance = null;
        public static int OpenType = 0;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseFormationUI"), HandleCloseMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseFormationUI"), HandleCloseMessage);
        }

        void HandleCloseMessage(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FormationFrame, false);
        }
        /// <summary>
        /// InitUI runs after base activation on every opening, so the UI is rebuilt each time
        /// rather than kept from the last one.
        /// </summary>
        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }
    }
}
