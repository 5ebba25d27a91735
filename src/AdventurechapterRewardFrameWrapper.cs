/*
 * Fills the chapter reward popup: the finished chapter's title, its reward items in a grid, and
 * the next chapter with its opening level when one exists. SetData resolves the current and next
 * chapter configs from AdventureMapFrameWrapper.ActiveInstance, so that instance must exist first,
 * and then redraws. Closing moves the map on to the next chapter only when the user's level allows
 * it.
 */
using rpc;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using UnityEngine;
using view;

public class AdventurechapterRewardFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Leftmost X of the reward grid; RefreshUI never places the grid further left than this.
    /// </summary>
    private const float MinGridX = -310;
    public XDataAdventurechapterRewardFrameWrapper BaseType;
    List<PBViewReward> rewards;
    private LittleEmpire2.GameLogic.Conf.InstanceConfig config;
    private LittleEmpire2.GameLogic.Conf.InstanceConfig nextChapterConfig;
    
    void Awake()
    {
        BaseType = GetComponent<XDataAdventurechapterRewardFrameWrapper>();
        if (BaseType != null)
        {
            enabled = BaseType.enabled;
        }
    }
    void Start()
    {
    }
    /// <summary>
    /// The next-chapter step runs before the frame is deactivated, and only when a map instance is
    /// active.
    /// </summary>
    public void OnCloseBtn()
    {
        if (this.CanNavigateToNextChapter() && AdventureMapFrameWrapper.ActiveInstance != null)
        {
            AdventureMapFrameWrapper.ActiveInstance.OnNextChapter();
        }
        LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AdventurechapterRewardFrame, false);
        
    }

    private bool CanNavigateToNextChapter()
    {
        var userData = (LittleEmpire2.GameLogic.DataSystem.DataSysUser) LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER);
        // False when there is no next chapter, so the level check only runs against a real config.
        return nextChapterConfig != null && userData.ViewUser.level >= nextChapterConfig.MinUserLevel ;
    }

    /// <summary>
    /// Caches config and nextChapterConfig for RefreshUI and CanNavigateToNextChapter;
    /// nextChapterConfig is cleared first so a chapter without a successor does not keep the
    /// previous value.
    /// </summary>
    public void SetData(List<PBViewReward> rewards)
    {
        this.rewards = rewards;
        config = LittleEmpire2.App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(AdventureMapFrameWrapper.ActiveInstance.CurrentChapterIndex);
        nextChapterConfig = null;
        // The next chapter is found through the level that follows this chapter's highest level
        // ID, and then that level's instance config.
        var nextInstanceLevel = LittleEmpire2.App.Game.ConfigureMgr.InstanceConfMgr.GetNextLevelConfig(config.MaxLevelID);
        if (nextInstanceLevel != null)
        {
            nextChapterConfig = LittleEmpire2.App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfig(nextInstanceLevel.InstanceID);
        }
        RefreshUI();
    }

    public void RefreshUI()
    {
        BaseType.TitleLabel.text = LittleEmpire2.App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceName(config.ID);
        if (nextChapterConfig != null)
        {
            BaseType.NextChapterTitleLabel.gameObject.SetActive(true);
            BaseType.NextChapterOpenLevelLabel.gameObject.SetActive(true);
            BaseType.NextChapterTitleLabel.text =
                LittleEmpire2.App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceName(nextChapterConfig.ID);
            // The displayed opening level is MinUserLevel + 1, while CanNavigateToNextChapter
            // compares the user level with MinUserLevel itself.
            BaseType.NextChapterOpenLevelLabel.text = string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_667"), ((nextChapterConfig.MinUserLevel) + 1));
        }
        else
        {
            BaseType.NextChapterTitleLabel.gameObject.SetActive(false);
            BaseType.NextChapterOpenLevelLabel.gameObject.SetActive(false);
        }
        // Sets the label's final state after the branch above: it is visible exactly when
        // CanNavigateToNextChapter returns false.
        BaseType.NextChapterOpenLevelLabel.gameObject.SetActive(!CanNavigateToNextChapter());
        // Makes sure the template has a LotteryItem before it is cloned, so GetComponent on each
        // copy finds one.
        BaseType.LotteryItem.gameObject.EnsureComponent<LotteryItem>();
        BaseType.Grid.gameObject.RemoveChildrenWithComponent<LotteryItem>(false);
        for (int i = 0; i < rewards.Count; ++i)
        {
            PBViewReward reward = rewards[i];
            GameObject item = NGUITools.AddChild(BaseType.Grid.gameObject, BaseType.LotteryItem.gameObject);
            item.SetActive(true);
            LotteryItem lotteryItem = item.GetComponent<LotteryItem>();
            lotteryItem.RefreshRewardItem(reward);

        }
        Vector3 gridPos = BaseType.Grid.transform.localPosition;
        // Centres short reward rows. Example: 3 rewards give 3.5 - 1.5 = 2 cells, so X = -310 +
        // 2*cellWidth. At 7 rewards the offset is 0, and from 8 upward Max holds X at -310.
        gridPos.x = Mathf.Max(MinGridX, MinGridX + (3.5f - rewards.Count * 0.5f) * BaseType.Grid.cellWidth);
        BaseType.Grid.transform.localPosition = gridPos;
        BaseType.Grid.repositionNow = true;
    }
}
