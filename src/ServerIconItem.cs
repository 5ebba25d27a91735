/*
 * A selectable time-zone entry in a server list, labelled by InitServerIconItem from the local
 * account's zone table. A click tells GlobalServerSelectFrame and every sibling item which zone
 * was chosen, so only the matching item shows its selected mask.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using view;

public class ServerIconItem : MonoBehaviour
{
	public UILabel ZoneName;
	public UILabel ZoneTimeOffset;
	public GameObject SelectedMask;
	
	private int zoneId;
	
	public void InitServerIconItem(int zoneId)
	{
		this.zoneId = zoneId;
		// -1 is a fixed entry with its own texts and no table lookup; any other id must be a key
		// of zoneInfoDic, or the dictionary lookup throws.
		if(zoneId == -1)
		{
			ZoneName.text = MultilanguageMgr.GetMutiText("text_1837");
			ZoneTimeOffset.text = MultilanguageMgr.GetMutiText("text_1838");
		}
		else
		{
			DataSysLocalAccount localUserData = App.Game.DataSysMgr.GetDataSys (DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
			PBViewTimeZone timeZone = localUserData.zoneInfoDic[zoneId];
			ZoneName.text = MultilanguageMgr.GetCurrentLanguageText(timeZone.l10nName.msg);
			// For example, offsetHour 8 gives "UTC +8" and -5 gives "UTC -5".
			string sign = timeZone.offsetHour > 0 ? "+" : "-";
			ZoneTimeOffset.text = "UTC " + sign + Mathf.Abs(timeZone.offsetHour).ToString();
		}
	}
	
	void OnClick()
	{
		GlobalServerSelectFrame.Instance.CallWapperFunction("RefreshUI",zoneId);
		// BroadcastMessage reaches the parent and all its children, this item included, so each
		// compares the id with its own.
		transform.parent.BroadcastMessage("RefreshSelectedMask", zoneId);
	}
	
	void RefreshSelectedMask(int zoneId)
	{
		SelectedMask.SetActive(this.zoneId == zoneId);
	}

private void Awake()
{
var dataScript = GetComponent<XDataServerIconItem>();
if (dataScript != null)
{
enabled = dataScript.enabled;
ZoneName = dataScript.ZoneName;
ZoneTimeOffset = dataScript.ZoneTimeOffset;
SelectedMask = dataScript.SelectedMask;
}
}
}
