/*
 * A modal confirmation frame whose Active only asks the wrapper to build its UI. The inlay state,
 * gem gid and slot are static fields, so a value written before activation is what any reader
 * sees. XMessage is bound, but its handler only casts the message.
 */
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    class GemInlayConfirmFrame : GUIFrame
    {
        public static GemInlayConfirmFrame Instance = null;
        /// <summary>
        /// Static, so it keeps its value between activations until it is overwritten.
        /// </summary>
        public static XDataGemInlayItem.EGemSoltCurState InlayState;
        /// <summary>
        /// 发送网络请求的触发源Gid
        /// </summary>
        public static int GemGid;
        public static int Slot;

        public GemInlayConfirmFrame(int id)
            : base(id)
        {
            Instance = this;

            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        private void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xmsg = msg as XGUIMsg;
            if (xmsg == null)
                return;
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI");
        }
    }
}
