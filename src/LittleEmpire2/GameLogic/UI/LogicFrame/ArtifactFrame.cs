/*
 * Modal frame for the artifact list, with a close handler that deactivates it by its own ID. Its
 * public fields carry the enhancement-mode settings described beside them. They are plain fields,
 * so they keep their values across openings until changed.
 */
using config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using rpc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

using DataModel = LittleEmpire2.GameLogic.DataSystem.Extension.PBViewHeroArtifactExtension;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// 神话装备界面
    /// </summary>
    public class ArtifactFrame : GUIFrame
    {
        public bool IsEnhanceMode;  //是否显示的用于强化界面
        public long TargetHeroID;   //神话装备被强化的目标英雄ID
        public bool BlockTargetHeroWearEquip;   //禁止已经被TargetHeroID英雄穿戴的装备

        public ArtifactFrame(int id) : base(id) { isModal = true; }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnArtifactCloseBtn"), OnArtifactCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            // Unregisters before calling the base, the reverse of the order in RegisterHandlers.
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactCloseBtn"), OnArtifactCloseBtn);
            base.UnRegisterHandlers(mgr);
        }

        private void OnArtifactCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID);
        }
    }
}
