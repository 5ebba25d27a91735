/*
 * One day button for a server party event. RefreshUI sets the day and its label, RefreshIndicator
 * and SetSelectedMask toggle the markers, and a click passes the day up the hierarchy through
 * ChooseDay if that day is open. Awake copies widget references from a sibling
 * XDataServerPartyDayItem.
 */
using UnityEngine;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

public class ServerPartyDayItem : MonoBehaviour
{
	public UILabel Name;
	public GameObject SelectMask;
	public GameObject Indicator;
	
	private int day;
	private DataSysUser userData;
	
	// Use this for initialization
	void Start ()
	{
		userData = App.Game.DataSysMgr.GetDataSys (DataSysID.DS_USER) as DataSysUser;
	}
	
	public void RefreshUI(int day)
	{
		this.day = day;
		Name.text = string.Format(MultilanguageMgr.GetMutiText("text_1988"), day.ToString());
		// Covers RefreshUI calls that arrive before Start has cached the user data.
		if(userData == null)
		{
			userData = App.Game.DataSysMgr.GetDataSys (DataSysID.DS_USER) as DataSysUser;
		}
	}
	
	public void RefreshIndicator(Dictionary<int, List<int>> indicatorData)
	{
		// A day is open up to one past the server's openDay, so openDay 3 allows days up to 4;
		// with no userServerAttr, no day is open.
		bool active = indicatorData.ContainsKey(day) && userData.ViewUser.userServerAttr != null && day <= userData.ViewUser.userServerAttr.openDay + 1;
		Indicator.SetActive(active);
	}
	
	public void SetSelectedMask(int day)
	{
		SelectMask.SetActive(this.day == day);
	}
	
	void OnClick()
	{
		if(userData.ViewUser.userServerAttr != null && day <= userData.ViewUser.userServerAttr.openDay + 1)
		{
			// SendMessageUpwards calls ChooseDay on this object and on every ancestor that defines
			// it.
			SendMessageUpwards("ChooseDay", day);
		}
		else
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1991"), 0);
		}
	}

private void Awake()
{
var dataScript = GetComponent<XDataServerPartyDayItem>();
if (dataScript != null)
{
enabled = dataScript.enabled;
Name = dataScript.Name;
SelectMask = dataScript.SelectMask;
Indicator = dataScript.Indicator;
}
}
}
