/*
 * Shows a modal tip with no scene blur and no show animation. A caller fills Text and Position and
 * then activates the frame, which pushes both to the UI wrapper. A "CloseTipUI" message
 * deactivates it.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class TipFrame : GUIFrame
    {
        public string Text;
        public Vector2 Position;

        public TipFrame(int id)
            : base(id)
        {
            isModal = true;
            needBlurScene = false;
            haveShowAnimation = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseTipUI"), OnClose);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseTipUI"), OnClose);
            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();
            // Text and Position are read only here, so callers must set them before activation;
            // RefreshUI runs last, after both values are in place.
            CallWapperFunction("SetText", Text);
            CallWapperFunction("SetPosition", Position);
            CallWapperFunction("RefreshUI", null);
        }

        public void OnClose(GUIMsg message)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.TipFrame);
        }
    }
}
