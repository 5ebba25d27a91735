/*
 * A frame with no behavior of its own: it takes its id through the base constructor, and its
 * register and unregister overrides only forward to the base without adding any message handlers.
 */
using System;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using config;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class SocialDialogFrame : GUIFrame
    {
        public SocialDialogFrame(Int32 id) : base(id)
        {
        }


        //*******************************************************************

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
