/*
 * Defines a modal frame with a blurred scene for a crusade challenge; callers set opponent and
 * CrusadeLevelIndex before opening, and Active refreshes the UI and sets the title.
 */
using UnityEngine;

using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;

namespace LittleEmpire2.GameLogic.UI{
    class CrusadeChallengeFrame : GUIFrame
    {
        public static CrusadeChallengeFrame Instance = null;
        public view.PBViewCrusade.PBOpponent opponent;


        /// <summary>
        /// Zero-based; Active passes it plus one to UpdateTitle, so index 0 shows as 1.
        /// </summary>
        public int CrusadeLevelIndex = 0;
        public CrusadeChallengeFrame(int id)
            : base(id) {
            Instance = this;
            isModal = true;
            needBlurScene = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr) {
            base.RegisterHandlers(mgr);
            // Registered and removed under the same hashed name, so the handler does not outlive
            // the frame.
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr) {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }



        void HandleXMessage(GUIMsg msg) {
            XGUIMsg cmsg = msg as XGUIMsg;
            if (cmsg == null) {
                return;
            }
        }

        public override void Active() {
            base.Active();
            CallWapperFunction("RefreshUI", null);
            CallWapperFunction("UpdateTitle", (CrusadeLevelIndex + 1));
        }
    }

}
