/*
 * Drives the friends screen, which has a friend list and a list of received gifts. Each list is
 * built by cloning a template into its grid and tracked in a dictionary so the items can be
 * destroyed later. Counters, tab toggles and indicator dots are read from the friends and user
 * data systems. The two SetTab methods swap which copy of the title and gift labels is visible, so
 * only one of each pair shows. Each added item resets its scroll view and queues a delayed panel
 * refresh. Awake may replace every reference with those of a sibling data component.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

public class FriendsFrameWrapper : MonoBehaviour
{
	public GameObject Grid;
	public GameObject FriendItemObj;
	
	public GameObject PowerGrid;
	public GameObject PowerItemObj;
	
	public GameObject TabFriend;
	public GameObject TabAround;
	public GameObject TabRequest;
	public GameObject TabBlackList;
	
	public UILabel		FriendTitle;
	public UILabel		FriendNum;
	public UILabel		FriendTitle2;
	public UILabel		FriendNum2;
	public UILabel		GiftLabel;
	public UILabel		NumofGifts;
	public UILabel		GiftLabel2;
	public UILabel		NumofGifts2;	
	public UILabel		LeftTimes;
	public GameObject	BtnGetAll;
	public GameObject	InviteIndicator;
	public GameObject	GiftIndicator;
	public GameObject	SendAllBtn;
	
	public Dictionary<FriendInfo,GameObject> ObjFriends = new Dictionary<FriendInfo, GameObject>();
	public Dictionary<PowerFriendInfo,GameObject> ObjPowerList = new Dictionary<PowerFriendInfo, GameObject>();
		
	void Start () 
	{
	}
	
	void Update () 
	{	
	}
	
	void SetTabFriend()
	{
		DataSysFriends DataSysFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
		FriendTitle2.gameObject.SetActive(false);
		FriendTitle.gameObject.SetActive(true);
		
		// The friend count is shown against a fixed cap of 50, for example "12/50".
		FriendNum.text = DataSysFriend.Friends.Values.Count.ToString() + "/50"; 	
		
		GiftLabel.gameObject.SetActive(false);
		GiftLabel2.gameObject.SetActive(true);
		NumofGifts2.text = DataSysFriend.PowerList.Values.Count.ToString();
		
		// The send-to-all button shows only when there is at least one friend.
		if(DataSysFriend.Friends.Values.Count == 0)
		{
			SendAllBtn.SetActive(false);
		}
		else
		{
			SendAllBtn.SetActive(true);
		}
	}
	
	
	void SetTabGift()
	{
		DataSysFriends DataSysFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
		
		FriendTitle.gameObject.SetActive(false);
		FriendTitle2.gameObject.SetActive(true);
		FriendNum2.text = DataSysFriend.Friends.Values.Count.ToString() + "/50"; 	
		
		GiftLabel2.gameObject.SetActive(false);
		GiftLabel.gameObject.SetActive(true);
		NumofGifts.text = DataSysFriend.PowerList.Values.Count.ToString(); 
	}
	
	void UpdateFriendNum()
	{
		DataSysUser DataSysUsers = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// LeftTimes shows the user's giftReceiveNum.
		LeftTimes.text = (DataSysUsers.ViewUser.giftReceiveNum).ToString();
		
		DataSysFriends DataSysFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
		if(DataSysFriend.PowerList.Values.Count == 0)
		{
			BtnGetAll.SetActive(false);
		}
		else
		{
			BtnGetAll.SetActive(true);
		}
		
		// Both indicators are hidden first, and each is then shown only when its list is
		// non-empty, so a dot never stays on from an earlier state.
		InviteIndicator.SetActive(false);
		GiftIndicator.SetActive(false);
		if(DataSysFriend.PowerList.Count > 0)
		{
			GiftIndicator.SetActive(true);
		}
		
		if(DataSysFriend.InviteUsers.Count > 0)
		{
			InviteIndicator.SetActive(true);
		}
	}
	
	void FriendTabShow()
	{
		// Turns on the Around tab and turns off the Friend, Request and BlackList tabs.
		UIToggle tToggle = TabFriend.GetComponent<UIToggle>();
		tToggle.value = false;
		tToggle = TabAround.GetComponent<UIToggle>();
		tToggle.value = true;
		tToggle = TabRequest.GetComponent<UIToggle>();
		tToggle.value = false;
		tToggle = TabBlackList.GetComponent<UIToggle>();
		tToggle.value = false;
	}
	
	void ClearFriends()
	{
		if(ObjFriends.Count == 0)
		{
			return;
		}

		foreach(GameObject tFriendObj in ObjFriends.Values)
		{
			Destroy(tFriendObj);           
		}

		ObjFriends.Clear();    
	}		
	
	void ClearPowerList()
	{
		if(ObjPowerList.Count == 0)
		{
			return;
		}
		
		foreach(GameObject tPowerObj in ObjPowerList.Values)
		{
			Destroy(tPowerObj);           
		}
		
		ObjPowerList.Clear();    
	}	
	
	void AddFriendItem(FriendInfo Info)
	{
		GameObject tNewFriend = Instantiate(FriendItemObj) ;
		tNewFriend.SetActive(true);
		tNewFriend.transform.parent = Grid.transform;
		tNewFriend.transform.localPosition = Vector3.zero;
		tNewFriend.transform.localScale = Vector3.one;
		// The clone needs an InitFriendItem receiver. The Add below throws if the same FriendInfo
		// is added twice.
		tNewFriend.SendMessage("InitFriendItem",Info);	
		
		UIGrid tGrid = Grid.GetComponent<UIGrid>();
		tGrid.repositionNow = true;
		
		ObjFriends.Add(Info,tNewFriend);
		
		// The scroll view is expected on the grid's parent. Resetting it after each add moves the
		// list back to its start.
		UIScrollView tUIScroll = Grid.transform.parent.gameObject.GetComponent<UIScrollView>();
		tUIScroll.ResetPosition();
		
		InvalidatePanel();
	}	
	
	void AddPowerListItem(PowerFriendInfo Info)
	{
		DataSysFriends DataSysFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
		
		// A gift whose sender is not in the friend data is skipped, and no item is made for it.
		FriendInfo friend = DataSysFriend.GetFriendInfo(Info.Gift.friendId);
		if(friend == null)
		{
			return;
		}
		
		GameObject tNewPower = Instantiate(PowerItemObj) ;
		tNewPower.SetActive(true);
		tNewPower.transform.parent = PowerGrid.transform;
		tNewPower.transform.localPosition = Vector3.zero;
		tNewPower.transform.localScale = Vector3.one;
		tNewPower.SendMessage("InitPowerListItem",Info);	
		
		UIGrid tGrid = PowerGrid.GetComponent<UIGrid>();
		tGrid.repositionNow = true;
		
		ObjPowerList.Add(Info,tNewPower);
		
		UIScrollView tUIScroll = PowerGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
		tUIScroll.ResetPosition();
		
		InvalidatePanel();
	}
	
	void InvalidatePanel()
	{
		// The string must match InvalidatePanelImpl. Each add queues its own SetDirty a hundredth
		// of a second later.
		Invoke("InvalidatePanelImpl", 0.01f);
	}
	
	void InvalidatePanelImpl()
	{
		UIPanel tPanel = GetComponent<UIPanel>();
		tPanel.SetDirty();
	}
	
	void Awake() 
	{
		XDataFriendsFrameWrapper tXData = GetComponent<XDataFriendsFrameWrapper>();
		if (tXData != null)
		{
			this.enabled = tXData.enabled;
			Grid = tXData.Grid;
			FriendItemObj = tXData.FriendItemObj;
			PowerGrid = tXData.PowerGrid;
			PowerItemObj = tXData.PowerItemObj;
			TabFriend = tXData.TabFriend;
			TabAround = tXData.TabAround;
			TabRequest = tXData.TabRequest;
			TabBlackList = tXData.TabBlackList;
			FriendTitle = tXData.FriendTitle;
			FriendNum = tXData.FriendNum;
			FriendTitle2 = tXData.FriendTitle2;
			FriendNum2 = tXData.FriendNum2;
			GiftLabel = tXData.GiftLabel;
			NumofGifts = tXData.NumofGifts;
			GiftLabel2 = tXData.GiftLabel2;
			NumofGifts2 = tXData.NumofGifts2;	
			LeftTimes = tXData.LeftTimes;
			BtnGetAll = tXData.BtnGetAll;
			InviteIndicator = tXData.InviteIndicator;
			GiftIndicator = tXData.GiftIndicator;
			SendAllBtn = tXData.SendAllBtn;
		}
	}
}
