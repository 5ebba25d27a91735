/*
 * Holds the reward data of one activity entry and drives one activity tab icon.
 * InitActivityIconItem takes an activity type, fills the title and icon from that activity's
 * config in the user data system, and toggles the indicator. A click hands the stored type back to
 * the ActivityFrameWrapper on the activity frame's root. Awake replaces the inspector fields with
 * those of an XDataActivityIconItem on the same object when one exists.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;

public class ActivityRewardInfo
{
    public List<PBViewReward> Rewards;
    public int GotRewardState = 0;
    public string Name;
    public userconfigs.PBActivityRuleConf RConf;
    public int Val;
    public int ActivityType;
}

public class ActivityIconItem : MonoBehaviour
{
    public UILabel Name;
    public UISprite Icon;
    public GameObject Sel;
    public int ActivityType;
    public GameObject Indicator;

    // Use this for initialization
    void Start()
    {
    }
    public void InitActivityIconItem(int type, bool IndicatorFlag)
    {
        ActivityType = type;

        DataSysUser user_info = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        userconfigs.PBActivityConf conf = user_info.GetActivityConf(type);
        // When there is no config for the type, the label and sprite keep their previous contents,
        // but the type and the indicator are still set.
        if (conf != null)
        {
            Name.text = LittleEmpire2.GameLogic.GameLogicUtil.GetTitle(conf);
            Icon.spriteName = conf.icon;
        }
        if (IndicatorFlag)
        {
            Indicator.SetActive(true);
        }
        else
        {
            Indicator.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        Debug.Log("Activity icon Des");
    }



    void OnClick()
    {
        ActivityFrame.Instance.Root.GetComponent<ActivityFrameWrapper>().OnClkActivityIcon(ActivityType);
    }

    void Awake()
    {
        XDataActivityIconItem xAcIt = this.GetComponent<XDataActivityIconItem>();
        if (xAcIt != null)
        {
            this.enabled = xAcIt.enabled;
            this.Name = xAcIt.Name;
            this.Icon = xAcIt.Icon;
            this.Sel = xAcIt.Sel;
            this.Indicator = xAcIt.Indicator;
        }
    }
}
