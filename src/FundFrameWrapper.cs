/*
 * Runs a level fund panel for activity 1010. It shows up to eight reward rows built from the
 * activity's rules, each labelled with its level and given a button state, and a buy button that
 * is hidden once the activity's value1 is above zero. A join handler sends a purchase, and eight
 * claim handlers each send a fixed level. InitFundFrame reads each rule's level,
 * HasGotRewardNewLevel works out the row's state from the user's level and claim record, and
 * SetBtnState applies that state.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using view;
using LittleEmpire2.Base.Sound;

public class FundFrameWrapper : MonoBehaviour
{
	public GameObject[] Btn = null;
	public GameObject BuyBtn = null;
	public GameObject[] Text = null;
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
	
	void InitFundFrame()
	{
		DataSysUser tSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)) as DataSysUser;
		userconfigs.PBActivityConf tConf = tSysUser.GetActivityConf(1010);
		if(tConf == null)
		{
			Logger.LogError("Conf == null");
			return;
		}
		
		
		view.PBViewUserActivity tViewActivity = tSysUser.GetActivity(1010);
		
		int tIndex = 0;
		foreach(userconfigs.PBActivityRuleConf tRule in tConf.rules)
		{
			// value2 holds the level as text and is parsed as an int, so a non-numeric value
			// throws FormatException.
			int tLv = int.Parse(tRule.value2);
			int tResult = HasGotRewardNewLevel(tLv, tViewActivity);

			Text[tIndex].GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText("text_960").Replace("{0}",tRule.value2);
			SetBtnState(Btn[tIndex], tResult);
			tIndex++;
			// Rows stop after index 7, so at most eight rules fill Btn and Text.
			if (tIndex > 7)
			{
				break;
			}
		}
		if (tViewActivity != null && tViewActivity.value1 > 0)
		{
			BuyBtn.SetActive(false);
		}
		else
		{
			BuyBtn.SetActive(true);
		}
	}
	
	void SetBtnState(GameObject Btn, int State)
	{
		// 0 - can not get; 1 - can get; 2 - already get.
		if (State == 0)
		{
			Btn.SetActive(true);
			Btn.GetComponent<BoxCollider>().enabled = false;
			Btn.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText("text_1015");
		}
		else if (State == 1)
		{
			Btn.SetActive(true);
			Btn.GetComponent<BoxCollider>().enabled = true;
			Btn.GetComponentInChildren<UILabel>().text = MultilanguageMgr.GetMutiText("text_581");
		}
		else
		{
			Btn.SetActive(false);
		}
	}
	
	int HasGotRewardNewLevel(int Level, view.PBViewUserActivity Activity)
	{
		int tState = 0;
		// Without the user's activity record, every row stays at state 0.
		if (Activity == null)
		{
			return tState;
		}

		DataSysUser tSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)) as DataSysUser;
		// A row opens one level early. For a rule level of 25, a user at level 24 gets state 1,
		// and if the first entry's valueIntArray holds 24 the state becomes 2.
		if (tSysUser.ViewUser.level + 1 >= Level)
		{
			tState = 1;
			if(Activity.data != null && Activity.data.entry.Count > 0 && Activity.data.entry[0] != null)
			{
				foreach(int i in Activity.data.entry[0].valueIntArray)
				{
					if (i == Level - 1)
					{
						tState = 2;
						break;
					}
				}
			}
		}
		return tState;
	}
	
	void JoinInFund()
	{
		DataSysUser tSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)) as DataSysUser;
		
		if(tSysUser.ViewUser.vip.vipLevel >= 3)
		{
			// Joining needs vipLevel 3 or more and more than 999 mojo, that is at least 1000.
			// Otherwise the shop's insufficient-mojo handling or a toast runs instead. The click
			// sound plays in every case.
			if(tSysUser.ViewUser.mojo > 999)
			{
				HttpItemSender.SendBuyItemRequset(50000046, 0, 1, 0);
			}
			else
			{
				ShopFrame.Instance.DealInsufficientMojo();
			}
		}
		else
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1014"), 0);
		}
		
		App.SoundMgr.Play(AudioResources.clickbutton, false);    
	}
	
	void SentFund(int Lv)
	{
		DataSysUser tSysUser = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)) as DataSysUser;
		view.PBViewUserActivity tViewActivity = tSysUser.GetActivity(1010);
		// Without the activity record no request is sent, but the click sound still plays.
		if(tViewActivity != null)
		{
			HttpShopSender.GetActivityRewardRequest(tViewActivity.activityId, Lv);
		}
		App.SoundMgr.Play(AudioResources.clickbutton, false);
	}
	
	void Fund1()
	{
		SentFund(24);
	}
	
	void Fund2()
	{
		SentFund(29);
	}
	
	void Fund3()
	{
		SentFund(34);
	}
	
	void Fund4()
	{
		SentFund(39);
	}
	
	void Fund5()
	{
		SentFund(44);
	}
	
	void Fund6()
	{
		SentFund(49);
	}
	
	void Fund7()
	{
		SentFund(54);
	}
	
	void Fund8()
	{
		SentFund(59);
	}
	
	void Awake() 
	{
		XDataFundFrameWrapper tXData = GetComponent<XDataFundFrameWrapper>();
		if (tXData != null)
		{
			this.enabled = tXData.enabled;
			Btn = tXData.Btn;
			BuyBtn = tXData.BuyBtn;
			Text = tXData.Text;
		}
	}	
}
