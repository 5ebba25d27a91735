/*
 * Sends the social requests: friend and invite handling, blacklist changes, visits, building-speed
 * help, player search, friend-slot expansion, profile icon and signature changes, and sending and
 * collecting power gifts. Most methods build a typed rpc message with
 * HttpMessageBuilder.Instance.BuildCommonMessage, wrap it in an rpc.PBBaseMessage tagged with its
 * action, and queue it on HttpMgr without waiting. Several take no arguments and read what to send
 * from local data systems. DS_USER supplies the friend-slot count, icon and signature, and
 * DS_FRIENDS supplies gift recipients and gift ids, so that state has to be current before the
 * call. Only SendGetFriendPannelRequset goes through App.HttpManager with a success callback.
 */
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using System;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Has default internal access and no state: each static method builds and sends one new
    /// message and keeps nothing between calls.
    /// </summary>
    class HttpSocialSender
    {
        /// <summary>
        /// 请求获取好友礼物列表
        /// </summary>
        public static void SendGetFriendGiftListRequset()
        {
            // There is no argument to add, so the request carries only the fields
            // BuildCommonMessage fills.
            rpc.PBGetFriendGiftMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGetFriendGiftMessage>();

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.GetFriendGift;
            message.getFriendGift = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendGetFriendGiftListRequset");
        }

        /// <summary>
        /// 请求获取周边玩家列表
        /// </summary>
        public static void SendGetAroundPlayerListRequset()
        {
            rpc.PBGetRandomUserMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGetRandomUserMessage>();

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.GetRandomUser;
            message.getRandomUser = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendGetAroundPlayerListRequset");
        }

        /// <summary>
        /// 发送添加黑名单请求
        /// </summary>
        /// <param name="UserId">添加黑名单的玩家ID</param>
        public static void SendAddBlackListRequset(long UserId)
        {
            rpc.PBFriendAddBlackMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBFriendAddBlackMessage>();
            // Adding to and removing from the blacklist both use a field named friendId, but on
            // different message types and actions.
            Request.request.friendId = UserId;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.FriendAddBlack;
            message.friendAddBlack = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendAddBlackListRequsetSendAddBlackListRequset");
        }

        /// <summary>
        /// 发送从移除黑名单请求
        /// </summary>
        /// <param name="UserId">从黑名单移除的玩家ID</param>
        public static void SendRemoveFromBlackListRequset(long UserId)
        {
            rpc.PBFriendRemBlackMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBFriendRemBlackMessage>();
            Request.request.friendId = UserId;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.FriendRemBlack;
            message.friendRemBlack = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendRemoveFromBlackListRequset");
        }

        /// <summary>
        /// 发送添加好友请求
        /// </summary>
        /// <param name="FriendId">被添加好友的玩家ID</param>
        public static void SendAddFriendRequset(long FriendId)
        {
            rpc.PBInviteFriendMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBInviteFriendMessage>();
            Request.request.friendId = FriendId;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.InviteFriend;
            message.inviteFriend = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendAddFriendRequsetSendAddFriendRequset");
        }

        /// <summary>
        /// 发送删除好友请求
        /// </summary>
        /// <param name="FriendId">被删除好友的玩家ID</param>
        public static void SendDeleteFriendRequset(long FriendId)
        {
            rpc.PBDeleteFriendMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBDeleteFriendMessage>();
            Request.request.friendId = FriendId;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.DeleteFriend;
            message.deleteFriend = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendDeleteFriendRequsetSendDeleteFriendRequset");
        }

        /// <summary>
        /// 发送访问玩家请求
        /// </summary>
        /// <param name="FriendId">被访问的玩家ID</param>
        public static void SendVisitUserRequset(long FriendId)
        {
            rpc.PBVisitUserMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBVisitUserMessage>();
            // The visit message names its field userId, not friendId, although the parameter is
            // called FriendId.
            Request.request.userId = FriendId;
            
            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.VisitUser;
            message.visitUser = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendVisitUserRequsetSendVisitUserRequset");
        }

        /// <summary>
        /// 发送接受好友请求
        /// </summary>
        /// <param name="Id">被接受的玩家ID</param>
        public static void SendAgreeInviteRequset(long Id)
        {
            rpc.PBAgreeInviteMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAgreeInviteMessage>();
            // Id fills the single inviter field. SendRejectInviteRequset fills a field of the same
            // name with a list, so accepting takes one player per call while rejecting can take
            // many.
            Request.request.inviter = Id;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.AgreeInvite;
            message.agreeInvite = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendAgreeInviteRequsetSendAgreeInviteRequset");
        }

        /// <summary>
        /// 发送全部领取或者赠送精力请求
        /// </summary>
        public static void SendAllFriendPowerRequset()
        {
            // The request is built before the checks below, so when either check returns early it
            // is simply dropped unsent.
            rpc.PBFriendOptGiftMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBFriendOptGiftMessage>();

            // GetDataSys(DataSysID.DS_FRIENDS) is cast with "as". Any other type gives null, and the loop below
            // then throws.
            DataSysFriends dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
            // Counts friends with no gift marked as sent, and adds their ids to sendFriendId in
            // the same pass. For example, with three friends of whom two have HasSendGift true,
            // one id is added and sendCount ends at 1, so the request names that one friend.
            int sendCount = 0;
            foreach (FriendInfo friendData in dataSys.Friends.Values)
            {
                if (!friendData.HasSendGift)
                {
                    Request.request.sendFriendId.Add(friendData.User.id);
                    sendCount++;
                }
            }

            // An empty friend list is tested before sendCount, even though the loop has already
            // run. With no friends sendCount is also 0, and this order makes the text_1478 toast
            // win over text_1477.
            if (dataSys.Friends.Values.Count == 0)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1478"), 0f);
                return;
            }
            else if (sendCount == 0)
            {
                // Friends exist but every one already has HasSendGift set, so a toast is shown and
                // nothing is sent.
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1477"), 0f);
                return;
            }

            // operation is set only after both early returns. SendFriendPowerRequset uses the same
            // value, 1, for a single recipient.
            Request.request.operation = 1;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.FriendOptGift;
            message.friendOptGift = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendAllFriendPowerRequset");
        }

        /// <summary>
        /// 发送赠送精力请求
        /// </summary>
        /// <param name="Id">被赠送的玩家ID</param>
        public static void SendFriendPowerRequset(long Id)
        {
            rpc.PBFriendOptGiftMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBFriendOptGiftMessage>();
            Request.request.operation = 1;
            // Sends to one player without consulting DS_FRIENDS, so unlike the send-all path there
            // is no toast when a gift was already sent.
            Request.request.sendFriendId.Add(Id);

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.FriendOptGift;
            message.friendOptGift = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendFriendPowerRequset");
        }

        /// <summary>
        /// 发送领取精力请求
        /// </summary>
        /// <param name="Id">发送领取精力的玩家ID</param> 
        public static void GetFriendPowerRequset(long Id, long GiftId)
        {
            rpc.PBFriendOptGiftMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBFriendOptGiftMessage>();
            // Collecting one gift uses operation 2 and fills both friendId and a single giftId,
            // whereas sending fills only sendFriendId.
            Request.request.friendId = Id;
            Request.request.operation = 2;
            Request.request.giftId.Add(GiftId);

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.FriendOptGift;
            message.friendOptGift = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("GetFriendPowerRequset");
        }

        /// <summary>
        /// 发送全部领取精力请求
        /// </summary>
        public static void GetAllFriendPowerRequset()
        {
            rpc.PBFriendOptGiftMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBFriendOptGiftMessage>();
            // Collect-all uses operation 3 with friendId set to 0 and no per-friend filter; the
            // gift ids come entirely from the data system.
            Request.request.friendId = 0;
            Request.request.operation = 3;
            DataSysFriends dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
            // Every id from DataSysFriends.GetGiftIds is added. If that collection is empty, the
            // request is still sent with an empty giftId list.
            Request.request.giftId.AddRange(dataSys.GetGiftIds());

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.FriendOptGift;
            message.friendOptGift = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("GetAllFriendPowerRequset");
        }

        /// <summary>
        /// 发送拒绝好友请求
        /// </summary>
        /// <param name="Ids"></param>
        public static void SendRejectInviteRequset(List<long> Ids)
        {
            rpc.PBRejectInviteMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBRejectInviteMessage>();
            // All ids in Ids go into one request, so a single call can reject several invites; an
            // empty list still sends a request.
            Request.request.inviter.AddRange(Ids);

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.RejectInvite;
            message.rejectInvite = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendRejectInviteRequsetSendRejectInviteRequset");
        }

        /// <summary>
        /// 发送帮助加速请求
        /// </summary>
        /// <param name="UserId">好友ID</param>
        /// <param name="BuildingId">建筑物模板Id</param>
        public static void SendHelpSpeedUpRequset(long UserId, long BuildingId)
        {
            rpc.PBHelpBuildingSpeedMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBHelpBuildingSpeedMessage>();
            Request.request.targetUserId = UserId;
            // Both ids are copied as given, without checking that UserId is among the loaded
            // friends.
            Request.request.buildingId = BuildingId;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.HelpBuildingSpeed;
            message.helpBuildingSpeed = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendHelpSpeedUpRequsetSendHelpSpeedUpRequset");
        }

        /// <summary>
        /// 发送搜索玩家请求
        /// </summary>
        /// <param name="Name"></param>
        public static void SendFindUserRequset(string Name)
        {
            rpc.PBFindUserMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBFindUserMessage>();
            Request.request.name = Name;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.FindUser;
            message.findUser = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            // The searched name is included in the log line and is sent without trimming.
            Logger.Log("SendFindUserRequsetSendFindUserRequset:" + Name);
        }

        #region 扩建好友数量

        /// <summary>
        /// 发送扩建好友数量请求
        /// </summary>
        public static void SendExtendFriendRequset()
        {
            var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            rpc.PBEnlargeFriendMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBEnlargeFriendMessage>();
            // Sends ViewUser.addFriend from DS_USER rather than a parameter, so the slot count to
            // request must already be stored there when this is called.
            Request.request.addFriendNum = dataSysUser.ViewUser.addFriend;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.EnlargeFriend;
            message.enlargeFriend = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendExtendFriendRequsetSendExtendFriendRequset");
        }
        
        #endregion

        #region 修改头像签名

        /// <summary>
        /// 改变头像
        /// </summary>
        public static void SendChangeHeadIconRequset()
        {
            var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            rpc.PBChangeIconMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBChangeIconMessage>();
            // The icon sent is read from ViewUser.userInfo.icon, so the chosen icon has to be
            // written there before calling; otherwise the current one is sent again.
            Request.request.gid = dataSysUser.ViewUser.userInfo.icon;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.ChangeIcon;
            message.changeIcon = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendChangeHeadIconRequsetSendChangeHeadIconRequset");
        }

        /// <summary>
        /// 修改签名。
        /// </summary>
        public static void SendChangeSignRequset()
        {
            var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            rpc.PBChangeSignMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBChangeSignMessage>();
            // The signature follows the same pattern: the text already stored in
            // ViewUser.userInfo.sign is what gets sent.
            Request.request.sign = dataSysUser.ViewUser.userInfo.sign;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.ChangeSign;
            message.changeSign = Request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));
            Logger.Log("SendChangeSignRequsetSendChangeSignRequset");
        }

        #endregion

        #region 好友面板

        /// <summary>
        /// 发送好友面板信息请求。
        /// </summary>
        /// <param name="UserId"></param>
        /// <param name="successCallback"></param>
        public static void SendGetFriendPannelRequset(long UserId, Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            rpc.PBGetFriendPannelMessage Request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGetFriendPannelMessage>();
            Request.request.userId = UserId;

            rpc.PBBaseMessage message = new rpc.PBBaseMessage();
            message.action = rpc.PBBaseMessage.Action.GetFriendPannel;
            message.getFriendPannel = Request;

            // Unlike the other methods, this one sends through App.HttpManager.SendMessage with
            // the caller's successCallback, which receives the request and response messages. No
            // failure callback is passed from here, and the third argument is true, where every
            // HttpMsg in this file is built with false.
            App.HttpManager.SendMessage(message, successCallback, true);
        }

        #endregion
    }
}
