/*
 * Modal enhancement window for one artifact config. The caller stores the config in Artifact, and
 * each activation passes it to the wrapper's SetData. The close message deactivates the frame by
 * its own ID.
 */
using config;
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using Text = UnityEngine.UI.Text;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// 神话装备强化界面
    /// </summary>
    public class ArtifactEnhanceFrame : GUIFrame
    {
        public ArtifactEnhanceFrame(int id) : base(id) { isModal = true; }

        public PBArtifactConf Artifact;

        public override void Active()
        {
            base.Active();

            // Artifact is passed as it is, including null if nothing was assigned before
            // activation.
            CallWapperFunction("SetData", Artifact);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceCloseBtn"), OnArtifactEnhanceCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            // Removed before the base unregistration, the reverse of RegisterHandlers.
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactEnhanceCloseBtn"), OnArtifactEnhanceCloseBtn);
            base.UnRegisterHandlers(mgr);
        }

        private void OnArtifactEnhanceCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID);
        }
    }
}
