using System;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    /// <summary>
    /// The mail compose window: shows the receiver (the sender of the mail answered, or the player
    /// or alliance written to) and sends the typed mail to them, as a player or an alliance mail.
    /// </summary>
    public class MailComposeFrameWrapper : MonoBehaviour
    {
        public UILabel ToLabel;
        public UILabel TitleLabel;
        public UILabel ContentLabel;
        public UIInput ToInput;
        public UIInput ContentInput;
        public UIScrollView TitleScrollView;

        void Awake()
        {
            XDataMailComposeFrameWrapper xData = GetComponent<XDataMailComposeFrameWrapper>();
            if (xData != null)
            {
                enabled = xData.enabled;
                ToLabel = xData.ToLabel;
                TitleLabel = xData.TitleLabel;
                ContentLabel = xData.ContentLabel;
                ToInput = xData.ToInput;
                ContentInput = xData.ContentInput;
                TitleScrollView = xData.TitleScrollView;
            }
        }

        /// <summary>
        /// Callers fill the receiver in after opening the frame, so it is shown once they have.
        /// </summary>
        void Start()
        {
            SetOriginMailOfReceiver(((MailComposeFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MailComposeFrame)).OriginMailItem);
        }

        /// <summary>
        /// Nothing to show: the frame's own IsAllianceMail decides at send time, as callers may set
        /// it after opening the frame.
        /// </summary>
        public void SetAllianceMail(bool isAllianceMail)
        {
        }

        public void SetOriginMailOfReceiver(MailItem originMailItem)
        {
            string receiver = originMailItem != null && originMailItem.Sender != null ? originMailItem.Sender : string.Empty;
            if (ToLabel != null)
            {
                ToLabel.text = receiver;
            }
            if (ToInput != null)
            {
                ToInput.value = receiver;
            }
        }

        /// <summary>
        /// Sends to the receiver the frame holds now (callers may fill it in after opening the
        /// frame); on success the frame is told and closed.
        /// </summary>
        public void OnSendBtn(Action onSuccess)
        {
            MailComposeFrame frame = (MailComposeFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MailComposeFrame);
            string title = TitleLabel != null ? TitleLabel.text : string.Empty;
            string content = ContentInput != null ? ContentInput.value : string.Empty;
            Action<rpc.PBBaseMessage, rpc.PBBaseMessage> sent = (req, resp) =>
            {
                if (onSuccess != null)
                {
                    onSuccess();
                }
                OnCloseBtn();
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MailComposeFrame);
            };
            if (frame.IsAllianceMail)
            {
                HttpMailSender.SendAllianceMailSendingRequest(frame.OriginMailItem.SenderID, title, content, sent);
            }
            else
            {
                HttpMailSender.SendMailSendingRequest(frame.OriginMailItem.SenderID, title, content, sent);
            }
        }

        /// <summary>
        /// The typed text is dropped when the window closes.
        /// </summary>
        public void OnCloseBtn()
        {
            if (ContentInput != null)
            {
                ContentInput.value = string.Empty;
            }
        }
    }
}
