/*
 * Holds the widgets of a battle report: hero arrays per side, name, level and power-rank labels,
 * reward and message labels, result and avatar sprites, result transforms, favorite and revenge
 * icons, and reward and loss groups. All come from the inspector; Awake binds with
 * CodeUpdateManager.
 */
using UnityEngine;

public class XDataBattleReportFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Hero arrays are sized in the inspector and may differ in length between sides.
    /// </summary>
    public XDataLotteryItem[] HeroesOnLeft;
    public XDataLotteryItem[] HeroesOnRight;
    public UILabel NameLeft;
    public UILabel NameRight;
    public UILabel LevelLeft;
    public UILabel LevelRight;
    public UILabel PowerRankLeft;
    public UILabel PowerRankRight;
    public UILabel GoldLabel;
    public UILabel XPLabel;
    public UILabel ScoreLabel;
    public UILabel MessageLabel;
    /// <summary>
    /// Result sprites and the result transforms below are separate fields, so setting an image does
    /// not move it.
    /// </summary>
    public UISprite ResultIconLeft;
    public UISprite ResultIconRight;
    public UISprite AvatarIconLeft;
    public UISprite AvatarIconRight;
    public GameObject ScorePairObj;
    public Transform ResultLeftTrans;
    public Transform ResultRightTrans;

    public UISprite FavoriteIcon;
    public UISprite RevengeIcon;

    /// <summary>
    /// Gain and loss groups are kept apart; nothing here chooses which one shows.
    /// </summary>
    public GameObject GainRewardGroup;
    public GameObject LostItemGroup;
    public UILabel MojoLabel;

    void Awake()
    {
        // Binding uses the runtime type name, so a subclass would register under its own name.
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
