/*
 * Shows a modal hero breakout panel. Each activation asks the wrapper to build the breakout UI and
 * plays the level-up sound, and a CloseHeroBreakOutMsg deactivates it.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using LBE;
using LittleEmpire2.Base.Sound;
using config;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    class HeroBreakOutFrame : GUIFrame
    {
        /// <summary>
        /// Being static, it can be set before the frame is activated or even built. Every instance
        /// shares it, and it keeps its value after the frame closes.
        /// </summary>
        public static long HeroID;

        public HeroBreakOutFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
        }

        public static HeroBreakOutFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseHeroBreakOutMsg"), HandleCloseHeroBreakOutMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroBreakOutMsg"), HandleCloseHeroBreakOutMsg);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitBreakOutUI", null);
            App.SoundMgr.Play(AudioResources.levelup);
        }

        private void HandleCloseHeroBreakOutMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroBreakOutFrame, false);
        }
    }
}
