/*
 * A non-modal, unblurred frame that shows a round number: callers set Round, and activation pushes
 * it to the UI as text.
 */
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    public class FightRoundFrame : GUIFrame
    {
        /// <summary>
        /// Starts at 1 and is never reset here, so an earlier value is shown again unless callers
        /// set it before each activation.
        /// </summary>
        public int Round = 1;

        public FightRoundFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = false;
            needBlurScene = false;
        }

        public static FightRoundFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetRoundText", Round.ToString());
        }
    }
}
