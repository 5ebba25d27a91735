/*
 * Shows soul information for the static soulID. Callers set soulID before activating, and Active
 * passes it to the wrapper's SetSoulInfomation. A RecruitSoulDone message closes the frame.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    internal class RecruitSoulFrame : GUIFrame
    {
        public static RecruitSoulFrame Instance = null;
        /// <summary>
        /// Static and never reset here, so it keeps its last value until a caller sets it again.
        /// </summary>
        public static int soulID = 0;

        public RecruitSoulFrame(int id) : base(id)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("RecruitSoulDone"), HandleRecruitSoulDone);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("RecruitSoulDone"), HandleRecruitSoulDone);
        }

        private void HandleRecruitSoulDone(GUIMsg msg)
        {           
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.RecruitSoulFrame, false);
        }

        public override void Active()
        {
            base.Active();
            // Called after base.Active, so the wrapper gets the ID once the frame is active.
            CallWapperFunction("SetSoulInfomation", soulID);
        }
    }
}
