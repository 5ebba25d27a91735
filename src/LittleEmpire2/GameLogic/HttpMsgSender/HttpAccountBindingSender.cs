/*
 * Builds and sends the account-binding requests: binding an email with a verification code,
 * requesting a code, recovering an account by name, and unbinding. Each method gets a typed
 * message from HttpMessageBuilder.BuildCommonMessage and fills its request. It then wraps it in a
 * PBBaseMessage whose action matches the field it sets, and passes the caller's callback straight
 * to App.HttpManager.SendMessage, so the reply is handled entirely by the caller.
 */
using rpc;
using System;
using System.Runtime.CompilerServices;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    public static class HttpAccountBindingSender
    {
        /// <summary>
        /// The email and verifyCode are passed on as given; nothing here checks their form.
        /// </summary>
        public static void SendBindEmailMessage(string email, string verifyCode, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> callback)
        {
            PBBindEmailMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBBindEmailMessage>();
            build.request.email = email;
            build.request.verifyCode = verifyCode;
            PBBaseMessage message = new PBBaseMessage();
            // The action value and the populated field must agree, so bindEmail here pairs with
            // message.bindEmail below.
            message.action = PBBaseMessage.Action.bindEmail;
            message.bindEmail = build;
            App.HttpManager.SendMessage(message, callback, true);
        }

        public static void SendRecoverAccountMessage(string accountName, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> callback)
        {
            PBRecoverAccountMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBRecoverAccountMessage>();
            build.request.accountName = accountName;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.recoverAccount;
            message.recoverAccount = build;
            App.HttpManager.SendMessage(message, callback, true);
        }

        public static void SendUnBindEmailMessage(string token, int serverId, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> callback)
        {
            PBUnBindEmailMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBUnBindEmailMessage>();
            // The unbind request is keyed by game server token and server id rather than by email.
            build.request.gameServerToken = token;
            build.request.serverId = serverId;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.unBindEmail;
            message.unBindEmail = build;
            App.HttpManager.SendMessage(message, callback, true);
        }

        public static void SendAccountVerifyCodeMessage(string email, System.Action<rpc.PBBaseMessage, rpc.PBBaseMessage> callback)
        {
            PBAccountVerifyCodeMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBAccountVerifyCodeMessage>();
            build.request.email = email;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.accountVerifyCode;
            message.accountVerifyCode = build;
            App.HttpManager.SendMessage(message, callback, true);
        }
    }
}
