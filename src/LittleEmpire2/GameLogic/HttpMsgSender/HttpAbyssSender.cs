/*
 * Builds and sends the requests for abyss instances: entering, preparing a level, locking a hero
 * formation, fighting, sweeping, fetching rewards, and reading ranks and playbacks. Each method
 * gets a typed message from HttpMessageBuilder.BuildCommonMessage and fills its request fields. It
 * wraps the message in a PBBaseMessage with a matching action and field, then hands it to
 * App.HttpManager.SendMessage with true as the last argument. Only SendPrepareRequest supplies its
 * own reply handler; the others pass the caller's callback on unchanged.
 */
using System;
using System.Collections.Generic;
using LBE.Data;
using LittleEmpire2.GameLogic.Network.Http;
using rpc;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    public static class HttpAbyssSender
    {
        public static void SendEnterRequest(int instanceID, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            var pb = HttpMessageBuilder.Instance.BuildCommonMessage<PBAbyssInstanceEnterMessage>();
            pb.request.instanceId = instanceID;

            var msg = new PBBaseMessage();
            // The action and the abyssInstanceEnter field are set as a pair; every sender here
            // sets the action that matches the field it fills.
            msg.action = PBBaseMessage.Action.abyssInstanceEnter;
            msg.abyssInstanceEnter = pb;

            // The callback goes straight to SendMessage; this class never reads the reply for
            // these requests.
            App.HttpManager.SendMessage(msg, successCallback, true);
        }

        public static void SendFetchRewardRequest(int instanceID, int type, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            var pb = HttpMessageBuilder.Instance.BuildCommonMessage<PBAbyssInstanceGetRewardMessage>();
            pb.request.instanceId = instanceID;
            pb.request.type = type;

            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.abyssInstanceGetReward;
            msg.abyssInstanceGetReward = pb;

            App.HttpManager.SendMessage(msg, successCallback, true);
        }

        public static void SendFetchPlayBackRequest(int levelID, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            var pb = HttpMessageBuilder.Instance.BuildCommonMessage<PBAbyssInstanceRankPlaybackMessage>();
            // Playback and rank fetches share the rank/playback message. This one sets only
            // levelId, SendFetchRankRequest sets only instanceId, and
            // SendAbyssInstanceRankPlaybackMessage sets all four request fields.
            pb.request.levelId = levelID;

            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.abyssInstanceRankPlayback;
            msg.abyssInstanceRankPlayback = pb;

            App.HttpManager.SendMessage(msg, successCallback, true);
        }

        public static void SendFetchRankRequest(int instanceID, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            var pb = HttpMessageBuilder.Instance.BuildCommonMessage<PBAbyssInstanceRankPlaybackMessage>();
            pb.request.instanceId = instanceID;

            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.abyssInstanceRankPlayback;
            msg.abyssInstanceRankPlayback = pb;

            App.HttpManager.SendMessage(msg, successCallback, true);
        }

        public static void SendPrepareRequest(int levelID)
        {
            var pb = HttpMessageBuilder.Instance.BuildCommonMessage<PBAbyssInstancePrepareMessage>();
            pb.request.levelId = levelID;

            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.abyssInstancePrepare;
            msg.abyssInstancePrepare = pb;

            // The reply handler wraps the prepare response's single playback in a one-element
            // array and enters the 3D battle state in abyss mode with it.
            App.HttpManager.SendMessage(msg, new HttpCallback(delegate(PBBaseMessage req, PBBaseMessage resp)
            {
                var pbResp = resp.abyssInstancePrepare;

                LittleEmpire2.GameLogic.GameState.Battle3DState.EnterBattle(LittleEmpire2.GameLogic.GameState.EBattle3DType.eAbyss, new PlaybackData[] { resp.abyssInstancePrepare.response.playback }, true);
            }, true));
        }

        public static void SendLockRequest(int instanceID, List<long> heroFormation, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            var pb = HttpMessageBuilder.Instance.BuildCommonMessage<PBAbyssInstanceFightMessage>();
            pb.request.instanceId = instanceID;
            // Lock, fight and sweep all use the abyssInstanceFight message. Lock sets isLock and
            // the hero layout, fight sets playback and isLeftWin, and sweep sets isSweep.
            pb.request.isLock = true;
            // Hero ids are appended in the order of the given list.
            pb.request.heroLayoutData.AddRange(heroFormation);
            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.abyssInstanceFight;
            msg.abyssInstanceFight = pb;

            App.HttpManager.SendMessage(msg, successCallback, true);
        }

        public static void SendFightRequest(int instanceID, PlaybackData playback, BattleResult result, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            var pb = HttpMessageBuilder.Instance.BuildCommonMessage<PBAbyssInstanceFightMessage>();
            pb.request.instanceId = instanceID;
            pb.request.playback = playback;
            // isLeftWin copies the battle result's IsLeftWin and is sent together with the
            // recorded playback.
            pb.request.isLeftWin = result.IsLeftWin;
            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.abyssInstanceFight;
            msg.abyssInstanceFight = pb;

            App.HttpManager.SendMessage(msg, successCallback, true);
        }

        public static void SendSweepRequest(int instanceID, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            var pb = HttpMessageBuilder.Instance.BuildCommonMessage<PBAbyssInstanceFightMessage>();
            // A sweep sends only isSweep and the instance id, with no playback or formation.
            pb.request.isSweep = true;
            pb.request.instanceId = instanceID;

            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.abyssInstanceFight;
            msg.abyssInstanceFight = pb;

            App.HttpManager.SendMessage(msg, successCallback, true);
        }

        public static void SendAbyssInstanceRankPlaybackMessage(int instanceID, int levelId, long rankid, int operation, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            var pb = HttpMessageBuilder.Instance.BuildCommonMessage<PBAbyssInstanceRankPlaybackMessage>();
            pb.request.levelId = levelId;
            pb.request.operation = operation;
            pb.request.rankid = rankid;
            pb.request.instanceId = instanceID;

            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.abyssInstanceRankPlayback;
            msg.abyssInstanceRankPlayback = pb;

            App.HttpManager.SendMessage(msg, successCallback, true);
        }

    }
}
