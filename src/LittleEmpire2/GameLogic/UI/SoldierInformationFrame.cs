/*
 * A modal frame that shows one soldier's recruitment details. A caller puts the
 * SoldierRecruitmentInfo in Info before activating, since Active passes that field to the
 * wrapper's SoldierInformationFrameInit. The close message deactivates the frame and then plays
 * the bubble sound.
 */
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    internal class SoldierInformationFrame : GUIFrame
    {
        public static SoldierInformationFrame Instance = null;

        /// <summary>
        /// Info is not cleared on close, so reopening without setting it passes the previous
        /// soldier's info again.
        /// </summary>
        public SoldierRecruitmentInfo Info;

        public SoldierInformationFrame(int id) : base(id)
        {
            SoldierInformationFrame.Instance = this;
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseSoldierInformationMsg"), HandleCloseSoldierInformation);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseSoldierInformationMsg"), HandleCloseSoldierInformation);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SoldierInformationFrameInit", Info);
        }

        void HandleCloseSoldierInformation(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.SoldierInformationFrame);
            App.SoundMgr.Play(AudioResources.bubble);
        }
    }
}
