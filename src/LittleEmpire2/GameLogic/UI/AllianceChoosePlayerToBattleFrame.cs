/*
 * Shows the modal screen for choosing players for an alliance battle. Activation asks the wrapper
 * to run "InitUI", and the frame registers and unregisters the "XMessage" GUI message as a pair.
 * The frame itself holds no data.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceChoosePlayerToBattleFrame : GUIFrame
    {
        public static AllianceChoosePlayerToBattleFrame Instance = null;
        public AllianceChoosePlayerToBattleFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }
        
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // The same hash and delegate are passed to UnRegisterHandlers, so the registration is
            // reversed exactly.
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        public override void Active()
        {
            base.Active();
            // Runs on every activation, so the view is rebuilt each time the frame opens.
            CallWapperFunction("InitUI", null);
        }

        private void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xmsg = msg as XGUIMsg;
            if (xmsg == null)
            {
                return;
            }
        }
    }
}
