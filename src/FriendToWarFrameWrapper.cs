/*
 * Shows the friends available for a crusade in an infinite list, four to a row, and a label with
 * how many are chosen out of three. The populator is looked up each time the object is enabled, so
 * the frame must be enabled before UpdateFriendList runs. Awake copies its references from a
 * sibling data component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;
using rpc;
using LittleEmpire2.Base.InfiniteList;

public class FriendToWarFrameWrapper : MonoBehaviour
{
	public GameObject Grid;
	public GameObject FriendItemObj;
	public UILabel SelNum;
	public Dictionary<PBCrusadeFriendMessage.FriendHero, GameObject> ObjFriends = new Dictionary<PBCrusadeFriendMessage.FriendHero, GameObject>();
	private InfiniteListPopulator listPopulator;
	
	void OnEnable()
	{
		listPopulator = gameObject.GetComponentInChildren<InfiniteListPopulator>();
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
	
	void UpdateFriendList()
	{
		DataSysFriends DataSysFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
		
		int increase = 0, friendNum = DataSysFriend.CrusadeList.Values.Count;
		ArrayList totalList = new ArrayList();
		List<PBCrusadeFriendMessage.FriendHero> subList = new List<PBCrusadeFriendMessage.FriendHero>();
		foreach(PBCrusadeFriendMessage.FriendHero friendinfo in DataSysFriend.CrusadeList.Values)
		{
			subList.Add(friendinfo);
			++increase;
			
			// A row closes at every fourth friend or at the last one, so ten friends give rows of
			// 4, 4 and 2. With no friends the list passed on is empty.
			if(increase % 4 == 0 || increase == friendNum)
			{
				totalList.Add(subList);
				if(increase != friendNum)
				{
					subList = new List<PBCrusadeFriendMessage.FriendHero>();
				}
			}
		}		
		
		listPopulator.InitTableView(totalList, 0);
		
		InvalidatePanel();
	}
	
	void UpdateFriendToWarNum()
	{
		// Shows how many friends FriendToWarFrame has chosen, against a fixed cap of three.
		SelNum.text = FriendToWarFrame.Instance.WarFriends.Count.ToString() + "/3"; 
	}
	
	void InvalidatePanel()
	{
		// SetDirty runs about a millisecond later. The string must match InvalidatePanelImpl.
		Invoke("InvalidatePanelImpl", 0.001f);
	}
	
	void InvalidatePanelImpl()
	{
		UIPanel tPanel = GetComponent<UIPanel>();
		tPanel.SetDirty();
	}
	
	void Awake() 
	{
		XDataFriendToWarFrameWrapper tXData = GetComponent<XDataFriendToWarFrameWrapper>();
		if (tXData != null)
		{
			this.enabled = tXData.enabled;
			Grid = tXData.Grid;
			FriendItemObj = tXData.FriendItemObj;
			SelNum = tXData.SelNum;
		}
	}
}
