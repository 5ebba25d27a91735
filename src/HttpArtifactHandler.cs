/*
 * Passes a successful artifact-enhance server response to the single delegate stored in the static
 * EnhanceCallback. A failed response, or an unset callback, is dropped without any other effect.
 */
using LittleEmpire2.GameLogic.DataSystem;

using rpc;namespace LittleEmpire2.GameLogic.HttpMsgHandler
{
    public static class HttpArtifactHandler
    {
        public delegate void EnhanceCallbackDelegate(PBArtifactEnhanceMessage response);
        public static EnhanceCallbackDelegate EnhanceCallback;

        public static void HandleArtifactEnhanceResponse(PBBaseMessage baseMsg)
        {
            PBArtifactEnhanceMessage response = baseMsg.artifactEnhance;
            if (response.commonResponse.success)
            {
                if(EnhanceCallback != null)
                {
                    EnhanceCallback(response);
                }
            }
        }
    }
}
