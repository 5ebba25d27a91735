/*
 * Shows a modal frame for putting artifacts on a hero. Callers set TargetHeroID before activation,
 * and Active passes it to the wrapper. The close button logs a line and deactivates the frame by
 * its id.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class ArtifactWearFrame: GUIFrame
    {
        public long                    TargetHeroID;

        public ArtifactWearFrame(int id) : base(id)
        {
            isModal = true;
        }

        internal override void        RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("OnArtifactWearCloseBtn"), OnArtifactCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("OnArtifactWearCloseBtn"), OnArtifactCloseBtn);
            base.UnRegisterHandlers(mgr);
        }

        void OnArtifactCloseBtn(GUIMsg msg)
        {
            Logger.Log("On artifact close btn in artifact wear UI.");
            App.Game.GUIFrameMgr.DeActive(id);
        }

        public override void Active()
        {
            base.Active();
            // Only the hero id is sent on activation; the field keeps its value between openings
            // until a caller changes it.
            CallWapperFunction("SetTargetHeroID", TargetHeroID);
        }
    }
}
