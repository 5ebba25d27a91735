/*
 * Shows the alliance donation frame and asks the wrapper to run "InitUI" on activation.
 * "AllianceDonateClose" closes it, and "AllianceDonateConfirm" is routed to HandleAllianceDonate.
 * The static DonateNum and DonateType fields hold the amount and kind of the donation and keep
 * their values between activations.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceDonateFrame : GUIFrame
    {
        /// <summary>
        /// Static, starting at 0 like DonateType, and not reset when the frame closes.
        /// </summary>
        public static int DonateNum = 0;
        public static int DonateType = 0;
        public static AllianceDonateFrame Instance = null;
        public AllianceDonateFrame(int id)
            : base(id)
        {
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceDonateClose"), HandleAllianceDonateClose);
            // The message name "AllianceDonateConfirm" differs from the handler name; both
            // registration and unregistration use this same pairing.
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceDonateConfirm"), HandleAllianceDonate);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceDonateClose"), HandleAllianceDonateClose);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceDonateConfirm"), HandleAllianceDonate);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }

        void HandleAllianceDonateClose(GUIMsg msg)
        {
            // Closes by the fixed GameFrameID value, not this instance's ID.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceDonateFrame, false);
        }

        void HandleAllianceDonate(GUIMsg msg)
        {
        }
    }
}
