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
    /// Controller of player folder
    /// </summary>
    public class PlayerMailController : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// No mail indicator.
        /// </summary>
        public UnityEngine.GameObject NoMailIndicator;

        private InfiniteListPopulator listPopulator = null;
        private int previousItemCount = 0;

        private bool started = false;

        /// <summary>
        /// Unity awake function. Copy XData.
        /// </summary>
        void Awake()
        {
            this.CopyField();
        }

        void Start()
        {
            this.started = true;
            // The list is refreshed before the listener is registered, and OnEnable skips its
            // refresh until this has run.
            this.RefreshData();
            this.RefreshNoMailIndicatorState();

            // Register event.
            MailController.Instance.Changed += this.OnMailChanged; 
        }

        private void CopyField()
        {
            XDataPlayerMailController xData = GetComponent<XDataPlayerMailController>();
            if (xData != null)
            {
                enabled = xData.enabled;
                NoMailIndicator = xData.NoMailIndicator;
            }
#pragma warning disable
            listPopulator = GetComponent<InfiniteListPopulator>();
#pragma warning restore
        }

        /// <summary>
        /// Listens to Mail status changing event of mail controller. It will refresh player mail list view.
        /// </summary>
        /// <param name="sender">Source that launches changing.</param>
        /// <param name="e">Event arguments.</param>
        private void OnMailChanged(object sender, EventArgs e)
        {
            if (this.gameObject.activeInHierarchy)
            {
                this.RefreshData();
                this.RefreshNoMailIndicatorState();
            }
        }

        /// <summary>
        /// Refresh item data of "player mail" list view.
        /// </summary>
        private void RefreshData()
        {
            if (listPopulator == null)
            {
                CopyField();
            }

            // Mails with IsRemovedFromSourceFolder set are hidden here, and
            // RefreshNoMailIndicatorState applies the same filter so the two stay consistent.
            List<MailItem> playerMails = MailController.Instance.PlayerMailItems.FindAll(e => !e.IsRemovedFromSourceFolder).ToList();
            // Sorts by descending ID, so the highest ID comes first. For example, IDs 4, 10, 7
            // become 10, 7, 4.
            playerMails.Sort((lhs, rhs) => 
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
            foreach (var baseItem in playerMails)
            {
                arrayList.Add(baseItem);
            }

            // Equal non-zero counts are refreshed row by row, which keeps the scroll position. Any
            // other case resets the table to index 0.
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
        /// Refresh state of "no mail indicator" depending on whether currently there are any mails in the folder.
        /// </summary>
        private void RefreshNoMailIndicatorState()
        {
            int appearCount = MailController.Instance.PlayerMailItems.FindAll(e => !e.IsRemovedFromSourceFolder).Count;
            this.NoMailIndicator.SetActive(appearCount == 0);
        }

        /// <summary>
        /// Nothing is refreshed on the first enable, because Start performs that refresh.
        /// </summary>
        private void OnEnable()
        {
            if (this.started)
            {
                this.RefreshData();
                this.RefreshNoMailIndicatorState();
            }
        }

        /// <summary>
        /// Unity destroy event function. Clear event.
        /// </summary>
        private void OnDestroy()
        {
            // Unregister event.
            MailController.Instance.Changed -= this.OnMailChanged;
        }
    }
}
