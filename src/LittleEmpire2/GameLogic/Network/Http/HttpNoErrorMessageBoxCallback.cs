/*
 * Variant of HttpCallback whose OnError does nothing, so a failure shows no error message and runs
 * neither the base error handling nor any error callback. Success still goes through the shared
 * common-response handling.
 */
using System;
using rpc;

namespace LittleEmpire2.GameLogic.Network.Http
{
    public class HttpNoErrorMessageBoxCallback : HttpCallback
    {
        public HttpNoErrorMessageBoxCallback(bool handleCommonResponse = true)
            : base(handleCommonResponse)
        {
        }

        public HttpNoErrorMessageBoxCallback(Action<PBBaseMessage, PBBaseMessage> successCallback, bool handleCommonResponse = true)
            : base(successCallback, handleCommonResponse)
        {
        }

        public override void OnError(PBBaseMessage requestMessage, PBBaseMessage responseMessage)
        {
        }
    }
}
