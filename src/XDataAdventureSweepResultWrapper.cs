/*
 * Holds references for a sweep result panel: round and reward templates, a scroll view, a bonus
 * grid and two tweeners. Awake registers with the CodeUpdateManager singleton.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAdventureSweepResultWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    /// <summary>
    /// Unity does not serialize const fields, so this value cannot be changed in the Inspector and
    /// is fixed at compile time.
    /// </summary>
    public const float SweepItemAnimationDelay = 0.15f;
    public XDataAdventureSweepRound SweepRoundItem;
    public UnityEngine.GameObject BonusRewardObj;
    public UIScrollView ScrollView;
    public UIGrid BonusRewardGrid;
    public XDataAdventureSweepRewardItem RewardItem;
    public UITweener BonusTitleTweener;
    public UITweener FinishIndicatorTweener;
}
