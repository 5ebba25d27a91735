/*
 * On click, sends a ShowEquipmentInfomation GUI message that carries this item's ID. InitEquipItem
 * sets that ID.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using config;
using UnityEngine;
using LittleEmpire2.GameLogic.UI.Utils;

public class EquipmentItem : MonoBehaviour 
{
	public long ID;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	private void OnClick()
	{
		QuickParamMsg msg = new QuickParamMsg("ShowEquipmentInfomation");
		// The ID travels in the message's _long field.
		msg._long = ID;
		App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);

    }

    private void InitEquipItem(long itemID)
    {
        ID = itemID;
    }
}
