/*
 * Shows the modal alliance creation form and asks the wrapper to run "InitUI" on activation. The
 * "CloseAllianceCreate" message closes the form. "AllianceCreate" closes it and sends a create
 * request built from the name, announcement and icon gid held in DataSysAlliance. The view side
 * must therefore have written those fields into the data system before it raises that message.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceCreateFrame : GUIFrame
    {
        public static AllianceCreateFrame Instance = null;
        public AllianceCreateFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseAllianceCreate"), HandleCloseAllianceCreate);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceCreate"), HandleAllianceCreate);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseAllianceCreate"), HandleCloseAllianceCreate);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceCreate"), HandleAllianceCreate);
        }

        void HandleCloseAllianceCreate(GUIMsg msg)
        {
            // Closes by the fixed GameFrameID value, not this instance's ID.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceCreateFrame, false);
        }

        /// <summary>
        /// The frame closes before the request is sent, and no response callback is passed here.
        /// The form is therefore gone whether or not creation succeeds.
        /// </summary>
        void HandleAllianceCreate(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceCreateFrame, false);
            var dsa = ((DataSysAlliance)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE));
            // All three arguments are read from DataSysAlliance at this moment, not from the
            // frame.
            HttpAllianceSender.SendAllianceCreateRequset(dsa.AllianceName, dsa.Announcement, dsa.IconRelatedGid);
        }

        void HandleCreateAlliance(GUIMsg msg)
        {
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", null);
        }

    }
}
