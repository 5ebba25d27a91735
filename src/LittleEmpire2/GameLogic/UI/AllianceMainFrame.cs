/*
 * Drives the modal alliance main window. On activation it fetches alliance details from the
 * server, and only then tells the view wrapper to fill itself in. Button messages from the view
 * are hashed and routed through GUIMsgMgr to the handlers here. The handlers open related frames
 * (apply list, mail compose, reward allocation), toggle the management board through the wrapper,
 * show info dialogs, or send server requests for the rank list and for leaving. The static
 * Instance and the static QuitAlliance flag are the state that other code can reach.
 */
using config;
using LittleEmpire2;
using rpc;
using UnityEngine;

using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using UnityEngine.UI;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;


using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 阵营
    /// </summary>
    class AllianceMainFrame : GUIFrame
    {
        public static int CurrScienceID;

        public AllianceMainFrame(int id)
            : base(id)
        {
            // The static Instance points at the most recently constructed frame, so other code can
            // reach it without going through GUIFrameMgr.
            Instance = this;
            isModal = true;
        }

        public static AllianceMainFrame Instance = null;

        #region Msg
        /// <summary>
        /// Each message name is hashed with SysUtil.StringToHash and mapped to a handler.
        /// UnRegisterHandlers removes the same name and handler pairs, so the two lists must stay
        /// in step or a closed frame keeps receiving clicks.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("AllianceMainCloseMsg"), HandleCloseMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceOpenApplyList"), HandleAllianceOpenApplyListMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceAnnouncementModify"), HandleAllianceAnnouncementModifyMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenAllianceRankList"), HandleOpenAllianceRankListMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceQuit"), HandleAllianceQuitMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenAllianceMail"), HandleOpenAllianceMailMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceAllocReward"), HandleAllianceAllocReward);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceManagement"), HandleAllianceManagement);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseAllianceMgrBorad"), HandleCloseBtnList);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceVitalityClick"), HandleAllianceVitalityClick);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceMainCloseMsg"), HandleCloseMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceOpenApplyList"), HandleAllianceOpenApplyListMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceAnnouncementModify"), HandleAllianceAnnouncementModifyMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenAllianceRankList"), HandleOpenAllianceRankListMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceQuit"), HandleAllianceQuitMessage); 
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenAllianceMail"), HandleOpenAllianceMailMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceAllocReward"), HandleAllianceAllocReward);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceManagement"), HandleAllianceManagement);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseAllianceMgrBorad"), HandleCloseBtnList);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceVitalityClick"), HandleAllianceVitalityClick);
        }

        public override void Active()
        {
            base.Active();

            // InitAllianceInformation is called from the request callback, so the view is filled
            // only after the detail fetch returns.
            HttpAllianceSender.SendPBAllianceFetchDetailMessage(()=>
                {
                    CallWapperFunction("InitAllianceInformation");
                });
        }

        public override void DeActive()
        {
            // The wrapper check runs before base.DeActive, while Root is still there. A missing
            // Root, or a Root without AllianceMainFrameWrapper, skips the check.
            if (null != Root)
            {
                AllianceMainFrameWrapper wrap = Root.GetComponent<AllianceMainFrameWrapper>();
                if (null != wrap)
                {
                    wrap.CheckAllianceSing();
                }     
            }

            base.DeActive();
        }

        private void HandleCloseMessage(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceMainFrame);
        }

        private void HandleAllianceOpenApplyListMessage(GUIMsg msg)
        {
            // The static mode is set before activation, so RequestListFrame already sees mode 1
            // when it opens.
            RequestListFrame.OpenModel = 1;

            App.Game.GUIFrameMgr.Active((int)GameFrameID.RequestListFrame);
        }

        private void HandleAllianceAnnouncementModifyMessage(GUIMsg msg)
        {
        }

        private void HandleOpenAllianceMailMessage(GUIMsg msg)
        {
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // The compose frame is activated first and its fields are assigned afterwards. The
            // mail item names the player's alliance (its key and name) as the sender, and
            // IsAllianceMail marks the draft.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MailComposeFrame);

            MailComposeFrame frame = (MailComposeFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MailComposeFrame);
            MailItem item = new MailItem();
            item.SenderID = dataUser.ViewUser.alliance.allianceSimple.key;
            item.Sender = dataUser.ViewUser.alliance.allianceSimple.allianceName;
            Logger.Log("Setting Alliance Mail Item: " + item.Sender);
            frame.IsAllianceMail = true;
            frame.OriginMailItem = item;
        }

        private void HandleOpenAllianceRankListMessage(GUIMsg msg)
        {
            HttpAllianceSender.SendGetAllianceListByRank();
        }

        /// <summary>
        /// Set to true just before the leave request is sent; nothing in this class sets it back to
        /// false.
        /// </summary>
        public static bool QuitAlliance = false;
        private void HandleAllianceQuitMessage(GUIMsg msg)
        {
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            view.PBViewAllianceMember member = dataUser.ViewUser.alliance.members.Find((view.PBViewAllianceMember b) =>
                {
                    return b.id == dataUser.ViewUser.userInfo.id;
                });

            // A leader cannot leave while anyone else is still in the alliance. With 3 members,
            // the toast text_1200 is shown and no dialog opens; a leader alone (Count 1) goes on
            // to the dialog.
            if (member.title == (int)AllianceTitle.LEADER && dataUser.ViewUser.alliance.members.Count > 1)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1200"), 0);
                return;
            }

            // The first callback only closes the dialog. The second raises QuitAlliance, sends a
            // dismiss request for the player's own user id, and then closes the dialog.
            UICommon.ShowCommonDlg(
                MultilanguageMgr.GetMutiText("text_202"),
                false,
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty,
                MultilanguageMgr.GetMutiText("text_98"),
                MultilanguageMgr.GetMutiText("text_13"),
                string.Empty,
                null,
                () =>
                {
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
                },
                () =>
                {
                    QuitAlliance = true;
                    HttpAllianceSender.SendPBAllianceDismissMemberMessage(dataUser.ViewUser.userInfo.id);
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
                });
        }

        private void HandleAllianceManagement(GUIMsg msg)
        {
            // Both management messages use the same wrapper function, with true to show the board
            // and false to hide it.
            CallWapperFunction("ShowManagementBord", true);
        }

        private void HandleCloseBtnList(GUIMsg msg)
        {
            CallWapperFunction("ShowManagementBord", false);
        }

        private void HandleAllianceAllocReward(GUIMsg msg)
        {
            // Sets the allocation flag on the reward frame's static Instance before activating it,
            // so that frame must already be constructed.
            AllianceInstanceRewardFrame.Instance.IsAlloc = true;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceInstanceRewardFrame);
        }

        private void HandleAllianceVitalityClick(GUIMsg msg)
        {
            PBGlobalConf globalConf = App.Game.ConfigureMgr.Cfg.globalConf;

            // Placeholder {0} of text_1768 receives allianceMaxVatality and {1} receives
            // allianceDailyMaxContribute from the global configuration.
            string msgText = string.Format(MultilanguageMgr.GetMutiText("text_1768"), globalConf.allianceMaxVatality, globalConf.allianceDailyMaxContribute);
            UICommon.ShowCommonDlg(msgText, true);
        }
        #endregion
    }
}
