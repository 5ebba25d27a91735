/*
 * Builds and sends the client's crusade requests: changing status, choosing an opponent, reporting
 * a fight, and asking for friend, reward and sweep data. Each method gets a typed message from
 * HttpMessageBuilder, fills its request fields, wraps it in a PBBaseMessage whose action value and
 * payload field are set as a pair, and sends it. The first four methods send through
 * HttpMgr.Instance.Request with no callback and log the method name. The reward and sweep methods
 * instead pass the caller's success callback to App.HttpManager.SendMessage. The fight report also
 * reads friend ids and friend hero gids held statically on DataSysPlayBackData.
 */
using System;
using System.Collections.Generic;
using LBE.Data;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.DataSystem;


namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    public class HttpCrusadeSender
    {
        /// <summary>
        /// Only operation 0 copies userIds and heroGids into the request. For any other operation
        /// both lists are ignored, so callers may leave them at their null defaults.
        /// </summary>
        public static void SendPBCrusadeChangeStatusMessage(int operation, List<long> userIds = null, List<int> heroGids = null)
        {
            rpc.PBCrusadeChangeStatusMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBCrusadeChangeStatusMessage>();

            message.request.operation = operation;
            if (operation == 0)
            {
                message.request.friends.AddRange(userIds);
                message.request.heros.AddRange(heroGids);
            }
            rpc.PBBaseMessage baseMessage = new rpc.PBBaseMessage();
            // The action value and the payload field on the next line are set together. Every
            // sender in these files sets both, and they must name the same message kind.
            baseMessage.action = rpc.PBBaseMessage.Action.CrusadeChangeStatus;
            baseMessage.crusadeChangeStatus = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBCrusadeChangeStatusMessage");
            
        }

        public static void SendPBCrusadeChooseOpponentMessage(int oppId)
        {
            rpc.PBCrusadeChooseOpponentMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBCrusadeChooseOpponentMessage>();

            message.request.id = oppId;
            rpc.PBBaseMessage baseMessage = new rpc.PBBaseMessage();
            baseMessage.action = rpc.PBBaseMessage.Action.CrusadeChooseOpponent;
            baseMessage.crusadeChooseOpponent = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBCrusadeChooseOpponentMessage");
            
        }

        /// <summary>
        /// leftWin picks the result: true sends WIN and false sends LOSE. The playback and the
        /// heroLayoutDataList entries are attached as they are given.
        /// </summary>
        public static void SendPBCrusadeFightMessage(int oppId, PlaybackData playback, bool leftWin, List<long> heroLayoutDataList)
        {
            rpc.PBCrusadeFightMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBCrusadeFightMessage>();
           
            message.request.id = oppId;
            
            message.request.type = leftWin ? rpc.PBCrusadeFightMessage.PBResultType.WIN : rpc.PBCrusadeFightMessage.PBResultType.LOSE;
            
            message.request.playback = playback;
            
            message.request.heroLayoutData.AddRange(heroLayoutDataList);
            
            // Friend ids and friend hero gids are not parameters. They are read from
            // DataSysPlayBackData at send time, so those static lists must already hold the
            // friends used in this fight.
            message.request.friends.AddRange(DataSysPlayBackData.CruadeFriendIds);
            message.request.friendHeros.AddRange(DataSysPlayBackData.CruadeFriendHeroGids);

            rpc.PBBaseMessage baseMessage = new rpc.PBBaseMessage();
            baseMessage.action = rpc.PBBaseMessage.Action.CrusadeFight;
            baseMessage.crusadeFight = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBCrusadeFightMessage");
            
        }

        public static void SendPBCrusadeFriendMessage()
        {
            // Nothing is set on the request beyond what HttpMessageBuilder produces.
            rpc.PBCrusadeFriendMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBCrusadeFriendMessage>();
            rpc.PBBaseMessage baseMessage = new rpc.PBBaseMessage();
            baseMessage.action = rpc.PBBaseMessage.Action.CrusadeFriend;
            baseMessage.crusadeFriend = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBCrusadeFriendMessage");
         
        }


        public static void SendPBCrusadeRewardMessage(Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            rpc.PBCrusadeRewardMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBCrusadeRewardMessage>();
            rpc.PBBaseMessage baseMessage = new rpc.PBBaseMessage();
            baseMessage.action = rpc.PBBaseMessage.Action.CrusadeReward;
            baseMessage.crusadeReward = message;
            // Unlike the sends above, this hands the caller's successCallback to
            // App.HttpManager.SendMessage instead of using HttpMgr, and it writes no log line.
            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

        public static void SendPBCrusadeSweepMessage(Action<rpc.PBBaseMessage, rpc.PBBaseMessage> successCallback)
        {
            rpc.PBCrusadeSweepMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBCrusadeSweepMessage>();
            rpc.PBBaseMessage baseMessage = new rpc.PBBaseMessage();
            baseMessage.action = rpc.PBBaseMessage.Action.CrusadeSweep;
            baseMessage.crusadeSweep = message;
            App.HttpManager.SendMessage(baseMessage, successCallback, true);
        }

    }
}
