/*
 * Gives a modal frame a close button. While its handlers are registered, the hashed
 * "ArtifactMaterialCloseBtn" message goes to OnCloseBtn, which asks the frame manager to
 * deactivate the frame by its own id.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    public class ArtifactMaterialFrame: GUIFrame
    {
        public ArtifactMaterialFrame(int id)
            : base(id)
        {
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // Registration and removal must use the same hash and delegate so the button handler
            // goes away when the frame's handlers are unregistered.
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("ArtifactMaterialCloseBtn"), this.OnCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("ArtifactMaterialCloseBtn"), this.OnCloseBtn);
        }

        void OnCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(this.id);
        }
    }
}
