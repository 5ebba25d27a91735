/*
 * Sends the cross-server arena requests: switching scene, saving army layouts, artifact and rune
 * hero operations, fighting at a rank, reading the top ranks and viewing a player's layout. Each
 * method builds its message with BuildCommonMessage, fills the request, and wraps it in a
 * PBBaseMessage whose action matches the filled field. It then passes the caller's successCallback
 * to App.HttpManager.SendMessage. The class keeps no state between calls.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    using GameLogic.Network.Http;
    using rpc;
    using System;
    using System.Collections.Generic;
    using view;

    public static class HttpMulServerPvpSender
    {
        /// <summary>
        /// No request fields are filled beyond the common header.
        /// </summary>
        public static void SendSwitchCrossArenaRequest(Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCrossArenaSwitchSceneMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrossArenaSwitchSceneMessage>();
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.CrossArenaSwitchScene,
                crossArenaSwitchScene = pbMsg
            };
            App.HttpManager.SendMessage(bmsg, successCallback, true);
        }

        /// <summary>
        /// The layout list is cleared before the caller's layouts are added, so the request holds
        /// exactly those layouts, in their order.
        /// </summary>
        public static void SendCrossArenaLayoutArmyRequest(List<PBViewLayout> layouts, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCrossArenaLayoutArmyMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrossArenaLayoutArmyMessage>();
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.CrossArenaLayoutArmy
            };
            pbMsg.request.layout.Clear();
            pbMsg.request.layout.AddRange(layouts);
            bmsg.crossArenaLayoutArmy = pbMsg;
            App.HttpManager.SendMessage(bmsg, successCallback, true);
        }

        /// <summary>
        /// Artifact and rune operations share PBCrossArenaHeroOperationMessage and are told apart
        /// by the operation value: 1 here and 3 for runes. Each fills only its own fields.
        /// </summary>
        public static void SendCrossArenaHeroArtOperationRequest(int ArtifactGid, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCrossArenaHeroOperationMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrossArenaHeroOperationMessage>();
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.CrossArenaHeroOperation
            };
            pbMsg.request.artifactGid = ArtifactGid;
            pbMsg.request.operation = 1;
            bmsg.crossArenaHeroOperation = pbMsg;
            App.HttpManager.SendMessage(bmsg, successCallback, true);
        }

        /// <summary>
        /// The runes are added exactly as given, with no filtering of the list.
        /// </summary>
        public static void SendCrossArenaHeroRuneOperationRequest(bool Attack, List<int> Runes, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCrossArenaHeroOperationMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrossArenaHeroOperationMessage>();
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.CrossArenaHeroOperation
            };
            pbMsg.request.actRune.AddRange(Runes);
            pbMsg.request.operation = 3;
            pbMsg.request.isAttack = Attack;
            bmsg.crossArenaHeroOperation = pbMsg;
            App.HttpManager.SendMessage(bmsg, successCallback, true);
        }

        public static void SendCrossArenaFightRequest(List<PBViewLayout> layouts, int Rank, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            // The message is attached to the wrapper before its fields are filled. This works
            // because the wrapper holds a reference to the same object, so the later layout and
            // rank writes are still sent.
            PBCrossArenaFightMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrossArenaFightMessage>();
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.CrossArenaFight,
                crossArenaFight = pbMsg
            };
            pbMsg.request.layout.Clear();
            pbMsg.request.layout.AddRange(layouts);
            pbMsg.request.rank = Rank;
            App.HttpManager.SendMessage(bmsg, successCallback, true);
        }

        public static void SendCrossArenaGetTopRankRequest(Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCrossArenaGetTopRankMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrossArenaGetTopRankMessage>();
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.CrossArenaGetTopRank,
                crossArenaGetTopRank = pbMsg
            };
            App.HttpManager.SendMessage(bmsg, successCallback, true);
        }

        /// <summary>
        /// userId is set after wrapping and is still sent, for the same reason as in
        /// SendCrossArenaFightRequest.
        /// </summary>
        public static void SendCrossArenaVisitArmyLayoutRequest(long UserId, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBCrossArenaVisitArmyLayoutMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrossArenaVisitArmyLayoutMessage>();
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.CrossArenaVisitArmyLayout,
                crossArenaVisitArmyLayout = pbMsg
            };
            pbMsg.request.userId = UserId;
            App.HttpManager.SendMessage(bmsg, successCallback, true);
        }
    }
}
