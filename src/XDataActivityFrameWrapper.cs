/*
 * Holds Inspector references for an activity screen made of several activity panels, most backed
 * by a grid object and an item template. It also holds label and button references for month and
 * life cards, gift packs and a score lottery. Awake registers the GameObject with the
 * CodeUpdateManager singleton under the runtime type name. Four int-keyed dictionaries of
 * GameObjects start empty, and nothing in this class adds to them or reads them.
 */
using System.Collections.Generic;
using UnityEngine;

public class XDataActivityFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        // Awake runs once per component instance and before Start, so this registration precedes
        // this object's Start. Unity calls it when the GameObject is active, even if this
        // component itself is disabled.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject FundActiviy;
    public UnityEngine.GameObject ShopActivity;
    public UnityEngine.GameObject BuySellActivity;
    public UnityEngine.GameObject NoticeActiviy;
    public UnityEngine.GameObject PhoneBillActiviy;
    public UnityEngine.GameObject DiscountActivity;
    public UnityEngine.GameObject ShooterActivity;
    public UnityEngine.GameObject JoinFundBtn;
    public UnityEngine.GameObject LeftTime;
    public UILabel TimeLeft;
    public UILabel MojoActivityName;
    public UILabel MojoActivityDesc;
    public UILabel OtherActivityName;
    public UILabel OtherActivityDesc;
    /// <summary>
    /// Grid and template pairs such as ActivityGrid with ActivityIconItem are plain GameObject
    /// references. Any layout component on them has to be fetched from the object before use.
    /// </summary>
    public UnityEngine.GameObject ActivityGrid;
    public UnityEngine.GameObject ActivityIconItem;
    public UnityEngine.GameObject FundGrid;
    public UnityEngine.GameObject FundItem;
    public UnityEngine.GameObject ShopGrid;
    public UnityEngine.GameObject ActivityShopItem;
    public UnityEngine.GameObject RewardGrid;
    public UnityEngine.GameObject ActivityRewardItem;
    public UnityEngine.GameObject ShooterRewardEffect;
    public UnityEngine.GameObject PhoneGrid;
    public UnityEngine.GameObject ActivityPhoneItem;
    public UnityEngine.GameObject ActiCodeButton;
    public UnityEngine.GameObject NewLevelOrNewLoginActiviy;
    public UnityEngine.GameObject NewAcitvityGrid;
    public UnityEngine.GameObject NewActivityRewardItem;
    public UnityEngine.GameObject MonthCardActivity;
    public UnityEngine.GameObject MonthCardGetBtn;
    public UnityEngine.GameObject LifeCardGetBtn;
    public UILabel MonthCardPrice;
    public UILabel LifeCardPrice;
    public UILabel MonthCardEveryDayReward;
    public UILabel LifeCardEveryDayReward;
    public UILabel MonthCardLeftDays;
    public UILabel LifeCardLeftDays;
    public UnityEngine.GameObject GiftActivity;
    public UnityEngine.GameObject GiftPackGrid;
    public UnityEngine.GameObject GiftPackItem;
    public UnityEngine.GameObject GiftGrid;
    public UnityEngine.GameObject GiftItem;
    public UILabel GiftPackMostBuy;
    public UILabel GiftPackAlreadyBuy;
    public UILabel GiftPackNeedLv;
    public UILabel GiftPackCurLv;
    public UILabel GiftPackOriPrice;
    public UILabel GiftPackCurPrice;
    public UILabel GiftPackName;
    public UILabel GiftPackActivityDesc;
    public UnityEngine.GameObject GiftPackButtonBuy;
    public UnityEngine.GameObject GiftPackButtonCharge;
    public UnityEngine.GameObject MonthCardGroup;
    public UnityEngine.GameObject LifeCardGroup;
    public UnityEngine.GameObject ScoreLotteryActivity;
    public UnityEngine.GameObject ScoreLotteryGrid;
    public UnityEngine.GameObject ScoreLotteryItem;
    public UILabel ScoreLotteryEndTime;
    public UILabel ScoreLotteryEndViewTime;
    public UILabel ScoreLotteryFreeLastTime;
    public UILabel ScoreLotteryScoreOneGet;
    public UILabel ScoreLotteryScoreTenGet;
    public UILabel ScoreLotteryMojoOneCost;
    public UILabel ScoreLotteryMojoTenCost;
    public UILabel ScoreLotteryTotalScore;
    public UnityEngine.GameObject ScoreLotteryExchangeHit;
    /// <summary>
    /// The array length is set in the Inspector. Any fixed index used on it elsewhere needs the
    /// array to be at least that long.
    /// </summary>
    public UIButton[] ScoreLotteryBtn;
    public UnityEngine.GameObject MonthCardHasGot;
    public UnityEngine.GameObject LifeCardHasGot;
    public UnityEngine.GameObject EmailBindingActivity;
    /// <summary>
    /// Field initializers create these dictionaries when the component is constructed, so they are
    /// not null at first. Unity does not serialize Dictionary fields, so entries can only be added
    /// at runtime. Add with an existing key throws ArgumentException, while the indexer replaces
    /// the entry.
    /// </summary>
    public Dictionary<int, UnityEngine.GameObject> ObjActivityIcon = new Dictionary<int, UnityEngine.GameObject>();
    public Dictionary<int, UnityEngine.GameObject> ObjFund = new Dictionary<int, UnityEngine.GameObject>();
    public Dictionary<int, UnityEngine.GameObject> ObjActivityShop = new Dictionary<int, UnityEngine.GameObject>();
    public Dictionary<int, UnityEngine.GameObject> ObjActivityReward = new Dictionary<int, UnityEngine.GameObject>();
}
