/*
 * Sends single-server arena requests: fighting or sweeping an opponent, finding an opponent,
 * reading the top rank and saving an army layout. Fight, opponent search and top rank go through
 * HttpMgr.Instance.Request with no callback attached. Sweep and layout use
 * App.HttpManager.SendMessage with a callback from the caller. Fight and sweep build the same
 * PBArenaPVPFightMessage and differ only in the sweep flag.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    using Base.NetWork;
    using GameLogic.HttpMsgHandle;
    using rpc;
    using System;
    using view;

    internal class HttpPvpSender
    {
        public static void SendArenaPVPExerciseRequset(long Id)
        {
        }

        /// <summary>
        /// Sweep is left false and no callback is attached, so nothing in this method sees the
        /// reply.
        /// </summary>
        public static void SendArenaPVPFightRequset(long Id)
        {
            Logger.Log("SendArenaPVPFightRequsetSendArenaPVPFightRequset");
            PBArenaPVPFightMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaPVPFightMessage>();
            pbMsg.request.oppId = Id;
            pbMsg.request.sweep = false;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.ArenaPVPFight;
            message.arenaPVPFight = pbMsg;
            HttpMsg msg = new HttpMsg(message, false);
            HttpMgr.Instance.Request(msg);
        }

        /// <summary>
        /// The caller's callback is wrapped in a null check, so passing null is allowed and the
        /// reply is then ignored here.
        /// </summary>
        public static void SendArenaPVPSweepRequset(long ID, Action<PBBaseMessage, PBBaseMessage> callback)
        {
            Logger.Log("SendArenaPVPSweepRequset");
            PBArenaPVPFightMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaPVPFightMessage>();
            pbMsg.request.oppId = ID;
            pbMsg.request.sweep = true;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.ArenaPVPFight;
            message.arenaPVPFight = pbMsg;
            App.HttpManager.SendMessage(message, delegate (PBBaseMessage req, PBBaseMessage resp) {
                if (callback != null)
                {
                    callback(req, resp);
                }
            }, true);
        }

        public static void SendFindPVPOpponentRequset()
        {
            Logger.Log("SendFindPVPOpponentRequsetSendFindPVPOpponentRequset");
            PBFindPVPOpponentMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBFindPVPOpponentMessage>();
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.FindPVPOpponent;
            message.findPVPOpponent = pbMsg;
            HttpMsg msg = new HttpMsg(message, false);
            HttpMgr.Instance.Request(msg);
        }

        public static void SendGetPVPRegionRankRequset()
        {
        }

        /// <summary>
        /// The rank type is stored in the static HttpPvpHandle.RankType before the request goes
        /// out, and is also put into the request. A second call overwrites the stored value even if
        /// the first reply has not arrived.
        /// </summary>
        public static void SendGetPVPTopRankRequset(int rankType)
        {
            HttpPvpHandle.RankType = rankType;
            Logger.Log("SendGetPVPTopRankRequset");
            PBGetPVPTopRankMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetPVPTopRankMessage>();
            pbMsg.request.rankType = rankType;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.GetPVPTopRank;
            message.getPVPTopRank = pbMsg;
            HttpMsg msg = new HttpMsg(message, false);
            HttpMgr.Instance.Request(msg);
        }

        /// <summary>
        /// The layout object is placed into the request as given.
        /// </summary>
        public static void SendPvpLayoutMessage(PBViewLayout Formantion, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBLayoutArmyMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBLayoutArmyMessage>();
            pbMsg.request.layout = Formantion;
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.LayoutArmy,
                layoutArmy = pbMsg
            };
            App.HttpManager.SendMessage(bmsg, successCallback, true);
        }

        public static void SendSpyUserHeroRequset(long Id)
        {
        }
    }
}
