/*
 * Builds and sends the loot requests: finding opponents for a fragment, fighting or sweeping an
 * opponent, and combining an artifact. Each method fills a message from
 * HttpMessageBuilder.BuildCommonMessage and wraps it in a PBBaseMessage whose action matches the
 * field it fills. It then hands the message to one of two senders: HttpMgr.Instance.Request with
 * no callback, or App.HttpManager.SendMessage with delegates that pass the reply to
 * HttpLootlistHandler or show errors. Artifact combining also passes its caller's callback through
 * a static field on HttpLootlistHandler, which is set before the request leaves.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    using Base.NetWork;
    using Base.Network.Http;
    using GameLogic;
    using GameLogic.Controller;
    using GameLogic.DataSystem;
    using GameLogic.GameState;
    using GameLogic.HttpMsgHandle;
    using GameLogic.Network;
    using GameLogic.Network.Http;
    using GameLogic.UI;
    using LBE;
    using rpc;
    using System;
    using view;

    public class HttpLootListSender
    {
        /// <summary>
        /// No callback is attached here, so nothing in this method sees the reply.
        /// </summary>
        public static void SendLootListRequest(int fragmentId)
        {
            PBArenaGrabFindOppsMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaGrabFindOppsMessage>();
            pbMsg.request.fragment = fragmentId;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.ArenaGrabFindOpps;
            message.arenaGrabFindOpps = pbMsg;
            HttpMsg msg = new HttpMsg(message, false);
            HttpMgr.Instance.Request(msg);
            Logger.Log("SendLootListRequest : " + fragmentId);
        }

        /// <summary>
        /// Starts one loot fight against oppId with the given layout. A mailID of -1 leaves mailId
        /// unset; any other value, including 0, is copied into the request.
        /// </summary>
        public static void SendLootRequest(long oppId, PBViewLayout layout, int fragmentId, long mailID)
        {
            PBArenaGrabFightMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaGrabFightMessage>();
            pbMsg.request.oppId = oppId;
            pbMsg.request.layout = layout;
            pbMsg.request.fragment = fragmentId;
            pbMsg.request.grabFiveTimes = false;
            if (mailID != -1L)
            {
                pbMsg.request.mailId = mailID;
            }
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.ArenaGrabFight;
            message.arenaGrabFight = pbMsg;
            // The first delegate passes the reply to HttpLootlistHandler. The second reads the
            // common response for the reply's action and picks how to show its error code.
            App.HttpManager.SendMessage(message, new HttpCallbackBase(delegate (PBBaseMessage req, PBBaseMessage resp) {
                HttpLootlistHandler.HandlePBArenaGrabFightMessageResponse(resp);
            }, delegate (PBBaseMessage req, PBBaseMessage resp) {
                PBCommonResponse commonResponse = resp.GetCommonResponseOfAction(resp.action);
                // These two codes get a localized message keyed by the decimal code, so 0x1c5
                // looks up "error_453". Closing that dialog returns to the building state whatever
                // value it passes. Every other code goes to the generic error display.
                if ((commonResponse.error == 0x1c5) || (commonResponse.error == 0x1c6))
                {
                    string errorText = MultilanguageMgr.GetMutiText("error_" + commonResponse.error);
                    UICommon.ShowNetError(errorText, null, delegate (bool confirm) {
                        App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false, 0), true);
                    });
                }
                else
                {
                    UICommon.ShowNetErrorCode(commonResponse, 0);
                }
            }));
            Logger.Log(string.Concat(new object[] { "SendLootRequest, oppId:", oppId, "  fragmentId:", fragmentId, "   mailID:", mailID }));
        }

        /// <summary>
        /// Uses the same fight message as SendLootRequest, but with grabFiveTimes set and no layout
        /// or mail ID. The caller's callback is null-checked and runs only from the success
        /// delegate, after the log line.
        /// </summary>
        public static void SendLootSweepRequest(long oppID, int fragmentID, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            Logger.LogYellow("Sending loot sweep request, opponent ID: " + oppID + ", fragment: " + fragmentID);
            PBArenaGrabFightMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaGrabFightMessage>();
            pbMsg.request.oppId = oppID;
            pbMsg.request.fragment = fragmentID;
            pbMsg.request.grabFiveTimes = true;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.ArenaGrabFight;
            message.arenaGrabFight = pbMsg;
            App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                Logger.LogYellow("Loot sweep request sent successfully.");
                if (successCallback != null)
                {
                    successCallback(req, resp);
                }
            }, true));
        }

        /// <summary>
        /// The callback is stored in a static field before sending, so a second call made before
        /// the first reply arrives replaces the first caller's callback.
        /// </summary>
        public static void SendPBSynthesisArtifactRequest(int gid, HttpLootlistHandler.LootSynthesisArtifactHandler callBack)
        {
            HttpLootlistHandler.lootSynthesisArtifactCallBack = callBack;
            PBSynthesisArtifactMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBSynthesisArtifactMessage>();
            pbMsg.request.gid = gid;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.SynthesisArtifact;
            message.synthesisArtifact = pbMsg;
            App.HttpManager.SendMessage(message, new HttpCallbackBase(delegate (PBBaseMessage req, PBBaseMessage resp) {
                HttpLootlistHandler.HandlePBSynthesisArtifactMessage(resp);
            }, delegate (PBBaseMessage req, PBBaseMessage resp) {
                // Every error is shown first. Code 0x1eb also goes through CommonResponseHandle
                // and reinitializes whichever loot and synthesis frames are open; the synthesis
                // frame caches its gid stack before its InitUI.
                PBCommonResponse commonResponse = resp.GetCommonResponseOfAction(resp.action);
                UICommon.ShowNetErrorCode(commonResponse, 0);
                if (commonResponse.error == 0x1eb)
                {
                    CommonResponseHandle.Handle(commonResponse, true);
                    if (App.Game.GUIFrameMgr.IsActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.LootFrame))
                    {
                        LootFrame.Instance.CallWapperFunction("InitUI", null);
                    }
                    if (App.Game.GUIFrameMgr.IsActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.ArtifactSynthesisFrame))
                    {
                        ArtifactSynthesisFrame.Instance.CallWapperFunction("CacheGidStack", null);
                        ArtifactSynthesisFrame.Instance.CallWapperFunction("InitUI", null);
                    }
                }
                // On this path the stored callback receives null and is then cleared, so it fires
                // at most once from here.
                if (HttpLootlistHandler.lootSynthesisArtifactCallBack != null)
                {
                    HttpLootlistHandler.lootSynthesisArtifactCallBack(null);
                    HttpLootlistHandler.lootSynthesisArtifactCallBack = null;
                }
                if (App.Game.GUIFrameMgr.IsActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.LootFrame))
                {
                    LootFrame.Instance.CallWapperFunction("InitUI", null);
                }
            }));
            Logger.Log("SendPBSynthesisArtifactRequest : " + gid);
        }
    }
}
