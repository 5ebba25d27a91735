/*
 * Drives a tabbed NGUI activity panel: a row of activity icons built from the user's activity
 * configurations, and one content page per activity type that is rebuilt whenever an icon is
 * picked. Awake copies every scene reference from an XDataActivityFrameWrapper on the same
 * GameObject. InitActivityIcon then builds the icons and selects one, and OnClkActivityIcon stores
 * that type and calls Refresh. Refresh hides all pages, cancels the score-lottery timer and
 * dispatches to a per-type Init method. Each Init method reads configuration and user progress
 * from the DS_USER data system, works out a state for each reward rule, and instantiates prefab
 * rows into grids. The rows are tracked in dictionaries so the matching Clear method can destroy
 * them before the next build.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using App = LittleEmpire2.App;
using GameLogic = LittleEmpire2.GameLogic;
using Base = LittleEmpire2.Base;
using userconfigs;
using LittleEmpire2.GameLogic.UI.Utils;
using view;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.Base.InfiniteList;

public class ActivityFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Declared here but not read by any member of this class.
    /// </summary>
    enum OtherActivityType
    {
        LoginType = 1,
        NewLevelType = 2,   
    }
    public GameObject FundActiviy;
    public GameObject ShopActivity;
    public GameObject BuySellActivity;
    public GameObject NoticeActiviy;
    public GameObject PhoneBillActiviy;

    public GameObject JoinFundBtn;

    public GameObject LeftTime;
    public UILabel TimeLeft;
    public UILabel MojoActivityName;
    public UILabel MojoActivityDesc;

    public UILabel OtherActivityName;
    public UILabel OtherActivityDesc;

    public GameObject ActivityGrid;
    public GameObject ActivityIconItem;
    /// <summary>
    /// Icon rows keyed by activity type. After Awake this is the same dictionary instance as the
    /// one on XDataActivityFrameWrapper, so clearing or adding here changes both.
    /// </summary>
    public Dictionary<int, GameObject> ObjActivityIcon = new Dictionary<int, GameObject>();
    

    public GameObject FundGrid;
    public GameObject FundItem;
    public Dictionary<int, GameObject> ObjFund = new Dictionary<int, GameObject>();

    public GameObject ShopGrid;
    public GameObject ActivityShopItem;
    public Dictionary<int, GameObject> ObjActivityShop = new Dictionary<int, GameObject>();

    public GameObject RewardGrid;
    public GameObject ActivityRewardItem;
    public Dictionary<int, GameObject> ObjActivityReward = new Dictionary<int, GameObject>();


    public GameObject PhoneGrid;
    public GameObject ActivityPhoneItem;
    public GameObject ActiCodeButton;
    public Dictionary<int, GameObject> ObjActivityPhone = new Dictionary<int, GameObject>();


    /// <summary>
    /// Source of all scene references. Awake copies them into the fields above, so these fields
    /// only hold valid objects when that component is present.
    /// </summary>
    public XDataActivityFrameWrapper BaseType;
    /// <summary>
    /// Type of the page currently shown. Zero means none, and OnClkActivityIcon treats zero as
    /// "ignore", so it can never be selected.
    /// </summary>
    int CurActivityType = 0;
    long EndLeftTime = 0;
    public GameObject NewLevelOrNewLoginActiviy;
    public GameObject NewAcitvityGrid;
    public GameObject NewActivityRewardItem;
    public GameObject MonthCardActivity;

    public GameObject MonthCardGetBtn;
    public GameObject LifeCardGetBtn;
    public UILabel MonthCardPrice;
    public UILabel LifeCardPrice;
    public UILabel MonthCardEveryDayReward;
    public UILabel LifeCardEveryDayReward;
    public UILabel MonthCardLeftDays;
    public UILabel LifeCardLeftDays;

    public GameObject GiftActivity;
    public GameObject GiftPackGrid;
    public GameObject GiftPackItem;
    public GameObject GiftGrid;
    public GameObject GiftItem;

    public UILabel GiftPackMostBuy;
    public UILabel GiftPackAlreadyBuy;
    public UILabel GiftPackNeedLv;
    public UILabel GiftPackCurLv;
    public UILabel GiftPackOriPrice;
    public UILabel GiftPackCurPrice;
    public UILabel GiftPackName;
    public GameObject GiftPackButtonBuy;
    public GameObject GiftPackButtonCharge;
    public UILabel GiftPackActivityDesc;

    public GameObject MonthCardGroup;
    public GameObject LifeCardGroup;

    public GameObject MonthCardHasGot;
    public GameObject LifeCardHasGot;

    public GameObject ScoreLotteryActivity;
    public GameObject ScoreLotteryGrid;
    public GameObject ScoreLotteryItem;
    public UILabel ScoreLotteryEndTime;
    public UILabel ScoreLotteryEndViewTime;
    public UILabel ScoreLotteryFreeLastTime;
    public UILabel ScoreLotteryScoreOneGet;
    public UILabel ScoreLotteryScoreTenGet;
    public UILabel ScoreLotteryMojoOneCost;
    public UILabel ScoreLotteryMojoTenCost;
    public UILabel ScoreLotteryTotalScore;
    public GameObject ScoreLotteryExchangeHit;
    public UIButton[] ScoreLotteryBtn;
    GameObject ShooterIndicator;
    

    public Dictionary<int, GameObject> ObjGiftPacks = new Dictionary<int, GameObject>();
    public Dictionary<int, GameObject> ObjGifts = new Dictionary<int, GameObject>();

    /// <summary>
    /// Scrolling list used by the new-login and new-level reward page. It is fetched in OnEnable
    /// and again lazily in InitActivityRewardFrame in case it is still null.
    /// </summary>
    InfiniteListPopulator listPopulator;
    /// <summary>
    /// Both end times hold the configuration's end timestamps in milliseconds and are compared
    /// against the current time through GetLeftTimeL.
    /// </summary>
    long ScoreLotteryEndTimeInt;
    long ScoreLotteryEndViewTimeInt;
    /// <summary>
    /// Seconds until the next free score-lottery draw. Zero means the draw is free now; the
    /// countdown never takes it below zero.
    /// </summary>
    int ScoreLotteryFreeLastTimeInt;

    public GameObject EmailBindingActivity;

    /// <summary>
    /// Position of the rule being processed in InitActivityRewardFrame's loop. The Set*RewardItem
    /// methods read it to record Offset and OffsetNotGet.
    /// </summary>
    int Index = 0;
    /// <summary>
    /// Purchase verdict for the selected gift package, using the codes documented on
    /// GetBuyGiftPackageFlag. UpdateGiftPackageInfo recomputes it and OnBuyGiftPackage branches on
    /// it.
    /// </summary>
    int CanBuyGiftPackage = 0;
    /// <summary>
    /// Rule of the gift package last shown by UpdateGiftPackageItems. OnBuyGiftPackage buys this
    /// rule, and a rebuild with ByCurSel reselects it.
    /// </summary>
    PBActivityRuleConf CurPackageRConf = null;

    public static ActivityFrameWrapper ActiveInstance
    {
        get;
        private set;
    }

    /// <summary>
    /// OnEnable runs after Awake, so NewLevelOrNewLoginActiviy has already been copied from
    /// BaseType when this lookup happens.
    /// </summary>
    void OnEnable()
    {
        listPopulator = NewLevelOrNewLoginActiviy.GetComponentInChildren<InfiniteListPopulator>();
    }

    /// <summary>
    /// Subscribes to user data changes so the icon indicator keyed 1100 follows the data. OnDestroy
    /// removes the same handler.
    /// </summary>
    void Start()
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        userData.Change += OnDataChange;
    }

    /// <summary>
    /// Unsubscribes so the data system stops calling into a destroyed component. The null check
    /// covers a data system that is already gone at teardown.
    /// </summary>
    void OnDestroy()
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (userData != null)
            userData.Change -= OnDataChange;
    }

    /// <summary>
    /// Only the icon stored under key 1100 is touched. If that icon or its ActivityIconItem
    /// indicator is missing, nothing happens.
    /// </summary>
    void OnDataChange(DataSysUser userData) 
    {
        GameObject shooterBtnObj = null;
        if (ObjActivityIcon != null && ObjActivityIcon.TryGetValue(1100, out shooterBtnObj))
        {
            ActivityIconItem aii = shooterBtnObj.GetComponent<ActivityIconItem>();

            if (aii != null && aii.Indicator != null) 
            {
                aii.Indicator.SetActive(GameLogicUtil.GetShooterIndicator());
            }
        }
    }
    
    /// <summary>
    /// Postpones the panel refresh by 0.1 seconds so the list populated in the same call can lay
    /// itself out first. After that, InvalidatePanelImpl marks the enclosing UIPanel dirty.
    /// </summary>
    void InvalidatePanel()
    {
        Invoke("InvalidatePanelImpl", 0.1f);
    }
    
    /// <summary>
    /// Assumes the parent of NewAcitvityGrid carries a UIPanel; GetComponent would return null
    /// otherwise.
    /// </summary>
    void InvalidatePanelImpl() 
    {
        NewAcitvityGrid.transform.parent.gameObject.GetComponent<UIPanel>().SetDirty();
    }
    
    public Dictionary<long, GameObject> Objs = new Dictionary<long, GameObject>();

    /// <summary>
    /// Destroys every object tracked in Objs and empties the dictionary. Returns at once when there
    /// is nothing to destroy.
    /// </summary>
    void ClearRewardList()
    {
        if (Objs.Count == 0)
        {
            return;
        }
        foreach (GameObject o in Objs.Values)
        {
            UnityEngine.Object.Destroy(o);
        }
        Objs.Clear();
    }

    /// <summary>
    /// Offset is the list index of the first reward the player can collect now, and OffsetNotGet is
    /// the index of the last one already collected. Both start at -1 for "none".
    /// InitActivityRewardFrame falls back to OffsetNotGet when nothing is collectable and hands the
    /// result to the list as its start position.
    /// </summary>
    private int Offset = -1;
    private int OffsetNotGet = -1;
    /// <summary>
    /// Builds the score-lottery page. The rules of the configuration for Type are sorted by value1:
    /// "1" sets costs and score yields and loads the rank list, "2" fills IntegralShopUIFrame's
    /// rules, and "3" fills IntegralInfoUIFrame's rules. End times come from the configuration
    /// under key 1050 whatever Type is. The player's EXCHANGE_POINT_LIST progress then sets the
    /// score, the exchange hint and the free-draw timer.
    /// </summary>
    void InitActivityScoreExchangeFrame(int Type)
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf Conf = userData.GetActivityConf(Type);
        if (Conf == null)
        {
            Logger.Log("Conf == null" + Type);
            return;
        }
        // End and view end times are always read from this configuration, so Conf_2 must exist
        // whenever this page is opened.
        PBActivityConf Conf_2 = userData.GetActivityConf(1050);

        List<PBActivityRuleConf> leftRules = new List<PBActivityRuleConf>();
        // The shop rule list is shared with IntegralShopUIFrame and is cleared before refilling,
        // so repeated refreshes do not stack duplicate rules.
        IntegralShopUIFrame.Instance.rules.Clear();
        foreach (PBActivityRuleConf rConf in Conf.rules)
        {

            // Rules are only sorted when the configuration's own type is 1050. For any other type
            // the three target lists stay empty.
            if (Conf.type == 1050)
            {
                if (rConf.value1 == "1")
                {
                    InitScoreExchangeRankList(rConf.activityId);

                    // For ScoreLottery
                    ScoreLotteryScoreOneGet.text = rConf.value3 + MultilanguageMgr.GetMutiText("text_880");
                    // The ten-draw score is ten times the one-draw score in value3. For example,
                    // value3 "15" gives 15 and 150 in front of the localized suffix. value5 is the
                    // single-draw cost and value4 the ten-draw cost; int.Parse throws if any of
                    // them is not a whole number.
                    ScoreLotteryScoreTenGet.text = (int.Parse(rConf.value3) * 10).ToString() + MultilanguageMgr.GetMutiText("text_880");
                    ActivityFrame.Instance.ScoreLotteryOneRecruitRewardScore = int.Parse(rConf.value3);
                    ActivityFrame.Instance.ScoreLotteryTenRecruitRewardScore = int.Parse(rConf.value3) * 10;
                    ActivityFrame.Instance.ScoreLotteryOneRecruitCost = int.Parse(rConf.value5);
                    ActivityFrame.Instance.ScoreLotteryTenRecruitCost = int.Parse(rConf.value4);
                    ScoreLotteryMojoOneCost.text = rConf.value5;
                    ScoreLotteryMojoTenCost.text = rConf.value4;
                }
                else if (rConf.value1 == "2")
                {
                    IntegralShopUIFrame.Instance.rules.Add(rConf);
                }
                else if (rConf.value1.Equals("3"))
                {
                    leftRules.Add(rConf);
                }
            }

        }
        // Copies the collected value1 "3" rules into IntegralInfoUIFrame only after the loop,
        // replacing its earlier contents.
        IntegralInfoUIFrame.Instance.rules.Clear();
        IntegralInfoUIFrame.Instance.rules.AddRange(leftRules);

        // The first text is filled here; the calls to SetScoreExchangeEndTime and
        // SetScoreExchangeEndViewTime below overwrite it once more and may disable the lottery
        // buttons if the end has passed.
        ScoreLotteryEndTimeInt = Conf_2.endTime;
        if (GetLeftTimeL(Conf_2.endTime) > 0)
        {
            ScoreLotteryEndTime.text = GetLeftTime(Conf_2.endTime); 
        }
        else
        {
            ScoreLotteryEndTime.text = MultilanguageMgr.GetMutiText("text_1577");
        }

        // The view-end label and its parent are switched on every time this page opens, whatever
        // state they were left in.
        ScoreLotteryEndViewTime.gameObject.SetActive(true);
        ScoreLotteryEndViewTime.transform.parent.gameObject.SetActive(true);
        ScoreLotteryEndViewTimeInt = Conf_2.endViewTime;
        if (GetLeftTimeL(Conf_2.endViewTime) > 0)
        {
            ScoreLotteryEndViewTime.text = GetLeftTime(Conf_2.endViewTime);
        }
        else
        {
            ScoreLotteryEndViewTime.text = MultilanguageMgr.GetMutiText("text_1577");
        }
        SetScoreExchangeEndTime();
        SetScoreExchangeEndViewTime();

        // Only the first user activity of type EXCHANGE_POINT_LIST is used; the break at the end
        // stops the loop. If there is none, the score label and free timer keep their previous
        // values.
        foreach (view.PBViewUserActivity userActivity in userData.ViewUser.activity)
        {
            if (userActivity.actitityType == (int)PBActivityConf.PBActivityType.EXCHANGE_POINT_LIST)
            {
                BistroFrame.Instance.ScoreLotteryActivityId = userActivity.activityId;
                ScoreLotteryTotalScore.text = userActivity.value2.ToString();

                ScoreLotteryExchangeHit.SetActive(false);

                // The exchange hint shows when the player's score value2 is strictly greater than
                // the value2 price of at least one shop rule. For example, a score of 300 against
                // prices 200 and 500 shows it; a score of exactly 200 does not.
                foreach(PBActivityRuleConf rConf in IntegralShopUIFrame.Instance.rules)
                {
                    if(int.Parse(rConf.value2) < userActivity.value2)
                    {
                        ScoreLotteryExchangeHit.SetActive(true);
                    }
                }

                // Free-draw timer in whole seconds, taken from a millisecond timestamp stored in
                // PlayerPrefs. For example, a stored time 90,500 ms ahead of now gives 90 seconds.
                // A past timestamp, or no stored key, gives 0, which means the draw is free.
                ScoreLotteryFreeLastTimeInt = 0;
                if (PlayerPrefs.HasKey("data_activity_score_exchange_free_time"))
                {
                    long curTime = long.Parse(PlayerPrefs.GetString("data_activity_score_exchange_free_time"));
                    long nowTime = Base.Util.SysUtil.currentTimeMillis();
                    string aa = GameLogic.TimeUtil.GetLeftTimeStringByEndTime(curTime - nowTime);
                    ScoreLotteryFreeLastTimeInt = (int)((curTime - nowTime) / 1000);
                    if(ScoreLotteryFreeLastTimeInt < 0)
                    {
                        ScoreLotteryFreeLastTimeInt = 0;
                    }
                }

                // When the draw is free the timer label is hidden and the one-draw cost label
                // shows the localized "Recruit_free" text instead of the price.
                ScoreLotteryFreeLastTime.text = UIUtils.ParseTime(ScoreLotteryFreeLastTimeInt);
                ScoreLotteryFreeLastTime.gameObject.SetActive(ScoreLotteryFreeLastTimeInt > 0);

                if(ScoreLotteryFreeLastTimeInt == 0)
                {
                    ScoreLotteryMojoOneCost.text = MultilanguageMgr.GetMutiText("Recruit_free");
                }
                ScoreLotteryMojoOneCost.gameObject.SetActive(true);


                IntegralShopUIFrame.Instance.CurrentUserLeftScore = userActivity.value2;
                break;
            }
        }

        // Published for ActivityFrame. If no matching user activity was found, this uses whatever
        // value the field kept from an earlier call.
        ActivityFrame.Instance.isScoreLotteryIsFree = (ScoreLotteryFreeLastTimeInt == 0);
        
        // Ticks once per second. Each Refresh first runs HideAllActivity, which cancels this
        // invoke. Without that cancel, every reopen would add another repeating call and the
        // timers would count down faster.
        InvokeRepeating("StartScoreExchangeCountdown", 1.0f, 1.0f);
    }

    /// <summary>
    /// Recomputes only the score label and the exchange hint, using the same strictly-greater
    /// comparison as the page build, without touching timers or rules.
    /// </summary>
    void RefreshScoreLotteryPoint()
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        foreach (view.PBViewUserActivity userActivity in userData.ViewUser.activity)
        {
            if (userActivity.actitityType == (int)PBActivityConf.PBActivityType.EXCHANGE_POINT_LIST)
            {
                ScoreLotteryTotalScore.text = userActivity.value2.ToString();
                ScoreLotteryExchangeHit.SetActive(false);
                foreach (PBActivityRuleConf rConf in IntegralShopUIFrame.Instance.rules)
                {
                    if (int.Parse(rConf.value2) < userActivity.value2)
                    {
                        ScoreLotteryExchangeHit.SetActive(true);
                    }
                }
                break;
            }
        }
    }

    /// <summary>
    /// Runs once at page build and then on every tick. The label switches to the localized finished
    /// text once the remaining time reaches zero or less.
    /// </summary>
    private void SetScoreExchangeEndViewTime()
    {
        if (GetLeftTimeL(ScoreLotteryEndViewTimeInt) > 0)
        {
            ScoreLotteryEndViewTimeInt--;
            ScoreLotteryEndViewTime.text = GetLeftTime(ScoreLotteryEndViewTimeInt);
        }
        else
        {
            ScoreLotteryEndViewTime.text = MultilanguageMgr.GetMutiText("text_1577");
        }
    }

    /// <summary>
    /// Besides updating the label, this disables every lottery button, both its collider and its
    /// visual state, once the end time has passed. The buttons stay disabled until something
    /// outside this method changes them back.
    /// </summary>
    private void SetScoreExchangeEndTime()
    {
        if (GetLeftTimeL(ScoreLotteryEndTimeInt) > 0)
        {
            ScoreLotteryEndTimeInt--;
            ScoreLotteryEndTime.text = GetLeftTime(ScoreLotteryEndTimeInt);
        }
        else
        {
            // over
            ScoreLotteryEndTime.text = MultilanguageMgr.GetMutiText("text_1577");
            // cant click btn
            foreach(UIButton button in ScoreLotteryBtn)
            {
                button.enabled = false;
                button.SetState(UIButtonColor.State.Disabled, true);
            }
        }
    }
    /// <summary>
    /// One-second tick started by InitActivityScoreExchangeFrame. The free timer stops at zero, and
    /// on reaching it the cost label switches to the free text, matching the state set at build
    /// time.
    /// </summary>
    void StartScoreExchangeCountdown()
    {
        if(ScoreLotteryFreeLastTimeInt > 0)
        {
            ScoreLotteryFreeLastTimeInt--;
            ScoreLotteryFreeLastTime.text = UIUtils.ParseTime(ScoreLotteryFreeLastTimeInt);
        }

        SetScoreExchangeEndTime();
        SetScoreExchangeEndViewTime();

        ScoreLotteryFreeLastTime.gameObject.SetActive(ScoreLotteryFreeLastTimeInt > 0);
        if(ScoreLotteryFreeLastTimeInt == 0)
        {
            ScoreLotteryMojoOneCost.text = MultilanguageMgr.GetMutiText("Recruit_free");
        }
    }

    /// <summary>
    /// Clears the rank grid right away, before the request, so stale rows are never shown. If the
    /// reply is null or unsuccessful the grid stays empty.
    /// </summary>
    void InitScoreExchangeRankList(int activityId)
    {
        NGUITools.DestroyChildren(ScoreLotteryGrid.transform);
        HttpActivitySender.SendGetScoreExchangeRankList(activityId, (PBBaseMessage req, PBBaseMessage msg) =>
        {
            if (msg != null)
            {
                PBGetActivityRankMessage ActivityRankListMsg = msg.getActivityRank;

                if (ActivityRankListMsg.commonResponse.success == true)
                {
                    // The response holds parallel lists. Row i takes rank[i], name[i] and
                    // score[i], and the loop length comes from name, so the other two lists must
                    // be at least as long.
                    for(int i = 0; i < ActivityRankListMsg.response.name.Count; i++)
                    {
                        GameObject getScoreListItemObj = UnityEngine.Object.Instantiate(ScoreLotteryItem);
                        getScoreListItemObj.SetActive(true);
                        getScoreListItemObj.transform.parent = ScoreLotteryGrid.transform;
                        getScoreListItemObj.transform.localPosition = Vector3.zero;
                        getScoreListItemObj.transform.localScale = Vector3.one;

                        getScoreListItemObj.GetComponent<ScoreRankListItem>().Init(
                            ActivityRankListMsg.response.rank[i].ToString(),
                            ActivityRankListMsg.response.name[i],
                            ActivityRankListMsg.response.score[i].ToString());
                    }
                    // One reposition after all rows are added lays out the whole grid at once.
                    ScoreLotteryGrid.GetComponent<UIGrid>().repositionNow = true;

                }
            }

        });
    }
    /// <summary>
    /// Builds the new-login or new-level reward list. Each rule becomes an ActivityRewardInfo whose
    /// state is decided by the Set*RewardItem method for the configuration's type. The list opens
    /// at the first collectable reward, or else at the last collected one.
    /// </summary>
    void InitActivityRewardFrame(int Type)
    {
        LeftTime.SetActive(false);

		System.Collections.ArrayList T = new System.Collections.ArrayList();

        // Both markers and the position counter must be reset before each build. The
        // Set*RewardItem methods only ever set them and never clear them.
        OffsetNotGet = -1;
        Offset = -1;
        Index = 0;
        ClearRewardList();
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf Conf = userData.GetActivityConf(Type);
        if (Conf == null)
        {
            Logger.Log("Conf == null" + Type);
            return;
        }
        view.PBViewUserActivity Activity = userData.GetActivity(Type);
        // Index advances for every rule, even when no branch matches the type. Positions therefore
        // always equal rule order, whether or not a row was added.
        foreach (PBActivityRuleConf rConf in Conf.rules)
        {
            // 签到活动
            if (Conf.type == (int)PBActivityConf.PBActivityType.SIGN_IN_ACTIVITY)
            {
				SetSignInRewardItem(rConf, Activity, rConf.activityId, ref T);
            }
            else if (Conf.type == (int)PBActivityConf.PBActivityType.NEW_LOGIN)
            {
				SetLoginRewardItem(rConf, Activity, rConf.activityId, ref T);
            }
            else if (Conf.type == (int)PBActivityConf.PBActivityType.NEW_LEVEL)
            {
				SetNewLevelRewardItem(rConf, Activity, rConf.activityId, ref T);
            }

            Index++;
        }
        // Falls back to the last collected reward when nothing is collectable. For example, with
        // days 1-7, day 3 collected and nothing available, Offset becomes 2. It stays -1 when
        // nothing was collected either.
        if (Offset == -1)
        {
            Offset = OffsetNotGet;
        }

        if (listPopulator == null)
        {
            listPopulator = NewLevelOrNewLoginActiviy.GetComponentInChildren<InfiniteListPopulator>();
        }

		// T holds ActivityRewardInfo objects in rule order, and Offset is the row the list should
		// start at.
		listPopulator.InitTableView(T, Offset);

        InvalidatePanel();
    }

    /// <summary>
    /// The state comes from the day counter value1 compared with the rule's day. A counter above
    /// the day means Withdrawn. An equal counter means Withdrawn if hasGotReward is set, else
    /// Available. A lower counter, or no activity at all, means Unavailable. For example, counter 3
    /// with no reward taken yet: days 1 and 2 are Withdrawn, day 3 is Available, days 4 and up are
    /// Unavailable.
    /// </summary>
    void SetSignInRewardItem(PBActivityRuleConf RConf, view.PBViewUserActivity Activity, int ActivityId, ref System.Collections.ArrayList list)
    {
        int gotRewardState;

        int configDay = int.Parse(RConf.value1);
        if (Activity != null && Activity.value1 > configDay)
        {
            gotRewardState = (int)RewardStatus.Withdrawn;
            OffsetNotGet = Index;
        }
        else if (Activity != null && Activity.value1 == configDay)
        {
            if (Activity.otherView.hasGotReward)
            {
                gotRewardState = (int)RewardStatus.Withdrawn;
                OffsetNotGet = Index;
            }
            else
            {
                gotRewardState = (int)RewardStatus.Available;
                if (Offset == -1)
                {
                    Offset = Index;
                }
            }
        }
        else
        {
            gotRewardState = (int)RewardStatus.Unavailable;
        }
        string RewardDesc = GameLogicUtil.GetRewardDesc(RConf);
        ActivityRewardInfo data = new ActivityRewardInfo();
        data.Rewards = RConf.packageMessage.rewards;
        data.GotRewardState = gotRewardState;
        data.Name = RewardDesc;
        data.RConf = RConf;
        data.Val = configDay;

		list.Add(data);
    }
    /// <summary>
    /// The state comes from HasGotRewardLogin. Only the first Available rule sets Offset, while
    /// every Withdrawn rule moves OffsetNotGet, so it ends at the last one.
    /// </summary>
    void SetLoginRewardItem(PBActivityRuleConf RConf, view.PBViewUserActivity Activity, int ActivityId, ref System.Collections.ArrayList list)
    {
        int Day = int.Parse(RConf.value1);
        int gotRewardState = HasGotRewardLogin(Day, Activity);
        if (gotRewardState == (int)RewardStatus.Available && Offset == -1)
        {
            Offset = Index;
        }
        if (gotRewardState == (int)RewardStatus.Withdrawn)
        {
            OffsetNotGet = Index;
        }
        string RewardDesc = GameLogicUtil.GetRewardDesc(RConf);
        ActivityRewardInfo data = new ActivityRewardInfo();
        data.Rewards = RConf.packageMessage.rewards;
        data.GotRewardState = gotRewardState;
        data.Name = RewardDesc;
        data.RConf = RConf;
        data.Val = Day;

        list.Add(data);
    }
    /// <summary>
    /// Builds an entry with no reward state or Val, leaving both at their ActivityRewardInfo
    /// defaults.
    /// </summary>
    void SetScoreRewardItem(PBActivityRuleConf RConf, view.PBViewUserActivity Activity, int ActivityId, ref System.Collections.ArrayList list)
    {
        int Day = int.Parse(RConf.value1);
        string RewardDesc = GameLogicUtil.GetRewardDesc(RConf);
        ActivityRewardInfo data = new ActivityRewardInfo();
        data.Rewards = RConf.packageMessage.rewards;
        data.Name = RewardDesc;
        data.RConf = RConf;

        list.Add(data);
    }
    /// <summary>
    /// Same bookkeeping as SetLoginRewardItem, except the state comes from HasGotRewardNewLevel and
    /// value1 is read as a required level.
    /// </summary>
    void SetNewLevelRewardItem(PBActivityRuleConf RConf, view.PBViewUserActivity Activity, int ActivityId, ref System.Collections.ArrayList list)
    {
        int Day = int.Parse(RConf.value1);
        int gotRewardState = HasGotRewardNewLevel(Day, Activity);
        if (gotRewardState == (int)RewardStatus.Available && Offset == -1)
        {
            Offset = Index;
        }
        if (gotRewardState == (int)RewardStatus.Withdrawn)
        {
            OffsetNotGet = Index;
        }
        string RewardDesc = GameLogicUtil.GetRewardDesc(RConf);
        ActivityRewardInfo data = new ActivityRewardInfo();
        data.Rewards = RConf.packageMessage.rewards;
        data.GotRewardState = gotRewardState;
        data.Name = RewardDesc;
        data.RConf = RConf;
        data.Val = Day;

        list.Add(data);
    }
    /// <summary>
    /// The player's level is stored one lower than the rule level, so level + 1 is compared and a
    /// collected reward is recorded as Level - 1. For example, a rule for level 10 with
    /// ViewUser.level 9 is Available, and becomes Withdrawn if the first entry's valueIntArray
    /// contains 9. Unlike HasGotRewardNewLv, a null Activity still yields Available once the level
    /// is reached.
    /// </summary>
    int HasGotRewardNewLevel(int Level, view.PBViewUserActivity Activity)
    {
        int gotRewardState = (int)RewardStatus.Unavailable;
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (userData.ViewUser.level + 1 >= Level)
        {
            gotRewardState = (int)RewardStatus.Available;
            if (Activity != null && Activity.data != null)
            {
                if (Activity.data.entry.Count > 0 && Activity.data.entry[0] != null)
                {
					// Only the first data entry is searched, and only once the level requirement
					// is met. A collected marker cannot turn an unreachable level into Withdrawn.
					foreach (int n in Activity.data.entry[0].valueIntArray) {

						if (n == Level - 1)
						{
							gotRewardState = (int)RewardStatus.Withdrawn;
							break;
						}
					}
                }
            }
        }
        return gotRewardState;
    }
    /// <summary>
    /// value1 is the player's login-day count. A count of at least day gives Available. day
    /// appearing in the first entry's valueIntArray gives Withdrawn even if the count is lower. A
    /// null Activity is always Unavailable.
    /// </summary>
    int HasGotRewardLogin(int day, view.PBViewUserActivity Activity)
    {
        int gotRewardState = (int)RewardStatus.Unavailable;
        if (Activity != null)
        {
            if (Activity.value1 >= day)
            {
                gotRewardState = (int)RewardStatus.Available;
            }
            if (Activity.data != null)
            {
                if (Activity.data.entry.Count > 0 && Activity.data.entry[0] != null)
                {

					foreach (int n in Activity.data.entry[0].valueIntArray) {

						if (n == day)
						{
							gotRewardState = (int)RewardStatus.Withdrawn;
							break;
						}
					}
                }
            }
        }
        return gotRewardState;
    }

    /// <summary>
    /// Rebuilds the phone-binding page with up to four slots. Slot k takes its state from
    /// Activity.valueK, its data from the entry whose key parses to k, and its rule from the rule
    /// whose value1 parses to k.
    /// </summary>
    public void InitPhoneActivityPage()
    {
        // ObjActivityPhone is keyed by slot number and Add throws on an existing key, so old rows
        // must be cleared before slots 1-4 are added again.
        ClearPhoneItem();
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf Conf = userData.GetActivityConf((int)PBActivityConf.PBActivityType.MOBILE_BIND);
        if (Conf == null)
        {
            Logger.Log("Conf == null");
            return;
        }

        // The logging below reads Activity.data.entry directly, so this page needs the player's
        // MOBILE_BIND activity with its data present.
        view.PBViewUserActivity Activity = userData.GetActivity((int)PBActivityConf.PBActivityType.MOBILE_BIND);
        Logger.Log("entry count:" + Activity.data.entry.Count);
        Logger.Log("state value1:" + Activity.value1);
        Logger.Log("state value2:" + Activity.value2);
        Logger.Log("state value3:" + Activity.value3);
        Logger.Log("state value4:" + Activity.value4);

        // List.Find returns null when no entry has the slot's key, and AddPhoneActivityItem
        // accepts a null entry.
        AddPhoneActivityItem(Conf, 1, Activity.value1, Activity.data.entry.Find(e => int.Parse(e.key) == 1));
        AddPhoneActivityItem(Conf, 2, Activity.value2, Activity.data.entry.Find(e => int.Parse(e.key) == 2));
        AddPhoneActivityItem(Conf, 3, Activity.value3, Activity.data.entry.Find(e => int.Parse(e.key) == 3));
        AddPhoneActivityItem(Conf, 4, Activity.value4, Activity.data.entry.Find(e => int.Parse(e.key) == 4));
        // Resets the scroll view after all four slots are added, so the list starts at the top.
        PhoneGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        LeftTime.SetActive(true);
        EndLeftTime = Conf.endTime;
        TimeLeft.text = GetLeftTime(Conf.endTime);
    }

    /// <summary>
    /// Adds one phone slot. A slot whose rule is missing is skipped. States 2 and 3 also skip the
    /// slot, and for slot 1 hide the activation-code button. Slot 1 also hides that button when its
    /// entry already carries a non-empty valueString. The row is initialised from the rule's value2
    /// (parsed), value4 and value5, together with the state and entry.
    /// </summary>
    public void AddPhoneActivityItem(PBActivityConf activityConf, int key, int state, PBViewUserActivity.PBUserExtendData.PBUserActivityEntry activityEntry)
    {
        PBActivityRuleConf ruleConf = activityConf.rules.Find(e => int.Parse(e.value1) == key);
        if (ruleConf == null)
        {
            Logger.Log("ruleConf not found, key:" + key);
            return;
        }
        if (state == 2 || state == 3)
        {
            if (key == 1)
            {
                ActiCodeButton.SetActive(false);
            }
            Logger.Log("activity not open:" + key);
            return;
        }
        if (key == 1 && activityEntry != null && !string.IsNullOrEmpty(activityEntry.valueString))
        {
            ActiCodeButton.SetActive(false);
        }
        var Obj = UnityEngine.Object.Instantiate(ActivityPhoneItem);
        Obj.SetActive(true);
        Obj.transform.parent = PhoneGrid.transform;
        Obj.transform.localPosition = Vector3.zero;
        Obj.transform.localScale = Vector3.one;
        PhoneChargeActicityItem ActivityItem = Obj.GetComponent<PhoneChargeActicityItem>();
        ActivityItem.Init(key, int.Parse(ruleConf.value2), ruleConf.value4, ruleConf.value5, state, activityEntry);
        PhoneGrid.GetComponent<UIGrid>().repositionNow = true;
        
        // The row is tracked under its slot key so ClearPhoneItem can destroy it on the next
        // rebuild.
        ObjActivityPhone.Add(key, Obj);
    }

    void OpenActiCodeUI()
    {
        App.Game.GUIFrameMgr.Active((int)GameFrameID.ActivationCodeFrame);
    }

    void InitActivityAll()
    {
    }

    void ClearActivityReward()
    {
        if (ObjActivityReward.Count == 0)
        {
            return;
        }
        foreach (GameObject o in ObjActivityReward.Values)
        {
            Destroy(o);
        }
        ObjActivityReward.Clear();
    }

    void ClearPhoneItem()
    {
        if (ObjActivityPhone.Count == 0)
        {
            return;
        }
        foreach (GameObject o in ObjActivityPhone.Values)
        {
            Destroy(o);
        }
        ObjActivityPhone.Clear();
    }

    void ClearActivityIcon()
    {
        if (ObjActivityIcon.Count == 0)
        {
            return;
        }
        foreach (GameObject o in ObjActivityIcon.Values)
        {
            Destroy(o);
        }
        ObjActivityIcon.Clear();
    }

    void ClearFundItem()
    {
        if (ObjFund.Count == 0)
        {
            return;
        }
        foreach (GameObject o in ObjFund.Values)
        {
            Destroy(o);
        }
        ObjFund.Clear(); 
    }

    /// <summary>
    /// DestroyImmediate removes the old gift rows at once, so the grid reposition requested later
    /// in the same UpdateGiftPackageItems call only sees the new rows. Destroy would leave them as
    /// children until the end of the frame.
    /// </summary>
    void ClearGiftItems()
    {
        if (ObjGifts.Count == 0)
        {
            return;
        }
        foreach (GameObject o in ObjGifts.Values)
        {
            DestroyImmediate(o);
        }
        ObjGifts.Clear();
    }

    void ClearGiftPacks()
    {
        if (ObjGiftPacks.Count == 0)
        {
            return;
        }
        foreach (GameObject o in ObjGiftPacks.Values)
        {
            DestroyImmediate(o);
        }
        ObjGiftPacks.Clear();
    }

    void ClearShopItem()
    {
        if (ObjActivityShop.Count == 0)
        {
            return;
        }
        foreach (GameObject o in ObjActivityShop.Values)
        {
            DestroyImmediate(o);
        }
        ObjActivityShop.Clear(); 
    }

    /// <summary>
    /// Collects the icons to show, in a fixed order. NEW_LEVEL comes first unless its user activity
    /// is finished. MONTH_LIFE_CARD comes next whenever configured, with no finish check. Then
    /// comes every other configuration that GameLogicUtil counts as special and whose activity is
    /// not finished, with repeats logged instead of added. The first icon is selected, unless no
    /// newbie guide is active, in which case the last EXCHANGE_POINT_LIST or MANUAL_SHOOTER icon in
    /// the list is selected instead.
    /// </summary>
    void InitActivityIcon()
    {
        List<PBActivityConf> actives = new List<PBActivityConf>();

        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        PBActivityConf Conf = userData.ActivityConfs.Find(e => e.type == (int)PBActivityConf.PBActivityType.NEW_LEVEL);
        if (Conf != null)
        {
            view.PBViewUserActivity Activity = userData.GetActivity((int)PBActivityConf.PBActivityType.NEW_LEVEL);
            if (Activity == null || !Activity.isFinish)
            {
                actives.Add(Conf);
            }
        }

        Conf = userData.ActivityConfs.Find(e => e.type == (int)PBActivityConf.PBActivityType.MONTH_LIFE_CARD);
        if (Conf != null)
        {
            actives.Add(Conf);
        }


        // ObjActivityIcon is keyed by type and Dictionary.Add throws on a repeated key, so each
        // type must reach AddActivityIcon only once.
        foreach (PBActivityConf Conf2 in userData.ActivityConfs)
        {
            if (Conf2 == null)
                continue;
            
            if (GameLogicUtil.IsSpecialActivity(Conf2.type))
            {
                if (!GameLogicUtil.ContainsConf(actives, Conf2))
                {
                    view.PBViewUserActivity Activity = userData.GetActivity(Conf2.type);
                    if (Activity == null || !Activity.isFinish)
                    {
                        actives.Add(Conf2);
                    }
                }
                else
                {
                    Logger.LogRed("duplicate:" + Conf2.type);
                }
            }
        }
        // Reads the first collected configuration, so at least one activity must be collected when
        // this runs.
        int firstActivity = actives[0].type;
        foreach (PBActivityConf activityConf in actives)
        {
            AddActivityIcon(activityConf.type, GameLogicUtil.GetActivityIndicator(activityConf.type));

            
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide == null)
            {
                if(activityConf.type == (int)PBActivityConf.PBActivityType.EXCHANGE_POINT_LIST ||
                    activityConf.type == (int)PBActivityConf.PBActivityType.MANUAL_SHOOTER)
                {
                    firstActivity = activityConf.type;
                }
            }
        }
        // OnClkActivityIcon does nothing if this type is already the current one, so the page is
        // not rebuilt when the same icon is reselected.
        OnClkActivityIcon(firstActivity);
    }

    /// <summary>
    /// Instantiates one icon under ActivityGrid with its indicator flag and records it by type,
    /// which OnClkActivityIcon and OnDataChange use to find it.
    /// </summary>
    void AddActivityIcon(int type, bool IndicatorFlag)
    {
        var Obj = UnityEngine.Object.Instantiate(this.ActivityIconItem);
        Obj.SetActive(true);
        Obj.transform.parent = ActivityGrid.transform;
        Obj.transform.localPosition = Vector3.zero;
        Obj.transform.localScale = Vector3.one;
        Obj.GetComponent<ActivityIconItem>().InitActivityIconItem(type, IndicatorFlag);
        ActivityGrid.GetComponent<UIGrid>().repositionNow = true;
        // The scroll view is reset after every added icon, so the row ends at its start position
        // once the last one is in.
        ObjActivityIcon.Add(type, Obj);

        ActivityGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Rebuilds the fund page from the FUND rules. value2 is the required level, and the first
    /// reward's count is the amount shown. The join button hides once the player's activity value1
    /// is above zero.
    /// </summary>
    void InitFundItems()
    {
        LeftTime.SetActive(false);

        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf Conf = userData.GetActivityConf((int)PBActivityConf.PBActivityType.FUND);
        if (Conf == null)
        {
            Logger.Log("Conf == null");
            return;
        }
        view.PBViewUserActivity Activity = userData.GetActivity((int)PBActivityConf.PBActivityType.FUND);
        int Pos = 0;
        foreach (PBActivityRuleConf rConf in Conf.rules)
        {
            int Lv = int.Parse(rConf.value2);
            int Got = HasGotRewardNewLv(Lv, Activity);
            int Reward = rConf.packageMessage.rewards[0].count;
            AddFundItem(Pos, Lv, Got, Reward);
            Pos++;
            // Pos is incremented before the check, so the loop stops after the eighth rule, at
            // positions 0 to 7.
            if (Pos > 7)
            {
                break;
            }
        }

        if (Activity != null && Activity.value1 > 0)
        {
            JoinFundBtn.SetActive(false);
        }
        else
        {
            JoinFundBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Follows the same rule as HasGotRewardNewLevel: level + 1 against Level, and Level - 1 in the
    /// first entry's valueIntArray means collected. The difference is that a null Activity returns
    /// Unavailable at once, so fund rewards need the player to have a FUND activity.
    /// </summary>
    int HasGotRewardNewLv(int Level, view.PBViewUserActivity Activity)
    {
        int gotRewardState = (int)RewardStatus.Unavailable;
        if (Activity == null)
        {
            return gotRewardState;
        }
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (userData.ViewUser.level + 1 >= Level)
        {
            gotRewardState = (int)RewardStatus.Available;
            if (Activity.data != null)
            {
                if (Activity.data.entry.Count > 0 && Activity.data.entry[0] != null)
                {
					foreach (int n in Activity.data.entry[0].valueIntArray) {

						if (n == Level - 1)
						{
							gotRewardState = (int)RewardStatus.Withdrawn;
                            break;
						}
					}
                }
            }
        }
        return gotRewardState;
    }

    /// <summary>
    /// Rebuilds the buy/sell page. Rows are created only when the configuration type is BUY or
    /// SELL, numbered by position, then laid out and scrolled back to the top.
    /// </summary>
    void InitShopItems(int Type)
    {
        LeftTime.SetActive(true);

        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf Conf = userData.GetActivityConf(Type);
        if (Conf == null)
        {
            Logger.Log("Conf == null" + Type);
            return;
        }
        view.PBViewUserActivity Activity = userData.GetActivity(Type);

        int Pos = 0;
        foreach (PBActivityRuleConf rConf in Conf.rules)
        {
            if (Conf.type == (int)PBActivityConf.PBActivityType.BUY 
                || Conf.type == (int)PBActivityConf.PBActivityType.SELL)
            {
                AddShopItem(rConf, Pos, Activity, Conf.type);
                Pos++;
            }
        }
        EndLeftTime = Conf.endTime;
        TimeLeft.text = GetLeftTime(Conf.endTime);
        ShopGrid.GetComponent<UIGrid>().repositionNow = true;
        ShopGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    void AddShopItem(PBActivityRuleConf RConf, int Idx, view.PBViewUserActivity Activity, int Type)
    {
        var Obj = UnityEngine.Object.Instantiate(this.ActivityShopItem);
        Obj.SetActive(true);
        Obj.transform.parent = ShopGrid.transform;
        Obj.transform.localPosition = Vector3.zero;
        Obj.transform.localScale = Vector3.one;
        Obj.GetComponent<ActivityShopItem>().InitActivityShopItem(RConf, Activity, Type);
        // Keyed by position, so ClearShopItem must run before a rebuild or Add throws on the
        // repeated index.
        ObjActivityShop.Add(Idx, Obj);
    }

    /// <summary>
    /// Same rule as HasGotRewardLogin with value1 as a generic counter. Reaching Val gives
    /// Available, and Val in the first entry's valueIntArray gives Withdrawn.
    /// </summary>
    int HasGotRewardNewVal(int Val, view.PBViewUserActivity Activity)
    {
        int gotRewardState = (int)RewardStatus.Unavailable;
        if (Activity != null)
        {
            if (Activity.value1 >= Val)
            {
                gotRewardState = (int)RewardStatus.Available;
            }
            if (Activity.data != null)
            {
                if (Activity.data.entry.Count > 0 && Activity.data.entry[0] != null)
                {

					foreach (int n in Activity.data.entry[0].valueIntArray) {

						if (n == Val)
						{
							gotRewardState = (int)RewardStatus.Withdrawn;
                            break;
						}
					}
                }
            }
        }
        return gotRewardState;
    }

    /// <summary>
    /// Each call repositions the grid and resets the scroll view, so after the last fund row the
    /// list is laid out and at its start.
    /// </summary>
    void AddFundItem(int idx, int lv, int got, int reward)
    {
        var Obj = UnityEngine.Object.Instantiate(this.FundItem);
        Obj.SetActive(true);
        Obj.transform.parent = FundGrid.transform;
        Obj.transform.localPosition = Vector3.zero;
        Obj.transform.localScale = Vector3.one;
        Obj.GetComponent<FundItem>().InitFundItem(idx, lv, got, reward);
        FundGrid.GetComponent<UIGrid>().repositionNow = true;
        ObjFund.Add(idx, Obj);

        FundGrid.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Shows a text-only notice page with the configuration's title, description and remaining
    /// time. Used for every type that Refresh has no dedicated case for.
    /// </summary>
    void InitOtherActivity(int type)
    {
        LeftTime.SetActive(true);
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf Conf = userData.GetActivityConf(type);
        if (Conf == null)
        {
            Logger.Log("Conf == null" + type);
            return;
        }
        EndLeftTime = Conf.endTime;
        TimeLeft.text = GetLeftTime(Conf.endTime);
		OtherActivityName.text = GameLogicUtil.GetTitle(Conf);
		string activityDesc = GameLogicUtil.GetDesc(Conf);
		// For LIMIT the description's {0} placeholder becomes today's purchase count from value1,
		// or 0 when the player has no such activity.
		if (type == (int)PBActivityConf.PBActivityType.LIMIT) {
			view.PBViewUserActivity Activity = userData.GetActivity(type); 
			int limitTodayBuyNum = 0;
			if (Activity != null) {
				limitTodayBuyNum = Activity.value1;
			}
			activityDesc = activityDesc.Replace("{0}",limitTodayBuyNum.ToString());
		}
		OtherActivityDesc.text = activityDesc;
        UIScrollView scrollview = NoticeActiviy.GetComponentInChildren<UIScrollView>();

        if (scrollview != null)
        {
            scrollview.ResetPosition();
        }
    }

    /// <summary>
    /// T selects the activity: 0 RECHARGE_SPREE, 1 CONSUME_SPREE, 2 NEW_MONTH. Any other value
    /// leaves Type at 0 and looks up the configuration for type 0.
    /// </summary>
    void InitActivityRewardItem(int T)
    {
        LeftTime.SetActive(true);
        int Type = 0;
        if (T == 0)
        {
            Type = (int)PBActivityConf.PBActivityType.RECHARGE_SPREE;
        }
        else if (T == 1)
        {
            Type = (int)PBActivityConf.PBActivityType.CONSUME_SPREE;
        }
        else if (T == 2)
        {
            Type = (int)PBActivityConf.PBActivityType.NEW_MONTH;
        }
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf Conf = userData.GetActivityConf(Type);
        if (Conf == null)
        {
            Logger.Log("Conf == null" + Type);
            return;
        }
        view.PBViewUserActivity Activity = userData.GetActivity(Type);
        int Pos = 0;
        foreach (PBActivityRuleConf rConf in Conf.rules)
        {
            // Conf was fetched by Type, so this check normally passes for every rule. Pos numbers
            // the rows that ObjActivityReward is keyed by.
            if (Conf.type == Type)
            {
                SetNewValRewardItem(Pos, rConf, Activity, Type);
                Pos++;
            }
        }
        EndLeftTime = Conf.endTime;
        TimeLeft.text = GetLeftTime(Conf.endTime);

        int Cur = 0;
        if (Activity != null)
        {
            Cur = Activity.value1;
        }

		MojoActivityName.text = GameLogicUtil.GetTitle(Conf);
		MojoActivityDesc.text = GameLogicUtil.GetDesc(Conf).Replace("{0}",Cur.ToString());
        // The reward grid is pushed down by the description's rendered height so the two do not
        // overlap. For example, a description 80 units tall puts the grid at y 170.
        RewardGrid.transform.localPosition = new Vector3(-270, 250 -  MojoActivityDesc.height, 0);
    }

    /// <summary>
    /// Formats the time left until end, a millisecond timestamp, through the localized "text_1985"
    /// pattern with days, hours and minutes. For example, 90,061,000 ms left gives 1 day, 1 hour, 1
    /// minute. A past end time yields negative components.
    /// </summary>
    string GetLeftTime(long end)
    {
        string Left = string.Empty;
        long current = Base.Util.SysUtil.currentTimeMillis();
        // The difference between two DateTime.Now readings equals end - current, apart from the
        // few ticks between the two calls.
        DateTime dt = DateTime.Now.AddMilliseconds(end - current);
        TimeSpan ts = dt - DateTime.Now;
        Left = string.Format(MultilanguageMgr.GetMutiText("text_1985"), ts.Days, ts.Hours, ts.Minutes, string.Empty);
        return Left;
    }
    // return diff of endtime and now 
    long GetLeftTimeL(long end)
    {
        // Besides returning the remaining whole seconds, truncated toward zero and negative once
        // past, this switches the LeftTime group on as a side effect.
        LeftTime.SetActive(true);
        long current = Base.Util.SysUtil.currentTimeMillis();
        DateTime dt = DateTime.Now.AddMilliseconds(end - current);
        TimeSpan ts = dt - DateTime.Now;
        return (long)ts.TotalSeconds;
    }
    /// <summary>
    /// Adds one recharge, consume or new-month reward row. For RECHARGE_SPREE and CONSUME_SPREE the
    /// row gets value1 as its required amount and starts Unavailable. NEW_MONTH rows start
    /// Available with a required amount of 0.
    /// </summary>
    void SetNewValRewardItem(int Idx, PBActivityRuleConf RConf, view.PBViewUserActivity Activity, int ActivityType)
    {
        var Obj = UnityEngine.Object.Instantiate(this.ActivityRewardItem);
        Obj.SetActive(true);
        Obj.transform.parent = RewardGrid.transform;
        Obj.transform.localPosition = Vector3.zero;
        Obj.transform.localScale = Vector3.one;
        ActivityRewardItem Item = Obj.GetComponent<ActivityRewardItem>();
        RewardGrid.GetComponent<UIGrid>().repositionNow = true;
        ObjActivityReward.Add(Idx, Obj);
        int Reqval = 0;
        int gotRewardState = (int)RewardStatus.Unavailable;

        if (ActivityType == (int)PBActivityConf.PBActivityType.RECHARGE_SPREE 
            || ActivityType == (int)PBActivityConf.PBActivityType.CONSUME_SPREE)
        {
            Reqval = int.Parse(RConf.value1);
            gotRewardState = (int)RewardStatus.Unavailable;
        }
        else if (ActivityType == (int)PBActivityConf.PBActivityType.NEW_MONTH)
        {
            gotRewardState = (int)RewardStatus.Available;
        }
        string RewardDesc = GameLogicUtil.GetRewardDesc(RConf);
        Item.InitActivityRewardInfo(RConf.packageMessage.rewards, gotRewardState, RewardDesc, RConf, Reqval, ActivityType);
    }

    // 0 - can buy, 1 - has gotten, 2 - not reached condition
    public int GetBuyGiftPackageFlag()
    {
        return CanBuyGiftPackage;
    }

    /// <summary>
    /// Fills the detail area for the selected package and recomputes CanBuyGiftPackage. For
    /// GIFT_PACKAGE it shows limit, purchase count, requirement and prices. For DAY_ACCUMULATE_PAY
    /// it shows required and achieved days and a charge button instead. A null rule only resets the
    /// flag to 0 and leaves the labels unchanged.
    /// </summary>
    public void UpdateGiftPackageInfo(PBActivityRuleConf RConf, int activityType)
    {
        CanBuyGiftPackage = 0;
        if (RConf == null)
        {
            return;
        }
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf conf = userData.GetActivityConf(activityType);
        view.PBViewUserActivity Activity = userData.GetActivity(activityType);

        if (activityType == (int)PBActivityConf.PBActivityType.GIFT_PACKAGE)
        {
            // 限购几次
            GiftPackMostBuy.text = MultilanguageMgr.GetMutiText("text_1949").Replace("{0}", RConf.value1.ToString());

            // 已经购买几次
            int buyHasTime = 0;
            if (Activity != null && Activity.data != null && Activity.data.entry != null)
            {
                // Purchase counts are stored as data entries whose key, parsed as a long, is the
                // rule's id. A missing entry means zero purchases.
                var entry = Activity.data.entry.Find(e => long.Parse(e.key) == RConf.id);

                if (entry != null)
                {
                    buyHasTime = entry.valueInt;
                }
                else
                {
                    Logger.Log("entry is null");
                }
            }
            GiftPackAlreadyBuy.text = MultilanguageMgr.GetMutiText("text_1950").Replace("{0}", buyHasTime.ToString());
            // Sold out is 1 when purchases reach the limit in value1. A failed requirement check
            // below overwrites it with 2, so "not reached" takes precedence. For example, limit 3,
            // bought 3, level too low gives 2.
            if (buyHasTime >= int.Parse(RConf.value1))
            {
                CanBuyGiftPackage = 1;
            }

            // value4 picks the requirement kind and value5 its threshold. "1" is player level and
            // "2" is VIP level, both stored one lower than shown. For example, value5 "20" blocks
            // while level + 1 is below 20. "3" compares the activity's value1 directly.
            if (RConf.value4 == "1")
            {
                GiftPackCurLv.text = MultilanguageMgr.GetMutiText("text_1952").Replace("{0}", (userData.ViewUser.level + 1).ToString());
                GiftPackNeedLv.text = MultilanguageMgr.GetMutiText("text_1951").Replace("{0}", RConf.value5);
                if (userData.ViewUser.level < int.Parse(RConf.value5) - 1)
                {
                    CanBuyGiftPackage = 2;
                }
            }
            else if (RConf.value4 == "2")
            {
                GiftPackCurLv.text = MultilanguageMgr.GetMutiText("text_1954").Replace("{0}", (userData.ViewUser.vip.vipLevel + 1).ToString());
                GiftPackNeedLv.text = MultilanguageMgr.GetMutiText("text_1953").Replace("{0}", RConf.value5);
                if (userData.ViewUser.vip.vipLevel < int.Parse(RConf.value5) - 1)
                {
                    CanBuyGiftPackage = 2;
                }
            }
            else if (RConf.value4 == "3")
            {
                int value = 0;
                if (Activity != null)
                {
                    value = Activity.value1;
                }
                GiftPackCurLv.text = MultilanguageMgr.GetMutiText("text_1956").Replace("{0}", value.ToString());
                GiftPackNeedLv.text = MultilanguageMgr.GetMutiText("text_1955").Replace("{0}", RConf.value5);
                if (value < int.Parse(RConf.value5))
                {
                    CanBuyGiftPackage = 2;
                }
            }
            // The two text assignments just below repeat ones made above with the same values.
            // This branch then shows prices and the buy button and hides the charge button and
            // description.
            GiftPackCurLv.gameObject.SetActive(true);
            GiftPackNeedLv.gameObject.SetActive(true);
            GiftPackOriPrice.gameObject.SetActive(true);
            GiftPackCurPrice.gameObject.SetActive(true);
            GiftPackMostBuy.text = MultilanguageMgr.GetMutiText("text_1949").Replace("{0}", RConf.value1.ToString());
            GiftPackAlreadyBuy.text = MultilanguageMgr.GetMutiText("text_1950").Replace("{0}", buyHasTime.ToString());
            GiftPackOriPrice.text = RConf.value2;
            GiftPackCurPrice.text = RConf.value3;
            GiftPackButtonBuy.SetActive(true);
            GiftPackButtonCharge.SetActive(false);
            GiftPackActivityDesc.gameObject.SetActive(false);
        }
        else if (activityType == (int)PBActivityConf.PBActivityType.DAY_ACCUMULATE_PAY)
        {
            // 持续累积活动
            // 1 清除oncharge indicatior
            GameLogicUtil.ClearDayAccumulatePayIndicator();

            // value1 is the number of days required, and the activity's value2 is the days already
            // achieved.
            int need = int.Parse(RConf.value1);
            // 需要维持几天
            GiftPackMostBuy.text = MultilanguageMgr.GetMutiText("text_1978").Replace("{0}",need.ToString());

            // 已经维持几天
            int has = 0;
            if (Activity != null)
            {
                has = Activity.value2;
            }

            GiftPackAlreadyBuy.text = MultilanguageMgr.GetMutiText("text_1976").Replace("{0}", has.ToString());

            GiftPackCurLv.gameObject.SetActive(false);
            GiftPackNeedLv.gameObject.SetActive(false);
            GiftPackOriPrice.gameObject.SetActive(false);
            GiftPackCurPrice.gameObject.SetActive(false);
            GiftPackButtonBuy.SetActive(false);
            GiftPackActivityDesc.gameObject.SetActive(true);
            GiftPackButtonCharge.SetActive(true);

            UILabel label = GiftPackButtonCharge.transform.GetChild(0).GetComponent<UILabel>();
            // Once the required days are reached, the charge button is disabled through its
            // collider and greyed out. Otherwise it is re-enabled and made white again, since the
            // same button object is reused between packages. CanBuyGiftPackage stays 0 for this
            // activity type.
            if (has >= need) // 满足条件
            {
                label.text = MultilanguageMgr.GetMutiText("text_2004");
                GiftPackButtonCharge.GetComponent<BoxCollider>().enabled = false;
                GiftPackButtonCharge.GetComponent<UISprite>().color = Color.gray;
            }
            else
            {
                label.text = MultilanguageMgr.GetMutiText("text_127");
                GiftPackButtonCharge.GetComponent<BoxCollider>().enabled = true;
                GiftPackButtonCharge.GetComponent<UISprite>().color = Color.white;
            }
        }

        // Shown for both activity types, using the title of the whole activity configuration
        // rather than of the selected rule.
        GiftPackName.text = GameLogicUtil.GetTitle(conf);
    }

    /// <summary>
    /// Selects a package. It remembers the rule, highlights the matching package row, rebuilds the
    /// reward rows from the rule's rewards, centres them, and finally refreshes the detail labels
    /// and the purchase flag.
    /// </summary>
    public void UpdateGiftPackageItems(PBActivityRuleConf RConf, int activityType)
    {
        CurPackageRConf = RConf;
        foreach (GameObject packItem in ObjGiftPacks.Values)
        {
            if (packItem.GetComponent<GiftPackItem>().RuleConf == RConf)
            {
                packItem.GetComponent<GiftPackItem>().Sel.SetActive(true);
            }
            else
            {
                packItem.GetComponent<GiftPackItem>().Sel.SetActive(false);
            }
        }

        ClearGiftItems();

        int Pos = 0;
        foreach (PBViewReward reward in RConf.packageMessage.rewards)
        {
            GameObject gift = UnityEngine.Object.Instantiate(this.GiftItem);
            gift.transform.parent = GiftGrid.transform;
            gift.transform.localPosition = Vector3.zero;
            gift.transform.localScale = Vector3.one;
            ObjGifts.Add(Pos, gift);
            Pos++;
            // Rows without a VipRewardItem get one added, so the prefab works either way.
            VipRewardItem vipRewardItem = gift.GetComponent<VipRewardItem>();
            if (vipRewardItem == null)
                vipRewardItem = gift.AddComponent<VipRewardItem>();
            vipRewardItem.InitVipRewardInfo(reward.type, reward.count, reward.level, string.Empty);
            gift.SetActive(true);
        }

        UIGrid uiGird = GiftGrid.GetComponent<UIGrid>();
        uiGird.repositionNow = true;
        Vector3 oriPos = GiftGrid.transform.localPosition;
        // Centres up to five rewards by shifting half a cell per missing slot. For example, 3
        // rewards with cellWidth 100 give x = -165 + 2 × 0.5 × 100 = -65; five or more stay at
        // -165.
        oriPos.x = -165 + Mathf.Max(0, 5 - RConf.packageMessage.rewards.Count) * 0.5f * uiGird.cellWidth;
        GiftGrid.transform.localPosition = oriPos;

        UpdateGiftPackageInfo(RConf, activityType);
    }

    public void OnGiftCharge()
    {
        App.Game.GUIFrameMgr.Active((int)GameFrameID.BuyDiamondFrame);
    }

    /// <summary>
    /// Acts on the flag from the last UpdateGiftPackageInfo. Only 0 sends a request, and only when
    /// the player's mojo covers the price parsed from the current-price label, which holds the
    /// rule's value3. Otherwise a shortage, sold-out or requirement message is shown.
    /// </summary>
    public void OnBuyGiftPackage()
    {
        if (CanBuyGiftPackage == 0)
        {
            DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (userData.ViewUser.mojo >= int.Parse(GiftPackCurPrice.text))
            {
                // On success the page is rebuilt with ByCurSel so the bought package stays
                // selected with its new count, and then the reward frame shows the returned
                // rewards. A null or failed reply changes nothing.
                HttpActivitySender.SendBuyActivityPackage(CurPackageRConf.activityId, (int)CurPackageRConf.id, (PBBaseMessage req, PBBaseMessage msg) =>
                {
                    if (msg != null)
                    {
                        PBBuyActivityPackageMessage test = msg.buyActivityPackage;
                        if (test.commonResponse.success == true)
                        {
                            int activityType = (int)PBActivityConf.PBActivityType.GIFT_PACKAGE;
                            InitGiftPackageActivity(activityType, true);
                            var receiveRewardFrame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                            receiveRewardFrame.Rewards = test.response.rewards;
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                        }
                    }
                });
            }
            else
            {
                // 钱不够的情况
                ShopFrame.Instance.DealInsufficientMojo();
            }
        }
        else if (CanBuyGiftPackage == 1)
        {
            // 已售罄 
            UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_1983"));
        }
        else if (CanBuyGiftPackage == 2)
        {
            // 未达到要求
            UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_1984"));
        }
    }

    /// <summary>
    /// Rebuilds the package list for GIFT_PACKAGE or DAY_ACCUMULATE_PAY and then selects a package.
    /// ByCurSel keeps the previously selected rule when there is one; otherwise the first rule is
    /// chosen.
    /// </summary>
    void InitGiftPackageActivity(int activityType, bool ByCurSel = false)
    {
        // Package rows are keyed by position, so they are cleared, immediately, before a rebuild
        // or Add would throw on the repeated index.
        ClearGiftPacks();
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBActivityConf Conf = userData.GetActivityConf(activityType);
        if (Conf == null)
        {
            Logger.Log("Conf == null" + activityType);
            return;
        }
        view.PBViewUserActivity Activity = userData.GetActivity(activityType);

        int Pos = 0;
        foreach (PBActivityRuleConf rConf in Conf.rules)
        {
            var Obj = UnityEngine.Object.Instantiate(this.GiftPackItem);
            Obj.transform.parent = GiftPackGrid.transform;
            Obj.transform.localPosition = Vector3.zero;
            Obj.transform.localScale = Vector3.one;
            Obj.SetActive(true);
            Obj.GetComponent<GiftPackItem>().InitGiftPackName(rConf, activityType);
            ObjGiftPacks.Add(Pos, Obj);
            Pos++;
        }
        GiftPackGrid.GetComponent<UIGrid>().repositionNow = true;

        LeftTime.SetActive(true);
        EndLeftTime = Conf.endTime;
        TimeLeft.text = GetLeftTime(Conf.endTime);

        if (ByCurSel)
        {
            if (CurPackageRConf != null)
            {
                UpdateGiftPackageItems(CurPackageRConf, activityType);
            }
            else
            {
                // Conf.rules[0] requires the configuration to have at least one rule.
                UpdateGiftPackageItems(Conf.rules[0], activityType);
            }
        }
        else
        {
            UpdateGiftPackageItems(Conf.rules[0], activityType);
        }
    }
    
    /// <summary>
    /// Switches off every page so Refresh can enable exactly one.
    /// </summary>
    void HideAllActivity()
    {
        FundActiviy.SetActive(false);
        ShopActivity.SetActive(false);
        BuySellActivity.SetActive(false);
        NoticeActiviy.SetActive(false);
        PhoneBillActiviy.SetActive(false);
        NewLevelOrNewLoginActiviy.SetActive(false);
        GiftActivity.SetActive(false);
        MonthCardActivity.SetActive(false);
        BaseType.DiscountActivity.SetActive(false);
        BaseType.ShooterActivity.SetActive(false);
        ScoreLotteryActivity.SetActive(false);
        EmailBindingActivity.SetActive(false);
        // Stops the score-lottery tick. The lottery page starts it again when it is rebuilt, so
        // only one repeating call runs at a time.
        CancelInvoke("StartScoreExchangeCountdown");
    }

    /// <summary>
    /// Rebuilds the page for CurActivityType. Some cases also clear rows belonging to other pages,
    /// since those dictionaries outlive the page switch. Unknown types fall through to the text
    /// notice page.
    /// </summary>
    public void Refresh()
    {
        HideAllActivity();
        switch (CurActivityType)
        {
            case (int)PBActivityConf.PBActivityType.FUND:
                FundActiviy.SetActive(true);
                ClearFundItem();
                InitFundItems();
                ClearPhoneItem();
                break;
            case (int)PBActivityConf.PBActivityType.BUY:
            case (int)PBActivityConf.PBActivityType.SELL:
                ShopActivity.SetActive(true);
                ClearShopItem();
                InitShopItems(CurActivityType);
                ClearPhoneItem();
                break;
            case (int)PBActivityConf.PBActivityType.RECHARGE_SPREE:
                ClearActivityReward();
                BuySellActivity.SetActive(true);
                InitActivityRewardItem(0);
                ClearPhoneItem();
                break;
            case (int)PBActivityConf.PBActivityType.CONSUME_SPREE:
                ClearActivityReward();
                BuySellActivity.SetActive(true);
                InitActivityRewardItem(1);
                ClearPhoneItem();
                break;
            case (int)PBActivityConf.PBActivityType.NEW_MONTH:
                ClearActivityReward();
                BuySellActivity.SetActive(true);
                InitActivityRewardItem(2);
                ClearPhoneItem();
                break;
            case (int)PBActivityConf.PBActivityType.MOBILE_BIND:
                ClearActivityReward();
                PhoneBillActiviy.SetActive(true);
                InitPhoneActivityPage();
                break;
            case (int)PBActivityConf.PBActivityType.NEW_LOGIN:
            case (int)PBActivityConf.PBActivityType.NEW_LEVEL:                
                ClearActivityReward();
                NewLevelOrNewLoginActiviy.SetActive(true);
                InitActivityRewardFrame(CurActivityType);
                break;
            case (int)PBActivityConf.PBActivityType.GIFT_PACKAGE:
                GiftActivity.SetActive(true);
                InitGiftPackageActivity((int)PBActivityConf.PBActivityType.GIFT_PACKAGE);
                break;
            case (int)PBActivityConf.PBActivityType.DAY_ACCUMULATE_PAY:
                GiftActivity.SetActive(true);
                InitGiftPackageActivity((int)PBActivityConf.PBActivityType.DAY_ACCUMULATE_PAY);
                break;
            case (int)PBActivityConf.PBActivityType.MONTH_LIFE_CARD:
                MonthCardActivity.SetActive(true);
                InitMonthCardActivity();
                break;
            case (int)PBActivityConf.PBActivityType.EXCHANGE_POINT_LIST:
                // This page is populated before it is switched on, unlike most cases.
                InitActivityScoreExchangeFrame(CurActivityType);
                ScoreLotteryActivity.SetActive(true);
                break;
            case (int)PBActivityConf.PBActivityType.DISCOUNT_PURCHASE:
                BaseType.DiscountActivity.SetActive(true);
                InitDiscountActivity();
                break;
            case (int)PBActivityConf.PBActivityType.MANUAL_SHOOTER:
                BaseType.ShooterActivity.SetActive(true);
                InitShooterActivity();
                break;
            case (int)PBActivityConf.PBActivityType.EMAIL_BIND:
                EmailBindingActivity.SetActive(true);
                EmailBindingActivity.GetComponent<BindEmailActivityWrapper>().InitUI();
                LeftTime.SetActive(false);
                break;
            default:
                NoticeActiviy.SetActive(true);
                ClearPhoneItem();
                InitOtherActivity(CurActivityType);
                break;
            
        }

    }

    /// <summary>
    /// Fills the month card from the price of type 1 and the life card from the price of type 2 in
    /// the first mojo configuration. A card is shown only if its price exists. An owned card shows
    /// its claim button, or the already-claimed mark when its daily task is missing or has status
    /// 2. An unowned card shows the purchase label instead.
    /// </summary>
    public void InitMonthCardActivity()
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBMojoPriceConf mojoPrice = userData.MojoConfs[0].prices.Find(e => e.type == 1);

        MonthCardGroup.SetActive(false);
        LifeCardGroup.SetActive(false);
        LeftTime.SetActive(false);

        if (mojoPrice != null)
        {
            MonthCardGroup.SetActive(true);
            MonthCardGetBtn.SetActive(true);
            MonthCardHasGot.SetActive(false);
            MonthCardPrice.text = ProductInfoManager.Instance.getProductPrice(mojoPrice);
            MonthCardEveryDayReward.text = MultilanguageMgr.GetMutiText("text_1968").Replace("{0}", mojoPrice.mojoPerDay.ToString());
            // Zero or negative remaining days counts as not owned.
            if (userData.ViewUser.monthCardDays <= 0)
            {
                MonthCardGetBtn.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText("text_1982");
                MonthCardLeftDays.text = MultilanguageMgr.GetMutiText("text_1980");
            }
            else
            {
                MonthCardGetBtn.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText("text_494");
                MonthCardLeftDays.text = MultilanguageMgr.GetMutiText("text_918").Replace("{0}", userData.ViewUser.monthCardDays.ToString());

                DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                PBViewUserDailyTask pBViewUserDailyTask = dataSysTaskList.GetDailyTask(72000039);
                if (pBViewUserDailyTask != null)
                {
                    if (pBViewUserDailyTask.status == 2)
                    {
                        MonthCardGetBtn.SetActive(false);
                        MonthCardHasGot.SetActive(true);
                    }
                    else
                    {
                        MonthCardGetBtn.SetActive(true);
                        MonthCardHasGot.SetActive(false);
                    }
                }
                else
                {
                    // A missing daily task is shown the same way as one already claimed: the
                    // button is hidden and the claimed mark shown.
                    MonthCardGetBtn.SetActive(false);
                    MonthCardHasGot.SetActive(true);
                }
            }

        }
        
        PBMojoPriceConf forverPrice = userData.MojoConfs[0].prices.Find(e => e.type == 2);

        if(forverPrice != null)
        {
            LifeCardGroup.SetActive(true);
            LifeCardGetBtn.SetActive(true);
            LifeCardHasGot.SetActive(false);
            LifeCardPrice.text = ProductInfoManager.Instance.getProductPrice(forverPrice);
            LifeCardEveryDayReward.text = MultilanguageMgr.GetMutiText("text_1968").Replace("{0}", forverPrice.mojoPerDay.ToString());
            LifeCardLeftDays.text = MultilanguageMgr.GetMutiText("text_1981");
            // The life card has no day count. Ownership comes from lifeCardEnable alone, and its
            // remaining-days label always shows the same localized text.
            if (!userData.ViewUser.lifeCardEnable)
            {
                LifeCardGetBtn.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText("text_1982");
            }
            else
            {
                LifeCardGetBtn.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText("text_494");

                DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                PBViewUserDailyTask pBViewUserDailyTask = dataSysTaskList.GetDailyTask(72000068);
                if (pBViewUserDailyTask != null)
                {
                    if (pBViewUserDailyTask.status == 2)
                    {
                        LifeCardGetBtn.SetActive(false);
                        LifeCardHasGot.SetActive(true);
                    }
                    else
                    {
                        LifeCardGetBtn.SetActive(true);
                        LifeCardHasGot.SetActive(false);
                    }
                }
                else
                {
                    LifeCardGetBtn.SetActive(false);
                    LifeCardHasGot.SetActive(true);
                }
            }
        }
        
    }

    /// <summary>
    /// Clears the first-time shooter indicator and hands the shared countdown label and reward
    /// effect to the shooter controller, which then drives them itself.
    /// </summary>
    void InitShooterActivity()
    {
        LeftTime.SetActive(true);
        GameLogicUtil.ClearFirstTimeShooterIndicator();
        ShooterController _shooter = BaseType.ShooterActivity.transform.GetComponentInChildren<ShooterController>();
        _shooter.SetCountdownLabel(TimeLeft);
        _shooter.SetRewardEffectObj(BaseType.ShooterRewardEffect);
    }

    /// <summary>
    /// Lets the discount controller write its own countdown into the shared TimeLeft label.
    /// </summary>
    void InitDiscountActivity()
    {
        LeftTime.SetActive(true);
        BaseType.DiscountActivity.transform.GetComponentInChildren<DiscountActivityController>().SetCountdownLabel(TimeLeft);
    }

    /// <summary>
    /// With exactly zero remaining days this opens the purchase frame. Otherwise it asks the server
    /// to complete the month card's daily task. The page itself is not rebuilt here.
    /// </summary>
    void OnMonthCardGet()
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (userData.ViewUser.monthCardDays == 0)
        {
            // 跳转购买月卡
            App.Game.GUIFrameMgr.Active((int)GameFrameID.BuyDiamondFrame);
        }
        else
        {
            Http_Building_Sender.CompleteDailyTaskRequest(72000039);
        }
    }

    /// <summary>
    /// Mirrors OnMonthCardGet for the life card: without lifeCardEnable it opens the purchase
    /// frame, otherwise it completes the life card's daily task.
    /// </summary>
    void OnLifeCardGet()
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (!userData.ViewUser.lifeCardEnable)
        {
            // 跳转购买钻石卡
            App.Game.GUIFrameMgr.Active((int)GameFrameID.BuyDiamondFrame);
        }
        else
        {
            Http_Building_Sender.CompleteDailyTaskRequest(72000068);
        }


    }
    /// <summary>
    /// Switches to another page. Reselecting the current type, or passing 0, does nothing.
    /// Otherwise the type is stored, only the matching icon keeps its selection frame, and the page
    /// is rebuilt.
    /// </summary>
    public void OnClkActivityIcon(int type)
    {
        if (CurActivityType == type || type == 0)
        {
            return;
        }
        CurActivityType = type;

        foreach (GameObject go in ObjActivityIcon.Values)
        {
            if (go.GetComponent<ActivityIconItem>().ActivityType == CurActivityType)
            {
                go.GetComponent<ActivityIconItem>().Sel.SetActive(true);
            }
            else
            {
                go.GetComponent<ActivityIconItem>().Sel.SetActive(false);
            }
        }

        Refresh();
    }

    /// <summary>
    /// Awake runs before OnEnable and Start, so every reference used there and by the page builders
    /// is copied in first. Without an XDataActivityFrameWrapper on the same object, all fields keep
    /// whatever the inspector assigned.
    /// </summary>
    void Awake()
    {
        BaseType = this.GetComponent<XDataActivityFrameWrapper>();
        if (BaseType != null)
        {
            // This component's enabled state follows the source component's.
            this.enabled = BaseType.enabled;
            FundActiviy = BaseType.FundActiviy;
            PhoneBillActiviy = BaseType.PhoneBillActiviy;
            ShopActivity = BaseType.ShopActivity;
            BuySellActivity = BaseType.BuySellActivity;
            NoticeActiviy = BaseType.NoticeActiviy;
            JoinFundBtn = BaseType.JoinFundBtn;
            LeftTime = BaseType.LeftTime;
            TimeLeft = BaseType.TimeLeft;
            MojoActivityName = BaseType.MojoActivityName;
            MojoActivityDesc = BaseType.MojoActivityDesc;
            OtherActivityName = BaseType.OtherActivityName;
            OtherActivityDesc = BaseType.OtherActivityDesc;
            ActivityGrid = BaseType.ActivityGrid;
            ActivityIconItem = BaseType.ActivityIconItem;
            // The row dictionaries are shared by reference with BaseType rather than copied, so
            // both components see the same tracked rows.
            ObjActivityIcon = BaseType.ObjActivityIcon;
            FundGrid = BaseType.FundGrid;
            FundItem = BaseType.FundItem;
            ObjFund = BaseType.ObjFund;
            ShopGrid = BaseType.ShopGrid;
            ActivityShopItem = BaseType.ActivityShopItem;
            ObjActivityShop = BaseType.ObjActivityShop;
            RewardGrid = BaseType.RewardGrid;
            ActivityRewardItem = BaseType.ActivityRewardItem;
            ObjActivityReward = BaseType.ObjActivityReward;
            PhoneGrid = BaseType.PhoneGrid;
            ActivityPhoneItem = BaseType.ActivityPhoneItem;
            ActiCodeButton = BaseType.ActiCodeButton;
            NewLevelOrNewLoginActiviy = BaseType.NewLevelOrNewLoginActiviy;
            NewAcitvityGrid = BaseType.NewAcitvityGrid;
            NewActivityRewardItem = BaseType.NewActivityRewardItem;
            MonthCardActivity = BaseType.MonthCardActivity;
            GiftActivity = BaseType.GiftActivity;
            ScoreLotteryActivity = BaseType.ScoreLotteryActivity;
            GiftPackGrid = BaseType.GiftPackGrid;
            GiftPackItem = BaseType.GiftPackItem;
            GiftGrid = BaseType.GiftGrid;
            GiftItem = BaseType.GiftItem;
            GiftPackMostBuy = BaseType.GiftPackMostBuy;
            GiftPackAlreadyBuy = BaseType.GiftPackAlreadyBuy;
            GiftPackNeedLv = BaseType.GiftPackNeedLv;
            GiftPackCurLv = BaseType.GiftPackCurLv;
            GiftPackOriPrice = BaseType.GiftPackOriPrice;
            GiftPackCurPrice = BaseType.GiftPackCurPrice;
            GiftPackName = BaseType.GiftPackName;
            GiftPackButtonBuy = BaseType.GiftPackButtonBuy;
            GiftPackButtonCharge = BaseType.GiftPackButtonCharge;
            GiftPackActivityDesc = BaseType.GiftPackActivityDesc;
            MonthCardGetBtn = BaseType.MonthCardGetBtn;
            LifeCardGetBtn = BaseType.LifeCardGetBtn;
            MonthCardPrice = BaseType.MonthCardPrice;
            LifeCardPrice = BaseType.LifeCardPrice;
            MonthCardEveryDayReward = BaseType.MonthCardEveryDayReward;
            LifeCardEveryDayReward = BaseType.LifeCardEveryDayReward;
            MonthCardLeftDays = BaseType.MonthCardLeftDays;
            LifeCardLeftDays = BaseType.LifeCardLeftDays;
            MonthCardGroup = BaseType.MonthCardGroup;
            LifeCardGroup = BaseType.LifeCardGroup;
            ScoreLotteryActivity = BaseType.ScoreLotteryActivity;
            ScoreLotteryGrid = BaseType.ScoreLotteryGrid;
            ScoreLotteryItem = BaseType.ScoreLotteryItem;
            ScoreLotteryEndTime = BaseType.ScoreLotteryEndTime;
            ScoreLotteryEndViewTime = BaseType.ScoreLotteryEndViewTime;
            ScoreLotteryFreeLastTime = BaseType.ScoreLotteryFreeLastTime;
            ScoreLotteryScoreOneGet = BaseType.ScoreLotteryScoreOneGet;
            ScoreLotteryScoreTenGet = BaseType.ScoreLotteryScoreTenGet;
            ScoreLotteryMojoOneCost = BaseType.ScoreLotteryMojoOneCost;
            ScoreLotteryMojoTenCost = BaseType.ScoreLotteryMojoTenCost;
            ScoreLotteryTotalScore = BaseType.ScoreLotteryTotalScore;
            ScoreLotteryExchangeHit = BaseType.ScoreLotteryExchangeHit;
            ScoreLotteryBtn = BaseType.ScoreLotteryBtn;
            MonthCardHasGot = BaseType.MonthCardHasGot;
            LifeCardHasGot = BaseType.LifeCardHasGot;
            EmailBindingActivity = BaseType.EmailBindingActivity;
        }
    }
}
