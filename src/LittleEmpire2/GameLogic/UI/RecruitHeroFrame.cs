/*
 * Shows a hero brief for the static HeroID. Callers set HeroID before activating, and Active
 * passes it to the wrapper's SetHeroBriefView. A RecruitHeroDone message closes the frame.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    internal class RecruitHeroFrame : GUIFrame
    {
        public static RecruitHeroFrame Instance = null;
        /// <summary>
        /// Static and never reset here, so it keeps its last value until a caller sets it again.
        /// </summary>
        public static long HeroID=0;

        public RecruitHeroFrame(int id) : base(id)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("RecruitHeroDone"), HandleRecruitHeroDone);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("RecruitHeroDone"), HandleRecruitHeroDone);
        }

        private void HandleRecruitHeroDone(GUIMsg msg)
        {           
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.RecruitHeroFrame,false);
        }

        public override void Active()
        {
            base.Active();
            // Called after base.Active, so the wrapper gets the ID once the frame is active.
            CallWapperFunction("SetHeroBriefView",HeroID);
        }
    }
}
