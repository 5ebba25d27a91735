using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    /// <summary>
    /// The mailbox's tabs: each folder fills its own list; this wrapper knows which tab is shown
    /// and keeps the unread count of each folder on its tab.
    /// </summary>
    public class MailUIFrameWrapper : MonoBehaviour
    {
        /// <summary>
        /// The wrapper of the open mailbox, null while it is closed.
        /// </summary>
        public static MailUIFrameWrapper ActiveWrapper;

        public UIToggle SysMailToggle;
        public UIToggle PlayerToggle;
        public UIToggle DefenceToggle;
        public UIToggle AttackToggle;
        public UIToggle FavoriteToggle;

        public GameObject RemoveAllBtnObj;
        public UILabel SysMailCountLabel;
        public UILabel PlayerMailCountLabel;
        public UILabel AttackReportCountLabel;
        public UILabel DefenseReportCountLabel;

        void Awake()
        {
            XDataMailUIFrameWrapper xData = GetComponent<XDataMailUIFrameWrapper>();
            if (xData != null)
            {
                enabled = xData.enabled;
                SysMailToggle = xData.SysMailToggle;
                PlayerToggle = xData.PlayerToggle;
                DefenceToggle = xData.DefenceToggle;
                AttackToggle = xData.AttackToggle;
                FavoriteToggle = xData.FavoriteToggle;
                RemoveAllBtnObj = xData.RemoveAllBtnObj;
                SysMailCountLabel = xData.SysMailCountLabel;
                PlayerMailCountLabel = xData.PlayerMailCountLabel;
                AttackReportCountLabel = xData.AttackReportCountLabel;
                DefenseReportCountLabel = xData.DefenseReportCountLabel;
            }
        }

        void OnEnable()
        {
            ActiveWrapper = this;
            MailController.Instance.Changed += OnMailChanged;
            RefreshCounts();
        }

        void OnDisable()
        {
            MailController.Instance.Changed -= OnMailChanged;
            if (ActiveWrapper == this)
            {
                ActiveWrapper = null;
            }
        }

        /// <summary>
        /// Whether the favourites tab is the one shown.
        /// </summary>
        public bool IsInFavoriteTab()
        {
            return FavoriteToggle != null && FavoriteToggle.value;
        }

        private void OnMailChanged(object sender, EventArgs e)
        {
            RefreshCounts();
        }

        private void RefreshCounts()
        {
            SetCount(SysMailCountLabel, MailController.Instance.SystemMailItems.ConvertAll(e => (BaseItem)e));
            SetCount(PlayerMailCountLabel, MailController.Instance.PlayerMailItems.ConvertAll(e => (BaseItem)e));
            SetCount(AttackReportCountLabel, MailController.Instance.AttackReportItems.ConvertAll(e => (BaseItem)e));
            SetCount(DefenseReportCountLabel, MailController.Instance.DefenseReportItems.ConvertAll(e => (BaseItem)e));
        }

        /// <summary>
        /// Shows the number of unread items still in the folder; the label hides when there is none.
        /// </summary>
        private static void SetCount(UILabel label, List<BaseItem> items)
        {
            if (label == null)
            {
                return;
            }
            int unread = items.FindAll(e => !e.IsRead && !e.IsRemovedFromSourceFolder).Count;
            label.text = unread.ToString();
            label.gameObject.SetActive(unread > 0);
        }
    }
}
