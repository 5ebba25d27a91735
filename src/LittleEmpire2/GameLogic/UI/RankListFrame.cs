/*
 * Modal rank list with a blurred background. Its only handler closes the frame, setting
 * currentIndex back to 1 first and then deactivating through the frame manager.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    public class RankListFrame : GUIFrame
    {
        public static RankListFrame Instance = null;
        /// <summary>
        /// Starts at 1, and the close handler sets it back to 1, so each opening begins from the
        /// same index.
        /// </summary>
        public int currentIndex = 1;

        public RankListFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = true;
        }
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("CloseRankListMsg"), HandCloseRankListMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseRankListMsg"), HandCloseRankListMsg);
        }

        public override void Active()
        {
            base.Active();
        }

        private void HandCloseRankListMsg(GUIMsg msg)
        {
            // Reset before deactivation so the value is already restored for the next opening.
            currentIndex = 1;
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.RankListFrame, false);
        }
    }
}
