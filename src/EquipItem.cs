/*
 * Shows one equipment entry in a list: its level, icons for the hero types it suits, a caption
 * with its distinction level, attribute lines computed for its current level, gem-slot icons and a
 * selection mark. RefreshItem first lets the base class set the shared icon, background and name
 * widgets, then redraws the equipment-specific parts from the equip config. Selection runs in one
 * of two modes. In single selection every row compares its equip id with the static
 * currentSelectId, which a click sets. In multi selection the flag lives on the UIGameItem itself.
 * Awake can replace the serialized references with those from an XDataEquipItem component.
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

public class EquipItem : GameItem
{
	public UILabel level;
	public GameObject Star;
	public GameObject StarParent;
	public UILabel User;
	public UILabel SuperLevel;
	
	public GameObject SelectMark;
	
	public GameObject[] GemSlots;
	
	public UILabel[] Atts;

	public UIGrid HeroTypeGrid;

	public GameObject HeroTypeItem;
	
	private bool selected = false;
	
	public bool EnableMultiSelection = false;

	/// <summary>
	/// Shared by every EquipItem. Setting it in one row decides which row shows the mark on the
	/// next refresh of each row.
	/// </summary>
	public static long currentSelectId;
	
	public bool IsSelected {
		get {return selected;}
	}
	
	
	public void UpdateItem(UIGameItem item)
	{
		// Rows whose displayed item has a different Id ignore the update, so the same update can
		// be sent to every row and only the matching one redraws.
		if(null == gameItem || item.Id != gameItem.Id){return;}
		
		RefreshItem(item);

	}
	
	public override void RefreshItem(UIGameItem item)
	{
		base.RefreshItem( item );
		
		// The stored level is zero-based, so level 0 is shown as "Lv.1".
		level.text = "Lv." + (item.ViewEquip.level + 1);

		RefreshEquipAtt( item.Gid, item.ViewEquip.level );
		
		//是否选中
		if (!EnableMultiSelection)
		{
			SelectEquip(currentSelectId);
		}
		else
		{
			SetSelected(item.ItemSelectedOnUI);
		}
	}
	
	/// <summary>
	/// The data must be a UIGameItem, or the cast throws. Switching the object off and on again
	/// makes Unity run OnDisable and OnEnable on its components.
	/// </summary>
	void InitiateByData(object data)
	{
		UIGameItem viewItem = ((UIGameItem)data);
		
		RefreshItem( viewItem );
		
		gameObject.SetActive(false);
		gameObject.SetActive(true);
		
	}
	
	void RefreshEquipAtt(int gid, int level)
	{
		config.PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(gid);
		
		if(null == equipConf)
			return;

		// DestroyImmediate removes the child at once, so childCount drops on each pass. With a
		// deferred Destroy this loop would never end.
		while( HeroTypeGrid.transform.childCount > 0 )
		{
			Transform tran = HeroTypeGrid.transform.GetChild(0);
			GameObject.DestroyImmediate( tran.gameObject );
		}

		for(int i = 0; i < equipConf.heroTypeList.Count; i++ )
		{
			GameObject obj = GameObject.Instantiate( HeroTypeItem );

			obj.SetActive( true );

			obj.GetComponent<UISprite>().spriteName = UIUtils.GetHeroTypeIcon( equipConf.heroTypeList[i]);

			obj.transform.parent = HeroTypeGrid.transform;

			obj.transform.localScale = Vector3.one;

			// Icons are placed left to right, one cellWidth apart. With a cellWidth of 40, the
			// third icon (i = 2) sits at x = 80.
			obj.transform.localPosition = new Vector3( i * HeroTypeGrid.cellWidth, 0 , 0 );
		}

		SuperLevel.text = string.Format( LittleEmpire2.MultilanguageMgr.GetMutiText("text_819"), equipConf.distinctionLevel.ToString() );
		
		// All labels are blanked first, so labels past the config's attribute count stay empty.
		for(int i = 0; i < Atts.Length; i++)
		{
			Atts[i].text = string.Empty;
		}

		int j = 0;

		foreach(var config in equipConf.attrList)
		{
			// Attributes beyond the number of labels are dropped.
			if( j >= Atts.Length )
			{
				return;
			}

			// The value is initValue + level * attrGrowth, using the raw zero-based level. For
			// initValue 150, growth 20 and level 3 that gives 210, which shows as "2.1%" for
			// percentage types and "210" otherwise.
			Atts[j].text = MultilanguageMgr.GetMutiText( App.Game.ConfigureMgr.GetAttributeConf( config.attrType ).nameId )
                + "+" + (DataSysUser.IsAbilityTypePercentageShow(config.attrType)
                    ? ((config.initValue + level * config.attrGrowth) / 100.0) + "%"
                    : (config.initValue + level * config.attrGrowth) + "");
			j++;
		}
	}
	
	/// <summary>
	/// Clears the old stars, then adds 2, 3, 4 or 5 stars for quality 1, 2, 3 and 4–5, spaced 20
	/// apart around zero. Any other quality leaves no stars.
	/// </summary>
	void RefreshStar(int Quality)
	{
		
		NGUITools.DestroyChildren(StarParent.transform);
		
		//根据品阶标星
		switch( Quality )
		{
		case 1:
			AddStar( new Vector3(-10, 0 , 0) );
			AddStar( new Vector3(10 , 0 , 0) );
			break;
		case 2:
			AddStar( new Vector3(-20, 0 , 0) );
			AddStar( new Vector3(0 , 0 , 0) );
			AddStar( new Vector3(20 , 0 , 0) );
			break;
		case 3:
			AddStar( new Vector3(-30, 0 , 0) );
			AddStar( new Vector3(-10 , 0 , 0) );

			AddStar( new Vector3(10 , 0 , 0) );
			AddStar( new Vector3(30 , 0 , 0) );
			break;
		case 4:
		case 5:
			AddStar( new Vector3(-40, 0 , 0) );
			AddStar( new Vector3(-20 , 0 , 0) );
			AddStar( new Vector3(0 , 0 , 0) );
			AddStar( new Vector3(20 , 0 , 0) );
			AddStar( new Vector3(40 , 0 , 0) );
			break;
		}
		
	}
	
	void AddStar(Vector3 pos)
	{
		GameObject obj = GameObject.Instantiate(Star);
		obj.SetActive(true);
		
		obj.transform.parent = StarParent.transform;
		obj.transform.localScale = Vector3.one;
		// Only x is scaled, by the shared starDisRate. With 0.8, an offset of -40 becomes -32.
		obj.transform.localPosition = new Vector3( pos.x * starDisRate, pos.y, pos.z);
	}

	/// <summary>
	/// A gemID of -1 hides the slot. A gemID of 0 shows an empty slot with its first child icon
	/// hidden. Any other gemID shows that gem's icon. If the gem id has no config, the slot is
	/// shown and its icon child stays as it was.
	/// </summary>
	public void RefreshSlot(int Index , int gemID)
	{
		if(-1 == gemID)
		{
			GemSlots[Index].SetActive(false);
		}
		else if( 0 == gemID)
		{
			GemSlots[Index].SetActive(true);
			
			GemSlots[Index].transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			GemSlots[Index].SetActive(true);

			config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf( gemID );

			if(null == gemConf)
				return;

			GemSlots[Index].transform.GetChild(0).gameObject.SetActive(true);

			GemSlots[Index].transform.GetChild(0).GetComponent<UISprite>().spriteName = gemConf.icon;
		}
	}
	
	
	public void SelectEquip( long id )
	{
		// With no item, or an item that is not equipment, the current selection is left unchanged.
		if(null == gameItem || null == gameItem.ViewEquip)
			return;

		SetSelected( gameItem.ViewEquip.id == id );
	}

	public void SetSelected( bool select )
	{
		selected = select;
		
		if(null != SelectMark)
		{
			SelectMark.SetActive(select);
		}

		// In multi selection the flag is stored on the data item, so a later RefreshItem restores
		// the same state.
		if (EnableMultiSelection)
		{
			gameItem.ItemSelectedOnUI = select;
		}
	}

	public void OnEquipItemClick( )
	{
		// The id is stored before ChooseEquip is sent, so any row refreshed in response already
		// sees the new selection. RequireReceiver makes Unity log an error if no ancestor handles
		// the message.
		currentSelectId = gameItem.ViewEquip.id;

		SendMessageUpwards("ChooseEquip", this , SendMessageOptions.RequireReceiver );
		
		// The tutorial advances only when the active guide's arrow points at this path.
		if( App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Contents/All/Grid/item0/EquipItem" ) 
		{
			App.Game.NewbieGuideMgr.NextStep();
		}

	}

	/// <summary>
	/// Fields come from XDataEquipItem only when that component exists. Otherwise the serialized
	/// values stay.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		XDataEquipItem xData = GetComponent<XDataEquipItem>();
		if (xData != null)
		{
			this.enabled = xData.enabled;
			level=xData.level;
			Star=xData.Star;
			StarParent=xData.StarParent;
			User=xData.User;
			SuperLevel=xData.SuperLevel;
			SelectMark=xData.SelectMark;
			GemSlots=xData.GemSlots;
			Atts=xData.Atts;
			HeroTypeGrid=xData.HeroTypeGrid;
			HeroTypeItem=xData.HeroTypeItem;
			EnableMultiSelection=xData.EnableMultiSelection;
		}
	}
}
