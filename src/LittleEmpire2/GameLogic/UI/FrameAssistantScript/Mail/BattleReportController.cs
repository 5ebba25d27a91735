/*
 * Fills a scrolling list with either attack or defense battle reports from MailController and
 * shows a placeholder when none remain. Awake copies references from a companion
 * XDataBattleReportController and subscribes to MailController.Instance.Changed, which OnDestroy
 * removes. Start does the first refresh and resets the scroll view. Later Changed events refresh
 * only while the GameObject is active in the hierarchy.
 */
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    public class BattleReportController : MonoBehaviour
    {
        public GameObject ItemObject;
        public GameObject NoMailIndicator;
        public UIGrid ItemGrid;

        public FilterMode Mode;
        private InfiniteListPopulator listPopulator;

        private int previousItemCount;

        private bool started;

        // Use this for initialization
        void Awake()
        {
            CopyField();
            MailController.Instance.Changed += OnMailChanged;
        }

        void Start()
        {
            started = true;
            RefreshData();
            RefreshNoMailIndicatorState();

            GetComponent<UIScrollView>().ResetPosition();
        }

        void OnDestroy()
        {
            MailController.Instance.Changed -= OnMailChanged;
        }

        private void CopyField()
        {
            var controller = GetComponent<XDataBattleReportController>();
            if (controller != null)
            {
                this.enabled = controller.enabled;

                this.ItemObject = controller.ItemObject;
                this.NoMailIndicator = controller.NoMailIndicator;
                this.ItemGrid = controller.ItemGrid;
                this.Mode = controller.Mode;
            }
            this.listPopulator = GetComponent<InfiniteListPopulator>();
        }

        private List<ReportItem> GetReportItems()
        {
            // Any Mode other than AttackBattle selects the defense reports.
            return (this.Mode == FilterMode.AttackBattle) ?
                MailController.Instance.AttackReportItems : MailController.Instance.DefenseReportItems;
        }

        private void RefreshData()
        {
            if (listPopulator == null)
            {
                // RefreshData fetches the populator itself when CopyField has not yet stored it.
                CopyField();
            }

            var reportItems = GetReportItems();

            var filteredReportItems = reportItems.FindAll(e => !e.IsRemovedFromSourceFolder).ToList();
            // Sorts by ID descending: the comparer returns 1 when lhs.ID is smaller, so IDs 3, 7,
            // 5 become 7, 5, 3.
            filteredReportItems.Sort((lhs, rhs) => lhs.ID < rhs.ID ? 1 : lhs.ID == rhs.ID ? 0 : -1);

            var data = new System.Collections.ArrayList();
            foreach (var item in filteredReportItems)
            {
                data.Add(item);
            }

            // A changed count, or a previous count of zero, rebuilds the whole table; with an
            // unchanged count each row is refreshed in place at its index, so rows must keep the
            // same positions between calls.
            if (this.previousItemCount != data.Count || this.previousItemCount == 0)
            {
                listPopulator.InitTableView(data);
            }
            else
            {
                for (int index = 0; index < data.Count; ++index)
                {
                    listPopulator.RefreshItem(data[index], index);
                }
            }

            this.previousItemCount = data.Count;
        }

        private void OnMailChanged(object sender, System.EventArgs e)
        {
            if (this.gameObject.activeInHierarchy)
            {
                this.RefreshData();
                this.RefreshNoMailIndicatorState();
            }
        }

        private void RefreshNoMailIndicatorState()
        {
            // Uses the same removed-from-folder filter as RefreshData, so the placeholder shows
            // exactly when the list is empty.
            int reportItemCount = GetReportItems().FindAll(e => !e.IsRemovedFromSourceFolder).Count;
            NoMailIndicator.SetActive(reportItemCount == 0);
        }

        void OnEnable()
        {
            // Only the placeholder is updated here, and only after Start has done the first full
            // refresh; the list itself is refreshed by Start and OnMailChanged.
            if (started)
            {
                RefreshNoMailIndicatorState();
            }
        }
    }
}
