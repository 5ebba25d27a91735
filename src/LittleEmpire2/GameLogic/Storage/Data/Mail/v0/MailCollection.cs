/*
 * Holds a player's mail and battle reports in four per-category lists and keeps a second, merged
 * list of the same item objects, ordered by ID, along with an MD5 hash of that list's IDs and
 * flags. The merged list is built once, on first use, from the four lists. After that it stays in
 * step only because every public mutator edits both the merged list and the matching category
 * list, then re-sorts and rehashes. JSON conversion reads and writes only the four category lists,
 * under the same four keys.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Linq;

using Assets.Scripts.Base.Util;

namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    public class MailCollection : IJsonItem, IUpgradable
    {
        /// <summary>
        /// Starts with four empty lists so that merging, lookups and ToString can enumerate them
        /// without null checks.
        /// </summary>
        public MailCollection()
        {
            SystemMail = new List<MailItem>();
            PlayerMail = new List<MailItem>();
            DefenseReport = new List<ReportItem>();
            AttackReport = new List<ReportItem>();
        }

        public List<MailItem> SystemMail { get; set; }
        public List<MailItem> PlayerMail { get; set; }
        public List<ReportItem> DefenseReport { get; set; }
        public List<ReportItem> AttackReport { get; set; }


        #region IJsonItem implement
        /// <summary>
        /// Stores the list objects themselves under keys that match the ones FromJsonObject reads
        /// back.
        /// </summary>
        public object ToJsonObject()
        {
            Dictionary<string, object> json = new Dictionary<string, object>();

            json["SystemMail"] = SystemMail;
            json["PlayerMail"] = PlayerMail;
            json["DefenseReport"] = DefenseReport;
            json["AttackReport"] = AttackReport;

            return json;
        }

        public void FromJsonObject(object obj)
        {
            Dictionary<string, object> json = (Dictionary<string, object>)obj;

            // Each raw element becomes a fresh item that fills itself from that element, and both
            // category lists of each kind share this conversion.
            System.Converter<object, MailItem> mailJsonConverter = e =>
            {
                MailItem item = new MailItem();
                item.FromJsonObject(e);
                return item;
            };

            System.Converter<object, ReportItem> reportJsonConverter = e =>
            {
                ReportItem item = new ReportItem();
                item.FromJsonObject(e);
                return item;
            };

            SystemMail = JSONUtils.TryGet<List<object>>(json, "SystemMail").ConvertAll<MailItem>(mailJsonConverter);
            PlayerMail = JSONUtils.TryGet<List<object>>(json, "PlayerMail").ConvertAll<MailItem>(mailJsonConverter);

            DefenseReport = JSONUtils.TryGet<List<object>>(json, "DefenseReport").ConvertAll<ReportItem>(reportJsonConverter);
            AttackReport = JSONUtils.TryGet<List<object>>(json, "AttackReport").ConvertAll<ReportItem>(reportJsonConverter);
        }
        #endregion

        /// <summary>
        /// Stays null until first use and then holds the same objects as the category lists. A Flag
        /// set through this list therefore also shows in the item's category list.
        /// </summary>
        private List<BaseItem> sortedBaseItems;
        public List<BaseItem> SortedBaseItems
        {
            get { EnsureSortedBaseItem(); return sortedBaseItems; }
        }

        private byte[] listChecksum;
        public byte[] ListChecksum
        {
            // Recomputes the hash on every read, even though each mutator has already stored a
            // current value in listChecksum.
            get { EnsureSortedBaseItem(); listChecksum = CalculateListChecksum(); return listChecksum; }
        }


        private void EnsureSortedBaseItem()
        {
            // The merged list is built only while it is null. Lists assigned later, for example by
            // FromJsonObject, are not merged in again here.
            if (sortedBaseItems == null)
            {
                FillBaseItems();
                SortAndUpdateChecksum();
            }
        }

        private void FillBaseItems()
        {
            sortedBaseItems = new List<BaseItem>();
            sortedBaseItems.AddRange(SystemMail.Cast<BaseItem>());
            sortedBaseItems.AddRange(PlayerMail.Cast<BaseItem>());
            sortedBaseItems.AddRange(DefenseReport.Cast<BaseItem>());
            sortedBaseItems.AddRange(AttackReport.Cast<BaseItem>());
        }

        /// <summary>
        /// Maps an item's category to the list that stores it, and gives null for any category
        /// other than these four.
        /// </summary>
        private IList GetOwnerList(BaseItem baseItem)
        {
            IList ownerList = null;

            switch (baseItem.Category)
            {
                case MailCategory.SystemMail:
                    ownerList = SystemMail;
                    break;

                case MailCategory.PlayerMail:
                    ownerList = PlayerMail;
                    break;

                case MailCategory.DefenceReport:
                    ownerList = DefenseReport;
                    break;

                case MailCategory.AttackReport:
                    ownerList = AttackReport;
                    break;
            }

            return ownerList;
        }

        /// <summary>
        /// Replaces the first element with the same ID in place, or appends if none matches. For
        /// example, with IDs [5, 9], an item with ID 9 replaces index 1, while ID 7 gives [5, 9,
        /// 7], because only the merged list is sorted afterwards.
        /// </summary>
        private static void AddOrUpdateListItem(IList baseItemList, BaseItem baseItem)
        {
            bool added = false;
            for (int i = 0; i < baseItemList.Count; i++)
            {
                BaseItem oldItem = baseItemList[i] as BaseItem;

                if (oldItem.ID == baseItem.ID)
                {
                    baseItemList[i] = baseItem;
                    added = true;
                    break;
                }
            }

            if (!added)
            {
                baseItemList.Add(baseItem);
            }
        }

        #region Public utilities

        /// <summary>
        /// Copies Flag onto the stored item with the same ID and skips incoming IDs that are not
        /// present. The ID order cannot change, but the hash includes Flag, so it is recomputed.
        /// </summary>
        public void UpdateItemFlags(List<BaseItem> baseItems)
        {
            EnsureSortedBaseItem();

            foreach (BaseItem item in baseItems)
            {
                BaseItem targetItem = sortedBaseItems.Find(i => i.ID == item.ID);
                if (targetItem != null)
                {
                    targetItem.Flag = item.Flag;
                }
            }

            SortAndUpdateChecksum();
        }

        /// <summary>
        /// Each incoming item goes into its category list and into the merged list by ID, and a
        /// single sort and rehash follows the whole batch.
        /// </summary>
        public void AddOrUpdateItems(List<BaseItem> baseItems)
        {
            EnsureSortedBaseItem();

            foreach (BaseItem baseItem in baseItems)
            {
                Logger.Log("Add or update mail with category: " + baseItem.Category);

                IList ownerList = GetOwnerList(baseItem);
                AddOrUpdateListItem(ownerList, baseItem);

                AddOrUpdateListItem(sortedBaseItems, baseItem);
            }
            SortAndUpdateChecksum();
        }

        /// <summary>
        /// Removes the first merged entry with this ID, then removes that same object from its
        /// category list. Nothing is rehashed when the ID is absent.
        /// </summary>
        public void RemoveItemOfID(long ID)
        {
            EnsureSortedBaseItem();

            var index = sortedBaseItems.FindIndex(item => item.ID == ID);

            if (index != -1)
            {
                BaseItem item = sortedBaseItems[index];

                sortedBaseItems.RemoveAt(index);
                IList ownerList = GetOwnerList(item);
                ownerList.Remove(item);

                SortAndUpdateChecksum();
            }
        }

        /// <summary>
        /// Unlike RemoveItemOfID, this rehashes even when no ID matched, and it skips category
        /// removal when the category has no list.
        /// </summary>
        public void RemoveItemSetOfIDs(List<long> IDs)
        {
            EnsureSortedBaseItem();
            foreach (long ID in IDs)
            {
                var index = sortedBaseItems.FindIndex(item => item.ID == ID);
                if (index != -1)
                {
                    BaseItem item = sortedBaseItems[index];

                    sortedBaseItems.RemoveAt(index);
                    IList ownerList = GetOwnerList(item);
                    if (ownerList != null)
                    {
                        ownerList.Remove(item);
                    }
                }
            }
            SortAndUpdateChecksum();
        }

        private void SortAndUpdateChecksum()
        {
            SortBaseItems();
            listChecksum = CalculateListChecksum();
        }

        private void SortBaseItems()
        {
            // OrderBy is a stable sort, so items with equal IDs keep their relative order. The
            // result is a new list that replaces the old one.
            sortedBaseItems = sortedBaseItems.OrderBy(item => item.ID).ToList();
        }
        #endregion

        #region IUpgradable implement

        public void InitFromPreviousVersion(object preObj)
        { }

        #endregion

        /// <summary>
        /// Joins each item as ID_Flag with underscores, in ID order. For example, IDs 3 and 8 give
        /// "3_&lt;flag&gt;_8_&lt;flag&gt;". An empty list hashes an empty input, and the result is
        /// the 16-byte MD5 digest of the UTF-8 text.
        /// </summary>
        private byte[] CalculateListChecksum()
        {
            StringBuilder sb = new StringBuilder();
            if (sortedBaseItems.Count > 0)
            {
                sb.Append(sortedBaseItems[0].ID).Append("_").Append(sortedBaseItems[0].Flag);
            }

            for (int i = 1; i < sortedBaseItems.Count; i++)
            {
                sb.Append("_").Append(sortedBaseItems[i].ID).Append("_").Append(sortedBaseItems[i].Flag);
            }

            Logger.Log("Content to calculate checksum: " + sb);

            MD5CryptoServiceProvider hashAlgo = new MD5CryptoServiceProvider();
            return hashAlgo.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
        }

        /// <summary>
        /// Prints the items grouped by category in list order, not in the merged ID order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("System Mail:");
            foreach (MailItem item in SystemMail)
            {
                sb.AppendLine(item.ToString());
            }

            sb.AppendLine("Player Mail:");
            foreach (MailItem item in PlayerMail)
            {
                sb.AppendLine(item.ToString());
            }

            sb.AppendLine("Defense Report:");
            foreach (ReportItem item in DefenseReport)
            {
                sb.AppendLine(item.ToString());
            }

            sb.AppendLine("Attack Report:");
            foreach (ReportItem item in AttackReport)
            {
                sb.AppendLine(item.ToString());
            }

            return sb.ToString();
        }
    }
}
