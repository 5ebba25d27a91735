/*
 * Shows the rewards for one crusade wave. RefreshRewards clears the grid and writes the wave label
 * as wave+1. It then shifts the grid left by the reward count and routes rewards: gold goes to the
 * gold label and every other reward becomes a cloned item that shows its tips when tapped. The
 * grid is laid out last.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using System.Collections.Generic;
using view;
using UnityEngine;

public class CrusadeRewardItem : MonoBehaviour {

    //corresponding wave number
    public UILabel waveNum;
    public UIGrid rewardGrid;
    public UILabel gold;
    public GameObject rewardTemplateItem;

    // Use this for initialization
    void Start() {

    }

    public void RefreshRewards(int wave, List<PBViewReward> rewards) {

        // Old items are removed before new ones are added, so repeated calls do not stack items.
        Radical.DeactivateChildren(rewardGrid.transform);
        NGUITools.DestroyChildren(rewardGrid.transform);

        waveNum.text = string.Format(MultilanguageMgr.GetMutiText("text_954"), (wave + 1).ToString());

        // Passing Count-1 lets one entry be the gold, which has no grid cell.
        ResetGridPosByItemNum(rewards.Count - 1);
        //wave from recourse is zero-based for and server.
        foreach (PBViewReward reward in rewards) {
            // 98000001 = GlobalType.GOLD   
            if (reward.type == (int)GlobalType.Gold) {
                // If no gold reward is present, the label keeps its earlier text.
                gold.text = reward.count.ToString();
            } else {
                AddOneRewardItem(reward);
            }
        }

        rewardGrid.Reposition();
    }


    private void AddOneRewardItem(PBViewReward reward) {
        GameObject go = Instantiate(rewardTemplateItem);
        go.SetActive(true);
        go.transform.parent = rewardGrid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        // The template must carry a LotteryItem, which fills the item's visuals from the reward.
        go.GetComponent<LotteryItem>().RefreshRewardItem(reward);
        go.AddComponent<QuickShowItemInfo>().Init(reward.type, reward.level);
    }

    /// <summary>
    /// Centres the grid by moving it half a cell left for each item past the first; e.g. num 3 with
    /// cellWidth 100 gives x = -100. For num 1 or less the position is left as it was.
    /// </summary>
    void ResetGridPosByItemNum(int num) {
        float gridcellWidth = rewardGrid.cellWidth;
        if (num > 1) {
            float offset = (num - 1) * (gridcellWidth * 0.5f);
            rewardGrid.gameObject.transform.localPosition = new Vector3(-offset,
                                                                        rewardGrid.gameObject.transform.localPosition.y,
                                                                        rewardGrid.gameObject.transform.localPosition.z);
        }
    }

    void Awake() {
        XDataCrusadeRewardItem data = GetComponent<XDataCrusadeRewardItem>();
        if (data != null) {
            enabled = data.enabled;
            waveNum = data.waveNum;
            rewardGrid = data.rewardGrid;
            gold = data.gold;
            rewardTemplateItem = data.rewardTemplateItem;
        }
    }
}
