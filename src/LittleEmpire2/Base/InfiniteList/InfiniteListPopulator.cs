/*
 * Runs a virtualised scrolling list on an NGUI UIScrollView and UIGrid. It keeps a pool of
 * poolSize row objects: the rows that fit in the panel's clip height plus extraBuffer, capped at
 * the data count. InitTableView copies the data, rebuilds the pool, binds consecutive data indices
 * to pool slots and sets the scroll position. Rows report visibility changes through ItemVisible.
 * Update takes the rows hidden since the last frame, works out the scroll direction from which
 * neighbour is still visible, and UpdateItem moves a row from one end of the bound range to the
 * other. dataTracker records which data indices currently have a row.
 */
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;


namespace LittleEmpire2.Base.InfiniteList
{
    public class InfiniteListPopulator : MonoBehaviour
    {
        public bool enableLog = false;
        public UnityEngine.Transform itemPrefab;

     
        public delegate void InfiniteItemIsPressed(int itemDataIndex, bool isDown);

        public delegate void InfiniteItemIsClicked(int itemDataIndex);

        public event InfiniteItemIsPressed InfiniteItemIsPressedEvent;

        public event InfiniteItemIsClicked InfiniteItemIsClickedEvent;

        /// <summary>
        /// Number of rows that fit in the clip height; it may be fractional, e.g. 4.5.
        /// </summary>
        private float showingSize;
        internal UIScrollView draggablePanel;
        /// <summary>
        /// Rows kept beyond the visible count, so content scrolling into view already has a bound
        /// row.
        /// </summary>
        private const int extraBuffer = 8;

        /// <summary>
        /// Default only; OnEnable replaces it with the grid's cellHeight when a UIGrid is found.
        /// </summary>
        private float cellHeight = 94;
        private readonly List<Transform> itemsPool = new List<Transform>();
        private UIGrid grid;
        private float dragY;
        public string listItemTag = "listItem";
        public string listSectionTag = "listSection";
        /// <summary>
        /// The list's own copy of the data; indices into it are the "data indices" used throughout.
        /// </summary>
        private ArrayList dataList = new ArrayList();
        private int poolSize = 4;
        /// <summary>
        /// Each bound data index appears once; Hashtable.Add throws if an index is added while
        /// already present.
        /// </summary>
        private readonly Hashtable dataTracker = new Hashtable();//datalist index ---- itempool index
        /// <summary>
        /// Data indices whose rows went hidden since the last Update, without duplicates.
        /// </summary>
        private List<int> invisibleQueue = new List<int>() ;
        void Start ()
        {
            if (itemPrefab == null)
            {
                Logger.LogError("InfiniteListPopulator:: itemPrefab is not assigned");
            }
            else if(!itemPrefab.tag.Equals(listItemTag))
            {
                Logger.LogError("InfiniteListPopulator:: itemPrefab tag should be " + listItemTag);
            }
        }

        void OnEnable()
        {
            // Logging is switched off on every enable, whatever value was set before.
            enableLog = false;
            draggablePanel = gameObject.GetComponent<UIScrollView>();

            if (null == grid)
            {
                grid = gameObject.GetComponentInChildren<UIGrid>();
            }
            if (null != grid)
            {
                cellHeight = grid.cellHeight;
            }
            SetParentPanelDirty();
            NGUITools.ExecuteAll<UIWidget>(gameObject, "MarkAsChanged");
        }

        private void PopulateListItemWithIndex(Transform item, int dataIndex)
        {
            // The row receives the object at dataIndex; InfiniteItemBehavior applies it now or
            // once the row is visible.
            item.GetComponent<InfiniteItemBehavior>().SetData(dataList[dataIndex]);
        }

        public void InitTableView(ArrayList inDataList, int inStartIndex = 0)
        {
            InitTableViewImp(inDataList, inStartIndex);
        }

        public void RefreshItem(object data, int index)
        {
            if (index >= 0 && index < dataList.Count)
            {
                dataList[index] = data;
                // An index with no bound row only updates the data; the row picks it up when it is
                // later bound to that index.
                if (!dataTracker.ContainsKey(index)) return;
                int itemPoolIndex = (int)dataTracker[index];
                Transform tmItem = GetItemFromPool(itemPoolIndex);
                if (tmItem != null)
                {
                    PopulateListItemWithIndex(tmItem, index);
                }
            }
        }
  
        private int ConvertStartIndex(int inStartIndex)
        {
            int count = dataList.Count;
            // Caps the start so a full pool fits before the end: 20 items with poolSize 12 give a
            // maximum of 8, so a request for 15 becomes 8. RefreshPool caps poolSize at the count,
            // so this maximum is never negative.
            int maxStartIndex = count - poolSize;
            if (inStartIndex > maxStartIndex)
                inStartIndex = maxStartIndex;
            if (inStartIndex < 0)
                inStartIndex = 0;

            return inStartIndex;
        }

        private void InitTableViewImp(ArrayList inDataList, int inStartIndex)
        {
            // The list is copied, so later changes to the caller's list do not affect the view.
            dataList = new ArrayList(inDataList);

            // RefreshPool sizes the pool from the new data count, and ConvertStartIndex below uses
            // that size, so this order is needed.
            RefreshPool();

            if (inStartIndex < 0)
            {
                inStartIndex = 0;
            }

            int startIndex = ConvertStartIndex(inStartIndex);
            // One row before the requested start is bound too, unless the start is 0: a request
            // for 5 binds from 4.
            startIndex += startIndex == 0 ? 0 : -1;

             // j is the pool slot; GetItemFromPool returns null at slot poolSize, which ends the
             // loop.
             for (int i = startIndex, j = 0; i < dataList.Count; i++, j++)
            {
                Transform tmItem = GetItemFromPool(j);
                if (tmItem != null)
                {
                    InitListItemWithIndex(tmItem, i, j);
                    if (enableLog == true)
                    {
                        Logger.Log(tmItem.name + "::" + tmItem.tag);
                    }
                    
                }
                else
                {
                    break;//已超出物体池大小，注销
                }
            }
             if (poolSize > showingSize)
             {
                 // The divisor is a float, so this is not integer division. Example: a request for
                 // 5 bound from 4, with poolSize 12 and showingSize 4.5, gives 1 / 7.5 ≈ 0.133.
                 dragY = (inStartIndex - startIndex) / (poolSize - showingSize);
             }
             else
             {
                 dragY = 0;
             }
             RepositionList();
        }

        private void RepositionList()
        {          
            // The grid lays out the freshly reset rows first; the scroll view is then reset and
            // moved to dragY.
            grid.Reposition();
            draggablePanel.ResetPosition();
            draggablePanel.SetDragAmount(0, dragY, false);  
            SetParentPanelDirty();
        }

        private void SetParentPanelDirty()
        {
            UIPanel parentPanel = NGUITools.FindInParents<UIPanel>(gameObject);
            if (parentPanel != null)
                parentPanel.SetDirty();
        }

        private void InitListItemWithIndex(Transform item, int dataIndex, int poolIndex)
        {
            InfiniteItemBehavior listItem = item.GetComponent<InfiniteItemBehavior>();
            listItem.itemDataIndex = dataIndex;
            listItem.listPopulator = this;
            // A non-null panel switches on the row's per-frame visibility checks.
            listItem.panel = draggablePanel.panel;

            item.name = "item" + dataIndex;
                // Position is zeroed so that the grid Reposition done in RepositionList places
                // each row.
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;
            

            PopulateListItemWithIndex(item, dataIndex);
            InfiniteItemBehavior tmBI = itemsPool[poolIndex].GetComponent<InfiniteItemBehavior>();
            // InitTableViewImp only reaches here after RefreshPool has cleared the tracker, so
            // each index is added once.
            dataTracker.Add(tmBI.itemDataIndex, poolIndex);//和Refresh有联系
        }

        private void DestroyItem(Transform item)
        {
            if (item != null)
            {
                Destroy(item.gameObject);
            }
        }

        private void PrepareListItemWithIndex(Transform item, int newIndex, int oldIndex)
        {
            if (newIndex == oldIndex) return;
            if (newIndex < oldIndex)
            {
                // Moving a row to an index poolSize lower or higher shifts it by one whole pool
                // height: with poolSize 12 and cellHeight 94, that is 1128 units up or down.
                item.localPosition += new Vector3(0, poolSize * cellHeight, 0);
            }
            else
            {
                item.localPosition -= new Vector3(0, poolSize * cellHeight, 0);
            }
            item.GetComponent<InfiniteItemBehavior>().itemDataIndex = newIndex;
            item.name = "item" + newIndex; 
            PopulateListItemWithIndex(item, newIndex);
            // The new index takes over the old index's pool slot before the old key is removed.
            dataTracker.Add(newIndex, (int)dataTracker[oldIndex]);
            dataTracker.Remove(oldIndex);
        }

        void Update()
        {
            // Update items.
            if (invisibleQueue.Count != 0)
            {
                // Lowest and highest data indices among the rows hidden this frame.
                int maxDataIndex = invisibleQueue[0];
                int minDataIndex = maxDataIndex;

                foreach (var dataIndex in invisibleQueue)
                {
                    if (dataIndex > maxDataIndex)
                    {
                        maxDataIndex = dataIndex;
                    }
                    else
                    if(dataIndex < minDataIndex) {
                        minDataIndex = dataIndex;
                    }
                }

                var done = false;
                var movingUp = false;
                // If the row just after the highest hidden index is visible, the hidden rows lie
                // above the view, so rows are recycled from the top to the bottom. Otherwise, if
                // the row just before the lowest hidden index is visible, they are recycled from
                // the bottom to the top.
                if (maxDataIndex < dataList.Count - 1)
                {
                    if (IsItemVisible(maxDataIndex + 1))
                    {
                        movingUp = true;
                        done = true;
                    }
                }
                if (!done && minDataIndex > 0)
                {
                    if (IsItemVisible(minDataIndex - 1))
                    {
                        movingUp = false;
                        done = true;
                    }
                }

                if (done)
                {
                    foreach (var dataIndex in invisibleQueue)
                    {
                        UpdateItem(dataIndex, movingUp);
                    }
                }

            }

            // The queue is cleared every frame, so hidden rows with no visible neighbour are
            // dropped instead of being carried over.
            invisibleQueue.Clear();
        }

        private bool IsItemVisible(int dataIndex)
        {
            if (dataTracker.ContainsKey(dataIndex))
            {
                var itemPoolIndex = (int)dataTracker[dataIndex];
                var item = itemsPool[itemPoolIndex];
                var magnet = item.GetComponent<InfiniteItemBehavior>();
                // Returns the visibility of whichever row is bound to that index at the moment.
                return magnet.isVisible;
            }
            return false;
        }

        internal void ItemVisible(int dataIndex, bool visible)
        {
            if (visible)
            {
                // A row that goes hidden and visible again within one frame is taken back out of
                // the queue.
                if (invisibleQueue.Contains(dataIndex))
                {
                    invisibleQueue.Remove(dataIndex);
                }
            }
            else
            {
                if (!invisibleQueue.Contains(dataIndex))
                {
                    invisibleQueue.Add(dataIndex);
                }
            }
        }

        private void UpdateItem(int dataIndex, bool upwards)
        {
            // When the pool holds every data item, nothing is recycled.
            if (dataList.Count > poolSize)
            {
    
                if (upwards)
                {
                    // Example: rows 0..11 are bound, poolSize is 12, and row 3 goes hidden while
                    // row 4 stays visible. The walk down from 2 finds 0 as the lowest bound index,
                    // so row 0 is rebound to 12.
                    if (dataIndex >= 3)
                    {
                        int toBePoppedIndex = dataIndex - 1;
                        int originalIndex = -1;

                        for (; toBePoppedIndex >= 0; toBePoppedIndex--)
                        {
                            if (dataTracker.ContainsKey(toBePoppedIndex))
                            {
                                originalIndex = toBePoppedIndex;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (originalIndex >= 0)//may be none if dragging too fast
                        {
                            // The target index must lie inside the data, so the last rows are
                            // never recycled past the end.
                            if (originalIndex + poolSize < dataList.Count)
                            {
                                PrepareListItemWithIndex(itemsPool[(int) dataTracker[originalIndex]],
                                    originalIndex + poolSize, originalIndex);
                            }
                        }
                    }
                }
                else
                {
                    // Example: rows 8..19 are bound from 20 items, and row 16 goes hidden while
                    // row 15 stays visible. 17 is bound, the walk up reaches 19, and row 19 is
                    // rebound to 7.
                    if (dataIndex <= dataList.Count - 4)
                    {
                        int toBePoppedIndex = dataIndex + 1;
                        int originalIndex = -1;

                        if (dataTracker.ContainsKey(toBePoppedIndex))
                        {
                            for (; toBePoppedIndex < dataList.Count; toBePoppedIndex++)
                            {
                                if (dataTracker.ContainsKey(toBePoppedIndex))
                                {
                                    originalIndex = toBePoppedIndex;
                                }
                                else
                                {
                                    break;
                                }
                            }

                            if (originalIndex >= 0)
                            {
                                // The target index must be at least 0, so the first rows are never
                                // recycled before the start.
                                if (originalIndex - poolSize >= 0)
                                {
                                    PrepareListItemWithIndex(itemsPool[(int)dataTracker[originalIndex]],
                                        originalIndex - poolSize, originalIndex);
                                }
                            }

                        }
                    }

                }
            }
        }

        /// <summary>
        /// Called by InfiniteItemBehavior; it relays the press to subscribers of
        /// InfiniteItemIsPressedEvent.
        /// </summary>
        public void itemIsPressed(int itemDataIndex, bool isDown)
        {
            if (enableLog == true)
            {
                Logger.Log("Pressed down item " + itemDataIndex + " " + isDown);
            }
            
            if (InfiniteItemIsPressedEvent != null)
            {
                InfiniteItemIsPressedEvent(itemDataIndex, isDown);
            }
        }

        public void itemClicked(int itemDataIndex)
        {
            if (enableLog == true)
            {
                Logger.Log("Clicked item " + itemDataIndex);
            }

            if (InfiniteItemIsClickedEvent != null)
            {
                InfiniteItemIsClickedEvent(itemDataIndex);
            }
        }

#region pool


        private Transform GetItemFromPool(int i)
        {
            // Slots outside the current pool return null, which ends the binding loop in
            // InitTableViewImp.
            if (i < 0 || i >= poolSize)
            {
                return null;
            }

            return itemsPool[i];
        }
        
        /// <summary>
        /// Clear Hastable Dictionary List ..
        /// </summary>
        private void RefreshPool()
        {
            if (enableLog == true)
            {
                Logger.Log("REFRESH POOL SIZE:::" + poolSize);
            }

            invisibleQueue.Clear();
            dataTracker.Clear();

            // Example: a clip height of 470 and cellHeight 94 give showingSize 5, so poolSize is
            // 13; with only 7 items, poolSize drops to 7.
            showingSize = draggablePanel.panel.baseClipRegion.w / cellHeight;

            poolSize = (int)showingSize + extraBuffer;
            if (poolSize > dataList.Count)
            {
                poolSize = dataList.Count;
            }

            var needReSetPool = false;

            // Comparing with null detects pooled objects that Unity has destroyed; one such object
            // makes the whole pool rebuild.
            foreach (var item in itemsPool)
            {
                if (item == null)
                {
                    needReSetPool = true;
                    break;
                }
            }

            if (needReSetPool)
            {
                foreach (var item in itemsPool)
                {
                    DestroyItem(item);
                }
                itemsPool.Clear();
            }

            // Kept rows are reset so they stay unbound until InitTableViewImp binds them again.
            for (int i = 0; i < poolSize && i < itemsPool.Count; i++)
            {
                InfiniteItemBehavior listItem = itemsPool[i].GetComponent<InfiniteItemBehavior>();
                listItem.Reset();
            }

            // The pool then shrinks to poolSize by destroying surplus rows, or grows by
            // instantiating new rows under the grid.
            if (itemsPool.Count > poolSize)
            {
                for (int i = poolSize; i < itemsPool.Count; i++)
                {
                    DestroyItem(itemsPool[i]);
                }
                itemsPool.RemoveRange(poolSize, itemsPool.Count - poolSize);
            }
            else
            {
                for (int i = itemsPool.Count; i < poolSize; i++)
                {
                    Transform tmTran = Instantiate(itemPrefab);
                    tmTran.name = "item" + i;
                    tmTran.parent = grid.transform;
                    tmTran.gameObject.SetActive(true);
                    itemsPool.Add(tmTran);
                }
            }
        }
#endregion
        void Awake()
        {
            // When an XDataInfiniteListPopulator is present on the same object, its settings
            // replace this component's own.
            XDataInfiniteListPopulator compon = GetComponent<XDataInfiniteListPopulator>();
            if (compon != null)
            {
                this.enabled = compon.enabled;
                this.enableLog = compon.enableLog;
                this.itemPrefab = compon.itemPrefab;
                this.listItemTag = compon.listItemTag;
                this.listSectionTag = compon.listSectionTag;
            }
            
        }
    }
}
