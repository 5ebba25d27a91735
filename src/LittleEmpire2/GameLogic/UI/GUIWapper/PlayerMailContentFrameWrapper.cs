/*
 * Shows one player mail in a frame of labels and sprites. Awake takes the widget references from a
 * sibling XDataPlayerMailContentFrameWrapper, SetData stores the mail item, and RefreshUI writes
 * the mail's title, sender, body, send time and avatar into those widgets. RefreshUI also sets
 * icon opacity and the reply caption from the mail's flags and type.
 */
using System;

using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.UI.Utils;

using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    using MailType = LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailType;

    public class PlayerMailContentFrameWrapper : MonoBehaviour
    {
        public UILabel TitleLabel;

        public UILabel SenderLabel;

        public UILabel ContentLabel;
        
        public UILabel DateTimeLabel;
        
        public UISprite AvatarSprite;
        
        public UISprite FavoriteIcon;
        
        public UISprite VisitIcon;
        
        public GameObject  ReplyButtonObj;
        
        
        /// <summary>
        /// Mail shown by RefreshUI, set only through SetData, so RefreshUI needs SetData to have
        /// run first.
        /// </summary>
        MailItem mailItem;
    
        public void SetData(MailItem mailItem)
        {
            Logger.Log("PlayerMailContentFrameWrapper.SetData(...) invoked.");

            this.mailItem = mailItem;
            
            RefreshUI();
        }
        
        public void RefreshUI()
        {
            this.TitleLabel.text = mailItem.DisplayTitle;
            this.SenderLabel.text = mailItem.Sender;
            this.ContentLabel.text = mailItem.DisplayContent;
            this.DateTimeLabel.text = SysUtil.ToStandardDateTimeString(mailItem.SendTime);
            this.AvatarSprite.spriteName = UIUtils.GetUserIcon(mailItem.SenderAvatarID);
            // A favorited mail draws this icon at half opacity (0.5) and any other mail at full
            // (1).
            FavoriteIcon.alpha = mailItem.IsFavorite ? 0.5f : 1f;

            // Only AllianceNormal mails dim the reply button's sprite and the visit icon to 0.5;
            // every other type leaves them at 1.
            var alpha = mailItem.Type == MailType.AllianceNormal ? 0.5f : 1f;
            ReplyButtonObj.GetComponent<UISprite>().alpha = alpha;
            VisitIcon.alpha = alpha;

            // The caption is written through the sibling component's ReplyLabel, so baseType must
            // have been found in Awake. Chicken-run invites get their own localized key, and all
            // other types share one key.
            switch (mailItem.Type)
            {
                case MailType.ChikenRunInviteLetter:
                    baseType.ReplyLabel.text = MultilanguageMgr.GetMutiText("text_1606");
                    break;
                default:
                    baseType.ReplyLabel.text = MultilanguageMgr.GetMutiText("text_90");
                    break;
            }
        }

        public XDataPlayerMailContentFrameWrapper baseType;

        /// <summary>
        /// Copies the editor-assigned references and the enabled state from the sibling XData
        /// component. If that component is absent, the fields keep their inspector values and
        /// baseType stays null.
        /// </summary>
        private void Awake()
        {
            baseType = this.GetComponent<XDataPlayerMailContentFrameWrapper>();
            if (baseType != null)
            {
                this.enabled = baseType.enabled;
                this.TitleLabel = baseType.TitleLabel;
                this.SenderLabel = baseType.SenderLabel;
                this.ContentLabel = baseType.ContentLabel;
                this.DateTimeLabel = baseType.DateTimeLabel;
                this.AvatarSprite = baseType.AvatarSprite;
                this.FavoriteIcon = baseType.FavoriteIcon;
                this.VisitIcon = baseType.VisitIcon;
                this.ReplyButtonObj = baseType.ReplyButtonObj;
            }
        }
    }
}
