/*
 * Sends one artifact enhancement request: the artifact id is logged, copied into artGid of a built
 * PBArtifactEnhanceMessage, wrapped in a PBBaseMessage tagged ArtifactEnhance, and handed to
 * HttpMgr without a callback.
 */
using System;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.Base;
using rpc;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    public static class HttpArtifactSender
    {
        public static void SendEnhanceRequest(int artID)
        {
            Logger.Log("Artifact enhance GID: " + artID);
            PBArtifactEnhanceMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBArtifactEnhanceMessage>();
            request.request.artGid = artID;

            PBBaseMessage pbbase = new PBBaseMessage();
            pbbase.action = PBBaseMessage.Action.ArtifactEnhance;
            pbbase.artifactEnhance = request;
            HttpMgr.Instance.Request(new HttpMsg(pbbase));
        }
    }
}
