/*
 * Holds the crusade result frame's title labels, reborn hero name, several grids, reward and buff
 * templates, background and content objects, and button label. In Awake it registers with the
 * CodeUpdateManager singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;


public class XDataCrusadeResultFrameWrapper : MonoBehaviour
{
    #region Components
    public UILabel LabelTitle;
    public UILabel LabelTitleShadow;
    public UILabel ReboneHeroName;
    public UIGrid Grid;
    public UIGrid BuffGrid;
    /// <summary>
    /// RewardItem is typed XDataChestRewardItem, so only an object carrying that component can be
    /// assigned. Grid and rewardGrid are two distinct UIGrid fields.
    /// </summary>
    public XDataChestRewardItem RewardItem;
    public GameObject BuffItem;
    public UISprite BgSprite;
    public GameObject PanelContent;
    public Transform ItemGroupTrans;
    public UIGrid rewardGrid;
    public UILabel ButtonLabel;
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
