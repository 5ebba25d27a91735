/*
 * Drives the main-screen HUD: it reads the user, task, friend and building-create data systems
 * from App.Game.DataSysMgr and writes resource labels, the XP bar, the server clock, activity
 * buttons and red-dot indicators. UpdateMainUIValue is the hub; it fills the labels and then calls
 * the indicator updaters in a fixed order, and it runs from Awake (when a sibling
 * XDataMainUIFrameWapper exists), OnEnable and Start. Awake overwrites the public widget
 * references with those held by that sibling component. Three private flags record friend, mail
 * and building dot state so that UpdateExpIndicator, called last, can light a dot on the expand
 * button. Tap handlers fill the shared TipFrame near the pressed button, and Start schedules a
 * repeating check that scrolls server notices across a ticker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.Controller;
using NSpeex;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using view;
using userconfigs;
using config;


public class MainUIFrameWapper : MonoBehaviour
{
    //进入冒险等级结束；
    private const int MaxAdventureIndicatorLevel = 10;

    //录音时长，10秒
    private const int recordDurationSec = 10;

    public GameObject Gold;
    public GameObject Population;
    public GameObject Mojo;
    public GameObject UserLevel;
    public GameObject Name;
    public GameObject Exp;
    public UISprite HeadIcon;
    public GameObject NewMailIndicator;
    public GameObject AdventureIndicatorObj;
    public UILabel Power;
    public UILabel Stamina;
    public UILabel Vip;
    public UILabel Xp;
    /// <summary>
    /// Re-fetched at the start of each refresh method, so it holds whatever the data manager
    /// returned on the latest call, possibly null before user data exists.
    /// </summary>
    private DataSysUser UserData;
    public GameObject ResBar;
    public GameObject TaskIcon;
    public GameObject DailyTaskIcon;
    public GameObject BagIcon;
    public GameObject FirstBuyActBtn;
    public GameObject SignActBtn;
    public GameObject CircleActBtn;
    public GameObject ServerPartyBtn;
    public GameObject ActivityBtn;
    public GameObject IndicatorSignIn;
    public GameObject IndicatorFirstBuy;
    public GameObject IndicatorFriend;
    public GameObject IndicatorBuilding;
    public GameObject IndicatorCycleAct;
    public GameObject IndicatorServerParty;
    public bool bIndicatorSignIn;
    public bool bIndicatorVipSign;
    public bool bIndicatorLogin;
    public bool bIndicatorNewLv;
    public GameObject IndicatorHeroToBattle;
    public GameObject IndicatorActivity;
    public UILabel ActivityIndicatorNum;
    public GameObject IndicatorChat;
    public UILabel ChatNum;
    public GameObject ShareActBtn;

    public GameObject NoticeGo;
    public UILabel NoticeInfo;
    public TweenPosition NoticeInfoTp;
    public GameObject ChatRoot;
    public UILabel ChatContent;

    private bool CanSendMsg;

    public AudioSource RecordAudio;
    private SpeexEncoder encoder;
    private SpeexDecoder decoder;

    private float recordStartTime;
    private float recordDuration;
    private float talkCountdown;
    private bool recording;

    private int Channel;

    public UISprite TalkCountdownSprite;
    public UILabel TalkCountdownLabel;
    public GameObject IndicatorExp;
    public GameObject ExpandBtn;
    public UILabel ServerTime;

    public GameObject CircleActivityPos;
    public GameObject FirstBuyPos;
    public GameObject ServerPartyPos;

    /// <summary>
    /// Last state written to the friend, building and mail dots; UpdateExpIndicator reads them
    /// together with MainUIFrame.haveNewItemInBag.
    /// </summary>
    bool IndicatorBuildingFlag = false;
    bool IndicatorFriendFlag = false;
    bool NewMailIndicatorFlag = false;


    /// <summary>
    /// Only ever turns the adventure dot on, and only when user data exists, the level is within
    /// MaxAdventureIndicatorLevel and no newbie guide is active; nothing in this method hides it
    /// again.
    /// </summary>
    public void ShowAdventureIndicatorIfNeed()
    {
        DataSysUser data = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        if (data != null && data.ViewUser.level <= MaxAdventureIndicatorLevel && App.Game.NewbieGuideMgr.ActiveNewbieGuide == null)
        {
            AdventureIndicatorObj.SetActive(true);
        }
    }
    public void ShowChatRoot(bool Show)
    {
        if (ChatRoot != null)
        {
            ChatRoot.SetActive(false);
        }
    }
    void SetResBarTop()
    {
        // Keeps x and y and divides 1000 by this object's z scale; for example, a scale of 0.5
        // gives a local z of 2000.
        ResBar.transform.localPosition = new Vector3(ResBar.transform.localPosition.x, ResBar.transform.localPosition.y, 1000f / gameObject.transform.localScale.z);
    }
    void SetResBarNormal()
    {
        // Returns ResBar to z 0, undoing SetResBarTop while keeping x and y.
        ResBar.transform.localPosition = new Vector3(ResBar.transform.localPosition.x, ResBar.transform.localPosition.y, 0f);
    }

    void RestorePos()
    {
        // Calling MarkAsChanged on every child UIWidget makes NGUI rebuild their geometry on its
        // next update.
        UIWidget[] widgets = this.GetComponentsInChildren<UIWidget>();
        if (widgets != null)
        {
            foreach (UIWidget item in widgets)
            {
                item.MarkAsChanged();
            }
        }
    }
    /// <summary>
    /// Refreshes only the gold label, a lighter path than UpdateMainUIValue; it returns silently
    /// while user data or ViewUser is missing.
    /// </summary>
    void UpdateGoldValue()
    {
        this.UserData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (this.UserData == null || this.UserData.ViewUser == null)
            return;
        UILabel label = this.Gold.GetComponent<UILabel>();
        label.text = this.UserData.ViewUser.gold.ToString();
    }

    public void UpdateChatIndicator()
    {
        
        this.UserData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (this.UserData == null || this.UserData.ViewUser == null)
            return;
        // The badge shows the raw alliance chat count; zero or a negative count hides it.
        if (this.UserData.AllianceChatMsgNum > 0)
        {
            IndicatorChat.SetActive(true);
            ChatNum.text = this.UserData.AllianceChatMsgNum.ToString();
        }
        else
        {
            IndicatorChat.SetActive(false);
        }
        
    }


    public void UpdateCycleActivityIndicator()
    {

        this.UserData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        // A missing loopReward hides the dot instead of leaving its previous state.
        if (this.UserData == null || this.UserData.ViewUser == null || this.UserData.ViewUser.loopReward == null)
        {
            IndicatorCycleAct.SetActive(false);
            return;
        }
        if (this.UserData.ViewUser.loopReward.isHighLight)
        {
            IndicatorCycleAct.SetActive(true);
        }
        else
        {
            IndicatorCycleAct.SetActive(false);
        }
        
    }

    public void UpdateNewBuildingIndicator()
    {
        DataSysBuildingCreate buildingData= App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGCREATE) as DataSysBuildingCreate;
        // The same ShowIndicator value also goes into IndicatorBuildingFlag. UpdateMainUIValue
        // never calls this method, so the flag keeps whatever value this method last set.
        this.IndicatorBuilding.SetActive(buildingData.ShowIndicator);
        IndicatorBuildingFlag = buildingData.ShowIndicator;
    }

    void UpdateHeroToBattleIndicator()
    {
        this.IndicatorHeroToBattle.SetActive(GameLogicUtil.HaveHeroIndicatorOn());
    }
    void UpdateFriendIndicator()
    {
        // Reset first, so the dot and flag end up true only when PowerList or InviteUsers has at
        // least one entry.
        this.IndicatorFriend.SetActive(false);
        IndicatorFriendFlag = false;
        DataSysFriends data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
        if (data.PowerList.Count > 0 || data.InviteUsers.Count>0 )
        {
            this.IndicatorFriend.SetActive(true);
            IndicatorFriendFlag = true;
        }
    }
    void UpdateActIndicator()
    {
        // Both dots start hidden on every call. The one-off activity dot set under
        // FirstShowActivityIndicator therefore lasts only until the next refresh, unless the
        // activity count is above zero.
        this.IndicatorSignIn.SetActive(false);
        this.IndicatorActivity.SetActive(false);
        
        bIndicatorSignIn = GameLogicUtil.GetSignInIndicator() || GameLogicUtil.GetVipSignInIndicator();
        bIndicatorLogin = GameLogicUtil.GetNewLoginIndicator();
        bIndicatorNewLv = GameLogicUtil.GetNewLevelIndicator();


        // The static flag is cleared after its first use, so this branch shows a blank-numbered
        // dot at most once per process. If the count below is positive in the same call, the count
        // text overwrites the blank.
        if (DataSysUser.FirstShowActivityIndicator)
        {
            this.IndicatorActivity.SetActive(true);
            ActivityIndicatorNum.text = string.Empty;
            DataSysUser.FirstShowActivityIndicator = false;
        }



        int activityAllIndicatorCount = GameLogicUtil.GetAllActivityIndicatorCount();
        if (activityAllIndicatorCount > 0)
        {
            this.IndicatorActivity.SetActive(true);

            ActivityIndicatorNum.text = activityAllIndicatorCount.ToString();

        }

        if (bIndicatorSignIn)
        {
            this.IndicatorSignIn.SetActive(true);
        }
        else
        {
            this.IndicatorSignIn.SetActive(false);
        }


        // UpdateMainUIValue calls UpdateHeroToBattleIndicator right after this method, so in that
        // path this hide is overridden by GameLogicUtil.HaveHeroIndicatorOn().
        this.IndicatorHeroToBattle.SetActive(false);

    }
    void UpdateActiveBtn()
    {
        // The first-buy dot is reset each call and lit only when the first-buy button stays
        // visible and the VIP charge count is above zero.
        this.IndicatorFirstBuy.SetActive(false);

        DataSysUser data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBViewUserActivity FirstBuyAct = data.GetActivity((int)PBActivityConf.PBActivityType.FIRST_BUY);

        //1:首冲双倍
        if (FirstBuyAct != null && FirstBuyAct.isFinish == true)
        {
            FirstBuyActBtn.SetActive(false);
        }
        else
        {
            FirstBuyActBtn.SetActive(true);
            if(data.ViewUser.vip.chargeCount>0)
                this.IndicatorFirstBuy.SetActive(true);

        }

        if (App.Game.ConfigureMgr.Cfg.globalConf.loopActivity)
        {
            CircleActBtn.SetActive(true);
        }
        else
        {
            CircleActBtn.SetActive(false);
        }
        //签到
        PBActivityConf signIn = data.GetActivityConf((int)PBActivityConf.PBActivityType.SIGN_ACCUMULATED);
        PBActivityConf login = data.GetActivityConf((int)PBActivityConf.PBActivityType.LOGIN);
        // The sign button appears if either the SIGN_ACCUMULATED or the LOGIN activity config
        // exists.
        if (signIn == null && login == null)
        {
            SignActBtn.SetActive(false);
        }
        else
        {
            SignActBtn.SetActive(true);
        }

        ShareActBtn.SetActive(false);
        PBActivityConf share = data.GetActivityConf((int)PBActivityConf.PBActivityType.GET_MOJO_FOR_SHARE);
        if (share != null)
        {
            ShareActBtn.SetActive(true);
        }

        PBViewUserOpenServerAttr openServerAttrs = data.ViewUser.userServerAttr;

        if(openServerAttrs != null)
        {
            // Adds the remaining time, in seconds, to the current time truncated to whole seconds,
            // then compares in milliseconds. Example: now 1,234,567 ms with 0 left gives 1,234,000
            // < 1,234,567, so the button hides; with 1 left it gives 1,235,000, so it shows.
            long serverTime = SysUtil.currentTimeMillis() / 1000 + openServerAttrs.newerTaskGotRewardLeftTime;
            long clientTime = SysUtil.currentTimeMillis();

            if (serverTime*1000 < clientTime)
                ServerPartyBtn.SetActive(false);
            else
                ServerPartyBtn.SetActive(true);
        }
        else
        {
            ServerPartyBtn.SetActive(false);
        }

        // Must run after the visibility decisions above, because the slot layout reads each
        // button's activeSelf.
        UpdateActBtnPos();
    }

    /// <summary>
    /// Packs the visible activity buttons into the placeholder slots using world positions. Both
    /// circle and first-buy hidden: the server-party button takes the circle slot. Only circle
    /// hidden: first-buy moves to the circle slot and server-party to the first-buy slot. Only
    /// first-buy hidden: server-party takes the first-buy slot. When both are visible, nothing
    /// moves.
    /// </summary>
    void UpdateActBtnPos()
    {
        if (!CircleActBtn.activeSelf && !FirstBuyActBtn.activeSelf)
        {

            ServerPartyBtn.transform.position = CircleActivityPos.transform.position;
        }
        else if (!CircleActBtn.activeSelf)
        {

            ServerPartyBtn.transform.position = FirstBuyPos.transform.position;
            FirstBuyActBtn.transform.position = CircleActivityPos.transform.position;
        }
        else if (!FirstBuyActBtn.activeSelf)
        {
            ServerPartyBtn.transform.position = FirstBuyPos.transform.position;

        }
    }

    public void SetActBtnPos()
    {
        // Moves the first-buy button onto the circle button's own position, not onto the
        // CircleActivityPos placeholder.
        if (!CircleActBtn.activeSelf)
        {
            FirstBuyActBtn.transform.position = CircleActBtn.transform.position;
        }
        
    }

    public void ActivityShareMsg()
    {
        App.Game.GUIFrameMgr.Active((int)GameFrameID.ServerPartyFrame);
    }
    void UpdateMainUIValue()
    {
        this.UserData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (this.UserData == null || this.UserData.ViewUser == null)
            return;
        UILabel label = this.Gold.GetComponent<UILabel>();
        label.text = this.UserData.ViewUser.gold.ToString();
        label = this.Population.GetComponent<UILabel>();
        label.text = this.UserData.ViewUser.usedPopulation.ToString() + "/" + this.UserData.GetMaxPopulation().ToString();
        label = this.Mojo.GetComponent<UILabel>();
        label.text = this.UserData.ViewUser.mojo.ToString();
        label = this.UserLevel.GetComponent<UILabel>();
        // The stored level is zero-based, so the label shows level + 1; for example, stored 4
        // displays as 5.
        label.text = (this.UserData.ViewUser.level + 1).ToString();
        label = this.Name.GetComponent<UILabel>();
        label.text = this.UserData.ViewUser.userInfo.name.ToString();

        UISprite xpProgress = this.Exp.GetComponent<UISprite>();
        // The avatar id doubles as a GlobalType; hero ids take their sprite from the warrior
        // config, and any other id goes through the avatar icon lookup.
        if (GlobalTypeExtension.IsHero((GlobalType)this.UserData.ViewUser.userInfo.icon))
        {
            PBWarriorItemConf warConfig = App.Game.ConfigureMgr.GetWarriorConf(this.UserData.ViewUser.userInfo.icon);
            this.HeadIcon.spriteName = warConfig.icon;

        }
        else
        {
            this.HeadIcon.spriteName = App.Game.ConfigureMgr.GetAvatarIconName(this.UserData.ViewUser.userInfo.icon);
        }

        // Level config xp is used as a threshold: level 0 uses its own value, and higher levels
        // use the gap to the previous level. Example: conf(1).xp 300 and conf(0).xp 100 give a
        // span of 200 at level 1.
        float nextXP;
        if (UserData.ViewUser.level == 0)
        {
            nextXP = App.Game.ConfigureMgr.GetUserLevelConf(UserData.ViewUser.level).xp;
        }
        else
        {
            nextXP = App.Game.ConfigureMgr.GetUserLevelConf(UserData.ViewUser.level).xp - App.Game.ConfigureMgr.GetUserLevelConf(UserData.ViewUser.level - 1).xp;
        }
        float currentXP = UserData.ViewUser.xp;
        // Float division; with 150 xp over a 200 span the bar scales to 0.75. A positive xp over a
        // zero span gives Infinity, which the clamp below turns into 1.
        float progress = currentXP / nextXP;

        if (progress > 1.0f)
        {
            progress = 1.0f;
        }
        
        // The bar fills by stretching the sprite's x scale rather than through a fill amount, so
        // the sprite's pivot decides which end grows.
        xpProgress.gameObject.transform.localScale = new Vector3(progress, 1.0f, 1.0f);
        Xp.text = currentXP.ToString() + "/" + nextXP.ToString();

        double powerMax = App.Game.ConfigureMgr.GetUserLevelConf(UserData.ViewUser.level).energy;

        double powerLeft = UserData.ViewUser.power;

        Power.text = powerLeft.ToString() + "/" + powerMax.ToString();
        // A value above the level cap is wrapped in NGUI color markup so that overflow stands out;
        // at or below the cap the plain text is kept.
        if (powerLeft > powerMax)
        {
            Power.text = "[00ff00]" + powerLeft.ToString() + "[ffffff]/" + powerMax.ToString();
        }
        else
        {
            Power.text = powerLeft.ToString() + "/" + powerMax.ToString();
        }

        double staminaMax = App.Game.ConfigureMgr.GetUserLevelConf(UserData.ViewUser.level).stamina;

        double staminaLeft = UserData.ViewUser.stamina;

        if (staminaLeft > staminaMax)
        {
            Stamina.text = "[00ff00]" + staminaLeft.ToString() + "[ffffff]/" + staminaMax.ToString();
        }
        else
        {
            Stamina.text = staminaLeft.ToString() + "/" + staminaMax.ToString();
        }

        DateTime time = SysUtil.ServerLongToDateTime(UserData.ServerTimeOffsetSec);

        string hourStr;
        string minStr;

        // Manual zero padding so that, for example, 9:05 renders as "09:05" instead of "9:5".
        if (time.Hour < 10)
        {
            hourStr = "0" + time.Hour.ToString();
        }
        else
        {
            hourStr = time.Hour.ToString();
        }

        if (time.Minute < 10)
        {
            minStr = "0" + time.Minute.ToString();
        }
        else
        {
            minStr = time.Minute.ToString();
        }

        ServerTime.text = hourStr + ":" + minStr;

        this.Vip.text = (this.UserData.ViewUser.vip.vipLevel + 1).ToString();

        // Order matters here. UpdateHeroToBattleIndicator must follow UpdateActIndicator, which
        // hides that dot, and UpdateExpIndicator must come last because it reads the flags the
        // friend and mail updaters set.
        this.UpdateActiveBtn();
        UpdateActIndicator();
        RefreshTaskIndicator();
        RefreshDailyTaskIndicator();
        this.UpdateHeroToBattleIndicator();
        this.UpdateFriendIndicator();
        RefreshBagItem();
        ShowAdventureIndicatorIfNeed();
        UpdateChatIndicator();
        UpdateCycleActivityIndicator();
        UpdateServerPartyIndicator();
        UpdateExpIndicator();
    }

    void UpdateServerPartyIndicator()
    {
        IndicatorServerParty.SetActive(false);
        DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
        DataSysUser data = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        bool showIndictor = false;
        if (data.ViewUser.userServerAttr != null)
        {
            // The stored open day is zero-based, so 1 is added before comparing with the day keys.
            int openDay = data.ViewUser.userServerAttr.openDay + 1;
            if(dataSysTaskList!=null && dataSysTaskList.IndicatorForDayTypeDic!=null)
            {
                // The dot lights when any key is at or below the current day. For example, openDay
                // 2 becomes day 3, and keys {5, 3} match on 3; the list values are not read.
                foreach (KeyValuePair<int, List<int>> item in dataSysTaskList.IndicatorForDayTypeDic)
                {
                    if (item.Key <= openDay)
                    {
                        showIndictor = true;
                        break;
                    }
                }
            }
        }
        IndicatorServerParty.SetActive(showIndictor);
    }

    /// <summary>
    /// The expand-button dot appears only while the menu is collapsed, the expand button itself is
    /// visible and at least one of the friend, mail, building or new-bag-item states is set.
    /// </summary>
    void UpdateExpIndicator()
    {
        IndicatorExp.SetActive(false);
        if (!MainUIFrame.Instance.UIExpand)
        {
            if (IndicatorFriendFlag || NewMailIndicatorFlag || IndicatorBuildingFlag || MainUIFrame.haveNewItemInBag)
            {
                if (ExpandBtn.activeSelf)
                {
                    IndicatorExp.SetActive(true);
                }
            }
        }
    }

    void RefreshTaskIndicator()
    {
        TaskIcon.SetActive(false);
        DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
        // The loop does not break, but any main task with status 1 leaves the icon on.
        foreach (TaskInfo item in dataSysTaskList.TaskDic.Values)
        {
            if (item.TaskType == (int)TaskInfo.TASK_TYPE.MAIN_TASK && item.Task.status == 1)
            {
                TaskIcon.SetActive(true);
            }
        }

        // The weak guide for StaminaNear2LevelupTask is on only while that specific task id is
        // present with status 0; a missing task or any other status turns it off.
        if (dataSysTaskList.TaskDic.ContainsKey(71003028) && dataSysTaskList.TaskDic[71003028].Task.status == 0)
        {
            App.Game.NewbieGuideMgr.SetWeakNewbieguide(LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuideMgr.ViewNewbie.StaminaNear2LevelupTask, true);
        }
        else
        {
            App.Game.NewbieGuideMgr.SetWeakNewbieguide(LittleEmpire2.GameLogic.NewbieGuideManager.NewbieGuideMgr.ViewNewbie.StaminaNear2LevelupTask, false);
        }
    }

    void RefreshDailyTaskIndicator()
    {
        DailyTaskIcon.SetActive(false);
        DataSysTaskList dataSysTaskList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
        // Same pattern as the main task icon, but over DailyTaskDic and DailyTask.status.
        foreach (TaskInfo item in dataSysTaskList.DailyTaskDic.Values)
        {
            if (item.TaskType == (int)TaskInfo.TASK_TYPE.DAILY_TASK && item.DailyTask.status == 1)
            {
                DailyTaskIcon.SetActive(true);
            }
        }
    }

    void RefreshBagItem()
    {
        BagIcon.SetActive(MainUIFrame.haveNewItemInBag);
    }


    /// <summary>
    /// The mail refresh runs before UpdateMainUIValue so that NewMailIndicatorFlag is current when
    /// UpdateExpIndicator reads it.
    /// </summary>
    void OnEnable()
    {
        MailController.Instance.Changed += OnMailChange;
        RefreshNewMailIndicator();
        UpdateMainUIValue();
    }

    void OnDisable()
    {
        // Paired with the subscription in OnEnable so a disabled HUD receives no mail change
        // callbacks and the handler is not added twice on re-enable.
        MailController.Instance.Changed -= OnMailChange;
    }

    void OnMailChange(object sender, EventArgs args)
    {
        RefreshNewMailIndicator();
    }

    void RefreshNewMailIndicator()
    {
        NewMailIndicator.SetActive(MailController.Instance.ShouldShowIndicator());
        // ShouldShowIndicator is queried a second time, so the flag matches the dot only while the
        // controller's answer is stable between the calls.
        NewMailIndicatorFlag = MailController.Instance.ShouldShowIndicator();
    }

    /// <summary>
    /// Valid only while UIButton.current is set, that is, inside an NGUI button callback. It adds
    /// the local x of the button, its parent and its grandparent, so it needs at least two
    /// ancestors and ignores their scales.
    /// </summary>
    private float GetCurrentButtonX()
    {
        float x;
        x = UIButton.current.transform.parent.parent.localPosition.x + UIButton.current.transform.parent.localPosition.x + UIButton.current.transform.localPosition.x;
        return x;
    }

    private float GetCurrentButtonY()
    {
        float y;
        y = UIButton.current.transform.parent.parent.localPosition.y + UIButton.current.transform.parent.localPosition.y + UIButton.current.transform.localPosition.y;
        // Shifts the tip below the button by 60 divided by NGUI's pixel size adjustment; an
        // adjustment of 2 gives 30 units.
        y = y - 60 / UIRoot.GetPixelSizeAdjustment(gameObject);
        return y;
    }

    public void OnStaminaIcon()
    {
        Logger.LogCyan("Stamina icon clicked.");

        DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        int leftSec = user.ViewUser.leftStaminaRecoverTime;//活力恢复时间
        int recoverTime = App.Game.ConfigureMgr.Cfg.globalConf.staminaRecoverTime;//活力的单个恢复时间
        int maxPower = App.Game.ConfigureMgr.GetUserLevelConf(user.ViewUser.level).stamina;//最大的活力值
        int curPower = user.ViewUser.stamina;//当前活力
        // Units still to recover after the one in progress. Example: max 100, current 95,
        // recoverTime 300, leftSec 120 gives 4 units, so the full time is 120 + 4 × 300 = 1320
        // seconds.
        int recoverPowerCount = maxPower - curPower - 1;//剩余单位恢复活力的个数

        // At current = max - 1 the count is already 0, and at or above max it goes negative;
        // clamping keeps the full time equal to the single remaining timer.
        if (recoverPowerCount < 0)
        {
            recoverPowerCount = 0;
        }

        string fullRecoverTimeStr = SysUtil.SecToStr(user.ViewUser.leftStaminaRecoverTime + recoverPowerCount * recoverTime);//剩余恢复时间
        string nextRecoverTimeStr = SysUtil.SecToStr(leftSec);//本次活力恢复时间

        // At or above the cap the full-recovery text is replaced with "0" plus localized text_267
        // instead of a computed time.
        if (curPower >= maxPower)
        {
            fullRecoverTimeStr = "0" + MultilanguageMgr.GetMutiText("text_267");
        }
        

        TipFrame tipFrame = (TipFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.TipFrame);
        string powerText = MultilanguageMgr.GetMutiText("text_1219");
        // The localized template uses {0} to {3} placeholders filled by plain string replacement
        // rather than string.Format.
        powerText = powerText.Replace("{0}", curPower.ToString());
        powerText = powerText.Replace("{1}", maxPower.ToString());
        powerText = powerText.Replace("{2}", nextRecoverTimeStr.ToString());
        powerText = powerText.Replace("{3}", fullRecoverTimeStr);
        tipFrame.Text = powerText;
        tipFrame.Position = new Vector2(GetCurrentButtonX(), GetCurrentButtonY());

        App.Game.GUIFrameMgr.Active((int)GameFrameID.TipFrame);
    }


    /// <summary>
    /// Same calculation as OnStaminaIcon, using power, energy and powerRecoverTime instead of the
    /// stamina values.
    /// </summary>
    public void OnPowerIcon()
    {
        DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        int leftSec = user.ViewUser.leftPowerRecoverTime;//功勋恢复时间
        int recoverTime = App.Game.ConfigureMgr.Cfg.globalConf.powerRecoverTime;//功勋的单个恢复时间
        int maxPower = App.Game.ConfigureMgr.GetUserLevelConf(user.ViewUser.level).energy;//最大的功勋值
        int curPower = user.ViewUser.power;//当前功勋
        int recoverPowerCount = maxPower - curPower - 1;//剩余单位恢复功勋的个数

        if (recoverPowerCount < 0)
        {
            recoverPowerCount = 0;
        }

        string fullRecoverTimeStr = SysUtil.SecToStr(user.ViewUser.leftPowerRecoverTime + recoverPowerCount * recoverTime) ;//剩余恢复时间

        if (curPower >= maxPower)
        {
            fullRecoverTimeStr = "0" + MultilanguageMgr.GetMutiText("text_267");
        }
        

        TipFrame tipFrame = (TipFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.TipFrame);
        string powerText = MultilanguageMgr.GetMutiText("text_1220");
        powerText = powerText.Replace("{0}", curPower.ToString());
        powerText = powerText.Replace("{1}", maxPower.ToString());
        powerText = powerText.Replace("{2}", SysUtil.SecToStr(leftSec));
        powerText = powerText.Replace("{3}", fullRecoverTimeStr);
        tipFrame.Text = powerText;
        tipFrame.Position = new Vector2(GetCurrentButtonX(), GetCurrentButtonY());

        App.Game.GUIFrameMgr.Active((int)GameFrameID.TipFrame);
    }

    /// <summary>
    /// Uses the same current/max population pair that UpdateMainUIValue shows, put into template
    /// text_1221.
    /// </summary>
    public void OnPopulationIcon()
    {
        DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        int curPop = user.ViewUser.usedPopulation;
        int maxPop = user.GetMaxPopulation();
        
        TipFrame tipFrame = (TipFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.TipFrame);
        string popText = MultilanguageMgr.GetMutiText("text_1221");
        popText = popText.Replace("{0}", curPop.ToString());
        popText = popText.Replace("{1}", maxPop.ToString());
        tipFrame.Text = popText;
        tipFrame.Position = new Vector2(GetCurrentButtonX(), GetCurrentButtonY());

        App.Game.GUIFrameMgr.Active((int)GameFrameID.TipFrame);
    }

    public void OnServerTime()
    {
        TipFrame tipFrame = (TipFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.TipFrame);
        string popText = MultilanguageMgr.GetMutiText("text_1934");
        // Reads the label text, so the tip repeats the time from the last UpdateMainUIValue call
        // rather than a freshly computed one.
        popText = popText + ":   " + ServerTime.text;
        
        tipFrame.Text = popText;
        // Offset 100 units to the right and 20 up from the usual button-relative spot.
        tipFrame.Position = new Vector2(100.0f+GetCurrentButtonX(), GetCurrentButtonY()+20);

        App.Game.GUIFrameMgr.Active((int)GameFrameID.TipFrame);
    }

    public void OnCoinIcon()
    {
    }

    void Start()
    {
        // InvokeRepeating finds the method by its name string, so renaming CheckServerBoardcast
        // breaks the schedule without a compile error; the first run is after 1 second, then every
        // 12 seconds.
        InvokeRepeating("CheckServerBoardcast", 1f, 12);
        this.UpdateMainUIValue();
    }

    void OnDestroy()
    {

    }
    void CheckServerBoardcast()
    {
        var lastTopFrame = App.Game.GUIFrameMgr.GetTopMostModelFrame();
        // Notices play only when no modal frame is on top, so they never scroll over an open
        // dialog.
        if (lastTopFrame == null)
        {
            string serverNotify = MainUIFrame.Instance.GetServerNotify();
            if (serverNotify.Length > 0)
            {
                NoticeGo.SetActive(true);
                NoticeInfo.text = serverNotify;
                NoticeInfoTp.from = new Vector3(606, 0f, 0f);
                // The tween starts at x 606 and ends at -350 minus the label width, so longer text
                // travels further; a width of 400 ends at -750.
                NoticeInfoTp.to = new Vector3(-350 - NoticeInfo.width, 0f, 0f);
                NoticeInfoTp.ResetToBeginning();
                NoticeInfoTp.PlayForward();
                // Removal is deferred 4 seconds and checked again, so a notice is removed from
                // MainUIFrame only if no modal frame has opened in the meantime.
                Invoke("CheckRemovePlayedNotify", 4f);
            }
        }
    }
    void CheckRemovePlayedNotify()
    {
        var lastTopFrame = App.Game.GUIFrameMgr.GetTopMostModelFrame();
        if (lastTopFrame == null)
        {
            MainUIFrame.Instance.RemoveServerNotify();
        }
    }
    public void NoticeInfoTpCB()
    {
        // Hides the ticker root that CheckServerBoardcast activates.
        NoticeGo.SetActive(false);
    }
    public void OnOpenChat()
    {
        // Clears the static IsCrossArena flag before activating TalkFrame so that a value left by
        // any earlier caller does not carry over.
        TalkFrame.IsCrossArena = false;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.TalkFrame);
        App.SoundMgr.Play(AudioResources.clickbutton);
    }

    void Awake()
    {
        XDataMainUIFrameWapper data = GetComponent<XDataMainUIFrameWapper>();


        if (data != null)
        {
            // Copies the enabled state from the data component along with the widget references
            // below.
            this.enabled = data.enabled;

            this.Gold = data.Gold;
            this.Population = data.Population;
            this.Mojo = data.Mojo;
            this.UserLevel = data.UserLevel;
            this.Name = data.Name;
            this.Exp = data.Exp;
            this.HeadIcon = data.HeadIcon;
            this.NewMailIndicator = data.NewMailIndicator;
            this.AdventureIndicatorObj = data.AdventureIndicatorObj;
            this.Power = data.Power;
            this.Stamina = data.Stamina;
            this.Vip = data.Vip;
            this.Xp = data.Xp;
            this.ResBar = data.ResBar;

            this.TaskIcon = data.TaskIcon;
            this.DailyTaskIcon = data.DailyTaskIcon;
            this.BagIcon = data.BagIcon;
            this.FirstBuyActBtn = data.FirstBuyActBtn;
            this.CircleActBtn = data.CircleActBtn;
            this.SignActBtn = data.SignActBtn;
            this.ActivityBtn = data.ActivityBtn;
            this.ServerPartyBtn = data.ServerPartyBtn;
            this.IndicatorSignIn = data.IndicatorSignIn;
            this.IndicatorFirstBuy = data.IndicatorFirstBuy;
            this.IndicatorFriend = data.IndicatorFriend;
            this.IndicatorBuilding = data.IndicatorBuilding;
            this.IndicatorServerParty = data.IndicatorServerParty;
            this.IndicatorHeroToBattle = data.IndicatorHeroToBattle;
            this.IndicatorActivity = data.IndicatorActivity;
            this.ActivityIndicatorNum = data.ActivityIndicatorNum;
            this.IndicatorChat = data.IndicatorChat;
            this.IndicatorCycleAct = data.IndicatorCycleAct;
            this.ChatNum = data.ChatNum;
            this.ShareActBtn = data.ShareActBtn;
            this.NoticeGo = data.NoticeGo;
            this.NoticeInfo = data.NoticeInfo;
            this.NoticeInfoTp = data.NoticeInfoTp;
            this.ChatRoot = data.ChatRoot;
            this.ChatContent = data.ChatContent;
            this.RecordAudio = data.RecordAudio;

            this.TalkCountdownSprite = data.TalkCountdownSprite;
            this.TalkCountdownLabel = data.TalkCountdownLabel;
            this.IndicatorExp = data.IndicatorExp;
            this.ExpandBtn = data.ExpandBtn;
            this.ServerTime = data.ServerTime;

            this.CircleActivityPos = data.CircleActivityPos;
            this.FirstBuyPos = data.FirstBuyPos;
            this.ServerPartyPos = data.ServerPartyPos;

            // Refreshes immediately once the references are in place; without a data component
            // Awake does no refresh, leaving it to OnEnable and Start.
            UpdateMainUIValue();
        }
    }
}
