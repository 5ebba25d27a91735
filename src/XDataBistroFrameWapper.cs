/*
 * Exposes the tavern screen's currency labels, recruit texts, normal and mystery roots, and
 * lottery item slots as Inspector-assigned fields. Its only behavior is registering its GameObject
 * with the CodeUpdateManager singleton in Awake.
 */
using UnityEngine;

public class XDataBistroFrameWapper : MonoBehaviour
{
    public GameObject MoneyLabel;
    public GameObject FirstLottery;
    public UILabel mojoSmall;
    public UILabel mojoMiddle;
    public UILabel mojoTen;
    public UILabel leftTimeSmall;
    public UILabel smallInfo;
    public UILabel middleInfo;
    public UILabel CurrnetRecruitText;
    public UILabel UserGoldLabel;
    public UILabel UserMojoLabel;
    public UILabel LeftNumberToGetHero;
    public UILabel LeftNumberToGetHero2;
    public GameObject heroTavernAdvanceEffect;
    public GameObject NormalRoot;
    public GameObject MysteryRoot;
    /// <summary>
    /// The weekly slot and the daily slots are typed XDataLotteryItem, so the Inspector accepts
    /// only objects carrying that component.
    /// </summary>
    public XDataLotteryItem WeeklyMystery;
    /// <summary>
    /// DayMystery's length comes from the Inspector and may be zero, so code that indexes it needs
    /// its own bounds check.
    /// </summary>
    public XDataLotteryItem[] DayMystery;
    public UILabel MysteryCost;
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
