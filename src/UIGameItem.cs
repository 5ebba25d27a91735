/*
 * Wraps an equipment, gem or item record for display, copying its quality, icon and localized name
 * from configuration plus its count, gid and id. Each constructor sets only its own view field and
 * leaves the other two null. CompareTo orders items by Index alone.
 */
using System;
using config;
using LittleEmpire2;
using view;

public class UIGameItem : IComparable
{
    public int Index;
	public int Quality;
	public string IconName;
	public string Name;
	public int Count;
	public int Gid;
	public long Id;
	public int SpParam;
	
	public view.PBViewEquip ViewEquip;
	public view.PBViewGem ViewGem;
	public view.PBViewItem ViewItem;

	public bool ItemSelectedOnUI;

	/// <summary>
	/// Equipment counts 1 unless a non-zero count is passed. Index stays 0, and a missing
	/// configuration for the gid throws when quality is read.
	/// </summary>
	public UIGameItem(PBViewEquip item, int count = 0)
	{
		ViewEquip = item;
		ViewGem = null;
		ViewItem = null;
		
		PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(ViewEquip.gid);
		Quality = equipConf.quality;
		IconName = equipConf.icon;
		Name = MultilanguageMgr.GetMutiText(equipConf.nameId);
		
		Count = 1;
		Gid = ViewEquip.gid;
		Id = ViewEquip.id;
		
		if( count != 0 )
		{
			Count = count;
		}
	}
	
	/// <summary>
	/// The count comes from the gem record, and a non-zero argument overrides it.
	/// </summary>
	public UIGameItem(PBViewGem item, int count = 0)
	{
		ViewEquip = null;
		ViewGem = item;
		ViewItem = null;
		
		PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(ViewGem.gid);
		Quality = gemConf.quality;
		IconName = gemConf.icon;
		Name = MultilanguageMgr.GetMutiText(gemConf.nameId);
		
		Count = ViewGem.count;
		Gid = ViewGem.gid;
		Id = ViewGem.id;
		
		if( count != 0 )
		{
			Count = count;
		}
	}
	
	/// <summary>
	/// Index comes from the item's order. A missing configuration is tolerated, leaving Quality at
	/// 0 and IconName and Name null.
	/// </summary>
	public UIGameItem(PBViewItem item, int count = 0)
	{
		ViewEquip = null;
		ViewGem = null;
		ViewItem = item;
		
		PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf(item.gid);
		Index = ViewItem.order;
		
		if (null !=itemConf)
		{
			Quality = itemConf.quality;
			IconName = itemConf.icon;
			Name = MultilanguageMgr.GetMutiText(itemConf.nameId);
		}

		Count = item.count;
		Gid = ViewItem.gid;
		Id = ViewItem.id;
		
		if( count != 0 )
		{
			Count = count;
		}
	}
	
	/// <summary>
	/// Builds a gem entry from a gid alone, with Quality fixed at 1 and the count taken as given
	/// with no zero check, so passing 0 gives 0.
	/// </summary>
	public UIGameItem(int gid, int level, int count = 1)
	{
		ViewEquip = null;
		ViewGem = null;
		ViewItem = null;
		
		PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(gid);
		Quality = 1;
		IconName = gemConf.icon;
		Name = MultilanguageMgr.GetMutiText(gemConf.nameId);
		
		Count = count;
		Gid = gid;
		Index = 0;
		Id = 0;
	}
	
	/// <summary>
	/// Casts without checking, so an argument of another type throws InvalidCastException and null
	/// throws NullReferenceException. Equal Index values compare as 0, so their order after sorting
	/// is not fixed.
	/// </summary>
	public int CompareTo(object obj)
	{
		int result = 0; 
        UIGameItem other = (UIGameItem)obj; 
        if (Index > other.Index) 
            result = 1; 
        else if (Index < other.Index) 
            result = -1; 
        return result;
	}
}
