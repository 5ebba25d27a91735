/*
 * Shows a modal info frame for an artifact material. ShowFrame is the entry point. It fetches the
 * frame from the frame manager, stores the artifact and the quantity flag in private fields and
 * then activates the frame. Active sends both values to the wrapper, and the close button
 * deactivates the frame by its id.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class ArtifactMaterialInfoFrame: GUIFrame
    {
        view.PBViewHeroArtifact artifact;
        bool showQuantity;

        public ArtifactMaterialInfoFrame(int id)
            : base(id)
        {
            isModal = true;
        }

        /// <summary>
        /// The fields are private, so this method is the only way shown here to set them. They must
        /// be written before Active runs, because Active reads them.
        /// </summary>
        public static void ShowFrame(view.PBViewHeroArtifact artifact, bool showQuantity)
        {
            ArtifactMaterialInfoFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactMaterialInfoFrame) as ArtifactMaterialInfoFrame;
            frame.artifact = artifact;
            frame.showQuantity = showQuantity;

            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactMaterialInfoFrame);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("ArtifactMaterialInfoCloseBtn"), this.OnCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("ArtifactMaterialInfoCloseBtn"), this.OnCloseBtn);
        }

        void OnCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(this.id);
        }

        public override void Active()
        {
            base.Active();
            // The quantity flag is sent before the data, so the wrapper already knows whether to
            // show a quantity when it receives the artifact.
            CallWapperFunction("SetShowQuantity", showQuantity);
            CallWapperFunction("SetData", artifact);
        }
    }
}
