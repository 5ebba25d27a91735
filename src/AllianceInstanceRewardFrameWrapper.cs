/*
 * Shows a list of alliance-instance rewards in one of two modes. With alloc true it shows the
 * drops already gained; with alloc false it shows the rewards configured for the current island,
 * with the player's counts. InitUI clears old rows, sends an HTTP request, fills the rewards
 * dictionary in the callback and then calls RefreshRewardList, which spawns one copy of RewardItem
 * per entry under Grid. Objs and rewards are shared state keyed by reward type, and Clear empties
 * both before each reload. Awake copies the serialized references from the XData component.
 */
using System;
using System.Collections.Generic;
using App = LittleEmpire2.App;
using DataSysUser = LittleEmpire2.GameLogic.DataSystem.DataSysUser;
using HttpAllianceSender = LittleEmpire2.GameLogic.HttpMsgSender.HttpAllianceSender;
using IEnumerator = System.Collections.IEnumerator;
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;
using UI = LittleEmpire2.GameLogic.UI;

public class AllianceInstanceRewardFrameWrapper : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject Grid;
    public UnityEngine.GameObject RewardItem;
    public UILabel Title;
    public UnityEngine.GameObject ViceTitle;
    /// <summary>
    /// Spawned reward rows keyed by reward type, so Clear can destroy each one before the next
    /// reload.
    /// </summary>
    public Dictionary<int, UnityEngine.GameObject> Objs = new Dictionary<int, UnityEngine.GameObject>();


    /// <summary>
    /// Maps reward type to count; it is filled in the request callbacks and read by
    /// RefreshRewardList. Each type may appear only once, because Dictionary.Add throws on a
    /// repeated key.
    /// </summary>
    private Dictionary<int, int> rewards = new Dictionary<int, int>();

    void Start()
    {
    }

    void Update()
    {
    }

    void Clear()
    {
        // With no spawned rows there is nothing to destroy, so the method returns before clearing
        // either dictionary.
        if (Objs.Count == 0)
        {
            return;
        }

        foreach (UnityEngine.GameObject item in Objs.Values)
        {
            UnityEngine.Object.Destroy(item);
        }
        Objs.Clear();

        rewards.Clear();
    }

    void InitUI(bool alloc)
    {
        // Rows from an earlier open are removed first, so the grid never holds rows from two
        // loads.
        Clear();

        if (alloc)
        {
            Title.text = MultilanguageMgr.GetMutiText("text_1619");
            ViceTitle.SetActive(false);
            HttpAllianceSender.SendPBAllianceInstanceGetDropsMessage((req, msg) =>
            {
                var rs = msg.allianceInstanceGetDrops;
                if (rs.commonResponse.success)
                {
                    List<view.PBViewReward> data = rs.response.rewards;
                    foreach (var reward in data)
                    {
                        // Entries with a zero count are logged and skipped, so no row is spawned
                        // for them.
                        if (reward.count == 0)
                        {
                            Logger.LogRed("Reward: " + reward.type + " count is zero!! ");
                            continue;
                        }

                        rewards.Add(reward.type, reward.count);
                    }

                    Logger.LogYellow("get alloc reward list Alliance count: " + data.Count);

                    RefreshRewardList(alloc);
                }
            });
        }
        else
        {
            // The island and instance are read from the adventure frame at call time, and the
            // island config is looked up before the request goes out.
            int islandIndex = UI.AllianceAdventureFrame.Instance.IslandIndex;
            var conf = App.Game.ConfigureMgr.AllianceInstanceConfigMgr.GetIslandConfig(islandIndex);

            int instanceId = UI.AllianceAdventureFrame.Instance.InstanceId;
            HttpAllianceSender.SendPBAllianceInstanceGetRewardListMessage(instanceId, (req, msg) =>
            {
                if (msg != null)
                {
                    var rs = msg.allianceInstanceGetDropApps;
                    if (rs.commonResponse.success)
                    {
                        var response = rs.response;

                        // The configured reward ids decide which rows appear and in what order.
                        // The response supplies counts through two parallel lists. For example,
                        // Rewards [5, 9] with rewardGid [9] and rewardCount [3] gives {5: 0, 9:
                        // 3}.
                        foreach (var rwid in conf.Rewards)
                        {
                            int cnt = 0;
                            int index = response.rewardGid.FindIndex(r => r == rwid);
                            if (index != -1)
                            {
                                cnt = response.rewardCount[index];
                            }

                            rewards.Add(rwid, cnt);
                        }

                        RefreshRewardList(alloc);
                    }
                }

            });
        }
    }

    public void OnClose()
    {
        App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.AllianceInstanceRewardFrame);
    }

    void RefreshRewardList(bool alloc)
    {
        // Without a template nothing is spawned, and the rewards data stays as it was filled.
        if (null == RewardItem)
        {
            return;
        }

        foreach (var reward in rewards)
        {
            UnityEngine.GameObject go = UnityEngine.Object.Instantiate(RewardItem);
            go.SetActive(true);
            // Setting transform.parent keeps the world transform, so local position and scale are
            // reset to place the row at the grid origin at unit scale.
            go.transform.parent = Grid.transform;
            go.transform.localPosition = UnityEngine.Vector3.zero;
            go.transform.localScale = UnityEngine.Vector3.one;

            go.GetComponent<AllianceInstanceRewardItem>().InitAllianceInstanceRewardItem(reward.Value, reward.Key, alloc);

            Objs.Add(reward.Key, go);
        }

        var grid = Grid.GetComponent<UIGrid>();
        // UIGrid lays out the newly added children on its next update.
        grid.repositionNow = true;
    }

    void Awake()
    {
        // When the XData component is present, its enabled flag and references replace this
        // component's fields.
        XDataAllianceInstanceRewardFrameWrapper xData = this.GetComponent<XDataAllianceInstanceRewardFrameWrapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            Grid = xData.Grid;
            RewardItem = xData.RewardItem;
            Title = xData.Title;
            ViceTitle = xData.ViceTitle;
        }
    }
}
