/*
 * A modal skill level-up frame that asks the wrapper to run InitUI each time it is activated. The
 * hero, skill id, skill level and position are public static fields, so every instance shares one
 * value of each. The constructor stores the newest frame in Instance.
 */
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using System;
using LittleEmpire2.GameLogic.UI.LogicFrame;

namespace LittleEmpire2.GameLogic.UI
{
    internal class SkillLevelUpFrame : GUIFrame
    {
        /// <summary>
        /// These fields are static, so a value written here stays after the frame closes until
        /// something overwrites it.
        /// </summary>
        public static view.PBViewHero Hero;
        public static Int32 skillID;
        public static Int32 skillLevel;
        public static int pos;

        public static SkillLevelUpFrame Instance = null;
        public SkillLevelUpFrame(Int32 id)
            : base(id)
        {
            SkillLevelUpFrame.Instance = this;
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        void HandleXMessage(GUIMsg msg)
        {
            var NewMsg = msg as XGUIMsg;
            if (NewMsg == null)
            {
                return;
            }
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }
    }
}
