/*
 * Turns server replies about mail into client updates. HandleMailOperationResponse converts each
 * mail in a successful reply through MailFactory and hands the whole batch to MailController in
 * one call. It then fires and clears the one-shot MailOperationCallback. The two send handlers
 * only close the compose frame and show a toast, and only when the server reports success.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Network.Http;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using rpc;
using view;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    public static class HttpMailHandler
    {
        /// <summary>
        /// One-shot hook for the next mail operation reply. It has to be set before the reply
        /// arrives. The handler invokes it once, with the whole message on success or with null on
        /// failure, then resets it to null so it can't fire for a later reply.
        /// </summary>
        public static Action<PBBaseMessage> MailOperationCallback = null;
        
        public static void HandleMailOperationResponse(PBBaseMessage baseMessage)
        {
            var msg = baseMessage.mailOperation;
            if (msg.commonResponse.success)
            {
                if (msg.response != null && msg.response.mail != null)
                {
                    var mails = new List<BaseItem>();
                    foreach (var pbMail in msg.response.mail)
                    {
                        var builder = new StringBuilder();
                        // Logs one line per mail, e.g. "ID: 42, Sender: [none]" when the sender
                        // field is null.
                        builder.Append("ID: ").Append(pbMail.id).Append(", Sender: ");
                        if (pbMail.sender != null)
                        {
                            builder.Append(pbMail.sender);
                        }
                        else
                        {
                            builder.Append("[none]");
                        }
                        Logger.Log(builder);
                        
                        mails.Add(MailFactory.CreateMail(pbMail));
                    }
                    // Called only when the reply carries a mail list. A present but empty list
                    // still reaches the controller, as an empty batch.
                    MailController.Instance.OnDownloadMailResponse(mails);
                }
                else
                {
                    Logger.Log("Got empty mail operation response.");
                }
                // The callback still receives the message when the reply had no mail list, because
                // this check sits outside that branch.
                if (MailOperationCallback != null)
                {
                    MailOperationCallback.Invoke(baseMessage);
                    MailOperationCallback = null;
                }
            }
            else
            {
                Logger.Log("Handle mail operation failure: " + msg.commonResponse.error);
                
                if (MailOperationCallback != null)
                {
                    MailOperationCallback.Invoke(null);
                    MailOperationCallback = null;
                }
            }
        }

        /// <summary>
        /// On failure nothing happens and the compose frame stays open.
        /// </summary>
        public static void HandleMailSendResponse(PBBaseMessage baseMessage)
        {
            var pb = baseMessage.sendMail;
            if (pb.commonResponse.success)
            {
                App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.MailComposeFrame, false);
                LittleEmpire2.GameLogic.UI.UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1111"), 0);
            }
        }

        public static void HandleAllianceMailSendResponse(PBBaseMessage baseMessage)
        {
            var pb = baseMessage.sendAllianceMail;
            if (pb.commonResponse.success)
            {
                App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.MailComposeFrame, false);
                LittleEmpire2.GameLogic.UI.UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1111"), 0);
            }
        }
    }
}
