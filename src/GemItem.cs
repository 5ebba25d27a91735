/*
 * A gem row fed through InitiateByData. It draws the gem's attribute and marks itself selected
 * when its gem id equals the static currentSelectId, which ClickButton sets and all GemItem rows
 * share. The data object is kept, so UpdateGem can reload the gem count from the item data system
 * and redraw the base widgets.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

public class GemItem : GameItem {

	public UILabel Att;
	
	public UILabel Level;
	
	public GameObject SelectMark;
	
	public static long currentSelectId;

	/// <summary>
	/// The object last passed to InitiateByData. UpdateGem changes it in place, so InitiateByData
	/// must have run first.
	/// </summary>
	UIGameItem infinitDataItem;

	void InitiateByData(object data)
	{
		infinitDataItem =  ((UIGameItem)data);
		RefreshItem(infinitDataItem);
		
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}
	
	public override void RefreshItem(UIGameItem item)
	{
		base.RefreshItem(item);

		config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(item.Gid);
		
		if(null == gemConf)
			return;
		
		Att.text = MultilanguageMgr.GetMutiText( App.Game.ConfigureMgr.GetAttributeConf( gemConf.ability ).nameId ) 
            + "+" + (DataSysUser.IsAbilityTypePercentageShow(gemConf.ability)
                ? (gemConf.abilityValue/100.0f) + "%"
                : gemConf.abilityValue + "");
		Level.text = string.Empty;
		
		//是否选中
		SelectGem( currentSelectId );
	}
	
	public void SetSelected( bool select )
	{		
		if(null != SelectMark)
		{
			SelectMark.SetActive(select);
		}
	}

	public void SelectGem( long id )
	{
		if(null == gameItem || null == gameItem.ViewGem)
			return;
		
		SetSelected( gameItem.ViewGem.id == id );
	}
	
	public void UpdateGem( long id )
	{
		if(null == gameItem || null == gameItem.ViewGem)
			return;
		
		DataSysItem ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;

		view.PBViewGem gem = ds.GetGem( id );

		// A gem that is no longer in the item data system counts as zero, and both the gem view
		// and the item count are set to 0.
		if(null == gem)
		{
			infinitDataItem.ViewGem.count = 0;
			infinitDataItem.Count = 0;
		}
		else
		{
			infinitDataItem.ViewGem.count =  gem.count;
			infinitDataItem.Count = gem.count;
		}

		// Only the base widgets are redrawn, so the attribute text and the selection mark stay as
		// they are.
		base.RefreshItem(infinitDataItem);
	}
	public void ClickButton()
	{
		// The id is stored before ChooseGem is sent, so a handler that refreshes the rows sees the
		// new selection.
		currentSelectId = gameItem.ViewGem.id;
		
		App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg( new GUISendUpwardsMsg( gameObject, "ChooseGem" , this , SendMessageOptions.RequireReceiver ) ) ;
	}

	protected override void Awake()
	{
		base.Awake();
		XDataGemItem xData = GetComponent<XDataGemItem>();
		if (xData != null)
		{
			this.enabled = xData.enabled;
			Att=xData.Att;
			Level=xData.Level;
			SelectMark=xData.SelectMark;
		}
	}
}
