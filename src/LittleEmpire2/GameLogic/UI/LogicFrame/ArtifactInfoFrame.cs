/*
 * Shows a modal artifact info frame. Callers fill the public fields before activation, because
 * Active sends each of them to the wrapper in turn. Preview and rich mode are exclusive: when
 * IsPreview is set, only the preview call is made and IsRichMode is ignored. The close button
 * message deactivates the frame by its ID.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class ArtifactInfoFrame: GUIFrame
    {
        public view.PBViewHeroArtifact    Artifact;
        public long                       TargetHeroID;
        public bool                       IsRichMode;
        public bool                       IsPreview;
        public bool                       ShowCount;
        public bool                       HideComposeGuide; 
        public ArtifactInfoFrame(int id) : base(id)
        {
            isModal = true;
        }

        public override void Active()
        {
            base.Active();
            // Data and target hero are sent before the display flags so the wrapper has the
            // artifact when the flags are applied.
            CallWapperFunction("SetData", Artifact);
            CallWapperFunction("SetTargetHeroID", TargetHeroID);
            CallWapperFunction("HideComposeGuide", HideComposeGuide);
            CallWapperFunction("SetShowCount", ShowCount);
            // With IsPreview false, SetPreview is never called, so nothing here switches a
            // previously set preview off.
            if(IsPreview)
            {
                CallWapperFunction("SetPreview", IsPreview);
            }
            else
            {
                CallWapperFunction("SetRichMode", IsRichMode);
            }
        }

        internal override void        RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("OnArtifactInfoCloseBtn"), OnArtifactCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            // The handler is removed before the base unregisters, the reverse of the order used in
            // RegisterHandlers.
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("OnArtifactInfoCloseBtn"), OnArtifactCloseBtn);
            base.UnRegisterHandlers(mgr);
        }

        void OnArtifactCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID);
        }
    }
}
