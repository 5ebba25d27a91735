/*
 * Modal frame that, on activation, asks its UI wrapper to initialize. The upgrade flags, url and
 * server text are static, so they can be read and set without an instance.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class VersionUpdateFrame : GUIFrame
    {
        public static VersionUpdateFrame Instance = null;
        public static bool mustUpgrade;
        public static bool needUpgrade;
        public static string url;
        public static string serverText;

        public VersionUpdateFrame(int id)
            :
            base(id)
        {
            isModal = true;
            Instance = this;
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // Registered and unregistered with the same hash and handler, so the pair cancels out.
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

        public override void Active()
        {
            base.Active();
            CallWapperFunction("Init", null);
        }

    }
}
