/*
 * A plain popup frame that registers one close message, whose handler deactivates the frame
 * through the frame manager. The constructor stores the instance in the static Instance field,
 * where other code can reach it.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class FightHeroFrame : GUIFrame
    {
        public FightHeroFrame(int id)
            : base(id)
        {
            FightHeroFrame.Instance = this;
        }

        public static FightHeroFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseFightHeroMsg"), HandleCloseFightHeroMsg);
        }
        /// <summary>
        /// Must name the same hashed key and handler as RegisterHandlers for the handler to be
        /// removed.
        /// </summary>
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseFightHeroMsg"), HandleCloseFightHeroMsg);
        }

        void HandleCloseFightHeroMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FightHeroFrame, false);
        }
    }
}
