/*
 * Keeps the system-mail list view in step with MailController. It lists the SystemMailItems not
 * flagged IsRemovedFromSourceFolder, highest ID first, through the InfiniteListPopulator on the
 * same object. NoMailIndicator is shown when no such items remain. Refreshes run on Start, on
 * OnEnable after Start, and on every MailController.Changed event while the object is active in
 * the hierarchy. The handler is attached in Awake and detached in OnDestroy.
 */
namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    using LittleEmpire2.Base.InfiniteList;
    using LittleEmpire2.GameLogic.Controller;
    using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Controller of system mails.
    /// </summary>
    public class SystemMailController : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Gameobject of "No mail" indicator.
        /// </summary>
        public UnityEngine.GameObject NoMailIndicator;

        /// <summary>
        /// previousItemCount holds the row count from the last RefreshData and decides between
        /// rebuilding and refreshing rows. started blocks OnEnable refreshes until Start has run.
        /// </summary>
        private InfiniteListPopulator listPopulator = null;
        private int previousItemCount = 0;
        private bool started = false;

        /// <summary>
        /// Unity awake function.
        /// </summary>
        void Awake()
        {
            this.CopyField();

            // Register event.
            MailController.Instance.Changed += this.OnMailChanged; 
        }

        private void CopyField()
        {
            XDataSystemMailController xData = GetComponent<XDataSystemMailController>();
            if (xData != null)
            {
                enabled = xData.enabled;
                NoMailIndicator = xData.NoMailIndicator;
            }
#pragma warning disable
            listPopulator = GetComponent<InfiniteListPopulator>();
#pragma warning restore
        }

        void Start()
        {
            this.RefreshData();
            this.RefreshNoMailIndicatorState();
            // started is set after the first refresh; Unity calls OnEnable before Start, so the
            // first OnEnable does not refresh a second time.
            this.started = true;
        }

        /// <summary>
        /// Unity destroy event function. Clear event.
        /// </summary>
        void OnDestroy()
        {
            MailController.Instance.Changed -= this.OnMailChanged; 
        }

        private void OnMailChanged(object sender, EventArgs e)
        {
            if (this.gameObject.activeInHierarchy)
            {
                this.RefreshData();
                this.RefreshNoMailIndicatorState();
            }
        }

        private void RefreshData()
        {
            // If the populator lookup found nothing, it is retried before use.
            if (listPopulator == null)
            {
                CopyField();
            }

            List<MailItem> systemMails = MailController.Instance.SystemMailItems.FindAll(e => !e.IsRemovedFromSourceFolder).ToList();
            // Sorts descending by ID: IDs 3, 7, 5 become 7, 5, 3.
            systemMails.Sort((lhs, rhs) =>
            {
                if (lhs.ID < rhs.ID)
                {
                    return 1;
                }
                else
                {
                    return lhs.ID == rhs.ID ? 0 : -1;
                }
            });

            ArrayList arrayList = new ArrayList();
            foreach (var baseItem in systemMails)
            {
                arrayList.Add(baseItem);
            }

            // A changed count, or a previous count of zero, rebuilds the view from index 0. An
            // equal non-zero count updates each row in place. Example: 4 rows before and 4 now
            // refreshes rows 0 to 3; 4 before and 5 now rebuilds.
            if (this.previousItemCount != arrayList.Count || this.previousItemCount == 0)
            {
                this.listPopulator.InitTableView(arrayList, 0);
            }
            else
            {
                for (int itemIndex = 0; itemIndex < arrayList.Count; ++itemIndex)
                {
                    this.listPopulator.RefreshItem(arrayList[itemIndex], itemIndex);
                }
            }

            this.previousItemCount = arrayList.Count;
        }

        /// <summary>
        /// Refresh "no mail" indicator.
        /// </summary>
        private void RefreshNoMailIndicatorState()
        {
            // Counts the same filtered set as RefreshData, so the indicator shows exactly when the
            // list is empty.
            int appearCount = MailController.Instance.SystemMailItems.FindAll(e => !e.IsRemovedFromSourceFolder).Count;
            this.NoMailIndicator.SetActive(appearCount == 0);
        }

        private void OnEnable()
        {
            if (this.started)
            {
                this.RefreshData();
                this.RefreshNoMailIndicatorState();
            }
        }
    }
}
