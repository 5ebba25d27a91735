/*
 * Fills a card frame from MonthCardFrame.Instance.PBGoldenMineConf in one of two layouts.
 * ShowMonthCardInfo writes the title, description, daily and 30-day amounts and the gift, then
 * builds reward items from activity 1007's first rule. ShowLifeCardInfo writes the title,
 * description and gift and hides Group. Reward objects are kept in Objs for ClearRewardList to
 * destroy. Awake copies every reference, the Objs dictionary itself included, from an
 * XDataMonthCardFrameWrapper when one exists.
 */
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using userconfigs;
using UnityEngine;
using System;

public class MonthCardFrameWrapper : MonoBehaviour
{
	public GameObject RewardGrid;
 
	public GameObject RewardItem;

	public UILabel Title;

	public UILabel Desc;

	public GameObject Group;

    public UILabel EveryDayGet;

    public UILabel TotalGet;

    public UILabel Gift;

	/// <summary>
	/// Keys restart at 0 on each ShowMonthCardInfo call, so ClearRewardList must run before a
	/// repeat call, or Dictionary.Add throws on the duplicate key.
	/// </summary>
	public Dictionary<long, GameObject> Objs = new Dictionary<long, GameObject>();

	void Start()
	{
	
	}

	private void ClearRewardList()
	{
		if (Objs.Count == 0)
		{
			return;
		}
        foreach (var obj in Objs.Values)
        {
            Destroy(obj);
        }
		Objs.Clear();
	}


	private void ShowMonthCardInfo()
	{
		Title.text = MultilanguageMgr.GetMutiText("text_1582");
        var tmpStr = MonthCardFrame.Instance.PBGoldenMineConf.mojoPerDay.ToString();
		Desc.text = MultilanguageMgr.GetMutiText("text_1583").Replace("{0}", tmpStr);
        Group.SetActive(true);
        EveryDayGet.text = tmpStr;
        // 30 times the daily amount, e.g. 100 per day shows 3000.
        TotalGet.text = (MonthCardFrame.Instance.PBGoldenMineConf.mojoPerDay * 30).ToString();
        Gift.text = MonthCardFrame.Instance.PBGoldenMineConf.mojo.ToString();
		DataSysUser tmpSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		PBActivityConf tmpCfg = tmpSys.GetActivityConf(1007);
		// Without the activity config the labels stay filled but no reward items are created.
		if (tmpCfg == null)
		{
			return;
		}
		int cnt = 0;	
		// Only the first rule's rewards are shown.
		foreach (var fst in tmpCfg.rules[0].packageMessage.rewards)
		{

			GameObject Temp = Instantiate(RewardItem);
			Temp.transform.parent = RewardGrid.transform;
			Temp.transform.localPosition = Vector3.zero;
			Temp.transform.localScale = Vector3.one;
			Objs.Add(cnt, Temp);
			cnt++;
            Temp.GetComponent<VipRewardItem>().InitVipRewardInfo(fst.type, fst.count, fst.level, string.Empty);
            Temp.SetActive(true);
		}

	}

    private void ShowLifeCardInfo()
    {
        Title.text = MultilanguageMgr.GetMutiText("text_1740");
        var tmpStr = MonthCardFrame.Instance.PBGoldenMineConf.mojoPerDay.ToString();
        Desc.text = MultilanguageMgr.GetMutiText("text_1741").Replace("{0}", tmpStr);
		// Group is hidden in this layout, so the daily and total labels are not shown.
		Group.SetActive(false);
		Gift.text = MonthCardFrame.Instance.PBGoldenMineConf.mojo.ToString();
    }



	void Update()
	{

	}



	void Awake()
	{
		XDataMonthCardFrameWrapper NewWrapper = GetComponent<XDataMonthCardFrameWrapper>();
		if (NewWrapper != null)
		{
			enabled = NewWrapper.enabled;
			RewardGrid = NewWrapper.RewardGrid;
			RewardItem = NewWrapper.RewardItem;
			Title = NewWrapper.Title;
			Desc = NewWrapper.Desc;
			Group = NewWrapper.Group;
            EveryDayGet = NewWrapper.EveryDayGet;
            TotalGet = NewWrapper.TotalGet;
            Gift = NewWrapper.Gift;
			// The dictionary object is shared with the XData component, not copied.
			Objs = NewWrapper.Objs;
		}

	}
}
