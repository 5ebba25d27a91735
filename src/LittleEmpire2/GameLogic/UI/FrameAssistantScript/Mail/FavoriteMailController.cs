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
    /// Controller of favorite folder
    /// </summary>
    public class FavoriteMailController : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Mail item gameobject.
        /// </summary>
        public UnityEngine.GameObject MailItemObject;

        /// <summary>
        /// Report item gameobject.
        /// </summary>
        public UnityEngine.GameObject ReportItemObject;

        /// <summary>
        /// No mail indicator gameobject.
        /// </summary>
        public UnityEngine.GameObject NoMailIndicator;
        /// <summary>
        /// Grid that holds the rows, copied from XData in CopyField.
        /// </summary>
        public UIGrid ItemGrid;

        /// <summary>
        /// Row count from the last refresh. A change in it forces a full rebuild instead of
        /// refreshing rows in place.
        /// </summary>
        private int previousItemCount = 0;

        private InfiniteListPopulator listPopulator;
        private bool started = false;

        private void Awake()
        {
            CopyField();
        }

        private void Start()
        {
            this.started = true;
            // Listening to mail changes begins only after the first refresh, so a change event
            // cannot arrive before the list has been built.
            this.RefreshData();
            this.RefreshNoMailIndicatorState();

            // Add "OnMailChanged" as event listener for "Changed" event on Mail controller.
            MailController.Instance.Changed += this.OnMailChanged; 
        }

        private void CopyField()
        {
            XDataFavoriteMailController xData = GetComponent<XDataFavoriteMailController>();
            if (xData != null)
            {
                enabled = xData.enabled;

                MailItemObject = xData.MailItemObject;
                ReportItemObject = xData.ReportItemObject;
                NoMailIndicator = xData.NoMailIndicator;
                ItemGrid = xData.ItemGrid;
            }
#pragma warning disable
            // The populator is looked up whether or not XData exists, and RefreshData calls
            // CopyField again if it is still missing.
            listPopulator = GetComponent<InfiniteListPopulator>();
#pragma warning restore
        }

        /// <summary>
        /// Listens to Mail status changing event of mail controller. It will refresh favorite mail list view.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Parameters of event.</param>
        private void OnMailChanged(object sender, EventArgs e)
        {
            // Inactive folders ignore change events, and OnEnable catches them up when they are
            // shown again.
            if (this.gameObject.activeInHierarchy)
            {
                this.RefreshData();
                this.RefreshNoMailIndicatorState();
            }
        }

        /// <summary>
        /// Get all favorite mails
        /// </summary>
        /// <returns>Favorite mails.</returns>
        private List<BaseItem> GetItems()
        {
            return MailController.Instance.AllItems.Where(
                (baseItem) =>
                {
                    return baseItem.IsFavorite;
                })
                .ToList();
        }

        /// <summary>
        /// Refresh favorite mail list view item data.
        /// </summary>
        private void RefreshData()
        {
            if (listPopulator == null)
            {
                CopyField();
            }

            List<BaseItem> favoriteMails = GetItems().ToList();
            // Sorts by descending ID so that higher IDs, the newer items, come first. For example,
            // IDs 3, 9, 5 become 9, 5, 3.
            favoriteMails.Sort((lhs, rhs) => 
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
            foreach (var baseItem in favoriteMails)
            {
                arrayList.Add(baseItem);
            }

            // A changed count, or a count of zero, rebuilds the table from the top. An equal
            // non-zero count refreshes each row in place, so the scroll position is kept.
            if (previousItemCount != arrayList.Count || previousItemCount == 0)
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

            previousItemCount = arrayList.Count;
        }

        /// <summary>
        /// Refresh state of "no mail indicator" depending on whether currently there are any mails in the folder.
        /// </summary>
        private void RefreshNoMailIndicatorState()
        {
            // GetItems is evaluated a second time here, so the indicator reflects the data as it
            // stands at this moment.
            this.NoMailIndicator.SetActive(GetItems().Count == 0);
        }

        /// <summary>
        /// Unity frame event function. Do all refreshing when this frame is actived.
        /// </summary>
        private void OnEnable()
        {
            // Start performs the first refresh, so OnEnable refreshes only on later activations
            // and not on the one before Start.
            if (this.started)
            {
                this.RefreshNoMailIndicatorState();
                this.RefreshData();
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
