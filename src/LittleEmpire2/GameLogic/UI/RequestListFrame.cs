/*
 * Modal list whose contents depend on the static OpenModel. Mode 0 shows friend invites from
 * DataSysFriends and mode 1 shows alliance applicants. Callers set OpenModel before activating,
 * and DeActive puts it back to 0. Active calls Refresh, which clears the wrapper's list and
 * refills it. Deleting one entry or all entries sends a reject-invite request in mode 0 or an
 * alliance deny request in mode 1; any other mode sends nothing.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI
{ 
    using LittleEmpire2.GameLogic.DataSystem;
    using LittleEmpire2.GameLogic.HttpMsgSender;
    using System.Collections.Generic;
    using view;
    using UnityEngine;

    /// <summary>
    /// 加入请求列表(申请加入/邀请联盟)
    /// </summary>
    internal class RequestListFrame:GUIFrame
    {
        public static RequestListFrame Instance = null;
        /// <summary>
        /// 0 means friend invites and 1 means alliance applicants.
        /// </summary>
        public static int OpenModel = 0;

        public RequestListFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("RequestListCloseMsg"), HandleRequestListCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("DelRequestMsg"), HandleDelRequestMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("DelAllReqMsg"), HandleDelAllReqMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("RequestListCloseMsg"), HandleRequestListCloseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("DelRequestMsg"), HandleDelRequestMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("DelAllReqMsg"), HandleDelAllReqMsg);
        }

        private void HandleRequestListCloseMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.RequestListFrame, false);
        }

        /// <summary>
        /// Handles the del all request message.
        /// 全部忽略，发送拒绝邀请或拒绝申请请求
        /// </summary>
        /// <param name="msg">Message.</param>
        private void HandleDelAllReqMsg(GUIMsg msg)
        {
            // The IDs are gathered from the current data system contents, not from what the
            // wrapper is showing.
            List<long> idList = new List<long>();

            //好友邀请列表
            if (OpenModel == 0)
            {
                var sysFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                foreach (var item in sysFriend.InviteUsers.Values)
                {
                    idList.Add(item.User.id);
                }
                HttpSocialSender.SendRejectInviteRequset(idList);
            }
            //入盟申请列表
            else if (OpenModel == 1)
            {
                var sysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                foreach (var item in sysUser.ViewUser.alliance.applicant)
                {
                    idList.Add(item.id);
                }
                // In mode 1 an empty applicant list sends no request.
                if (idList.Count > 0)
                {
                    HttpAllianceSender.SendPBAllianceDenyRequestMessage(idList);
                }
            }
        }

        /// <summary>
        /// The message must be a DelRequestMsg carrying one ID. It is wrapped in a list because
        /// both senders take a list of IDs.
        /// </summary>
        private void HandleDelRequestMsg(GUIMsg msg)
        {
            var omsg = msg as DelRequestMsg;
            var idList = new List<long>();
            idList.Add(omsg.Id);
            if (OpenModel == 0)
            {
                HttpSocialSender.SendRejectInviteRequset(idList);
            }
            else if (OpenModel == 1)
            {
                HttpAllianceSender.SendPBAllianceDenyRequestMessage(idList);
            }
        }

        public override void Active()
        {
            base.Active();
            // Refresh is public, so other code can also repopulate the list while the frame is
            // open.
            Refresh();
        }

        public override void DeActive()
        {
            base.DeActive();
            // Reset after base.DeActive, so the next opening shows invites unless the caller sets
            // a mode.
            OpenModel = 0;
        }

        public void Refresh()
        {
            var sysFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
            // Clearing first keeps repeated refreshes from adding the same invites twice; in mode
            // 1 the list is cleared too before the alliance refresh.
            CallWapperFunction("ClearInviteUsers");
            if (OpenModel == 0)
            {
                foreach (var item in sysFriend.InviteUsers.Values)
                {
                    // Each invite entry is handed to the wrapper whole, one call per entry.
                    CallWapperFunction("AddInviteUserItem", item);
                }
            }
            else if (OpenModel == 1)
            {
                CallWapperFunction("RefreshAllianceApplyList");
            }
        }
    }
}
