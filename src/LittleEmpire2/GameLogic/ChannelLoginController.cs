using System;
using System.Collections;
using System.IO;
using com.zenmera.ralrorex;
using HTTP;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using UnityEngine;

namespace LittleEmpire2.GameLogic
{
    /// <summary>
    /// The sign-in before the game: asks the server for the server list and keeps what it fetched,
    /// for the game states to take over: the server list answer, and the new account's password or
    /// the email and password entered.
    /// </summary>
    public class ChannelLoginController : SingletonMonoBehavior<ChannelLoginController>
    {
        // Seconds to wait before asking again when the server list request fails.
        private const float RetryDelay = 1f;

        private static DataModelSerializer serializer = new DataModelSerializer();

        public static PBGetServerListMessage2 CachedGetServerListMessageRespone;

        public static string CachedNewUserPassword = string.Empty;

        public static string LoginCachedEmail = string.Empty;

        public static string LoginCachedPassword = string.Empty;

        /// <summary>
        /// The token the channel platform handed over at sign-in (ChannelTokenHelper), as
        /// comma-separated quoted key and value pairs; empty when no channel user is signed in.
        /// </summary>
        public string cachedChannelToken
        {
            get { return ChannelTokenHelper.token ?? string.Empty; }
        }

        /// <summary>
        /// Asks the server for the server list, with the dll versions on disk. The message goes on
        /// its own, not inside PBBaseMessage. When the answer has come it is cached in
        /// CachedGetServerListMessageRespone and onReceived is called; a request that fails is sent
        /// again after RetryDelay.
        /// </summary>
        public void RequestServerList(Action onReceived)
        {
            PBGetServerListMessage2 message = HttpMessageBuilder.Instance.BuildLoginMessage<PBGetServerListMessage2>();
            Http_Login_Sender.FillLoginCommonRequest(message.commonRequest);
            DllVersionController.Instance.ReadCurrentDllVersionsToRequest(message.request);
            StartCoroutine(SendServerListRequest(message, onReceived));
        }

        private IEnumerator SendServerListRequest(PBGetServerListMessage2 message, Action onReceived)
        {
            Request request;
            using (MemoryStream requestStream = new MemoryStream(1024))
            {
                // Length-prefixed as the batches of HttpManagerBase are: Base128, field number 0.
                serializer.SerializeWithLengthPrefix(requestStream, message, typeof(PBGetServerListMessage2), ProtoBuf.PrefixStyle.Base128, 0);
                request = new Request("POST", App.HttpManager.Url, requestStream.ToArray());
            }
            request.acceptGzip = true;
            request.Send();
            while (!request.isDone)
                yield return null;

            if (request.exception != null || request.response.status < 200 || request.response.status >= 300)
            {
                string reason = request.exception != null ? request.exception.Message : "HTTP status " + request.response.status;
                Logger.LogWarning("Server list request failed (" + reason + "), retrying in " + RetryDelay + " s.");
                yield return new WaitForSeconds(RetryDelay);
                StartCoroutine(SendServerListRequest(message, onReceived));
                yield break;
            }

            using (MemoryStream responseStream = new MemoryStream(request.response.bytes))
            {
                CachedGetServerListMessageRespone = (PBGetServerListMessage2)serializer.DeserializeWithLengthPrefix(responseStream, null, typeof(PBGetServerListMessage2), ProtoBuf.PrefixStyle.Base128, 0);
            }
            onReceived();
        }
    }
}
