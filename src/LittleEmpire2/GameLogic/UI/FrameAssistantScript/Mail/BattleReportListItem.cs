/*
 * Shows one battle report as a list row. SetData stores the ReportItem and hands it to the
 * BattleReportDetailButton on DetailButton's object, so that button replays the same report. It
 * then calls RefreshData to write the opponent, result, time and flag icons. Awake copies the
 * widget references and enabled state from an XDataBattleReportListItem component when present, so
 * those values replace the inspector ones.
 */
namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;

    public class BattleReportListItem : UnityEngine.MonoBehaviour
    {
        public UISprite MainIcon;
        public UISprite FavoriteIcon;
        public UISprite FriendshipIcon;
        public UILabel LevelLabel;
        public UILabel NameLabel;
        public UILabel AllianceLabel;
        public UILabel LocationLabel;
        public UISprite ResultIcon;
        public UILabel ScoreLabel;
        public UILabel DateTimeLabel;
        public UISprite DetailButton;

        /// <summary>
        /// Sprite names for ResultIcon, chosen by the report's IsWin flag.
        /// </summary>
        private const string WinIconResName = "icon_win";
        private const string LostIconResName = "icon_failure";
        
        private ReportItem reportItem;

        void Start()
        {
        }

        private void RefreshData()
        {
            this.LevelLabel.text = this.reportItem.OppoUserLevel.ToString();
            this.NameLabel.text = this.reportItem.OppoUserName;
            this.AllianceLabel.text = this.reportItem.OppoAllianceName;

            // MarkAsChanged makes NGUI redraw the sprite after its name changes.
            this.ResultIcon.spriteName = this.reportItem.IsWin ? WinIconResName : LostIconResName;
            this.ResultIcon.MarkAsChanged();
            // BattleTime is converted to local time and shown as the short date, a space, then the
            // short time, both in the current culture's format.
            this.DateTimeLabel.text = this.reportItem.BattleTime.ToLocalTime().ToShortDateString() + " " +
                this.reportItem.BattleTime.ToLocalTime().ToShortTimeString();

            // The flag icons are hidden by deactivating their game objects rather than by changing
            // sprites.
            this.FavoriteIcon.gameObject.SetActive(reportItem.IsFavorite);
            this.FriendshipIcon.gameObject.SetActive(reportItem.IsFriend);
        }

        public void SetData(ReportItem data)
        {
            this.reportItem = data;
            // The report goes to the detail button only when DetailButton is wired; otherwise the
            // row still refreshes but has no report to replay.
            if (this.DetailButton != null)
            {
                BattleReportDetailButton detailBtn = this.DetailButton != null ? this.DetailButton.GetComponent<BattleReportDetailButton>() : null;
                detailBtn.Item = data;
            }
            this.RefreshData();
        }

        void Update()
        {
        }

        void Awake()
        {
            var xData = GetComponent<XDataBattleReportListItem>();
            if (xData != null)
            {
                this.enabled = xData.enabled;
                
                MainIcon = xData.MainIcon;
                FavoriteIcon = xData.FavoriteIcon;
                FriendshipIcon = xData.FriendshipIcon;
                LevelLabel = xData.LevelLabel;
                NameLabel = xData.NameLabel;
                AllianceLabel = xData.AllianceLabel;
                LocationLabel = xData.LocationLabel;
                ResultIcon = xData.ResultIcon;
                ScoreLabel = xData.ScoreLabel;
                DateTimeLabel = xData.DateTimeLabel;
                DetailButton = xData.DetailButton;
            }
        }
    }
}
