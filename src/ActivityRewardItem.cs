/*
 * Displays one reward tier of an activity: a grid of reward icons cloned from a template, a
 * description, and a claim button or a claimed mark. InitiateByData unpacks an ActivityRewardInfo
 * into InitActivityRewardInfo. That method stores the activity id, type, rule config and value
 * that GetReward later sends. For activity type 1008, the rule's value1 is also parsed into a list
 * of required items. GetReward then checks the user's stock and a per-rule claim limit before
 * sending, or opens a frame that lists the required items.
 */
using UnityEngine;

public class ActivityRewardItem : MonoBehaviour {
    public GameObject RewardIcon;
    public GameObject RewardGrid;
	public GameObject GetRewardBtn;
	public GameObject HasGetRewardSign;
	public UILabel RewardDesc;
	/// <summary>
	/// Maps a running index to each icon cloned for the current rewards. RewardClear empties it
	/// before every refill, so the keys restart at 0 and Add never meets a duplicate key.
	/// </summary>
	public System.Collections.Generic.Dictionary<int, GameObject> Objs = new System.Collections.Generic.Dictionary<int, UnityEngine.GameObject>();
	private int ActivityId;
	private int Value;
	private int ActivityType;
	private userconfigs.PBActivityRuleConf RConf;
	private System.Collections.Generic.List<view.PBViewReward> ExchangeNeedItems = new System.Collections.Generic.List<view.PBViewReward>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RewardClear()
	{
		if(Objs.Count == 0) 
		{
			return;
		}
		foreach(UnityEngine.GameObject go in Objs.Values) 
		{
			// Deactivating first hides the icon at once, because Destroy only removes the object
			// at the end of the frame.
			go.SetActive(false);
			GameObject.Destroy(go);
		}
		Objs.Clear();
	}
	void InitiateByData(object data) 
	{
        ActivityRewardInfo  rewardInfo = (ActivityRewardInfo)data;
		InitActivityRewardInfo(rewardInfo.Rewards,rewardInfo.GotRewardState,rewardInfo.Name,rewardInfo.RConf,rewardInfo.Val,rewardInfo.ActivityType);
	}
	public void InitActivityRewardInfo(System.Collections.Generic.List<view.PBViewReward> Rewards,int GotRewardState,string Name,
	                                   userconfigs.PBActivityRuleConf RConf,int Val,int ActivityType) 
	{
		ActivityId = RConf.activityId;
		this.ActivityType = ActivityType;
		this.RConf = RConf;
		Value = Val;
		RewardClear();		
		int index = 0;
		foreach(view.PBViewReward reward in Rewards)
		{
			UnityEngine.GameObject go = GameObject.Instantiate(RewardIcon);
            go.transform.parent = RewardGrid.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			Objs.Add(index,go);
			index++;
			VipRewardItem it = go.GetComponent<VipRewardItem>();
			if(it == null) {
				it = go.AddComponent<VipRewardItem>();
			}
			it.InitVipRewardInfo(reward.type,reward.count,reward.level,string.Empty);
			go.SetActive(true);
		}
        // Asks the UIGrid to lay out the newly parented icons on its next update.
        RewardGrid.GetComponent<UIGrid>().repositionNow = true;
		// 0 hides both the button and the mark, 1 shows the button and 2 shows the claimed mark.
		// Any other value leaves both as they were.
		if(GotRewardState == 0)
		{
			GetRewardBtn.SetActive(false);
			HasGetRewardSign.SetActive(false);
		}
		else if(GotRewardState == 1) 
		{
			GetRewardBtn.SetActive(true);
			HasGetRewardSign.SetActive(false);
		}
		else if(GotRewardState == 2) 
		{
			GetRewardBtn.SetActive(false);
			HasGetRewardSign.SetActive(true);
		}
		RewardDesc.text = Name;
		if(ActivityType == 1008) //Exchange
		{
			SetExchangeItems();
		}
	}

	void SetExchangeItems()
	{
		ExchangeNeedItems.Clear();
		// value1 must hold comma-separated triples in the order type, level, count. For example,
		// 10,0,5,20,1,2 yields two required items: 5 of type 10 and 2 of type 20.
		string[] arr =  RConf.value1.Split(',');
		for(int i = 0;i < arr.Length;i += 3)
		{
			view.PBViewReward reward = new view.PBViewReward();
			reward.type = int.Parse(arr[i]);
			reward.level = int.Parse(arr[i + 1]);
			reward.count = int.Parse(arr[i + 2]);
			ExchangeNeedItems.Add(reward);
		}
	}

	void ShowExchangeItems()
	{
		LittleEmpire2.GameLogic.UI.LogicFrame.ReceiveRewardFrame frame =  LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.ReceiveRewardFrame) as LittleEmpire2.GameLogic.UI.LogicFrame.ReceiveRewardFrame;
		frame.Rewards = ExchangeNeedItems;
        frame.SetTitle(LittleEmpire2.MultilanguageMgr.GetMutiText("text_2030"));
		LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.ReceiveRewardFrame);
	}

	int GetUserItemCount(int Gid)
	{
		LittleEmpire2.GameLogic.DataSystem.DataSysUser user = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
		return user.GetUserItemCount(Gid);
	}

	/// <summary>
	/// Returns true only when the user holds at least the required count of every listed type. An
	/// empty list returns true.
	/// </summary>
	bool CanExchange()
	{
		bool ret = true;
		foreach(view.PBViewReward reward in ExchangeNeedItems) 
		{
			if(GetUserItemCount(reward.type) < reward.count)
			{
				ret = false;
				break;
			}
		}
		return ret;
	}

	public void GetReward()
	{
		// Outside type 1008 the request carries the stored Value, while exchange requests carry
		// the rule's id instead.
		if(ActivityType != 1008) 
		{
            LittleEmpire2.GameLogic.HttpMsgSender.HttpShopSender.GetActivityRewardRequest(ActivityId,Value);
            LittleEmpire2.App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.reward);
		}
		else if(CanExchange())
		{
			// value2 is the claim limit. 0 sends at once, a positive limit is compared with the
			// count stored for this rule, and a negative value sends nothing.
			int time = int.Parse(RConf.value2);
			if(time == 0) 
			{
                LittleEmpire2.GameLogic.HttpMsgSender.HttpShopSender.GetActivityRewardRequest(ActivityId,(int)RConf.id);
                LittleEmpire2.App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.reward);
			}
			else if(time > 0)
			{
				int LeftTime = 0;
				LittleEmpire2.GameLogic.DataSystem.DataSysUser user = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
				view.PBViewUserActivity userAct = user.GetActivity(ActivityType);
				if(userAct != null && userAct.data != null && userAct.data.entry.Count > 0 && userAct.data.entry[0] != null)
				{
                    // The entry whose key parses to this rule's id holds the number already used
                    // in its first int. No matching entry counts as 0.
                    view.PBViewUserActivity.PBUserExtendData.PBUserActivityEntry found = userAct.data.entry.Find(delegate(view.PBViewUserActivity.PBUserExtendData.PBUserActivityEntry obj) { return long.Parse(obj.key) == RConf.id; });
					if(found != null)
					{
						LeftTime = found.valueIntArray[0];
					}
					else
					{
						LeftTime = 0;
					}
				}
				else
				{
					LeftTime = 0;
				}
				// With a limit of 3, a stored count of 2 still sends the request, while a count of
				// 3 shows the toast.
				if(LeftTime < time) 
				{
                    LittleEmpire2.GameLogic.HttpMsgSender.HttpShopSender.GetActivityRewardRequest(ActivityId,(int)RConf.id);
                    LittleEmpire2.App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.reward);
				}
				else
				{
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast("count over");
				}
			}
		}
		else
		{
			// When the user lacks a required item, the ReceiveRewardFrame opens with the parsed
			// required list and a localized title, and no request is sent.
			ShowExchangeItems();
		}
	}

	void Awake()
	{
		XDataActivityRewardItem baseType = this.GetComponent<XDataActivityRewardItem>();
		if(baseType != null)
		{
			this.enabled = baseType.enabled;
				RewardIcon =  baseType.RewardIcon ;
				RewardGrid =  baseType.RewardGrid ;
				GetRewardBtn =  baseType.GetRewardBtn ;
				HasGetRewardSign =  baseType.HasGetRewardSign ;
				RewardDesc =  baseType.RewardDesc ;
				// Objs is replaced by the XData component's dictionary, so icons added later go
				// into that shared instance.
				Objs =  baseType.Objs ;
		}
	}
}
