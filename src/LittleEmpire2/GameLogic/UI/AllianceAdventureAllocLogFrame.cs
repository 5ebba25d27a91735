/*
 * Shows a modal popup that blurs the scene behind it. Each activation asks the view wrapper to run
 * "RefreshUI", and the "AllocLogConfirm" GUI message closes the popup again.
 * AllianceAdventureFrame opens this frame only after it has stored the server's drop distribution
 * list in DataSysAlliance.DistrList, so that list is in place before RefreshUI runs.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using UnityEngine;
namespace LittleEmpire2.GameLogic.UI
{
    public class AllianceAdventureAllocLogFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor, so it points at the most recently constructed frame of this
        /// type.
        /// </summary>
        static public AllianceAdventureAllocLogFrame Instance = null;
        public AllianceAdventureAllocLogFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("AllocLogConfirm"), HandleAllocLogConfirm);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            // Removal uses the same hash and the same handler delegate that RegisterHandlers
            // added, so the pair cancels out exactly.
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllocLogConfirm"), HandleAllocLogConfirm);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("RefreshUI", null);
        }

        public void HandleAllocLogConfirm(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID, false);
        }
    }
}
