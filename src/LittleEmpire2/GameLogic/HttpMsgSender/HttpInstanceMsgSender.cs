/*
 * Sends instance requests: opening a star chest, resetting a level's challenge, and sweeping a
 * level. Each method first stores the caller's handler in a static field on HttpInstanceMsgHandler
 * and logs its arguments. It then builds the typed message with HttpMessageBuilder, fills the
 * request, wraps it in a PBBaseMessage and hands it to HttpMgr.Instance.Request without a
 * callback. Each handler lives in a single static field per request kind. A second request of the
 * same kind, sent before the first is answered, replaces the earlier handler.
 */
using rpc;
using System;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.HttpMsgHandler;


namespace LittleEmpire2.GameLogic.HttpMsgSender {
    public static class HttpInstanceMsgSender {
 
        public static void SendStarChestOpenRequest(int instanceID, int level, HttpInstanceMsgHandler.InstanceChestOpenHandler callback) {
            // The handler is stored before the message is built or sent, so it is already in place
            // whatever happens afterwards.
            HttpInstanceMsgHandler.InstanceChestOpenCallback = callback;
            Logger.Log("Sending StarChestOpenRequest, instance ID: " + instanceID + ", level: " + level);
            PBStarChestOpenMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBStarChestOpenMessage>();
            message.request.instanceId = instanceID;
            message.request.level = level;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.StarChestOpen;
            baseMessage.starChestOpen = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
        }

        public static void SendInstanceChallengeResetRequest(int levelID, HttpInstanceMsgHandler.InstanceChallengeResetHandler callback) {
            HttpInstanceMsgHandler.InstanceChallengeResetCallback = callback;
            Logger.Log("Sending instance challenge reset request, level ID: " + levelID);
            PBInstanceResetMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBInstanceResetMessage>();
            message.request.levelId = levelID;
            PBBaseMessage baseMessage = new rpc.PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.InstanceReset;
            baseMessage.instanceReset = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
        }

        /// <summary>
        /// levelID, difficulty and count are copied exactly as given. No range check happens here,
        /// so a zero or negative count reaches the request unchanged.
        /// </summary>
        public static void SendSweepRequest(int levelID, int difficulty, int count, HttpInstanceMsgHandler.InstanceSweepHandler callback) {
            HttpInstanceMsgHandler.InstanceSweepCallback = callback;
            Logger.Log("Sending instance sweep request, level ID: " + levelID + ", difficulty: " + difficulty + ", count: " + count);
            PBInstanceSweepMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBInstanceSweepMessage>();
            message.request.levelId = levelID;
            message.request.count = count;
            message.request.difficulty = difficulty;
            PBBaseMessage baseMessage = new rpc.PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.InstanceSweep;
            baseMessage.instanceSweep = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
        }
    }
}
