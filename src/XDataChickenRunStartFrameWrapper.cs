/*
 * Holds the chicken run start frame's reward grid and template, count and cost labels, highlight
 * masks, and time and loot-count labels. It binds to the CodeUpdateManager singleton in Awake.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;

public class XDataChickenRunStartFrameWrapper : MonoBehaviour
{
    #region Components
    public UIGrid RewardGrid;
    public GameObject RewardItem;
    public UILabel LeftCount;
    public UILabel CostMojo;
    /// <summary>
    /// HighlightMask's size is set in the Inspector, so any index used with it must stay below that
    /// length.
    /// </summary>
    public GameObject[] HighlightMask;
    public UILabel OpenTimeDesc;
    public UILabel LeftLootCount;
    #endregion
    #region MonoBehaviour
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {
    }
    #endregion
}
