/*
 * Sends mail requests to the server: operations on existing mails (download, delete, favorite,
 * mark as read, fetch properties) and sending a new personal or alliance mail. The operations all
 * share PBMailOperationMessage and differ only in the ids list and the type.
 * WrapMailOperationRequest wraps each one, and HttpMgr.Instance.Request sends it. Their reply
 * callbacks do not travel with the request; they are parked in the single static slot
 * HttpMailHandler.MailOperationCallback. New mails use their own message types and go through
 * App.HttpManager.SendMessage with the caller's success callback.
 */
namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    using Base.NetWork;
    using GameLogic;
    using GameLogic.Controller;
    using GameLogic.DataSystem;
    using GameLogic.HttpMsgHandle;
    using rpc;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public static class HttpMailSender
    {
        /// <summary>
        /// Assigning MailOperationCallback replaces any callback an earlier operation left there,
        /// and sets it to null when respCallback is omitted. Overlapping operations therefore share
        /// one slot.
        /// </summary>
        public static void SendMailDownloadRequest(List<long> mailIDList, Action<PBBaseMessage> respCallback = null)
        {
            PBMailOperationMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBMailOperationMessage>();
            pbMsg.request.ids.AddRange(mailIDList);
            pbMsg.request.type = PBMailOperationMessage.Operation.DOWNLOAD;
            DumpMailIDList("Send Download Request w/ IDs: ", mailIDList);
            HttpMailHandler.MailOperationCallback = respCallback;
            HttpMgr.Instance.Request(new HttpMsg(WrapMailOperationRequest(pbMsg), false));
        }

        public static void SendMailDeleteRequest(List<long> mailIDList, Action<PBBaseMessage> respCallback = null)
        {
            PBMailOperationMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBMailOperationMessage>();
            pbMsg.request.ids.AddRange(mailIDList);
            pbMsg.request.type = PBMailOperationMessage.Operation.DELETE;
            DumpMailIDList("Send Delete Request w/ IDs: ", mailIDList);
            HttpMailHandler.MailOperationCallback = respCallback;
            HttpMgr.Instance.Request(new HttpMsg(WrapMailOperationRequest(pbMsg), true));
        }

        /// <summary>
        /// isFavorite picks between the FAVORITE and UNFAVORITE operations. The ids and the
        /// callback are handled as in the other operations.
        /// </summary>
        public static void SendSetFavoriteRequest(List<long> mailIDList, bool isFavorite, Action<PBBaseMessage> respCallback = null)
        {
            PBMailOperationMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBMailOperationMessage>();
            pbMsg.request.ids.AddRange(mailIDList);
            pbMsg.request.type = isFavorite ? PBMailOperationMessage.Operation.FAVORITE : PBMailOperationMessage.Operation.UNFAVORITE;
            DumpMailIDList("Send Set-Favorite(" + isFavorite + ") Request w/ IDs: ", mailIDList);
            HttpMailHandler.MailOperationCallback = respCallback;
            HttpMgr.Instance.Request(new HttpMsg(WrapMailOperationRequest(pbMsg), true));
        }

        /// <summary>
        /// This method neither logs the ids nor touches MailOperationCallback, so whatever callback
        /// a previous operation stored stays in place.
        /// </summary>
        public static void SendMarkAsReadRequest(List<long> mailIDList)
        {
            PBMailOperationMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBMailOperationMessage>();
            pbMsg.request.ids.AddRange(mailIDList);
            pbMsg.request.type = PBMailOperationMessage.Operation.IS_READ;
            HttpMgr.Instance.Request(new HttpMsg(WrapMailOperationRequest(pbMsg), false));
        }

        /// <summary>
        /// The single ID goes into the ids list, so the request has the same shape as a one-element
        /// batch operation.
        /// </summary>
        public static void SendGetPropertyRequest(long mailID, Action<PBBaseMessage> respCallback = null)
        {
            PBMailOperationMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBMailOperationMessage>();
            pbMsg.request.ids.Add(mailID);
            pbMsg.request.type = PBMailOperationMessage.Operation.GET_PROPERTY;
            Logger.Log("Send Get-Property Request w/ ID: " + mailID);
            HttpMailHandler.MailOperationCallback = respCallback;
            HttpMgr.Instance.Request(new HttpMsg(WrapMailOperationRequest(pbMsg), true));
        }

        /// <summary>
        /// The title and content are written to the log in full, along with the receiver ID.
        /// </summary>
        public static void SendMailSendingRequest(long receiverID, string title, string content, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBSendMailMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBSendMailMessage>();
            pbMsg.request.receiverId = receiverID;
            pbMsg.request.title = title;
            pbMsg.request.content = content;
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.SendMail,
                sendMail = pbMsg
            };
            Logger.Log("Send mail, ID: " + receiverID + ", title: " + title + ", content: " + content);
            App.HttpManager.SendMessage(bmsg, successCallback, true);
        }

        /// <summary>
        /// Identical to SendMailSendingRequest except for the message type and the sendAllianceMail
        /// field it fills.
        /// </summary>
        public static void SendAllianceMailSendingRequest(long receiverID, string title, string content, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBSendAllianceMailMessage pbMsg = HttpMessageBuilder.Instance.BuildCommonMessage<PBSendAllianceMailMessage>();
            pbMsg.request.receiverId = receiverID;
            pbMsg.request.title = title;
            pbMsg.request.content = content;
            PBBaseMessage bmsg = new PBBaseMessage {
                action = PBBaseMessage.Action.SendAllianceMail,
                sendAllianceMail = pbMsg
            };
            Logger.Log("Send alliance mail, ID: " + receiverID + ", title: " + title + ", content: " + content);
            App.HttpManager.SendMessage(bmsg, successCallback, true);
        }

        private static PBBaseMessage WrapMailOperationRequest(PBMailOperationMessage message)
        {
            return new PBBaseMessage { action = PBBaseMessage.Action.MailOperation, mailOperation = message };
        }

        /// <summary>
        /// Appends each ID followed by a space. For example, the prefix "Send Delete Request w/
        /// IDs: " with [5, 9] logs "Send Delete Request w/ IDs: 5 9 ", and an empty list logs the
        /// prefix alone.
        /// </summary>
        private static void DumpMailIDList(string prefixMessage, List<long> mailIDList)
        {
            StringBuilder builder = new StringBuilder(prefixMessage);
            foreach (long mailID in mailIDList)
            {
                builder.Append(mailID + " ");
            }
            Logger.Log(builder);
        }
    }
}
