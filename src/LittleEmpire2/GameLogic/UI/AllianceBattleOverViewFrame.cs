/*
 * Shows the alliance battle overview as a modal frame and asks the wrapper to run "InitUI" on
 * activation. Static fields hold rank, icon, name, selected members and a refresh flag so that
 * values outlive any single activation. The "AllianceBattleTimeUpdate" game event is forwarded to
 * the wrapper's "UpdateAllianceBattleTime", but only while the frame is active.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceBattleOverViewFrame : GUIFrame
    {
        /// <summary>
        /// This field and the other Cached fields below are static, so they keep their last values
        /// after the frame closes. They start at 0 and null respectively.
        /// </summary>
        public static long CachedRank = 0;

        public static int CachedIconGid = 0;
        public static string CachedName;
        /// <summary>
        /// Static, created empty, and shared by every instance; it is not cleared when the frame
        /// closes.
        /// </summary>
        public static List<long> AllianceSelectedMembers = new List<long>();
        public static AllianceBattleOverViewFrame Instance = null;
        public AllianceBattleOverViewFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }
        
        public static bool RefreshOldData = false;
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
            // The game event is registered together with the GUI handlers, not in Active, so it
            // can fire while the frame is hidden. HandleUpdateTimeDataFromServer therefore checks
            // IsActive.
            App.Game.EventMgr.RegisterHandler("AllianceBattleTimeUpdate", this.HandleUpdateTimeDataFromServer);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
            // Uses the same event name and delegate as the registration, so the subscription is
            // removed exactly.
            App.Game.EventMgr.UnRegisterHandler("AllianceBattleTimeUpdate", this.HandleUpdateTimeDataFromServer);
        }

        private void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xmsg = msg as XGUIMsg;
            if (xmsg == null)
            {
                return;
            }
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }

        public void HandleUpdateTimeDataFromServer(LittleEmpire2.GameLogic.GameEvent.Event even)
        {
            // Skips the wrapper call when the frame is not shown, so server time updates that
            // arrive while it is closed are dropped.
            if (this.IsActive)
            {
                CallWapperFunction("UpdateAllianceBattleTime", null);
            }
        }
    }
}
