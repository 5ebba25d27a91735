/*
 * Shows one chest of an abyss chapter, either the first-pass chest or the full-stars chest, and
 * lets the player withdraw it. SetIsFirstPass and SetConfig only store their values, so RefreshUI
 * must run after both. Every check of the chest's state goes through GetRewardStatus, which reads
 * the player's instance data. A withdrawal request is sent only for an available chest. Its
 * response redraws the window and passes the rewards it returned to the reward frame.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;
using UnityEngine;
using view;

/// <summary>
/// 深渊副本宝箱窗口 Wrapper: one of a chapter's two chests (first pass or full stars) and its
/// withdrawal.
/// </summary>
public class AbyssChestFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// The chest kinds the server is asked for, in the order of the chapter's chest buttons
    /// (AbyssFrameWrapper.OnChestBox0 and OnChestBox1).
    /// </summary>
    private const int ChestFirstPass = 0;
    private const int ChestFullStar = 1;

    public XDataAbyssChestFrameWrapper BaseType;

    private bool isFirstPass;
    private AbyssInstanceConfig config;

    void Awake()
    {
        BaseType = GetComponent<XDataAbyssChestFrameWrapper>();
        if (BaseType != null)
            enabled = BaseType.enabled;
    }

    public void SetIsFirstPass(bool isFirstPass)
    {
        this.isFirstPass = isFirstPass;
    }

    public void SetConfig(AbyssInstanceConfig config)
    {
        this.config = config;
    }

    /// <summary>
    /// With no instance data, the chest counts as unavailable. Otherwise the status comes from the
    /// flag that matches the chest.
    /// </summary>
    private int GetRewardStatus()
    {
        var abyssSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
        PBViewUserAbyssInstance instanceData = abyssSys.GetInstanceData(config.InstanceID);
        if (instanceData == null)
            return (int)RewardStatus.Unavailable;
        return isFirstPass ? instanceData.firstReward : instanceData.fullStarReward;
    }

    public void RefreshUI()
    {
        if (BaseType == null)
            BaseType = GetComponent<XDataAbyssChestFrameWrapper>();
        if (config == null)
            return;

        BaseType.TitleLabel.text = MultilanguageMgr.GetMutiText(config.NameID);
        int status = GetRewardStatus();
        // Once the chest is withdrawn, the button is replaced by the prompt. Before that the
        // button stays visible, but it is clickable only while the chest is available.
        BaseType.WithdrawBtnObj.SetActive(status != (int)RewardStatus.Withdrawn);
        BaseType.WithdrawnPromptLabel.SetActive(status == (int)RewardStatus.Withdrawn);
        var button = BaseType.WithdrawBtnObj.GetComponent<UIButton>();
        if (button != null)
            button.isEnabled = status == (int)RewardStatus.Available;

        // The chest's rewards: their names and counts, and an item each in the grid.
        var rewards = isFirstPass ? config.FirstReward : config.FullStarReward;
        var lines = new string[rewards.Count];
        BaseType.Grid.gameObject.RemoveAllChildren();
        for (int i = 0; i < rewards.Count; ++i)
        {
            // For example, a reward of count 3 becomes its type's name at its level followed by "
            // x3", one line per reward.
            lines[i] = ((GlobalType)rewards[i].type).GetName(rewards[i].level) + " x" + rewards[i].count;
            var go = NGUITools.AddChild(BaseType.Grid.gameObject, BaseType.XDropItem.gameObject);
            go.SetActive(true);
            go.EnsureComponent<AbyssDropItem>().SetGid(rewards[i].type);
        }
        BaseType.DescLabel.text = string.Join("\n", lines);
        BaseType.Grid.repositionNow = true;
    }

    public void OnCloseBtn()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AbyssChestFrame);
    }

    public void OnFetchBtn()
    {
        // The status is checked again here, so a click on a chest that is not available sends no
        // request.
        if (config == null || GetRewardStatus() != (int)RewardStatus.Available)
            return;
        LittleEmpire2.GameLogic.HttpMsgSender.HttpAbyssSender.SendFetchRewardRequest(config.InstanceID, isFirstPass ? ChestFirstPass : ChestFullStar, (req, resp) =>
        {
            RefreshUI();
            // What the chest held, shown as the other chests show theirs.
            var frame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
            // The reward frame gets these rewards before it is activated.
            frame.Rewards = resp.abyssInstanceGetReward.response.reward;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
        });
    }
}
