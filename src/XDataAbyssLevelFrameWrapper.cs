/*
 * Holds references for an abyss level detail panel, such as rank star sprites, a panel tween,
 * avatar and drop item templates with their grids, and record labels. Awake registers with the
 * CodeUpdateManager singleton, and the three handlers are empty.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAbyssLevelFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public void OnCloseBtn()
    {
    }

    public void OnRecordBtn()
    {
    }

    public void OnFightBtn()
    {
    }

    public UILabel TitleLabel;
    /// <summary>
    /// Unity serializes this array, so its length comes from the Inspector. No code here fixes how
    /// many stars it holds.
    /// </summary>
    public UISprite[] RankStars;
    public UILabel DescLabel;
    public TweenPosition PanelTween;
    public XDataAdventureHeroAvatar XHeroAvatar;
    public UIGrid OpponentGrid;
    public XDataAbyssDropItem XDropItem;
    public UIGrid DropItemGrid;
    public UILabel GoldLabel;
    public UILabel PersonalRecordTimeLabel;
    public UILabel RecordNameLabel;
    public UILabel RecordAllianceLabel;
    public UILabel RecordTimeLabel;
    public UISprite RecordAvatar;
    public UnityEngine.GameObject ZoneRecordGroupObj;
}
