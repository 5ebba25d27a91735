/*
 * Defines a modal confirm frame for a crusade opponent; opponent is static, so every instance
 * shares it, and it should be set before Active asks the wrapper to InitUI.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;

using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI{
    class CrusadeConfirmFrame : GUIFrame{
        public static CrusadeConfirmFrame Instance = null;

        public static view.PBViewCrusade.PBOpponent opponent;
        public CrusadeConfirmFrame(int id)
            : base(id) {
            Instance = this;
            isModal = true;
            needBlurScene = false;
        }

        public override void Active()
        {
          
            base.Active();
            CallWapperFunction("InitUI", null);
        }

    }

}
