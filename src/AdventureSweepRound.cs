/*
 * Renders one round of a sweep's results as a cell, with a title, gold and XP labels and a grid of
 * reward items that fade in one after another. SetData appends the round's rewards and records the
 * round number and how many items earlier rounds showed, then RefreshUI rebuilds the grid from the
 * RewardItemObj template. Gold and XP rewards go to header labels, and other rewards become
 * AdventureSweepRewardItem instances. Fade delays add up across rounds, so later rounds animate
 * after earlier ones. Height sizes the cell from the reward count and moves the bottom background
 * to fit.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using UnityEngine;
using view;

/// <summary>
/// The cell component of the list of AdventureSweepingBlock.
/// </summary>
public class AdventureSweepRound : MonoBehaviour
{
    public const float HeaderHeight = 100f;
    public const float BottomBackgroundOffset = 120f;

    public const float SweepRoundDelay = 0.5f;

    public UILabel TitleLabel;
    public UILabel EXLabel;
    public UILabel GoldLabel;
    public GameObject RewardItemObj;
    public UIGrid Grid;

    public Transform BottomBackgroundTrans;

    public UITweener HeaderTweener;

    public GameObject NoRewardIndicatorObj;

    /// <summary>
    /// The N-th round of the sweeping.
    /// </summary>
    private int roundNumber;
    /// <summary>
    /// Number of items shown by previous rounds, used to push this round's fade delays after
    /// theirs.
    /// </summary>
    private int preRoundItemCount;

    private readonly List<PBViewReward> sweepReward = new List<PBViewReward>();

    public float Height
    {
        get
        {
            // Rounds up the row count with integer math and counts every reward, including gold
            // and XP. For example, 7 rewards at 4 per line gives (7+3)/4 = 2 rows, and with a
            // cellHeight of 100 the height is 2*100+100 = 300.
            var row = (sweepReward.Count + Grid.maxPerLine - 1) / Grid.maxPerLine;
            return row*Grid.cellHeight + HeaderHeight;
        }
    }
    
    /// <summary>
    /// Fills the grid with count blank copies of the template, without reward data, and asks the
    /// grid to lay them out.
    /// </summary>
    public void GenerateMockupItems (int count)
    {
        for (var i= 0; i < count; ++i)
        {
            var itemObj = Instantiate(RewardItemObj);
            itemObj.gameObject.SetActive (true);
            itemObj.transform.parent = Grid.transform;
            itemObj.transform.ResetLocalTRS ();
        }
        Grid.repositionNow = true;
    }

    private void RefreshUI()
    {
        TitleLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_480"), roundNumber);

        // Remove all previous rewards.
        Grid.gameObject.RemoveAllChildren();

        // Check whether have reward
        NoRewardIndicatorObj.SetActive (sweepReward.Count < 2);

        var hasEx = false;
        // Generate reward items
        for (var i = 0; i < sweepReward.Count; ++i)
        {
            var reward = sweepReward[i];

            // Gold and XP only update their labels and skip item creation. The loop index i still
            // advances for them, which affects the delay calculation below.
            if (reward.type == (int)GlobalType.Gold)
            {
                GoldLabel.text = reward.count.ToString();
                continue;
            }

            if (sweepReward [i].type == (int) GlobalType.PlayerXP)
            {
                EXLabel.text = reward.count.ToString ();
                hasEx = true;
                continue;
            }

            var item = Instantiate(RewardItemObj);
            item.gameObject.SetActive(true);
            item.transform.parent = Grid.transform;
            item.transform.ResetLocalTRS(); 

            item.GetComponent<AdventureSweepRewardItem>().SetData(reward);
            // Special settings for TweenAlpha

            item.GetComponent<UISprite>().alpha = 0;
            // Staggers each item by 0.15 s plus half a second per earlier round. For example, i =
            // 2 with 5 earlier items in round 2 waits (2+5+1)*0.15 + 1*0.5 = 1.7 s.
            item.GetComponent<UITweener>().delay = (i + preRoundItemCount +1) * 0.15f + (roundNumber - 1) * SweepRoundDelay;
            item.GetComponent<UITweener>().PlayForward();
        }

        if (!hasEx)
        {
            // With no XP reward, the gold group moves into the XP group's position, and the XP
            // group is then hidden.
            GoldLabel.transform.parent.gameObject.transform.localPosition = EXLabel.transform.parent.transform.localPosition;
        }
        EXLabel.parent.gameObject.SetActive (hasEx);


        HeaderTweener.GetComponent<UISprite>().alpha = 0;
        // The header uses the same formula without the +1 step, so it fades in 0.15 s before this
        // round's first item; round 1 with no earlier items starts at once.
        HeaderTweener.delay = preRoundItemCount * 0.15f + (roundNumber-1) * SweepRoundDelay;
        HeaderTweener.PlayForward();

        Grid.repositionNow = true;
        // Places the bottom background at 120 minus the cell height; for example, a height of 300
        // puts it at y = -180.
        BottomBackgroundTrans.localPosition = new Vector3(0, BottomBackgroundOffset - Height, 0);
    }

    public void SetData(List<PBViewReward> sweepReward, int roundNumber, int preRoundItemCount)
    {
        // Rewards are appended to the existing list, so calling SetData again adds to the previous
        // round's rewards rather than replacing them.
        this.sweepReward.AddRange(sweepReward);
        this.roundNumber = roundNumber;
        this.preRoundItemCount = preRoundItemCount;

        RefreshUI();
    }

    private void Awake()
    {
        var baseType = GetComponent<XDataAdventureSweepRound>();
        if (baseType != null)
        {
            enabled = baseType.enabled;
            TitleLabel = baseType.TitleLabel;
            EXLabel = baseType.EXLabel;
            GoldLabel = baseType.GoldLabel;
            RewardItemObj = baseType.RewardItemObj;
            Grid = baseType.Grid;
            BottomBackgroundTrans = baseType.BottomBackgroundTrans;
            HeaderTweener = baseType.HeaderTweener;
            NoRewardIndicatorObj = baseType.NoRewardIndicatorObj;
        }
    }
}
