/*
 * Reports a client exception to the server as a SendClientError message. The caller's callback is
 * stored on HttpErrorReportHandler before the request goes out through HttpMgr.
 */
using System;
using LBE;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.DataSystem;
using rpc;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    public static class HttpErrorReportSender
    {
        /// <summary>
        /// 发送exception报告到服务器
        /// </summary>
        /// <param name="exceptionContent"></param>
        /// <param name="callback"></param>
        public static void SendExceptionMessage(string exceptionContent, Action callback)
        {
            // The callback sits in one static slot, so a second report sent before the first
            // finishes replaces the earlier callback.
            HttpErrorReportHandler.ReportCallback = callback;

            var errorReportMessage = HttpMessageBuilder.Instance.BuildCommonMessage<PBSendClientErrorMessage>();
            // The common request's version is set explicitly to the deployment's Dev client
            // version.
            errorReportMessage.commonRequest.version = Deployment.DeployManager.Client.Version.Dev;
            errorReportMessage.request.error = exceptionContent;
            var baseMessage = new PBBaseMessage();

            baseMessage.action = PBBaseMessage.Action.SendClientError;
            baseMessage.sendClientError = errorReportMessage;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
        }
    }
}
