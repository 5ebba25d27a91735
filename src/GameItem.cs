/*
 * Base component for item rows. It holds the UIGameItem being shown and writes its icon, quality
 * frames, decoration, count and name into whichever widgets are assigned, skipping any that are
 * null. Subclasses override RefreshItem, call the base version first, and then draw their own
 * fields. Awake can take the widget references from an XDataGameItem component.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;

public class GameItem : MonoBehaviour {

	public UIGameItem gameItem;

	public UISprite Icon;
	
	public UISprite IconBackGoundTex;
	
	public UISprite IconBackGound;
	
	public UISprite IconDecoration;
	
	public UILabel ItemNumber;
	
	public UILabel Name;

	/// <summary>
	/// A static spacing factor shared by all items. EquipItem multiplies its star x offsets by it.
	/// </summary>
	public static float starDisRate = 0.8f;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public UIGameItem Item 
	{
		get {return gameItem;}
	}

	/// <summary>
	/// A heroID of 0 means no wearer and returns an empty string. Otherwise it returns a localized
	/// prefix, ": " and the hero's name.
	/// </summary>
	public static string GetWearerString( long heroID)
	{
		if(0 == heroID)
		{
			return string.Empty;
		}
		else
		{
			return LittleEmpire2.MultilanguageMgr.GetMutiText("text_349") + ": " + LittleEmpire2.MultilanguageMgr.GetMutiText ( 
						App.Game.ConfigureMgr.GetHeroConf( heroID ).nameId);
		}
	}

	public virtual void RefreshItem( UIGameItem item )
	{
		// The item is stored before the null check, so passing null clears the held item but
		// leaves the widgets showing the old values.
		gameItem = item;

		if(null == gameItem)
		{
			return;
		}
		
		if(null != Icon)
		{
			Icon.spriteName = gameItem.IconName;
		}

		if(null != IconBackGound)
		{
			IconBackGound.spriteName = UIUtils.GetSpriteNameByQuality( gameItem.Quality );
		}
		
		if(null != IconBackGoundTex)
		{
			IconBackGoundTex.spriteName = UIUtils.GetBackgroundNameByQuality( gameItem.Quality );
		}
		
		if(null != IconDecoration)
		{
			// The decoration depends on both quality and the equip config's distinction level,
			// looked up by the equipment's gid.
			IconDecoration.spriteName = UIUtils.GetFrameDecorationForEquip( gameItem.Quality , LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf( gameItem.ViewEquip.gid ).distinctionLevel );
			
		}
		
		if(null != ItemNumber )
		{
			ItemNumber.text = gameItem.Count.ToString();
		}
		
		if(null != Name)
		{
			Name.text = item.Name;
			Name.color = UIUtils.GetQualityColor( gameItem.Quality );

			if( null != item.ViewEquip )
			{
				int superLevel =LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(  item.ViewEquip.gid ).distinctionLevel;
				// A positive distinction level is added to the name as a suffix, so level 2 turns
				// "Name" into "Name+2". Level 0 adds nothing.
				Name.text += (superLevel > 0 ? "+" + superLevel : string.Empty);
			}
		}
		
	}

	protected virtual void Awake()
	{
		XDataGameItem xData = GetComponent<XDataGameItem>();
		if (xData != null)
		{
			this.enabled = xData.enabled;
			Icon=xData.Icon;
			IconBackGoundTex=xData.IconBackGoundTex;
			IconBackGound=xData.IconBackGound;
			IconDecoration=xData.IconDecoration;
			ItemNumber=xData.ItemNumber;
			Name=xData.Name;
		}
	}
}
