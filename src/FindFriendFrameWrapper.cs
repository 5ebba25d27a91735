/*
 * Keeps a grid of nearby-player items, each cloned from a template for one AroundPlayerInfo. A
 * dictionary tracks the items so they can all be destroyed together. Awake copies the grid and
 * template from a sibling data component when one is present.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

public class FindFriendFrameWrapper : MonoBehaviour
{
	public GameObject Grid;
	public GameObject FriendItemObj;
	public Dictionary<AroundPlayerInfo,GameObject> ObjAroundPlayers = new Dictionary<AroundPlayerInfo, GameObject>();
	
	void Start () 
	{
	}
	
	void ClearAroundPlayers()
	{
		if(ObjAroundPlayers.Count == 0)
		{
			return;
		}
		
		foreach(GameObject tFriendObj in ObjAroundPlayers.Values)
		{
			Destroy(tFriendObj);           
		}
		
		ObjAroundPlayers.Clear();    
	}	
	
	void AddAroundPlayerItem(AroundPlayerInfo Info)
	{
		GameObject tNewPlayer = Instantiate(FriendItemObj) ;
		tNewPlayer.SetActive(true);
		tNewPlayer.transform.parent = Grid.transform;
		tNewPlayer.transform.localPosition = Vector3.zero;
		tNewPlayer.transform.localScale = Vector3.one;
		// The clone must have a receiver for InitAroundPlayerItem, because SendMessage requires
		// one by default. The Add below throws if the same info is added twice.
		tNewPlayer.SendMessage("InitAroundPlayerItem",Info);	
		
		UIGrid tGrid = Grid.GetComponent<UIGrid>();
		tGrid.repositionNow = true;
		
		ObjAroundPlayers.Add(Info,tNewPlayer);
	}
	
	void Update () 
	{	
	}
	
	public void InvalidatePanel()
	{
		// The string must match InvalidatePanelImpl. SetDirty runs a tenth of a second later, and
		// each call queues another run.
		Invoke("InvalidatePanelImpl", 0.1f);
	}
	
	void InvalidatePanelImpl()
	{
		UIPanel tPanel = GetComponent<UIPanel>();
		tPanel.SetDirty();
	}
	
	void Awake() 
	{
		XDataFindFriendFrameWrapper tXData = GetComponent<XDataFindFriendFrameWrapper>();
		if (tXData != null)
		{
			this.enabled = tXData.enabled;
			Grid = tXData.Grid;
			FriendItemObj = tXData.FriendItemObj;
		}
	}
}
