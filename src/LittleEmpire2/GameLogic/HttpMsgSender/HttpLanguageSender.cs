/*
 * Requests the base language config for a language key and reports the outcome through caller
 * callbacks. The one method wraps the caller's success and fail callbacks in an HttpCallback, and
 * each wrapper null-checks its callback.
 */
using LittleEmpire2.GameLogic.Network.Http;
using rpc;
using System;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    public static class HttpLanguageSender
    {        
        /// <summary>
        /// Send一个获取语言数据基本包的消息
        /// </summary>
        public static void SendGetLanguageBaseConfMessage(int languageKey, Action<PBBaseMessage, PBBaseMessage> successCallback, Action<PBBaseMessage, PBBaseMessage> failCallback)
        {
            PBGetLanguageBaseConfMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetLanguageBaseConfMessage>();
            request.request.l10key = languageKey;
            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.getLanguageBaseConf;
            msg.getLanguageBaseConf = request;
            // Each lambda checks its own callback for null, so callers may pass null for either
            // outcome, and that outcome is then ignored.
            App.HttpManager.SendMessage(msg, new HttpCallback(
                (PBBaseMessage req, PBBaseMessage resp) =>
                {
                    if (successCallback != null)
                    {
                        successCallback(req, resp);
                    }
                },
                (PBBaseMessage req, PBBaseMessage resp) =>
                {
                    if (failCallback != null)
                    {
                        failCallback(req, resp);
                    }
                }));
        }
    }
}
