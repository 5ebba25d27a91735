/*
 * Previews tavern rewards for two lottery levels under a Small and a Large toggle. Each table is
 * built lazily on first selection by loading the level's reward config, sorting it, splitting it
 * into rows of six and passing the rows to an InfiniteListPopulator. References and populators
 * come from the XData component in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2.Base.InfiniteList;
using view;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;

public class RecuritPreviewFrameWrapper : MonoBehaviour
{
    public UIToggle Small;
    public UIToggle Large;
    public GameObject RewardGrid;
    public GameObject RewardGrid2;
    public GameObject RewardItem;
    private bool inited;
    public InfiniteListPopulator listPopulator1;
    public InfiniteListPopulator listPopulator2;

    void OnEnable()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ToggleCheck()
    {
        // A table is filled only while its grid has no children, so toggling back does not rebuild
        // it. Small maps to level 0 and Large to level 1.
        if (Small.value)
        {
            if (RewardGrid.transform.childCount == 0)
                RefreshTable(RewardGrid, 0, listPopulator1);
        }
        else if (Large.value)
        {
            if (RewardGrid2.transform.childCount == 0)
                RefreshTable(RewardGrid2, 1, listPopulator2);
        }
    }

    public void RefreshTable(GameObject grid, int level, InfiniteListPopulator populator)
    {
        config.PBTavernRewardConf rewardConf = LittleEmpire2.App.Game.ConfigureMgr.GetLotteryRewardConf(level);
        List<PBViewReward> rewardList = LittleEmpire2.App.Game.ConfigureMgr.ConvertToViewReward(rewardConf.rewards);
        rewardList.Sort(DefaultComparator);
        ArrayList rows = new ArrayList();
        // Rewards are split into rows of up to six. For example, 14 rewards give rows of 6, 6 and
        // 2, and each row is one entry in the populator.
        for (int i = 0; i < rewardList.Count; i += 6)
        {
            List<PBViewReward> row = new List<PBViewReward>();
            for (int j = i; j < rewardList.Count && j < i + 6; j++)
            {
                row.Add(rewardList[j]);
            }

            if (row.Count > 0)
            {
                rows.Add(row);
            }
        }

        populator.InitTableView(rows);
    }

    /// <summary>
    /// Sorts rewards in descending order by priority, then descending by quality. For example,
    /// priorities 2 and 5 put the priority-5 reward first; equal priority and quality return 0.
    /// </summary>
    int DefaultComparator(PBViewReward lhs, PBViewReward rhs)
    {
        int result = 0;
        if (lhs.GetPriority() == rhs.GetPriority() &&
            lhs.GetQuality() == rhs.GetQuality())
        {
            result = 0;
        }
        else if (lhs.GetPriority() < rhs.GetPriority() ||
            (lhs.GetPriority() == rhs.GetPriority() &&
            lhs.GetQuality() < rhs.GetQuality()))
        {
            result = 1;
        }
        else
        {
            result = -1;
        }
        return result;
    }

    public void CloseUI()
    {
        LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)GameFrameID.RecuritPreviewFrame);
    }

    void Awake()
    {
        XDataRecuritPreviewFrameWrapper xData = gameObject.GetComponent<XDataRecuritPreviewFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;
            Small = xData.Small;
            Large = xData.Large;
            RewardGrid = xData.RewardGrid;
            RewardGrid2 = xData.RewardGrid2;
            RewardItem = xData.RewardItem;
            if (xData.listPopulator1 != null)
            {
                // The existing populator on the referenced object is reused, and one is added only
                // when the object has none.
                listPopulator1 = xData.listPopulator1.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulator1 == null)
                {
                    listPopulator1 = xData.listPopulator1.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }
            if (xData.listPopulator2 != null)
            {
                listPopulator2 = xData.listPopulator2.gameObject.GetComponent<InfiniteListPopulator>();
                if (listPopulator2 == null)
                {
                    listPopulator2 = xData.listPopulator2.gameObject.AddComponent<InfiniteListPopulator>();
                }
            }
        }
    }
}
