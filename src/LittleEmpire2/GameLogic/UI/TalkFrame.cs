/*
 * Modal chat frame. Active asks the view to initialize its chat UI. The handlers close the frame,
 * open SpeakerTestFrame, or toggle between speaking and typing. The current mode is kept in the
 * static IsSpeak and passed to the view each time it changes.
 */
using LittleEmpire2.GameLogic;
using view;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class TalkFrame : GUIFrame
    {
        /// <summary>
        /// Static, so the chosen talk mode survives closing and reopening the frame.
        /// </summary>
        public static bool IsSpeak;
        public TalkFrame(int id)
            : base(id)
        {
            // Instance points at the most recently constructed frame.
            Instance = this;

            this.isModal = true;
        }

        public static TalkFrame Instance = null;
        public static bool IsCrossArena = false;
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseTalkFrmMsg"),
                HandleCloseTalkFrmMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SendMsg"),
                HandleSendMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SpeakMsg"),
                HandleSpeakMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeTalkTypeMsg"),
                HandleChangeTalkTypeMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseTalkFrmMsg"),
                HandleCloseTalkFrmMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SendMsg"),
                HandleSendMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SpeakMsg"),
                HandleSpeakMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeTalkTypeMsg"),
                HandleChangeTalkTypeMsg);
        }

        private void HandleCloseTalkFrmMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.TalkFrame, false);
            App.SoundMgr.Play(AudioResources.bubble);
        }

        private void HandleSendMsg(GUIMsg msg)
        {

        }

        public override void Active()
        {
            base.Active();
            // InitTalkUI runs on every activation, not only the first.
            CallWapperFunction("InitTalkUI", null);
        }

        private void HandleSpeakMsg(GUIMsg msg)
        {
            // Opens SpeakerTestFrame without closing this frame.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.SpeakerTestFrame);
        }

        private void HandleChangeTalkTypeMsg(GUIMsg msg)
        {
            // Flips the mode and passes the new value, for example false to true, so the view
            // shows the speaking mode.
            IsSpeak = !IsSpeak;
            this.CallWapperFunction("ChangeTalkType", IsSpeak);
        }
    }
}
