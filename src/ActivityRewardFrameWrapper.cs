/*
 * Builds the reward screen for daily activities in two modes that share one frame. In activity
 * mode, InitActivityRewardFrame walks the rules of one activity config and gives each rule a state
 * of 0, 1 or 2 through the sign-in, login or new-level helpers. It then hands the resulting list
 * and a scroll offset to an infinite list populator. In sign mode, InitSignRewardItems or
 * InitVipSignRewardItems clone one SignItem per rule into SignGrid and show the accumulated day
 * count. Awake copies every scene reference from an XDataActivityRewardFrameWrapper when one is
 * attached, so that component supplies the setup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using LittleEmpire2.GameLogic;

public class ActivityRewardFrameWrapper : MonoBehaviour
{
	public GameObject Grid;
	public GameObject RewardItem;
	public UILabel	  Title;
	/// <summary>
	/// Position of the rule being processed. The item helpers read it to record Offset and
	/// OffsetNotGet, so it must advance once per rule, after the helper has run.
	/// </summary>
	int Index = 0;
	
	public GameObject Sel1;// current checkin signe reward
	public GameObject Sel2;// new level reward
	public GameObject Sel3;// login reward
	public GameObject Sel4;// vip checkin sgn  rewardreward
	
	public GameObject IndicatorLogin;
	public GameObject IndicatorNewLv;
	public GameObject IndicatorSignIn;
	public GameObject IndicatorVipSignIn;
	
	/// <summary>
	/// Holds the reward objects that ClearRewardList destroys. Awake may replace it with the
	/// dictionary instance held by the XData component, so both then refer to the same collection.
	/// </summary>
	public Dictionary<long,GameObject> Objs=new Dictionary<long, GameObject>();
	private LittleEmpire2.Base.InfiniteList.InfiniteListPopulator listPopulator;
	
	
	void OnEnable()
	{
		// InitActivityRewardFrame repeats this lookup when the cached value is still null.
		listPopulator = gameObject.GetComponentInChildren<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();
	}
	
	/// <summary>
	/// Ends up as the index of the first rule whose state is 1. Later rules in state 1 leave it
	/// unchanged, because each helper writes it only while it is still -1.
	/// </summary>
	int Offset = -1;//the position of the check sigin
	/// <summary>
	/// Overwritten by every rule whose state is 2, so after the loop it holds the index of the last
	/// such rule. It becomes the scroll offset only when no rule is in state 1.
	/// </summary>
	int OffsetNotGet = -1;//the first imtes has finished ,but  the player has not get the reward
	
	public GameObject SignGrid; //signe reward grid
	public GameObject SignItem; //signe reward item
	public GameObject RewardPanel; // activity reward panel
	public GameObject SignPanel; // sign reward panel
	public GameObject SignGroup; 
	public GameObject ActivityGroup;
	public UILabel	  SignCount;// user signe days
	public GameObject VipSignTab;//vip siigne button

	
	
	
	/// <summary>
	/// Keyed by the rule's position, counting up from 0. The init methods clear it first, so
	/// Dictionary.Add never meets a duplicate key.
	/// </summary>
	public Dictionary<int,GameObject> SignObjs=new Dictionary<int, GameObject>();
	
	// add sign activity  flag
	// if true ,current show sign reward panel.
	// else current show activity reward panel
	public void	 SetSignActivityFlag(bool Flag)
	{
		// Exactly one of the two groups is active after either call.
		if (Flag)
		{
			SignGroup.SetActive(true);
			ActivityGroup.SetActive(false);
		}
		else
		{
			SignGroup.SetActive(false);
			ActivityGroup.SetActive(true);
		}
	}

	
	
	/// <summary>
	/// Destroy only marks the objects for removal at the end of the frame, while Clear empties the
	/// dictionary at once.
	/// </summary>
	private void ClearRewardList()
	{
		if(Objs.Count==0)
			return;
		
		foreach(GameObject go in Objs.Values)
		{
			Destroy(go);
		}
		Objs.Clear();
	}
	
	void Start () 
	{
	}
	
	
	void Update () 
	{
		
	}
	
	void InvalidatePanel() 
	{
		// Marks the list's parent UIPanel dirty 0.1 seconds later rather than within the same
		// call.
		Invoke("InvalidatePanelImpl", 0.1f);
	}
	
	void InvalidatePanelImpl() 
	{
		Grid.transform.parent.gameObject.GetComponent<UIPanel>().SetDirty();
	}
	
	//change  select  state
	public void SetSelShowState(int ActivtiyType)
	{
		// Each known type turns on its own Sel object and turns off the other three. Any other
		// value leaves all four unchanged.
		switch(ActivtiyType)
		{
		case (int)userconfigs.PBActivityConf.PBActivityType.SIGN_ACCUMULATED: //current checkin signe reward
		{
			Sel1.SetActive(true);
			
			Sel2.SetActive(false);
			Sel3.SetActive(false);
			Sel4.SetActive(false);
			
		}
			break;
		case (int)userconfigs.PBActivityConf.PBActivityType.NEW_LEVEL: // new level reward
		{
			Sel2.SetActive(true);
			
			Sel1.SetActive(false);
			Sel3.SetActive(false);
			Sel4.SetActive(false);
		}
			break;
		case (int)userconfigs.PBActivityConf.PBActivityType.LOGIN: // login reward
		{
			Sel3.SetActive(true);
			
			Sel1.SetActive(false);
			Sel2.SetActive(false);
			Sel4.SetActive(false);
		}
			break;
		case (int)userconfigs.PBActivityConf.PBActivityType.VIP_SIGN_ACCUMULATED: //vip sign reward
		{
			Sel4.SetActive(true);
			
			Sel1.SetActive(false);
			Sel2.SetActive(false);
			Sel3.SetActive(false);
		}
			break;
		}
	}
	
	//reward item show
	void InitActivityRewardFrame(int Type)
	{
		ArrayList list = new ArrayList();
		// All three counters are reset because the helpers update Offset only while it is -1 and
		// read Index directly. Stale values from an earlier call would shift the scroll target.
		OffsetNotGet =-1;
		Offset = -1;
		Index = 0;
		ClearRewardList();
		
		// The panels are switched before the config check, so a missing config leaves the reward
		// panel showing without rebuilding the list.
		RewardPanel.SetActive(true);
		SignPanel.SetActive(false);
		DataSysUser dataUser = (DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
		userconfigs.PBActivityConf Conf = dataUser.GetActivityConf(Type);
		
		if (Conf == null)
		{
			Logger.LogError("Conf == null" + Type);
			return;
		}
		view.PBViewUserActivity activity = dataUser.GetActivity(Type);
		
		// Each rule goes to at most one helper, chosen by the config type. For any other type no
		// item is added, but Index still advances.
		foreach (userconfigs.PBActivityRuleConf r in Conf.rules)
		{
			if (Conf.type == (int)userconfigs.PBActivityConf.PBActivityType.SIGN_IN_ACTIVITY)//signe   
			{
				SetSignInRewardItem(r, activity,r.activityId,ref list);
			}
			if (Conf.type == (int)userconfigs.PBActivityConf.PBActivityType.LOGIN)//login activity
			{
				SetLoginRewardItem(r, activity, r.activityId,ref list);// 
			}
			if (Conf.type == (int)userconfigs.PBActivityConf.PBActivityType.NEW_LEVEL)// new level activity
			{
				SetNewLevelRewardItem(r, activity, r.activityId,ref list);//
			}
			
			Index++;
			
		}
		// The login and new-level indicators are refreshed on every list build, whichever activity
		// type is shown.
		bool LoginIndicator = GameLogicUtil.GetNewLoginIndicator();
		bool LevelIndicator = GameLogicUtil.GetNewLevelIndicator();
		if(LoginIndicator == true)
			IndicatorLogin.SetActive(true);
		else
			IndicatorLogin.SetActive(false);
		
		if(LevelIndicator == true)
			IndicatorNewLv.SetActive(true);
		else
			IndicatorNewLv.SetActive(false);
		
		// Example: states 2,2,1,0 give Offset 2. States 2,2,0,0 leave Offset at -1 and
		// OffsetNotGet at 1, so the list opens at index 1. With no rule in state 1 or 2, -1 is
		// passed on.
		if(Offset == -1)
		{
			Offset = OffsetNotGet;
		}
		
		
		
		
		if (listPopulator  == null)
		{
			listPopulator = gameObject.GetComponentInChildren<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();
		}
		listPopulator.InitTableView(list,Offset);
		
		InvalidatePanel();
	}
	
	//signe reward item
	void SetSignInRewardItem(userconfigs.PBActivityRuleConf RConf, view.PBViewUserActivity Activity, int ActivityId,ref System.Collections.ArrayList list )
	{
		int Type = 0;
		
		// value1 must hold a plain integer; otherwise int.Parse throws and the whole list build
		// stops.
		int SignInDays = (int.Parse(RConf.value1));
		
		// Example with a progress of 3 days: the rules for days 1 and 2 get state 2. The day 3
		// rule gets 1, or 2 when hasGotReward is set. Days 4 and 5 get 0. A null activity gives
		// every rule state 0.
		if (Activity != null && Activity.value1 > SignInDays)
		{
			Type = 2;
			OffsetNotGet = Index;
		}
		else if (Activity != null && Activity.value1 == SignInDays)
		{
			if (Activity.otherView.hasGotReward) //reward  has  been  get
			{
				Type = 2;
				OffsetNotGet = Index;
			}
			else
			{
				Type = 1;
				if(Offset ==-1)
				{
					Offset = Index;
				}
			}
			
		}
		else
		{
			Type = 0;
		}
		
		string strRewardDesc = GameLogicUtil.GetRewardDesc(RConf);
		
		
		ActivityRewardInfo info = new ActivityRewardInfo();
		info.Rewards = RConf.packageMessage.rewards;
		info.GotRewardState = Type;
		info.Name = strRewardDesc;
		info.RConf = RConf;
		info.Val = SignInDays;
		
		list.Add(info);
	}
	
	
	
	
	
	
	//new level activity
	int HasGotRewardNewLevel(int Level, view.PBViewUserActivity Activity)
	{
		int HasRewardFlag = 0; // 0 is not start ,1 can get reward,2 reward has been get
		DataSysUser dataUser = (DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
		// Example: at player level 9, the level-10 rule already counts as reached and gets state
		// 1. It turns to 2 only if the claimed array holds 9, that is Level - 1. A rule not yet
		// reached returns 0 without the array being read.
		if (dataUser.ViewUser.level + 1 >= Level)
		{
			HasRewardFlag = 1;
			// Only the first data entry is read. A missing or empty data block keeps state 1.
			if (Activity != null && Activity.data != null && Activity.data.entry.Count > 0 && Activity.data.entry[0] != null)
			{
				var Array = Activity.data.entry[0].valueIntArray;
				foreach (var v in Array)
				{
					if (v == Level - 1)
					{
						HasRewardFlag = 2;
						break;
					}
				}
			}
		}
		return HasRewardFlag;
	}
	void SetNewLevelRewardItem(userconfigs.PBActivityRuleConf RConf, view.PBViewUserActivity Activity, int ActivityId,ref System.Collections.ArrayList list)
	{
		
		int Level = (int.Parse(RConf.value1));
		int Type = HasGotRewardNewLevel(Level, Activity);
		if (Type == 1 && Offset == -1)
		{
			Offset = Index;
		}
		if (Type == 2)
		{
			OffsetNotGet = Index;
		}
		
		string strRewardDesc = GameLogicUtil.GetRewardDesc(RConf);
		
		ActivityRewardInfo info = new ActivityRewardInfo();
		info.Rewards = RConf.packageMessage.rewards;
		info.GotRewardState = Type;
		info.Name = strRewardDesc;
		info.RConf = RConf;
		info.Val = Level;
		list.Add(info);
		
	}
	
	
	
	
	//login activity
	
	//Judgement login  reward here 
	int HasGotRewardLogin(int day, view.PBViewUserActivity Activity)
	{
		int HasRewardFlag = 0; // 0 is not start ,1 can get reward,2 reward has been get
		if (Activity != null)
		{
			// Example with value1 of 4: days 1 to 4 become 1 and day 5 stays 0.
			if (Activity.value1 >= day)
			{
				HasRewardFlag = 1;
			}
			
			// This check does not depend on the day count, so a day found in the array becomes 2
			// even when value1 is below it.
			if (Activity != null && Activity.data != null && Activity.data.entry.Count > 0 && Activity.data.entry[0] != null)
			{
				var Array = Activity.data.entry[0].valueIntArray;
				foreach (var v in Array)
				{
					if (v == day )
					{
						HasRewardFlag = 2;
						break;
					}
				}
			}
		}
		
		return HasRewardFlag;
	}
	void SetLoginRewardItem(userconfigs.PBActivityRuleConf RConf, view.PBViewUserActivity Activity, int ActivityId,ref System.Collections.ArrayList list)
	{
		int Type = 0;
		int day = (int.Parse(RConf.value1));
		Type = HasGotRewardLogin(day, Activity);
		
		
		
		if (Type == 1 && Offset == -1)
		{
			Offset = Index;
		}
		if (Type == 2)
		{
			OffsetNotGet = Index;
		}
		
		string strRewardDesc = GameLogicUtil.GetRewardDesc(RConf);
		
		ActivityRewardInfo info = new ActivityRewardInfo();
		info.Rewards = RConf.packageMessage.rewards;
		info.GotRewardState = Type;
		info.Name = strRewardDesc;
		info.RConf = RConf;
		info.Val = day;
		list.Add(info);
		
	}
	
	
	#region sign  activity
	
	void  ClearSignRewardItems()
	{
		if (SignObjs.Count == 0)
			return;
		
		foreach(GameObject go in SignObjs.Values)
		{
			Destroy(go);
		}
		SignObjs.Clear();
	}
	
	void UpdateSignTab()
	{
		DataSysUser dataUser = (DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
		// The VIP tab is shown only when a VIP sign config exists.
		userconfigs.PBActivityConf Conf = dataUser.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.VIP_SIGN_ACCUMULATED);
		if (Conf == null)
		{
			VipSignTab.SetActive(false);
		}
		else
		{
			VipSignTab.SetActive(true);
		}
		
	}
	
	void InitSignRewardItems()
	{
		ClearSignRewardItems();
		RewardPanel.SetActive(false);
		SignPanel.SetActive(true);
		DataSysUser dataUser = (DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
		// Offset and the list populator are not touched here; this mode uses only SignGrid and
		// SignObjs.
		userconfigs.PBActivityConf Conf = dataUser.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.SIGN_ACCUMULATED);
		if (Conf == null)
		{
			Logger.LogError("checkin Conf == null");
			return;
		}
		
		int Accumullate = 0;
		foreach (userconfigs.PBActivityRuleConf r in Conf.rules)
		{
			GameObject go = Instantiate(SignItem);
			go.SetActive(true);
			// Setting transform.parent keeps the world transform, so local position and scale are
			// reset afterwards to fit the clone to the grid.
			go.transform.parent = SignGrid.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			// False marks a normal sign item; InitVipSignRewardItems passes true for the same
			// prefab.
			go.GetComponent<SignRewardItem>().InitSignRewardInfo(Accumullate, r,false);
			SignObjs.Add(Accumullate, go);
			
			Accumullate++;
		}
		
		// Asks UIGrid to lay out the new children and scrolls the view that contains the grid back
		// to its start.
		SignGrid.GetComponent<UIGrid>().repositionNow = true;
		UIScrollView scrollView = SignGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
		
		view.PBViewUserActivity activity = dataUser.GetActivity(Conf.type);
		
		int Count = 0;
		if(activity!=null)
		{
			// Example: with value1 of 5, a value2 of 2 shows 5 and any other value2 shows 6. A
			// null activity shows 0.
			if(activity.value2 == 2)
			{
				Count = activity.value1;
			}
			else
			{
				Count = activity.value1+1;
			}
		}
	
		SignCount.text = Count.ToString();
		

		
		UpdateSignIndicator();
	}
	
	void UpdateSignIndicator()
	{
		// Both indicators mirror the GameLogicUtil flags each time either sign list is rebuilt.
		bool SignInIndicator = GameLogicUtil.GetSignInIndicator();
		bool VipSignInIndicator = GameLogicUtil.GetVipSignInIndicator();
		if(SignInIndicator == true)
			IndicatorSignIn.SetActive(true);
		else
			IndicatorSignIn.SetActive(false);
		
		if(VipSignInIndicator == true)
			IndicatorVipSignIn.SetActive(true);
		else
			IndicatorVipSignIn.SetActive(false);
		
	}
	
	void InitVipSignRewardItems()
	{
		ClearSignRewardItems();
		RewardPanel.SetActive(false);
		SignPanel.SetActive(true);
		DataSysUser dataUser = (DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
		userconfigs.PBActivityConf Conf = dataUser.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.VIP_SIGN_ACCUMULATED);
		if (Conf == null)
		{
			Logger.LogError("vip checkin Conf == null");
			return;
		}
		
		int Accumullate = 0;
		foreach (userconfigs.PBActivityRuleConf r in Conf.rules)
		{
			GameObject go = Instantiate(SignItem);
			go.SetActive(true);
			go.transform.parent = SignGrid.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			go.GetComponent<SignRewardItem>().InitSignRewardInfo(Accumullate, r, true);
			SignObjs.Add(Accumullate, go);
			
			Accumullate++;
		}
		
		SignGrid.GetComponent<UIGrid>().repositionNow = true;
		UIScrollView scrollView = SignGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
		
		view.PBViewUserActivity activity = dataUser.GetActivity(Conf.type);
		
		int Count = 0;
		if(activity!=null)
		{
			// The VIP count uses the opposite test. With value1 of 5, it shows 6 when value2 is 1
			// and 5 otherwise.
			if(activity.value2 == 1)
			{
				Count = activity.value1+1;
			}
			else
			{
				Count = activity.value1;
			}
		}
	   SignCount.text = Count.ToString();
	

		
		UpdateSignIndicator();
	}
	#endregion
	
	void Awake()
	{
		var xData = GetComponent<XDataActivityRewardFrameWrapper>();
		if (xData != null)
		{
			// The wrapper takes its enabled state from the XData component, and the copies below
			// replace any values set in the Inspector.
			enabled = xData.enabled;
			
			//for activity
			Grid = xData.Grid;
			RewardItem = xData.RewardItem;
			Objs = xData.Objs;
			Title = xData.Title;
			
			 Sel1 = xData.Sel1; // current checkin signe reward
		   Sel2 = xData.Sel2;// new level reward
	       Sel3 = xData.Sel3; // login reward
		   Sel4 = xData.Sel4; // vip checkin sgn  rewardreward
	
	       IndicatorLogin = xData.IndicatorLogin;
	       IndicatorNewLv = xData.IndicatorNewLv;
	       IndicatorSignIn = xData.IndicatorSignIn;
	       IndicatorVipSignIn = xData.IndicatorVipSignIn;
	

			
			//for signe:
			 SignGrid = xData.SignGrid; //signe reward grid
		   SignItem = xData.SignItem; //signe reward item
		   RewardPanel = xData.RewardPanel; // activity reward panel
		   SignPanel=xData.SignPanel;// sign reward panel
		   SignGroup = xData.SignGroup; 
	       ActivityGroup = xData.ActivityGroup;
	       SignCount = xData.SignCount;// user signe days
		   VipSignTab = xData.VipSignTab;//vip siigne button

			
			
			
		}
	}
}
