/*
 * Fills the cyclic-reward activity panel from the user's loopReward data and the loopRewards
 * config table. Awake first copies widget references from an optional
 * XDataCircleActivityFrameWrapper on the same object. InitCircleActivity then writes the date
 * range, the title, and either the month-card view or three reward tiers. InitCircleActivity and
 * OnCycleAbout pick the config entry the same way, by serverOpenDay / 5. The other handlers close
 * this frame or open the shop frame through GUIFrameMgr.
 */
using UnityEngine;
using System;

using rpc;
using config;
using view;

using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.LogicObjs;
using LBE.Data;
using LittleEmpire2.Base.Util;

public class CircleActivityFrameWrapper : MonoBehaviour
{
    public GameObject Reward;
	public GameObject MonthCard;
	
	public UILabel Title;
    public UILabel LeftTime;
	public UILabel MonthCardDesc;
	public UILabel[] Mojos;
	public GameObject[] RewardItems;
	public UILabel CurMojoCount;
	public UILabel DuringTime;
	// Use this for initialization
	void Start ()
	{
        
	}
	private void InitCircleActivity()
	{
		DataSysUser duser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		// Integer division groups server-open days into blocks of five: days 0 to 4 give entry 0,
		// and day 12 gives entry 2.
		int nConfigId = duser.ViewUser.loopReward.serverOpenDay / 5;
        var startT = duser.ViewUser.loopReward.startTime;
        var endT = duser.ViewUser.loopReward.endTime;

		// Start and end are server timestamps converted to DateTime, and they are shown in local
		// time below.
		var stime = SysUtil.ServerLongToDateTime(startT);
        var etime = SysUtil.ServerLongToDateTime(endT);

        PBLoopRewardConf conf = App.Game.ConfigureMgr.Cfg.loopRewards[nConfigId];
		// The localized template gets {0} to {2} replaced by the start year, month and day, and
		// {3} to {5} by the end ones. The date text is set before the config check, so it appears
		// even when the config is null.
		string sTimeDesc = MultilanguageMgr.GetMutiText ("text_1525");
		sTimeDesc = sTimeDesc.Replace ("{0}",stime.ToLocalTime().Year.ToString());
		sTimeDesc = sTimeDesc.Replace ("{1}",stime.ToLocalTime().Month.ToString());
		sTimeDesc = sTimeDesc.Replace ("{2}",stime.ToLocalTime().Day.ToString());
		sTimeDesc = sTimeDesc.Replace ("{3}",etime.ToLocalTime().Year.ToString());
		sTimeDesc = sTimeDesc.Replace ("{4}",etime.ToLocalTime().Month.ToString());
		sTimeDesc = sTimeDesc.Replace ("{5}",etime.ToLocalTime().Day.ToString());
		DuringTime.text = sTimeDesc;
		if(conf == null)
		{
			Debug.LogError("Circle Activity Conf is Error!!!");
			return;
		}
		Title.text = MultilanguageMgr.GetMutiText(conf.nameId);
		bool isMonthCard = conf.isMonthCard;

		// All nine reward slots are hidden first, so any slot that no tier fills stays hidden.
		for (int i = 0; i < 9; ++i)
		{
			RewardItems[i].SetActive(false);
		}
		// Month-card mode shows MonthCard and its description and hides the reward panel and
		// countdown; the else branch does the opposite. The description text depends on isJoin.
		if(isMonthCard)
		{
			MonthCard.SetActive(true);
			Reward.SetActive(false);
			MonthCardDesc.gameObject.SetActive(true);
			LeftTime.gameObject.SetActive(false);
			if(duser.ViewUser.loopReward.isJoin)
			{
				MonthCardDesc.text = MultilanguageMgr.GetMutiText("text_1531");
			}
			else
			{
				MonthCardDesc.text = MultilanguageMgr.GetMutiText("text_1530");
			}
		}
		else
		{
			MonthCard.SetActive(false);
			Reward.SetActive(true);
			MonthCardDesc.gameObject.SetActive(false);
			LeftTime.gameObject.SetActive(true);
            // CycleLeftTime on the user data is seeded from the server's leftTime only when it is
            // zero, so a nonzero value already held there is kept.
            if (duser.CycleLeftTime == 0)
            {
                duser.CycleLeftTime = duser.ViewUser.loopReward.leftTime;
            }
            LeftTime.text = SysUtil.SecToStr(duser.CycleLeftTime);
            CurMojoCount.text = string.Format(MultilanguageMgr.GetMutiText("text_1522"), duser.ViewUser.loopReward.dailyMojo);

            // Slots are laid out three per tier: tier i starts at index 3*i and its rewards fill
            // consecutive slots. For example, two rewards in tier 1 use slots 3 and 4.
            int index = 0;
            int cur = 0;
            for (int i = 0; i < 3; ++ i)
            {
                Mojos[i].text = duser.ViewUser.loopReward.mojo[i].ToString();
                cur = 0;
                foreach (var item in duser.ViewUser.loopReward.rewardArr[i].reward)
                {
                    RewardItems[index + cur].SetActive(true);
                    RewardItems[index + cur].GetComponent<VipRewardItem>().InitVipRewardInfo(item.type, item.count, item.level, string.Empty);
                    ++cur;
                }
                index += 3;
            }
		}
	}

    void OnCycleAbout()
    {
		DataSysUser duser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		int nConfigId = duser.ViewUser.loopReward.serverOpenDay / 5;
		PBLoopRewardConf conf = App.Game.ConfigureMgr.Cfg.loopRewards[nConfigId];
		// Literal backslash-n sequences in the localized text are turned into real line breaks
		// before the dialog is shown.
		string desc = MultilanguageMgr.GetMutiText(conf.descriptionText).Replace ("\\n","\n");
		DescriptionDialogFrame.Instance.ShowDescriptionDialog(desc, string.Empty);
    }

    void CloseCircleFrame()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CircleActivityFrame, false);
    }

	void ToBuy()
	{
		App.Game.GUIFrameMgr.Active((int)GameFrameID.ShopFrame);
	}

    /// <summary>
    /// Widget references come from the XData component when it is present and override inspector
    /// values; its enabled flag is copied too.
    /// </summary>
    void Awake()
    {
        var xData = this.GetComponent<XDataCircleActivityFrameWrapper>();

        if (null != xData)
        {
            enabled = xData.enabled;
			Reward = xData.Reward;
			MonthCard = xData.MonthCard;
			Title = xData.Title;
			LeftTime = xData.LeftTime;
			MonthCardDesc = xData.MonthCardDesc;
			Mojos = xData.Mojos;
			RewardItems = xData.RewardItems;
			CurMojoCount = xData.CurMojoCount;
			DuringTime = xData.DuringTime;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
