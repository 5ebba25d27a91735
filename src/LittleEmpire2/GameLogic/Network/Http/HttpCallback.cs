/*
 * Adds the game's shared handling to HTTP request callbacks before the caller's own callbacks run.
 * On success, the action's common response goes to the shared handler unless that was turned off
 * in the constructor. On error, a net-error message is shown, except for one error code, for which
 * only the network wait indicator is hidden.
 */
using System;
using LittleEmpire2.Base.Network.Http;
using rpc;

namespace LittleEmpire2.GameLogic.Network.Http
{
    public class HttpCallback : HttpCallbackBase
    {
        private bool handleCommonResponse = true;

        private const int IgnorableErrorCode = 13;

        public HttpCallback(bool handleCommponResponse = true)
        {
            this.handleCommonResponse = handleCommponResponse;
        }

        public HttpCallback(Action<PBBaseMessage, PBBaseMessage> successCallback, bool handleCommonResponse = true)
            : base(successCallback)
        {
            this.handleCommonResponse = handleCommonResponse;
        }

        public HttpCallback(Action<PBBaseMessage, PBBaseMessage> successCallback, Action<PBBaseMessage, PBBaseMessage> errorCallback, bool handleCommonResponse = true)
            : base(successCallback, errorCallback)
        {
            this.handleCommonResponse = handleCommonResponse;
        }

        public override void OnSuccess(PBBaseMessage requestMessage, PBBaseMessage responseMessage)
        {
            // The shared handler processes the common response before the base class invokes the
            // caller's success callback.
            HandleCommonResponse(responseMessage.GetCommonResponseOfAction(requestMessage.action));
            base.OnSuccess(requestMessage, responseMessage);
        }

        /// <summary>
        /// Virtual, so subclasses can change how the common part of a successful response is
        /// processed.
        /// </summary>
        protected virtual void HandleCommonResponse(rpc.PBCommonResponse commonResponse)
        {
            if (handleCommonResponse)
            {
                HttpMsgHandle.CommonResponseHandle.Handle(commonResponse, true);
            }
        }

        public override void OnError(PBBaseMessage requestMessage, PBBaseMessage responseMessage)
        {
            HandleCommonError(requestMessage, responseMessage);
            base.OnError(requestMessage, responseMessage);
        }

        private void HandleCommonError(PBBaseMessage requestMessage, PBBaseMessage responseMessage)
        {
            PBCommonResponse commonResponse = responseMessage.GetCommonResponseOfAction(requestMessage.action);
            // A null common response also shows the error message. Only a non-null response with
            // error 13 is kept silent.
            if (commonResponse == null || commonResponse.error != IgnorableErrorCode)
            {
                UI.UICommon.ShowNetErrorCode(commonResponse, 0);
            }
            else
            {
                UI.UICommon.HideNetWait();
            }
        }
    }
}
