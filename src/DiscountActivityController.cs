/*
 * Drives the panel for the activity whose config type is 1101. On Start it finds that activity's
 * config and the user's progress in the user data system. It then sorts the config's rules and
 * hands them to an InfiniteListPopulator on the serialized list object. While the controller is
 * enabled, a coroutine rewrites two countdown texts each second: the rule countdown goes to a
 * label supplied through SetCountdownLabel, and the display countdown goes to
 * BaseType.CountdownTimeLabel. Awake resolves BaseType from the sibling XData component, and
 * RefreshUI repeats that check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;
using Object = UnityEngine.Object;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.UI;
using UnityEngine.UI;
using rpc;
using config;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base.Sound;

public class DiscountActivityController : MonoBehaviour
{
#region Constants
    /// <summary>
    /// Activity type used to find both the config (matched on PBActivityConf.type) and the user's
    /// progress record; DiscountItem reads it as well.
    /// </summary>
    public const int ActivityConfigType = 1101;
#endregion
#region Scene elements
    /// <summary>
    /// Serialized view data holding the labels and the list object; taken from the same GameObject
    /// when it is not assigned.
    /// </summary>
    public XDataDiscountActivityController BaseType;
    /// <summary>
    /// Optional label for the rule countdown; while it is null, only the display countdown is
    /// written.
    /// </summary>
    private UILabel countdownLabel;
#endregion
#region unity methods

    private void Start()
    {
        RefreshUI();
    }

    private void Awake()
    {
        EnsureBaseType();
    }

    void OnEnable()
    {
        StartCoroutine(CountdownCoroutine());
    }
    
    IEnumerator CountdownCoroutine()
    {
        // The config is read once per coroutine; if no activity of this type exists, the coroutine
        // ends and the labels keep their last text.
        userconfigs.PBActivityConf config = GetConfig();
        if (config == null)
        {
            yield break;
        }
        // The end time is divided by 1000 before conversion and is not re-read while the loop
        // runs.
        DateTime endTime = SysUtil.ServerLongToDateTime(config.endTime / 1000);

        // Loops until the coroutine is stopped, refreshing the texts once per second of scaled
        // game time.
        while (true)
        {
            UpdateCountdownLabel(config, endTime);

            yield return new WaitForSeconds(1);
        }
    }
    
    void UpdateCountdownLabel(userconfigs.PBActivityConf config, DateTime endTime)
    {
        // activity rule time
        TimeSpan leftTimeSpan = endTime - DateTime.UtcNow;
        string timeCountdownText = string.Empty;
        // Once the end has passed, the text becomes empty rather than negative. Example: 1 day 3 h
        // 4 min 5 s left passes 1, 3, 4, 5 to the text_1985 format, and the int cast truncates
        // TotalDays, so 2.9 days shows as 2.
        if (leftTimeSpan.Ticks >= 0)
        {
            timeCountdownText = string.Format(MultilanguageMgr.GetMutiText("text_1985"),
                (int)leftTimeSpan.TotalDays,
                leftTimeSpan.Hours,
                leftTimeSpan.Minutes,
                leftTimeSpan.Seconds);
        }
        if (countdownLabel != null)
        {
            countdownLabel.text = timeCountdownText;
        }
        
        // activity display time
        DateTime endViewTime = SysUtil.ServerLongToDateTime(config.endViewTime / 1000);
        // Same computation against endViewTime, which is kept separate from endTime; this text
        // always goes to the serialized label, even when the external label is absent.
        TimeSpan leftViewTimeSpan = endViewTime - DateTime.UtcNow;
        string timeViewCountdownText = string.Empty;
        if (leftViewTimeSpan.Ticks >= 0)
        {
            timeViewCountdownText = string.Format(MultilanguageMgr.GetMutiText("text_1985"),
                (int)leftViewTimeSpan.TotalDays,
                leftViewTimeSpan.Hours,
                leftViewTimeSpan.Minutes,
                leftViewTimeSpan.Seconds);
        }
        BaseType.CountdownTimeLabel.text = timeViewCountdownText;
    }
    
    /// <summary>
    /// The next coroutine tick writes the rule countdown into the label given here.
    /// </summary>
    public void SetCountdownLabel(UILabel countdownLabel)
    {
        this.countdownLabel = countdownLabel;
    }
    
#endregion
#region logic

    private void EnsureBaseType()
    {
        if (BaseType == null)
        {
            BaseType = GetComponent<XDataDiscountActivityController>();
            if (BaseType != null)
            {
                // Mirrors the view component's enabled state onto this controller, so a disabled
                // view keeps OnEnable and Start from running.
                enabled = BaseType.enabled;
            }
        }
    }

    public void OnClose()
    {
        // Destroys the whole UI root that contains this object, not only this panel.
        Destroy(NGUITools.GetRoot(gameObject));
    }

    private userconfigs.PBActivityConf GetConfig()
    {
        DataSysUser userDataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        // Returns the first config whose type matches, or null when none does.
        userconfigs.PBActivityConf config = userDataSys.ActivityConfs.Find(
            e => e.type == ActivityConfigType);
        return config;
    }

    private view.PBViewUserActivity GetData()
    {
        DataSysUser userDataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        // May be null when the user has no progress for this activity; the sort key below checks
        // for that.
        return userDataSys.GetActivity(ActivityConfigType);
    }

    private void RefreshUI()
    {
        EnsureBaseType();

        userconfigs.PBActivityConf config = GetConfig();
        view.PBViewUserActivity data = GetData();
        if (config != null)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            List<userconfigs.PBActivityRuleConf> sortedList = new List<userconfigs.PBActivityRuleConf>(config.rules);
            // Rules are ordered by three keys in turn: whether the rule's bit is set in the
            // progress mask, then value2 as a number, then value1 as a number; the boolean after
            // each key is passed to CompareChain along with it.
            sortedList.Sort(new CompareChain<userconfigs.PBActivityRuleConf>(false)
                .Add(e =>
                {
                    // Example: progress value1 = 5 (binary 101) and rule value1 "2" give 1 << 2 =
                    // 4, and 5 & 4 = 4 is non-zero, so the key is 1; without progress data every
                    // rule gets 0.
                    return data != null && ((data.value1 & (1 << int.Parse(e.value1))) != 0) ? 1 : 0;
                }, false)
                .Add(e =>
                {
                    // int.Parse throws on non-numeric text, which would abort RefreshUI before the
                    // list is populated.
                    return int.Parse(e.value2);
                }, true)
                .Add(e =>
                {
                    return int.Parse(e.value1);
                }, false)
            );
            // The populator takes a non-generic ArrayList, so the sorted rules are copied into it
            // in order.
            for (int i = 0; i < sortedList.Count; i++)
            {
                list.Add(sortedList[i]);
                Logger.LogYellow("Activity ID: " + sortedList[i].activityId);
            }

            InfiniteListPopulator ilp = BaseType.XListPopulator.gameObject.EnsureComponent<InfiniteListPopulator>();
            ilp.InitTableView(list, 0);
        }
        else
        {
            Logger.LogWarning("Null configuration of activity type: " + ActivityConfigType);
        }
    }
#endregion
}
