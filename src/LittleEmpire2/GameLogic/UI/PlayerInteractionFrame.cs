/*
 * Shows a modal panel for another player and turns its buttons into social or alliance requests.
 * ShowFrame asks the server for the player's panel data; on success it fills the frame's fields
 * and activates it. Active then passes UserType and Text to the view. The add, delete and visit
 * handlers read the raw integer UserType, and code 3 is used only by delete, where it sends a
 * remove-from-blacklist request. The static Instance points to the last constructed frame.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using view;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class PlayerInteractionFrame : GUIFrame
    {
        /// <summary>
        /// The UserType codes that callers name.
        /// </summary>
        public enum PlayerInteractionUserType
        {
            FRIEND = 0,
            STRANGER = 1,
            INVITED_FRIEND = 2,
            FROM_ALLIANCE_INVITATION = 4,
            // An alliance applicant: the add button approves the application.
            ZHENGYING = 5,
        }

        /// <summary>
        /// The id of the shown player; the add and visit handlers also compare it with the current
        /// user's id to refuse acting on oneself.
        /// </summary>
        public long UserId;

        public string Text = String.Empty;

        /// <summary>
        /// Stays -1 until ShowFrame sets it; -1 matches no branch of the delete or add handlers.
        /// </summary>
        public int UserType = -1;

        /// <summary>
        /// Filled by ShowFrame from the panel response. HandleSendMailMsg reads its name, so it
        /// must be set before the mail button is used.
        /// </summary>
        public PBViewUserSimple User;

        public int Power;

        /// <summary>
        /// Cleared and refilled on each successful ShowFrame, so lists from an earlier player never
        /// accumulate.
        /// </summary>
        public List<int> ArmyData = new List<int>();

        public List<int> PowerList = new List<int>();

        public int Version;

        public PlayerInteractionFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        public static PlayerInteractionFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("DeleteFriendMsg"), HandleDeleteFriendMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("InviteFriendMsg"), HandleInviteFriendMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("VisitFriendMsg"), HandleVisitFriendMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ClosePlayerInteractionMsg"), HandleClosePlayerInteractionMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SendMailMsg"), HandleSendMailMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("DeleteFriendMsg"), HandleDeleteFriendMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("InviteFriendMsg"), HandleInviteFriendMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("VisitFriendMsg"), HandleVisitFriendMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ClosePlayerInteractionMsg"), HandleClosePlayerInteractionMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SendMailMsg"), HandleSendMailMsg);
        }
        
        public void ShowFrame(long UserId, int UserType)
        {

            // The parameters shadow the fields, and the callback copies them onto the frame
            // fetched from the frame manager. A null message or a response with success == false
            // leaves the frame untouched and closed.
            HttpSocialSender.SendGetFriendPannelRequset(UserId, delegate(PBBaseMessage req, PBBaseMessage message)
            {
                if (message != null)
                {
                    rpc.PBGetFriendPannelMessage response = message.getFriendPannel;

                    if (response.commonResponse.success)
                    {
                        PlayerInteractionFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.PlayerInteractionFrame) as PlayerInteractionFrame;

                        frame.UserId = UserId;
                        frame.UserType = UserType;

                        frame.ArmyData.Clear();
                        frame.ArmyData.AddRange(response.response.armyData);
                        frame.PowerList.Clear();
                        frame.PowerList.AddRange(response.response.powerList);
                        frame.User = response.response.user;
                        frame.Power = response.response.power;
                        Instance.Version = response.response.playbackVersion;

                        // Activated last, so Active already sees the new UserType and panel data.
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.PlayerInteractionFrame);
                    }
                }

            });
        }

        void HandleSendMailMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MailComposeFrame);

            // The compose frame is activated before configuring; its view shows the receiver once
            // it starts.
            LogicFrame.MailComposeFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MailComposeFrame) as LogicFrame.MailComposeFrame;
            frame.IsAllianceMail = false;
            // A fresh MailItem whose sender is the shown player makes the compose frame address
            // the mail to them, the same way a reply to a received mail is set up.
            frame.OriginMailItem = new LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailItem();
            frame.OriginMailItem.SenderID = UserId;
            frame.OriginMailItem.Sender = User.name;
        }

        void HandleClosePlayerInteractionMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.PlayerInteractionFrame);
        }

        void HandleDeleteFriendMsg(GUIMsg msg)
        {
            Logger.Log("HandleDeleteFriendMsgHandleDeleteFriendMsg");

            // The frame closes before the request is sent; types other than 0, 2 and 3 close it
            // without sending anything.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.PlayerInteractionFrame);

            if (UserType == 0)
            {
                HttpSocialSender.SendDeleteFriendRequset(UserId);
            }
            else if (UserType == 2)
            {
                HttpSocialSender.SendRejectInviteRequset(new List<long> { UserId });
            }
            else if (UserType == 3)
            {
                HttpSocialSender.SendRemoveFromBlackListRequset(UserId);
            }
        }

        void HandleInviteFriendMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.PlayerInteractionFrame);

            if (UserType == 1 || UserType == 4)
            {
                DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

                if (UserId == dsUser.ViewUser.userInfo.id)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1108"), 0.0f);                    
                    return;
                }

                DataSysFriends dsFriends = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;

                // The cap uses >, so with 50 friends one more add is still allowed, while 51 shows
                // the limit toast.
                if (dsFriends.Friends.Count > 50)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1020"), 0.0f);
                    return;
                }

                HttpSocialSender.SendAddFriendRequset(UserId);
                // The player is removed from the local Players collection right after sending,
                // without waiting for the response.
                dsFriends.Players.Remove(UserId);
            }
            else if (UserType == 2)
            {
                HttpSocialSender.SendAgreeInviteRequset(UserId);
            }
            else if (UserType == 5)
            {
                HttpAllianceSender.SendPBAllianceAllowRequestMessage(UserId);
            }
        }

        void HandleVisitFriendMsg(GUIMsg msg)
        {
            Logger.Log("HandleVisitFriendMsgHandleVisitFriendMsg");

            DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            // Checked before deactivating, so trying to visit oneself keeps the panel open and
            // shows a toast.
            if (UserId == dsUser.ViewUser.userInfo.id)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1108"), 0.0f);                
                return;
            }

            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.PlayerInteractionFrame);
            DataSysFriends dsFriends = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
            // VisitType takes the raw UserType, including -1 if it was never set, before the visit
            // request is sent.
            dsFriends.VisitType = UserType;
            
            HttpSocialSender.SendVisitUserRequset(UserId);
        }

        public override void Active()
        {
            base.Active();

            CallWapperFunction("InitPlayerInteractionFrame", UserType);
            CallWapperFunction("SetPlayerInteractionName", Text);
        }

        void HandleOk(GUIMsg msg)
        {

        }
    }
}
