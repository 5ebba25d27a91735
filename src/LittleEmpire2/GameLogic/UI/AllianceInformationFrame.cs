/*
 * Shows a modal information panel for one alliance taken from the static cachedAlliance and passes
 * it to the wrapper's "InitAllianceInfo" on activation. The apply and cancel-apply messages each
 * send a request keyed by cachedAlliance.key and then close the panel. The close message only
 * closes it. The field must hold an alliance before activation and before either request message
 * arrives, because both read it.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using view;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceInformationFrame : GUIFrame
    {
        public static AllianceInformationFrame Instance = null;
        /// <summary>
        /// Static, so it keeps the last alliance shown. Callers overwrite it before activating the
        /// frame.
        /// </summary>
        public static PBViewAllianceSimple cachedAlliance;
        public AllianceInformationFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("ApplyJoinAlliance"), HandleApplyJoinAlliance);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceApplyCloseMsg"), HandleAllianceApplyCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("DeApplyJoinAlliance"), HandleDeApplyJoinAlliance);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ApplyJoinAlliance"), HandleApplyJoinAlliance);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceApplyCloseMsg"), HandleAllianceApplyCloseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("DeApplyJoinAlliance"), HandleDeApplyJoinAlliance);
        }

        public override void Active()
        {
            base.Active();
            // Passes the alliance current at activation; later changes to cachedAlliance are not
            // pushed to the view until the next activation.
            CallWapperFunction("InitAllianceInfo",cachedAlliance);
        }

        void HandleApplyJoinAlliance(GUIMsg msg)
        {
            // Sent without a callback, and the panel closes right after. No result is awaited
            // here, so the panel is gone whether or not the join request succeeds.
            HttpAllianceSender.SendPBAllianceRequestJoinMessage(cachedAlliance.key);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceInformationFrame, false);
        }

        void HandleDeApplyJoinAlliance(GUIMsg msg)
        {
            // Same order as the apply handler: the cancel request goes out keyed by the cached
            // alliance, then the panel closes without waiting for a reply.
            HttpAllianceSender.SendPBAllianceCancelRequestJoinMessage(cachedAlliance.key);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceInformationFrame, false);
        }

        void HandleAllianceApplyCloseMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceInformationFrame, false);
        }
    }
}
