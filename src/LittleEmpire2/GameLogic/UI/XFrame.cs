/*
 * Frame with default settings that records its latest instance in Instance. It registers a handler
 * for "XMessage" during setup and removes the same handler during teardown.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{
    class XFrame:GUIFrame
    {
        public static XFrame Instance = null;
        public XFrame(int id)
            :base(id)
        {
            Instance = this;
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
            // Messages that do not cast to XGUIMsg return at the check below.
            XGUIMsg method = msg as XGUIMsg;

            if (method == null)
            {
                return;
            }
        }
    }
}
