/*
 * Shows a modal, scene-blurring damage ranking for one level. On activation it passes LevelId to
 * the wrapper's "InitDamageList", and the "AllianceAdventurePersonRankCloseMsg" GUI message closes
 * it. Callers must set LevelId before activating, because the value is read only at that moment.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceAdventurePersonRankFrame : GUIFrame
    {
        public static AllianceAdventurePersonRankFrame Instance = null;
        /// <summary>
        /// Stays at whatever value it was last set to across activations, and starts at 0. Set it
        /// before activating, because Active reads it.
        /// </summary>
        public int LevelId = 0;
        public AllianceAdventurePersonRankFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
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
            // Sends the LevelId current at activation time; a later change to LevelId has no
            // effect until the next activation.
            CallWapperFunction("InitDamageList",LevelId);
        }
    }
}
