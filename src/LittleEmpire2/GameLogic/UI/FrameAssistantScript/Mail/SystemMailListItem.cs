/*
 * Fills one row of the mail list from a MailItem and, when the row is clicked, marks the mail read
 * and opens the matching content frame. SetData must run before any click, because OnClick and
 * IsSystemMail both read the stored mailItem. The main icon first gets the read or unread sprite.
 * For non-system mail that sprite is then replaced by the sender's avatar icon when one is
 * configured, so system mail keeps the read-state sprite. The row's own UISprite background also
 * switches with the read state.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Storage.Data.Mail;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
	public class SystemMailListItem : MonoBehaviour
	{
		public UISprite MainIcon;
		public UISprite AttachmentIcon;
		public UISprite FavoriteIcon;
		public UILabel SenderLabel;
		public UILabel TitleLabel;
		public UILabel DateTimeLabel;

		//mail are organized in two ways, if mail is system mail， show a unified icon representing system. Otherwise, show sender's icon according to role type.
		private MailItem mailItem;

		/// <summary>
		/// True only for MailCategory.SystemMail; every other category takes the player-mail path
		/// in SetData and OnClick.
		/// </summary>
		public bool IsSystemMail
		{
			get { return mailItem.Category == MailCategory.SystemMail; }
		}

		private void Start()
		{
		}

		public void SetData(MailItem mailItem)
		{
			this.mailItem = mailItem;
			//Set main icon's read flag.
            UISprite tmpIcon = MainIcon.GetComponent<UISprite>();
            if (mailItem.IsRead)
            {
                tmpIcon.spriteName = "icon_mail_read";
            }
            else
            {
                tmpIcon.spriteName = "icon_mail_unread";
            }
            tmpIcon.MarkAsChanged();
            //Attachment, favorite icon
            AttachmentIcon.gameObject.SetActive(mailItem.HasAttachment);
			FavoriteIcon.gameObject.SetActive(mailItem.IsFavorite);
			//Set main icon(in non-system mail condition)
			if (!IsSystemMail)
			{
				string iconName = App.Game.ConfigureMgr.GetAvatarIconName(mailItem.SenderAvatarID);
				// A null icon name leaves the read or unread sprite set above in place.
				if (iconName != null) MainIcon.spriteName = iconName;

			}
			//Set info contents
			TitleLabel.text = mailItem.Title;
			SenderLabel.text = mailItem.Sender;
			DateTimeLabel.text = SysUtil.ToStandardDateTimeString(mailItem.SendTime);

            // This is the sprite on the row's own GameObject, not MainIcon, so read and unread
            // rows get different backgrounds.
            tmpIcon = base.GetComponent<UISprite>();
            if (mailItem.IsRead)
            {
                tmpIcon.spriteName = "panel_Press";
            }
            else
            {
                tmpIcon.spriteName = "panel_selected";
            }
            tmpIcon.MarkAsChanged();


		}

		private void Update()
		{
		}
		void OnClick()
		{
			var ids=new List<long>();
			ids.Add(mailItem.ID);
			// The read request goes out only for unread mail; the local IsRead flag and the icons
			// are not changed here.
			if (!mailItem.IsRead)
			{
				HttpMsgSender.HttpMailSender.SendMarkAsReadRequest(ids);

			}
			if (IsSystemMail)
			{
				Logger.Log("Initiating SysMailContentFrame.");
				App.Game.GUIFrameMgr.Active((int)GameFrameID.SysMailContentFrame);
			    // The frame is activated before its Item is assigned, so the mail reaches a frame
			    // that is already active.
			    var frame =(SysMailContentFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.SysMailContentFrame);
			    frame.Item = mailItem;
			}
			else
			{
				Logger.Log("Initiating PlayerMailContentFrame.");
				App.Game.GUIFrameMgr.Active((int)GameFrameID.PlayerMailContentFrame);
			    var frame = (PlayerMailContentFrame) App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.PlayerMailContentFrame);
			    frame.Item = mailItem;
			}

		}

	    /// <summary>
	    /// Awake runs before Start and before any SetData call; when an XDataSystemMailListItem
	    /// sits on the same object, its enabled flag and widget references replace those set on
	    /// this script.
	    /// </summary>
	    private void Awake()
	    {
            XDataSystemMailListItem xDataObj = gameObject.GetComponent<XDataSystemMailListItem>();
            if (xDataObj != null)
            {
                this.enabled = xDataObj.enabled;
                this.MainIcon = xDataObj.MainIcon;
                this.AttachmentIcon = xDataObj.AttachmentIcon;
                this.FavoriteIcon = xDataObj.FavoriteIcon;
                this.SenderLabel = xDataObj.SenderLabel;
                this.TitleLabel = xDataObj.TitleLabel;
                this.DateTimeLabel = xDataObj.DateTimeLabel;
            }
        }
	}
}
