/*
 * Shows a modal, scene-blurring member damage ranking. Each activation asks the wrapper to run
 * "InitDamageList" with no argument. The "AllianceAdventurePersonRankCloseMsg" GUI message closes
 * the frame. AllianceAdventurePersonRankFrame registers the same message name.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceAdventureMemberRankFrame : GUIFrame
    {
        public static AllianceAdventureMemberRankFrame Instance = null;
        public AllianceAdventureMemberRankFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // The message name is shared with AllianceAdventurePersonRankFrame, so both frames
            // register a handler under the same hash.
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceAdventurePersonRankCloseMsg"), HandleAllianceAdventurePersonRankCloseMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceAdventurePersonRankCloseMsg"), HandleAllianceAdventurePersonRankCloseMsg);
        }

        private void HandleAllianceAdventurePersonRankCloseMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID, false);
        }

        public override void Active()
        {
            base.Active();
            InitDamageList();
        }

        void InitDamageList()
        {
            // Passes null, whereas the per-person variant passes its LevelId.
            CallWapperFunction("InitDamageList", null);
        }
    }
}
