/*
 * Turns alliance actions into server requests. Each method asks HttpMessageBuilder for a typed
 * message with its common part already filled, copies its arguments into that message's request
 * body, and wraps it in a fresh rpc.PBBaseMessage whose action value and matching field must name
 * the same operation. The methods in the upper part hand the wrapper to HttpMgr.Instance.Request
 * and return without registering any callback. The instance, drop and detail methods further down
 * send through App.HttpManager.SendMessage with a callback that receives the sent message and the
 * reply. Two methods also write shared static state before sending: the war-map callback on
 * HttpAllianceHandle and the war id on AllianceBattleReportDetailFrame.
 */
using System;
using System.Collections.Generic;


using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic;

using LittleEmpire2.Base.NetWork;
using LittleEmpire2.Base;
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// A collection of static senders with no fields of its own, so the only state a call leaves
    /// behind is what it writes into other classes before sending.
    /// </summary>
    class HttpAllianceSender
    {
        /// <summary>
        /// Asks the server to found an alliance. The description travels in the request's sign
        /// field, and the icon number is passed on unchecked. No reply is awaited here, so the
        /// caller learns the outcome only from whatever handles the AllianceCreate response.
        /// </summary>
        public static void SendAllianceCreateRequset(string name, string desc,int icon)
        {
            // BuildCommonMessage has to come first, because it creates the message whose request
            // body the next lines fill in.
            rpc.PBAllianceCreateMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceCreateMessage>();
            request.request.name = name;
            request.request.sign = desc;
            request.request.icon = icon;

            // The action value tells the receiver which field of the wrapper to read, so action
            // and the assigned field (allianceCreate here) must be changed together. Every method
            // below repeats this pairing with its own operation.
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceCreate;
            pbbase.allianceCreate = request;
            // The arguments are logged only after the message has been handed to HttpMgr.
            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendAllianceCreateRequset:"+name+"    "+desc +"  "+ icon);
        }

        /// <summary>
        /// The name is passed through unchanged, so trimming it or rejecting an empty name is left
        /// to the caller and the server.
        /// </summary>
        public static void SendAllianceSearchNameRequset(string name)
        {
            rpc.PBAllianceSearchNameMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceSearchNameMessage>();
            request.request.name = name;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceSearchName;
            pbbase.allianceSearchName = request;
            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendAllianceSearchNameRequset");
        }

        /// <summary>
        /// Requests the ranked alliance list. Apart from the common fields filled by the builder,
        /// the request carries nothing.
        /// </summary>
        public static void SendGetAllianceListByRank()
        {
            rpc.PBAllianceGetRankMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceGetRankMessage>();

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceGetRank;
            pbbase.allianceGetRank = request;
            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendGetAllianceListByRank");

        }

        /// <summary>
        /// Requests the alliance list through the Refresh action rather than the rank action used
        /// above. Like the rank request, it takes no arguments.
        /// </summary>
        public static void SendGetAllianceListByRandom()
        {
            rpc.PBAllianceRefreshMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceRefreshMessage>();

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceRefresh;
            pbbase.allianceRefresh = request;
            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendGetAllianceListByRandom");
        }

        /// <summary>
        /// Applies to join the alliance with the given id. The id is also written into the log
        /// line, which helps match a request to its reply.
        /// </summary>
        public static void SendPBAllianceRequestJoinMessage(long allianceID)
        {
            rpc.PBAllianceRequestJoinMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceRequestJoinMessage>();
            request.request.allianceId = allianceID;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceRequestJoin;
            pbbase.allianceRequestJoin = request;
            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceRequestJoinMessage , allianceID: " + allianceID);
        }

        /// <summary>
        /// Withdraws a pending join application. It takes the same alliance id that was passed to
        /// the join request.
        /// </summary>
        public static void SendPBAllianceCancelRequestJoinMessage(long allianceID)
        {
            rpc.PBAllianceCancelRequestJoinMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceCancelRequestJoinMessage>();
            request.request.allianceId = allianceID;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceCancelRequestJoin;
            pbbase.allianceCancelRequestJoin = request;
            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceCancelRequestJoinMessage , allianceID: " + allianceID);
        }

        /// <summary>
        /// Requests the list of players who have applied to the current alliance, so the request
        /// carries no target id.
        /// </summary>
        public static void SendPBAllianceGetApplicantsMessage()
        {
            rpc.PBAllianceGetApplicantsMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceGetApplicantsMessage>();

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceGetApplicants;
            pbbase.allianceGetApplicants = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceGetApplicantsMessage");
        }

        /// <summary>
        /// Rejects several applicants in one request. Every id in userIDs is appended, in order, to
        /// the repeated targetId field, so an empty list sends a request naming nobody, and
        /// duplicate ids are sent as given.
        /// </summary>
        public static void SendPBAllianceDenyRequestMessage(List<long> userIDs)
        {
            rpc.PBAllianceDenyRequestMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceDenyRequestMessage>();
            request.request.targetId.AddRange(userIDs);

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceDenyRequest;
            pbbase.allianceDenyRequest = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceDenyRequestMessage");
        }

        /// <summary>
        /// Accepts a single applicant per request, unlike the deny call, which takes a list.
        /// </summary>
        public static void SendPBAllianceAllowRequestMessage(long userID)
        {
            rpc.PBAllianceAllowRequestMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceAllowRequestMessage>();
            request.request.targetId = userID;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceAllowRequest;
            pbbase.allianceAllowRequest = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceAllowRequestMessage");
        }

        /// <summary>
        /// Removes a member. The member id goes into targetKey, while allow, promotion and demotion
        /// use targetId and the chief change uses targetUserId, so each id must be written to its
        /// own message's field.
        /// </summary>
        public static void SendPBAllianceDismissMemberMessage(long userID)
        {
            rpc.PBAllianceDismissMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceDismissMessage>();
            request.request.targetKey = userID;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceDismiss;
            pbbase.allianceDismiss = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceDismissMemberMessage");
        }

        /// <summary>
        /// Raises the rank of one member, identified by targetId.
        /// </summary>
        public static void SendPBAlliancePromotionMessage(long userID)
        {
            rpc.PBAlliancePromotionMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAlliancePromotionMessage>();
            request.request.targetId = userID;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AlliancePromotion;
            pbbase.alliancePromotion = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAlliancePromotionMessage");
        }

        /// <summary>
        /// Lowers the rank of one member. It is the mirror of the promotion request and uses the
        /// same targetId field.
        /// </summary>
        public static void SendPBAllianceDemotionMessage(long userID)
        {
            rpc.PBAllianceDemotionMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceDemotionMessage>();
            request.request.targetId = userID;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceDemotion;
            pbbase.allianceDemotion = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceDemotionMessage");

        }

        /// <summary>
        /// Hands leadership of the alliance to the given user, whose id is sent in targetUserId.
        /// </summary>
        public static void SendPBAllianceChangeAllianceChiefMessage(long userID)
        {
            rpc.PBAllianceChangeAllianceChiefMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceChangeAllianceChiefMessage>();
            request.request.targetUserId = userID;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceChangeAllianceChief;
            pbbase.allianceChangeAllianceChief = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceChangeAllianceChiefMessage");
        }


        /// <summary>
        /// Contributes resources through the ContributeResource message, and only type and count
        /// are sent. For example, type 2 with count 500 puts those two numbers in the request and
        /// logs "userID … type 2 count 500", so userID appears only in the log line.
        /// </summary>
        public static void SendPBAllianceTransferResourceMessage(long userID, int type, int count)
        {
            rpc.PBAllianceContributeResourceMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceContributeResourceMessage>();
            request.request.type = type;
            request.request.count = count;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceContributeResource;
            pbbase.allianceContributeResource = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceTransferResourceMessage userID " + userID + " type " + type + " count " + count);
        }

        /// <summary>
        /// Requests the data of one alliance by its id.
        /// </summary>
        public static void SendPBAllianceGetMessage(long allianceID)
        {
            rpc.PBAllianceGetMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceGetMessage>();
            request.request.allianceId = allianceID;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceGet;
            pbbase.allianceGet = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceGetMessage");
        }


        /// <summary>
        /// Replaces the alliance signature text. The string is sent as given and also written to
        /// the log.
        /// </summary>
        public static void SendPBAllianceUpdateSignatureMessage(string signature)
        {
            rpc.PBAllianceUpdateSignatureMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceUpdateSignatureMessage>();
            request.request.signature = signature;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceUpdateSignature;
            pbbase.allianceUpdateSignature = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceUpdateSignatureMessage:" + signature);
        }

        /// <summary>
        /// Requests the alliance mail list. Apart from the common fields, the request carries
        /// nothing.
        /// </summary>
        public static void SendPBAllianceGetMailsMessage()
        {
            DataSysAlliance AllainceData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;

            rpc.PBAllianceGetMailsMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceGetMailsMessage>();

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceGetMails;
            pbbase.allianceGetMails = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceGetMailsMessage");
        }

        /// <summary>
        /// Changes the alliance icon to the given icon id.
        /// </summary>
        public static void SendPBAllianceChangeIconMessageMessage(int iconGid)
        {
            rpc.PBAllianceChangeIconMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceChangeIconMessage>();
            request.request.icon = iconGid;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceChangeIcon;
            pbbase.allianceChangeIcon = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceChangeIconMessageMessage");

        }

        /// <summary>
        /// Starts an alliance war fight against the opponent id. The layout object is attached to
        /// the request as passed, so the caller builds the formation beforehand.
        /// </summary>
        public static void SendPBAllianceWarFightMessage(long oppid, view.PBViewLayout formantion)
        {
            rpc.PBAllianceWarFight request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceWarFight>();
            request.request.opponentId = oppid;
            request.request.layout = formantion;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceWarFight;
            pbbase.allianceWarFight = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceWarFightMessage");
        }

        /// <summary>
        /// Sends the player's alliance war layout, as passed in, without an opponent id.
        /// </summary>
        public static void SendPBAllianceWarLayoutMessage(view.PBViewLayout  layOut)
        {
            rpc.PBAllianceWarLayout request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceWarLayout>();
            request.request.layout = layOut;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceWarLayout;
            pbbase.allianceWarLayout = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceWarLayoutMessage");
        }

        /// <summary>
        /// Both parameters are optional. warID defaults to 0 and is sent unchanged.
        /// </summary>
        public static void SendPBAllianceWarMapMessage(long warID = 0, System.Action<rpc.PBAllianceWarMap> callback = null)
        {
            rpc.PBAllianceWarMap request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceWarMap>();
            request.request.warId = warID;
            // The callback goes into a single static slot on HttpAllianceHandle, and only when it
            // is not null. Calling with null therefore leaves whatever an earlier call stored
            // there, and back-to-back calls with different callbacks leave only the later one in
            // the slot.
            if (callback != null)
            {
                HttpAllianceHandle.AllianceWarMapMessageCallback = callback;
            }
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceWarMap;
            pbbase.allianceWarMap = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceWarMapMessage");
        }

        /// <summary>
        /// Requests the member list for the alliance war. The request carries only the common
        /// fields.
        /// </summary>
        public static void SendPBAllianceWarMemberListMessage()
        {
            rpc.PBAllianceWarMemberList request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceWarMemberList>();

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceWarMemberList;
            pbbase.allianceWarMemberList = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceWarMemberListMessage");
        }

        /// <summary>
        /// Requests a replay identified by both the war id and the event id within that war.
        /// </summary>
        public static void SendPBAllianceWarReplayMessage(long warId, long eventId)
        {
            rpc.PBAllianceWarReplay request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceWarReplay>();
            request.request.warId = warId;
            request.request.eventId = eventId;
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceWarReplay;
            pbbase.allianceWarReplay = request;
            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceWarReplayMessage");
        }

        /// <summary>
        /// Asks for the detail of one war report.
        /// </summary>
        public static void SendPBAllianceWarReportDetailMessage(long warId)
        {
            rpc.PBAllianceWarReportDetail request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceWarReportDetail>();
            request.request.warId = warId;
            // Written before the request goes out, so this static field holds the id of the most
            // recently requested report, even while its reply is still pending.
            AllianceBattleReportDetailFrame.WarId = warId;
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceWarReportDetail;
            pbbase.allianceWarReportDetail = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceWarReportDetailMessage");
        }

        /// <summary>
        /// Requests the list of alliance war reports.
        /// </summary>
        public static void SendPBAllianceWarReportListMessage()
        {
            rpc.PBAllianceWarReportList request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceWarReportList>();

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceWarReportList;
            pbbase.allianceWarReportList = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceWarReportListMessage");
        }

        /// <summary>
        /// Sends the chosen players for the war. Each id is appended, in order, to the repeated
        /// selectPlayer field, so an empty list sends no players.
        /// </summary>
        public static void SendPBAllianceWarSelectPlayerMessage(List<long> selectedIds)
        {
            rpc.PBAllianceWarSelectPlayer request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceWarSelectPlayer>();
            request.request.selectPlayer.AddRange(selectedIds);

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceWarSelectPlayer;
            pbbase.allianceWarSelectPlayer = request;

            HttpMgr.Instance.Request(new HttpMsg(pbbase));
            Logger.Log("SendPBAllianceWarSelectPlayerMessage");
        }

        /// <summary>
        /// From here on, requests go through App.HttpManager.SendMessage, which takes the callback
        /// directly. The caller's callback is passed on untouched and receives the sent message and
        /// the reply.
        /// </summary>
        public static void SendPBAllianceInstanceGetMemberRankMessage(int instanceId, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            rpc.PBAllianceInstanceGetMemberRank request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceInstanceGetMemberRank>();
            request.request.instanceId = instanceId;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceInstanceGetMemberRank;
            pbbase.allianceInstanceGetMemberRank = request;
            App.HttpManager.SendMessage(pbbase, successCallback, true);
        }

        /// <summary>
        /// Unlike the member-rank request, this one is keyed by a level id rather than an instance
        /// id.
        /// </summary>
        public static void SendPBAllianceInstanceGetTotalRankMessage(int levelid, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            rpc.PBAllianceInstanceGetTotalRank request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceInstanceGetTotalRank>();
            request.request.levelId = levelid;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceInstanceGetTotalRank;
            pbbase.allianceInstanceGetTotalRank = request;
            App.HttpManager.SendMessage(pbbase, successCallback, true);
        }

        /// <summary>
        /// Asks for the instance's reward list through the GetDropApps message.
        /// </summary>
        public static void SendPBAllianceInstanceGetRewardListMessage(int InstanceId, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            rpc.PBAllianceInstanceGetDropApps request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceInstanceGetDropApps>();
            request.request.instanceId = InstanceId;

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceInstanceGetDropApps;
            pbbase.allianceInstanceGetDropApps = request;
            App.HttpManager.SendMessage(pbbase, successCallback, true);
        }

        /// <summary>
        /// Logs each returned instance's id and state but stores nothing, unlike the
        /// single-instance variant below.
        /// </summary>
        public static void SendPBAllianceGetInstanceListMessage(System.Action successCallback = null)
        {
            rpc.PBAllianceGetInstanceListMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceGetInstanceListMessage>();

            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceGetInstanceList;
            pbbase.allianceGetInstanceList = request;
            // The optional callback runs only when commonResponse.success is true, so on failure
            // the caller is never called back. Any other use of the reply is left to the caller.
            App.HttpManager.SendMessage(pbbase, (rpc.PBBaseMessage req, rpc.PBBaseMessage msg) =>
            {
                var resMsg = msg.allianceGetInstanceList;
                if (resMsg.commonResponse.success)
                {
                    foreach (var a in resMsg.response.allianceInstance)
                    {
                        Logger.LogYellow("GetInstanceList alliance: " + a.instanceId + " st: " + a.state);
                    }
                    if (successCallback != null)
                    {
                        successCallback();
                    }
                }                
            }, true);
        }

        /// <summary>
        /// Reuses the GetInstanceList message and action with instanceId set, so the reply has the
        /// same list shape as the full-list request.
        /// </summary>
        public static void SendPBAllianceGetInstanceViewMessage(int instid, System.Action successCallback =null)
        {
            var request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceGetInstanceListMessage>();
            request.request.instanceId = instid;
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceGetInstanceList;
            pbbase.allianceGetInstanceList = request;
            App.HttpManager.SendMessage(pbbase, (rpc.PBBaseMessage req, rpc.PBBaseMessage msg) =>
            {
                var resMsg = msg.allianceGetInstanceList;
                if (resMsg.commonResponse.success)
                {
                    foreach (var a in resMsg.response.allianceInstance)
                    {
                        Logger.LogYellow("Get a single InstanceList alliance: " + a.instanceId + " st: " + a.state);
                    }

                    // The alliance data system is updated with the returned instances before
                    // successCallback runs, so the callback already sees the new instance state.
                    DataSysAlliance AllainceData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
                    AllainceData.UpdateAllianceInstance(resMsg.response.allianceInstance);

                    if (successCallback != null)
                    {
                        successCallback();
                    }

                }
            },true);
        }

        /// <summary>
        /// Opens an instance. The reset flag is sent as isReset alongside the instance id, and the
        /// reply goes straight to the caller's callback.
        /// </summary>
        public static void SendPBAllianceInstanceOpenRequest(int instid, bool reset, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            rpc.PBAllianceInstanceOpen request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceInstanceOpen>();
            request.request.isReset = reset;
            request.request.instanceId = instid;
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceInstanceOpen;
            pbbase.allianceInstanceOpen = request;
            App.HttpManager.SendMessage(pbbase, successCallback, true);
        }

        /// <summary>
        /// Fetches the full detail of the player's own alliance. The request carries no id.
        /// </summary>
        public static void SendPBAllianceFetchDetailMessage(System.Action sucessCallback)
        {
            var request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceFetchDetailMessage>();
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceFetchDetail;
            pbbase.allianceFetchDetail = request;
            App.HttpManager.SendMessage(pbbase, (rpc.PBBaseMessage req, rpc.PBBaseMessage msg) =>
            {
                var resMsg = msg.allianceFetchDetail;
                if (resMsg.commonResponse.success)
                {
                    // On success, the reply's allianceData replaces the alliance object held on
                    // DataSysUser.ViewUser, and only then does the callback run. On failure,
                    // neither the store nor the callback is touched.
                    var user = App.Game.DataSysMgr.DataSysUser.ViewUser;
                    user.alliance = resMsg.response.allianceData;
                    Logger.LogYellow("AllianceFetchDetail sucess.");
                    if(sucessCallback != null)
                        sucessCallback();
                }
            }, true);
        }


        /// <summary>
        /// Requests the detail of one drop, identified by its gid.
        /// </summary>
        public static void SendPBAllianceInstanceDropAppDetail(int gid, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            var request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceInstanceDropAppDetail>();
            request.request.gid = gid;
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceInstanceDropAppDetail;
            pbbase.allianceInstanceDropAppDetail = request;
            App.HttpManager.SendMessage(pbbase, successCallback, true);
        }


        /// <summary>
        /// Applies for a drop. The gid is sent in the rewardGid field rather than a field named
        /// gid.
        /// </summary>
        public static void SendPBAllianceInstanceDropApply(int gid, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            rpc.PBAllianceInstanceDropApply requerst = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceInstanceDropApply>();
            requerst.request.rewardGid = gid;
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceInstanceDropApply;
            pbbase.allianceInstanceDropApply = requerst;
            
            App.HttpManager.SendMessage(pbbase, successCallback, true);
        }

        /// <summary>
        /// Requests the current list of instance drops. The request carries only the common fields,
        /// and the reply goes to the caller.
        /// </summary>
        public static void SendPBAllianceInstanceGetDropsMessage(System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            var request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceInstanceGetDropsMessage>();
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceInstanceGetDrops;
            pbbase.allianceInstanceGetDrops = request;
            App.HttpManager.SendMessage(pbbase, successCallback, true);
        }

        /// <summary>
        /// Assigns the reward with the given gid to the user with the given id, sending both in one
        /// request.
        /// </summary>
        public static void SendPBAllianceInstanceDropDist(long uid, int gid, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            rpc.PBAllianceInstanceDropDist request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceInstanceDropDist>();
            request.request.userId = uid;
            request.request.rewardGid = gid;
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceInstanceDropDist;
            pbbase.allianceInstanceDropDist = request;
            App.HttpManager.SendMessage(pbbase, successCallback, true);
        }

        /// <summary>
        /// Requests the record of how instance drops have been distributed, passing the reply
        /// straight to the caller.
        /// </summary>
        public static void SendPBAllianceInstanceGetDropsDistListMessage(System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            rpc.PBAllianceInstanceGetDropsDistListMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBAllianceInstanceGetDropsDistListMessage>();
            rpc.PBBaseMessage pbbase = new rpc.PBBaseMessage();
            pbbase.action = rpc.PBBaseMessage.Action.AllianceInstanceGetDropsDistList;
            pbbase.allianceInstanceGetDropsDistList = request;
            App.HttpManager.SendMessage(pbbase, successCallback, true);
        }

    }
}
