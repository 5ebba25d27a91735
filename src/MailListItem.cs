using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.HttpMsgSender;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.Controller;

/// <summary>
/// Script which is attached to a mail item gameobject. The mail item gameobject could be a mail or a report.
/// </summary>
public class MailListItem : UnityEngine.MonoBehaviour 
{
    /// <summary>
    /// Type of list item.
    /// </summary>
    public XDataMailListItem.ItemType itemType;

    /// <summary>
    /// Mail type icon.
    /// </summary>
    public UISprite MailIcon;

    /// <summary>
    /// Attachment icon.
    /// </summary>
    public UISprite AttachmentIcon;

    /// <summary>
    /// Favorite star icon.
    /// </summary>
    public UISprite StarIcon;

    /// <summary>
    /// Avatar icon.
    /// </summary>
    public UISprite AvatarIcon;

    /// <summary>
    /// Title label.
    /// </summary>
    public UILabel TitleLabel;

    /// <summary>
    /// "From" text label.
    /// </summary>
    public UILabel FromTextLabel;

    /// <summary>
    /// "From" info label.
    /// </summary>
    public UILabel FromLabel;

    /// <summary>
    /// Label of "victory".
    /// </summary>
    public UILabel VictoryLabel;

    /// <summary>
    /// Label of "lose".
    /// </summary>
    public UILabel LoseLabel;

    /// <summary>
    /// Date time of when mail or report is sent/received.
    /// </summary>
    public UILabel DateTimeLabel;

    /// <summary>
    /// Exactly one of mailItem and reportItem is non-null once PushData has been given a MailItem
    /// or a ReportItem. Any other type leaves both unchanged.
    /// </summary>
    private LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailItem mailItem = null;
    private LittleEmpire2.GameLogic.Storage.Data.Mail.v0.ReportItem reportItem = null;
    /// <summary>
    /// Holds the ID waiting for the delayed mark-as-read request, and is reset to null once that
    /// request has been sent.
    /// </summary>
    private List<long> markAsReadList = null;

    /// <summary>
    /// Whether this item is holding mail.
    /// </summary>
    public bool IsMail
    {
        // This is also true when nothing has been pushed yet. RefreshUI checks both fields before
        // relying on it.
        get { return this.reportItem == null; }
    }

    /// <summary>
    /// Fills mail data for current list item then refresh its UI.
    /// </summary>
    /// <param name="data">Mail data.</param>
    public void PushData(object data)
    {
        if (data is LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailItem)
        {
            this.mailItem = (LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailItem)data;
            this.reportItem = null;
        }
        else if (data is LittleEmpire2.GameLogic.Storage.Data.Mail.v0.ReportItem)
        {
            this.reportItem = (LittleEmpire2.GameLogic.Storage.Data.Mail.v0.ReportItem)data;
            this.mailItem = null;
        }

        this.RefreshUI();
    }

    /// <summary>
    /// Refreshes list item.
    /// </summary>
    public void RefreshUI()
    {
        if (this.mailItem == null && this.reportItem == null)
        {
            Logger.LogWarning("Refresh mail list item with null data.");
            return;
        }

        // String token for localization.
        const string systemSenderToken = "text_499";

        if (this.IsMail)
        {
            RefreshReadState(this.mailItem.IsRead);

            this.AttachmentIcon.gameObject.SetActive(this.mailItem.HasAttachment);
            this.StarIcon.gameObject.SetActive(this.mailItem.IsFavorite);
            this.TitleLabel.overflowMethod = UILabel.Overflow.ClampContent;
            this.TitleLabel.GetComponent<DotDotDotLabel>().SetText(this.mailItem.DisplayTitle);
            this.FromTextLabel.gameObject.SetActive(true);
            // A sender ID of -1 marks a system sender, which is shown as the localized system name
            // instead of a player name.
            this.FromLabel.text = this.mailItem.SenderID == -1L ? MultilanguageMgr.GetMutiText(systemSenderToken) : this.mailItem.Sender;
            this.DateTimeLabel.text = LittleEmpire2.Base.Util.SysUtil.ToStandardDateTimeString(this.mailItem.SendTime);
            this.VictoryLabel.gameObject.SetActive(false);
            this.LoseLabel.gameObject.SetActive(false);
          }
          else
          {
              // Report titles grow the label's height to fit, while mail titles are clamped and
              // shortened through DotDotDotLabel.
              this.TitleLabel.overflowMethod = UILabel.Overflow.ResizeHeight;
              this.TitleLabel.text = this.reportItem.Title;
              this.StarIcon.gameObject.SetActive(this.reportItem.IsFavorite);
              RefreshReadState(this.reportItem.IsRead);
              this.AttachmentIcon.gameObject.SetActive(false);
              this.FromTextLabel.gameObject.SetActive(false);
              this.FromLabel.text = string.Empty;
              this.DateTimeLabel.text = LittleEmpire2.Base.Util.SysUtil.ToStandardDateTimeString(this.reportItem.BattleTime);
              this.VictoryLabel.gameObject.SetActive(this.reportItem.IsWin);
              this.LoseLabel.gameObject.SetActive(!this.reportItem.IsWin);
          }
    }

    /// <summary>
    /// Modify sprite of mail type icon according to state of mail/report(read or unread).
    /// </summary>
    /// <param name="isRead">Whethr mail/report is read.</param>
    private void RefreshReadState(bool isRead)
    {
        // Sprite names for read and unread. Both must exist in the icon atlas.
        this.MailIcon.spriteName = isRead ? "icon_email_4" : "icon_email_2";
    }

    private void OnClick()
    {
        if (this.IsMail)
        {
            this.OnMailClick();
        }
        else
        {
            this.OnReportClick();
        }
        // The icon switches to read at once, ahead of any server reply. The stored item's IsRead
        // is not changed here.
        this.RefreshReadState(true);
    }

    /// <summary>
    /// Handle mail item clicking.
    /// </summary>
    private void OnMailClick()
    {
        bool isFromFavoriteList;
        // Only unread mail is marked, and the request is delayed by one second through Invoke.
        if (!this.mailItem.IsRead)
        {
            markAsReadList = new List<long>();
            markAsReadList.Add(this.mailItem.ID);
            // Invoke calls by method name, so renaming MarkAsRead breaks this call without any
            // compile error.
            Invoke("MarkAsRead", 1f);
        }
        
        if (this.mailItem.Category == LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailCategory.SystemMail)
        {
            // Frame IDs 22, 23 and 54 must match the frames registered in GUIFrameMgr, since the
            // casts fail if they do not.
            SysMailContentFrame frame = (SysMailContentFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.SysMailContentFrame);
            frame.Item = this.mailItem;
            
            // The favourite flag for mails comes from the active wrapper's tab, whereas reports
            // use this item's own itemType.
            isFromFavoriteList = LittleEmpire2.GameLogic.UI.GUIWapper.MailUIFrameWrapper.ActiveWrapper.IsInFavoriteTab();
            frame.IsFromFavoriteList = isFromFavoriteList;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.SysMailContentFrame);
        }
        else if (this.mailItem.Category == LittleEmpire2.GameLogic.Storage.Data.Mail.v0.MailCategory.PlayerMail)
        {
            PlayerMailContentFrame frame = (PlayerMailContentFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.PlayerMailContentFrame);
            frame.Item = this.mailItem;

            isFromFavoriteList = LittleEmpire2.GameLogic.UI.GUIWapper.MailUIFrameWrapper.ActiveWrapper.IsInFavoriteTab();
            frame.IsFromFavoriteList = isFromFavoriteList;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.PlayerMailContentFrame);
        }
    }

    private void MarkAsRead()
    {
        if (this.markAsReadList != null)
        {
            HttpMailSender.SendMarkAsReadRequest(this.markAsReadList);
            this.markAsReadList = null;
        }
    }

    /// <summary>
    /// Handle report item clicking.
    /// </summary>
    private void OnReportClick()
    {
        // Reports are marked read immediately, with no delay, unlike mails.
        if (!this.reportItem.IsRead)
        {
            HttpMailSender.SendMarkAsReadRequest(new List<long> { this.reportItem.ID });

        }

        BattleReportFrame reportFrame = (BattleReportFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BattleReportFrame);
        reportFrame.Item = this.reportItem;
        reportFrame.IsFromFavoriteList = this.itemType == XDataMailListItem.ItemType.InFavoriteFolder;

        App.Game.GUIFrameMgr.Active((int)GameFrameID.BattleReportFrame);
    }

    /// <summary>
    /// Unity awake function. Copy data from serialized monobehavior XData component.
    /// </summary>
    void Awake()
    {
        XDataMailListItem xData = GetComponent<XDataMailListItem>();
        if (xData != null)
        {
            enabled = xData.enabled;

            itemType = xData.itemType;
            MailIcon = xData.MailIcon;
            AttachmentIcon = xData.AttachmentIcon;
            StarIcon = xData.StarIcon;
            AvatarIcon = xData.AvatarIcon;
            TitleLabel = xData.TitleLabel;
            FromTextLabel = xData.FromTextLabel;
            FromLabel = xData.FromLabel;
            VictoryLabel = xData.VictoryLabel;
            LoseLabel = xData.LoseLabel;
            DateTimeLabel = xData.DateTimeLabel;
        }
    }
}
