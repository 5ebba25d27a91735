/*
 * Drives the hero-tavern recruit screen: Awake copies its scene references from a sibling
 * XDataBistroFrameWapper, and Start shows the normal or mystery root according to
 * BistroFrame.IsMysteryLottery. Start also places an effect on the first hero tavern building and
 * hides that building's indicator, and OnDestroy removes the effect and may restore the indicator.
 * StartCounting fills cost labels and starts one-second InvokeRepeating countdowns for the small
 * and elite recruits. Those countdowns decrement static cooldown fields on DataSysHeroRecruit, so
 * the remaining time is shared state rather than per-instance. RefreshMystery fills the weekly and
 * daily mystery reward slots from the user data system.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using config;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2;

public class BistroFrameWapper : MonoBehaviour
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
    /// <summary>
    /// Instance spawned in Start and destroyed in OnDestroy; it is null until Start runs with an
    /// effect prefab assigned.
    /// </summary>
    GameObject heroTavernAdvanceEffectGo;
    /// <summary>
    /// Tavern building's indicator, hidden while this frame exists and reshown in OnDestroy.
    /// </summary>
    GameObject buildingIndicatorObj;

    public GameObject NormalRoot;
    public GameObject MysteryRoot;

    public UILabel MysteryCost;

    public LotteryItem WeeklyMystery;
    public LotteryItem[] DayMystery;

    /// <summary>
    /// Source of every reference copied by CopyField; a non-null value is how Awake and
    /// RefreshMystery tell that the copy already happened.
    /// </summary>
    public XDataBistroFrameWapper baseType;
    void OnDestroy()
    {
        if (heroTavernAdvanceEffectGo != null)
        {
            Destroy(heroTavernAdvanceEffectGo);
        }

        // The indicator comes back only if the indicator manager still flags the hero tavern, so a
        // cleared flag leaves it hidden.
        if (buildingIndicatorObj != null && App.Game.IndicatorMgr.GetBuildingFlag(GlobalType.HeroTavern))
        {
            buildingIndicatorObj.SetActive(true);
        }
    }
    void Start()
    {
        NormalRoot.SetActive(!BistroFrame.IsMysteryLottery);
        MysteryRoot.SetActive(BistroFrame.IsMysteryLottery);

        // Only one effect instance is made per component, even if Start were reached again.
        if (heroTavernAdvanceEffect != null && heroTavernAdvanceEffectGo == null)
        {
            LogicObj tavernObj = App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.HeroTavern);
            // Takes the first IndicatorButton found under the tavern, including inactive children.
            IndicatorButton indicatorButton = tavernObj.Go.transform.GetComponentsInChildren<IndicatorButton>(true)[0];

            if (indicatorButton != null)
            {
                buildingIndicatorObj = indicatorButton.gameObject;
                buildingIndicatorObj.SetActive(false);
            }

            heroTavernAdvanceEffectGo = Instantiate(heroTavernAdvanceEffect);
            heroTavernAdvanceEffectGo.transform.position = new Vector3(tavernObj.Go.transform.position.x,
                                                                        tavernObj.Go.transform.position.y,
                                                                        tavernObj.Go.transform.position.z);
            // Assigning transform.parent keeps the world position set just above, so the effect
            // stays on the tavern and follows it.
            heroTavernAdvanceEffectGo.transform.parent = tavernObj.Go.transform;
        }
    }

    void RefreshMystery()
    {
        if (baseType == null)
        {
            CopyField();
        }

        UpdateResourceUIValue();

        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        // The weekly slot reuses the QuickItemInfo that CopyField ensured exists.
        WeeklyMystery.RefreshRewardItem(userData.MysteryConfs.weeklyReward);
        QuickItemInfo QuickInfo = WeeklyMystery.gameObject.GetComponent<QuickItemInfo>();
        // Heroes pass their soul fragment's bornStar as the last argument, found through the
        // warrior conf's sfId; other reward types pass 0.
        if (GlobalTypeExtension.IsHero((GlobalType)userData.MysteryConfs.weeklyReward.type))
        {
            PBWarriorItemConf confs = App.Game.ConfigureMgr.GetWarriorConf(userData.MysteryConfs.weeklyReward.type);
            PBSoulFragmentConf nextconfs = App.Game.ConfigureMgr.GetSoulConf(confs.sfId);
            QuickInfo.Init(userData.MysteryConfs.weeklyReward.type,
                           userData.MysteryConfs.weeklyReward.level,
                           false,
                           0,
                           nextconfs.bornStar);
        }
        else
        {
            QuickInfo.Init(userData.MysteryConfs.weeklyReward.type,
                           userData.MysteryConfs.weeklyReward.level,
                           false,
                           0,
                           0);
        }

        // At most three daily slots are filled, and fewer if the user data lists fewer rewards;
        // DayMystery needs at least that many entries.
        for (int count = 0; count < userData.MysteryConfs.dailyReward.Count && count < 3; count++)
        {
            DayMystery[count].RefreshRewardItem(userData.MysteryConfs.dailyReward[count]);
            // Unlike the weekly slot, a new QuickItemInfo is added to each daily item on every
            // call.
            DayMystery[count].gameObject.AddComponent<QuickItemInfo>().Init(userData.MysteryConfs.dailyReward[count].type,
                    userData.MysteryConfs.dailyReward[count].level,
                    false,
                    0,
                    0);
        }

        MysteryCost.text = App.Game.ConfigureMgr.Cfg.globalConf.mysterySummonMojo.ToString();
    }

    void UpdateResourceUIValue()
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        UserGoldLabel.text = userData.ViewUser.gold.ToString();
        UserMojoLabel.text = userData.ViewUser.mojo.ToString();
    }

    void SetUserMoney(int num)
    {
        if (null == MoneyLabel)
        {
            return;
        }

        UILabel label = MoneyLabel.GetComponent<UILabel>();
        label.text = num.ToString();
    }

    void RefreshUI()
    {
        PBTavernConf smallTavernConfInfo = App.Game.ConfigureMgr.GetTavernConf(0);
        mojoSmall.text = smallTavernConfInfo.cost.count.ToString();

        PBTavernConf middleTavernConfInfo = App.Game.ConfigureMgr.GetTavernConf(1);
        mojoMiddle.text = middleTavernConfInfo.cost.count.ToString();
        mojoTen.text = middleTavernConfInfo.tenCost.count.ToString();


        // Counts elite recruits left until the next guaranteed hero in a cycle of ten, e.g.
        // ElitRecuritNum 7 gives (6 % 10) = 6 and shows 4, and 10 gives 9 and shows 1. At 0 the C#
        // remainder is -1, giving 11.
        int leftNumber = (DataSysHeroRecruit.ElitRecuritNum - 1) % 10;
        leftNumber = 10 - leftNumber;
        LeftNumberToGetHero.text = string.Format(MultilanguageMgr.GetMutiText("text_296"),
                                                leftNumber);
        LeftNumberToGetHero2.text = string.Format(MultilanguageMgr.GetMutiText("text_296"),
                                                 leftNumber);
    }

    /// <summary>
    /// Calls RefreshUI first so the cost labels are set before a countdown tick may overwrite them
    /// with the free-recruit text.
    /// </summary>
    void StartCounting()
    {
        RefreshUI();

        UpdateResourceUIValue();

        //小招募计算时间
        PBTavernConf smallTavernConfInfo = App.Game.ConfigureMgr.GetTavernConf(0);
        // When the daily limit is reached no countdown runs, and smallInfo shows the limit text
        // instead of a timer.
        if (DataSysHeroRecruit.DailyCustomRecuritNum >= smallTavernConfInfo.maxDailyCount)
        {
            StopCDSamllRecruit();
            smallInfo.text = string.Format(MultilanguageMgr.GetMutiText("text_293"));
        }
        else
        {
            StartCDSamllRecruit();
        }

        int leftNumber = smallTavernConfInfo.maxDailyCount - DataSysHeroRecruit.DailyCustomRecuritNum;
        leftTimeSmall.text = string.Empty;

        //高级招募计算时间
        PBTavernConf middleTavernConfInfo = App.Game.ConfigureMgr.GetTavernConf(1);
        // This compares with ">=" like the small recruit check, so the elite timer stops once the
        // daily count reaches the limit.
        if (DataSysHeroRecruit.DailyElitRecuritNum >= middleTavernConfInfo.maxDailyCount)
        {
            StopCDMiddleRecruit();
            middleInfo.text = string.Format(MultilanguageMgr.GetMutiText("text_293"));
        }
        else
        {
            StartCDMiddleRecruit();
        }
    }

    void StopCounting()
    {
        StopCDSamllRecruit();
        StopCDMiddleRecruit();
    }

    /// <summary>
    /// Cancelling by method name stops only the matching InvokeRepeating, so the two timers run
    /// independently.
    /// </summary>
    void StopCDSamllRecruit()
    {
        CancelInvoke("MinusOneSecond_SmallRecruit");
    }
    void StopCDMiddleRecruit()
    {
        CancelInvoke("MinusOneSecond_MiddleRecruit");
    }

    void StartCDSamllRecruit()
    {
        // Cancelling first keeps repeated starts from stacking two timers that would each
        // decrement the shared cooldown.
        CancelInvoke("MinusOneSecond_SmallRecruit");
        // 小驻足，初始是立即开始执行，之后CD为1秒，第三个参数跟CD时间一样就可以了
        InvokeRepeating("MinusOneSecond_SmallRecruit", 0.01f,
                        1f);
    }

    void StartCDMiddleRecruit()
    {
        CancelInvoke("MinusOneSecond_MiddleRecruit");
        // 高辙驻足，初始是立即开始执行，之后CD为1秒，第三个参数跟CD时间一样就可以了
        InvokeRepeating("MinusOneSecond_MiddleRecruit", 0.01f,
                        1f);
    }

    /// <summary>
    /// Called by name through InvokeRepeating, so renaming it also means changing the strings in
    /// StartCDSamllRecruit and StopCDSamllRecruit.
    /// </summary>
    void MinusOneSecond_SmallRecruit()
    {
        // At zero the timer stops and the daily limit is checked again, since the recruit may be
        // unavailable even with no cooldown left.
        if (DataSysHeroRecruit.smallRecruitCDLeftSeconds <= 0)
        {
            CancelInvoke("MinusOneSecond_SmallRecruit");

            PBTavernConf smallTavernConfInfo = App.Game.ConfigureMgr.GetTavernConf(0);
            if (DataSysHeroRecruit.DailyCustomRecuritNum >= smallTavernConfInfo.maxDailyCount)
            {
                StopCDSamllRecruit();
                smallInfo.text = string.Format(MultilanguageMgr.GetMutiText("text_293"));
            }
            else
            {
                // Shows remaining free recruits over the daily maximum, e.g. max 5 with 2 used
                // gives "3/5", clamped so it never shows a negative count.
                int left = smallTavernConfInfo.maxDailyCount - DataSysHeroRecruit.DailyCustomRecuritNum;
                smallInfo.text = string.Format(MultilanguageMgr.GetMutiText("text_294")) +
                    (left > 0 ? left : 0) + "/" + smallTavernConfInfo.maxDailyCount;
                mojoSmall.text = MultilanguageMgr.GetMutiText("Recruit_free");
            }
        }
        else
        {
            // Decrements before displaying, so a cooldown of 5 shows 4 on the first tick about
            // 0.01 seconds after start.
            DataSysHeroRecruit.smallRecruitCDLeftSeconds--;
            smallInfo.text = string.Format(MultilanguageMgr.GetMutiText("text_1007"),
                                UIUtils.ParseTime(DataSysHeroRecruit.smallRecruitCDLeftSeconds));
        }
    }

    /// <summary>
    /// Also called by name through InvokeRepeating; the elite countdown has no daily-limit recheck
    /// when it reaches zero.
    /// </summary>
    void MinusOneSecond_MiddleRecruit()
    {
        if (DataSysHeroRecruit.middleRecruitCDLeftSeconds <= 0)
        {
            CancelInvoke("MinusOneSecond_MiddleRecruit");

            // At zero the elite label shows text_295 with the count fixed at 1, and the cost label
            // turns to the free-recruit text.
            middleInfo.text = string.Format(MultilanguageMgr.GetMutiText("text_295"), 1);
            mojoMiddle.text = MultilanguageMgr.GetMutiText("Recruit_free");
        }
        else
        {
            DataSysHeroRecruit.middleRecruitCDLeftSeconds--;
            middleInfo.text = string.Format(MultilanguageMgr.GetMutiText("text_1007"),
                                UIUtils.ParseTime(DataSysHeroRecruit.middleRecruitCDLeftSeconds));
        }
    }

    /// <summary>
    /// Formats seconds as hh:mm:ss, e.g. 3725 gives "01:02:05"; the hours also wrap at 60 because
    /// of the final % 60.
    /// </summary>
    string ParseTime(int second)
    {
        int minute, hour, val;
        val = 0;
        hour = 0;
        minute = 0;

        val = second % 60;
        minute = second / 60 % 60;
        hour = second / (60 * 60) % 60;

        return hour.ToString("d2") + ":" + minute.ToString("d2") + ":" + val.ToString("d2");
    }

    public void OnInfoBtn()
    {
        // The help text is passed through DecodeSlashChar before being shown, with an empty second
        // argument.
        DescriptionDialogFrame.Instance.ShowDescriptionDialog(MultilanguageMgr.GetMutiText("text_1310").DecodeSlashChar(), string.Empty);
    }

    /// <summary>
    /// Copies the serialized references from the sibling XDataBistroFrameWapper into this
    /// component, including its enabled state; if that component is absent nothing is copied and
    /// baseType stays null.
    /// </summary>
    void CopyField()
    {
        baseType = this.GetComponent<XDataBistroFrameWapper>();
        if (baseType != null)
        {
            enabled = baseType.enabled;
            MoneyLabel = baseType.MoneyLabel;
            FirstLottery = baseType.FirstLottery;
            mojoSmall = baseType.mojoSmall;
            mojoMiddle = baseType.mojoMiddle;
            mojoTen = baseType.mojoTen;
            leftTimeSmall = baseType.leftTimeSmall;
            smallInfo = baseType.smallInfo;
            middleInfo = baseType.middleInfo;
            CurrnetRecruitText = baseType.CurrnetRecruitText;
            UserGoldLabel = baseType.UserGoldLabel;
            UserMojoLabel = baseType.UserMojoLabel;
            LeftNumberToGetHero = baseType.LeftNumberToGetHero;
            LeftNumberToGetHero2 = baseType.LeftNumberToGetHero2;
            heroTavernAdvanceEffect = baseType.heroTavernAdvanceEffect;
            NormalRoot = baseType.NormalRoot;
            MysteryRoot = baseType.MysteryRoot;
            // Each mystery slot must be a LotteryItem on the referenced object, so an existing one
            // is reused and otherwise one is added.
            if (baseType.WeeklyMystery !=null)
            {
                WeeklyMystery = baseType.WeeklyMystery.gameObject.GetComponent<LotteryItem>();
            }
            if (WeeklyMystery == null)
            {
                WeeklyMystery = baseType.WeeklyMystery.gameObject.AddComponent<LotteryItem>();
            }
            WeeklyMystery.gameObject.EnsureComponent<QuickItemInfo>();
            // A new array is built with the same length as the source, so later writes do not
            // change baseType.DayMystery.
            DayMystery = new LotteryItem[baseType.DayMystery.Length];
            for (int i =0;i<baseType.DayMystery.Length;i++)
            {
                if (baseType.DayMystery[i] !=null)
                {
                    DayMystery[i] = baseType.DayMystery[i].gameObject.GetComponent<LotteryItem>();
                }
                if (DayMystery[i] == null)
                {
                    DayMystery[i] = baseType.DayMystery[i].gameObject.AddComponent<LotteryItem>();
                }
            }
            MysteryCost = baseType.MysteryCost;
        }
    }
    void Awake()
    {
        // Copying in Awake gives Start and later calls their references before they first use
        // them.
        if (baseType == null)
        {
            CopyField();
        }
    }
}
