/*
 * Builds the equip-choice screen: the currently worn equip, a grid of suggested equips, and a
 * scrolling list of owned equips laid out two per row. BuildTable reads static selection state
 * from EquipChooseFrame and HeroToBattleFrame. It maps the slot index to an equip type and
 * collects quality-1 configured equips that fit the slot and the hero's type. Owned equips that
 * share an upgrade tree with one of those collected equips become suggestions, and any collected
 * gids left unmatched are added as placeholder suggestions. The InfiniteListPopulator cached in
 * OnEnable must exist before InitAllTables runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using config;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.Base.Util;

public class EquipChooseFrameWrapper : MonoBehaviour 
{

	public GameObject WeaponGrid;
	public GameObject TemplateItem;
	
	InfiniteListPopulator listPopulator;
	
	// for suggestion
	public GameObject SuggestGrid;
	public GameObject SuggestItem;
	
	public GameObject MyEquip;
	
	public GameObject NoCurrentEquipText;
	
	public GameObject SuggsetEquipText;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateItem(PBViewEquip viewEquip)
	{
		// Every component under WeaponGrid that defines UpdateItem receives the wrapped equip.
		WeaponGrid.BroadcastMessage("UpdateItem", new UIGameItem(viewEquip,0));
	}
	
	public void RefreshTable()
	{
		// This expects WeaponGrid's direct parent to carry a UIScrollView.
		WeaponGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	void OnEnable()
	{
        // The populator is looked up again on each enable; BuildTable uses it in its final step.
        listPopulator = gameObject.GetComponentInChildren<InfiniteListPopulator>();
	}
	
    //更新相关的装备列表
    public void InitAllTables(List<UIGameItem> dataList)
	{
		BuildTable(dataList,WeaponGrid);
	}

	
	private void BuildTable(List<UIGameItem> dataList, GameObject Grid)
	{
		// Old suggestion entries are deactivated and destroyed before any early return, so a
		// failed lookup below still leaves the suggestion grid empty.
		Radical.DeactivateChildren(SuggestGrid.transform);
		NGUITools.DestroyChildren(SuggestGrid.transform);
		
		// Slots 1 to 3 map to the same type number, while slots 4 and 5 (the two decoration slots)
		// both map to type 4; any other index leaves 0.
		int position = 0;
		if(EquipChooseFrame.CurrnetPosIndex == 1)
		{
			position = 1;	
		}
		else if(EquipChooseFrame.CurrnetPosIndex == 2)
		{
			position = 2;
		}
		else if(EquipChooseFrame.CurrnetPosIndex == 3)
		{
			position = 3;
		}
		else if(EquipChooseFrame.CurrnetPosIndex == 4
			|| EquipChooseFrame.CurrnetPosIndex == 5)
		{
			position = 4;
		}
		
		int currentGid = 0;
		if (EquipChooseFrame.IgnoreEquipId > 0) //有装备，那么从装备中找gid
		{
			DataSysUser usrData = (DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
			PBViewEquip viewEquip = usrData.ViewUser.equips.Find(e => e.id == EquipChooseFrame.IgnoreEquipId);
			// If the worn equip or its config cannot be found, the method returns before the
			// suggestions and the main list are rebuilt.
			if (viewEquip == null) {
				return;
			}
		
			PBEquipConf equipData = LittleEmpire2.App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
			if (equipData == null) {
				return;
			}
			
			MyEquip.SetActive(true);
			MyEquip.GetComponent<EquipChooseItem>().RefreshItem(new UIGameItem(viewEquip,0));
			currentGid = equipData.gid;	
			NoCurrentEquipText.SetActive(false);
		}
		else
		{
			MyEquip.SetActive(false);
			NoCurrentEquipText.SetActive(true);
		}

		//1.找出符合当前位置的装备
		int heroType = -1;
		// Suggestions need a hero type, taken only when HeroToBattleFrame is active with a current
		// hero; otherwise the suggestion list stays empty.
		if(LittleEmpire2.App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroToBattleFrame) && HeroToBattleFrame.CurHero != null)
		{
			PBWarriorItemConf warriorConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(HeroToBattleFrame.CurHero.gid);
			if(warriorConf != null)
			{
				heroType = warriorConf.type;
			}
		}
		List<int> equipGidList = new List<int>();
		if (heroType != -1)
		{
			foreach(PBEquipConf equipsData in LittleEmpire2.App.Game.ConfigureMgr.Cfg.equipConf)
			{
				// Only quality-1 config entries of the slot's type that list this hero type are
				// collected. The collected gids act as the upgrade-tree roots that owned equips
				// are matched against.
				if(position == equipsData.type 
				   && equipsData.heroTypeList.Contains(heroType)
				   && equipsData.quality==1)
				{
					equipGidList.Add(equipsData.gid);
				}
			}
		}
		
		
		DataSysWarrior warriorData = (DataSysWarrior)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
		
		// The sort runs before the loop, so both the suggestion order and the list order follow
		// Quality and then level as ordered by CompareChain.
		dataList.Sort(new CompareChain<UIGameItem>(true).Add(item => item.Quality, false).Add(item => item.ViewEquip.level, false));
        
		List<UIGameItem> firstDataList = new List<UIGameItem>();
		List<UIGameItem> lastDataList = new List<UIGameItem>();
		foreach (UIGameItem equip in dataList)
		{
			if(EquipChooseFrame.IgnoreEquipId == equip.ViewEquip.id)
			{
				continue;
			}
			bool contain = false;
			int toRemoveGid = 0;
			// An owned equip claims the first collected gid in its upgrade tree. If it is also in
			// the worn equip's tree and IsAEquipBatterThanB(currentGid, gid) holds, it skips that
			// gid and tries the next one.
			foreach(int equipGid in equipGidList)
			{
				if(GameLogicUtil.IsEquipBelongsToTheSameUpgradeTree(equipGid,equip.ViewEquip.gid) )
				{
					if((GameLogicUtil.IsEquipBelongsToTheSameUpgradeTree(currentGid,equip.ViewEquip.gid) 
						&& GameLogicUtil.IsAEquipBatterThanB(currentGid,equip.ViewEquip.gid)))
					{
						continue;
					}
					toRemoveGid = equipGid;
					contain = true;
					break;
				}
			}
			if(contain)
			{
				// Removing the matched gid means each collected gid yields at most one owned
				// suggestion; the leftover gids become placeholders below. A suggested equip still
				// goes on to the main list too.
				equipGidList.Remove(toRemoveGid);
				equip.SpParam = 1;
				firstDataList.Add(equip);	
			}
			// When slot 4 or 5 is being changed, decorations already worn in either decoration
			// slot stay out of the main list.
			if((HeroToBattleFrame.ChangeEquipIndex == 4 || 
				HeroToBattleFrame.ChangeEquipIndex == 5) &&
				(HeroToBattleFrame.CurHero. decorationLeftId == equip.ViewEquip.id 
				|| HeroToBattleFrame.CurHero. decorationRightId == equip.ViewEquip.id))
			{
				continue;
			}
			lastDataList.Add(equip);
		}
		
		// Leftover gids get a placeholder item carrying only the gid and marked with SpParam 2,
		// unless they share the worn equip's upgrade tree.
		foreach(int equipGid in equipGidList)
		{
			if(GameLogicUtil.IsEquipBelongsToTheSameUpgradeTree(currentGid,equipGid))
			{
				continue;
			}
			UIGameItem uiItem = new UIGameItem(new PBViewEquip(){gid = equipGid},0);
			uiItem.SpParam = 2;
			firstDataList.Add(uiItem);
		}
		
		//更新建议装备
		for (int i=0;i<firstDataList.Count;i++) {
			// Each suggestion copies the SuggestItem template. Scale and position are reset after
			// reparenting, so UIGrid can lay the items out when repositionNow is processed.
			GameObject go = Instantiate(SuggestItem);
			go.SetActive(true);
			go.GetComponent<EquipChooseItem>().RefreshItem(firstDataList[i]);
			go.transform.parent = SuggestGrid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector2.zero;
		}
		SuggsetEquipText.SetActive(firstDataList.Count > 0);
		SuggestGrid.GetComponent<UIGrid>().repositionNow = true;
		ArrayList myArrayList = new ArrayList();
        // Items are paired into rows for the list. For example, 5 items give rows [0,1], [2,3] and
        // [4], and the last row holds a single item.
        for (int i = 0; i < lastDataList.Count; i+=2)
        {
            List<UIGameItem> itemList = new List<UIGameItem>();
            itemList.Add(lastDataList[i]);
            if (i + 1 < lastDataList.Count)
            {
                itemList.Add(lastDataList[i + 1]);
            }
            myArrayList.Add(itemList);
        }
        listPopulator.InitTableView(myArrayList, 0);
	}
	
	
	private void ClearAllTableContent()
	{
		ClearTableContent(WeaponGrid);	
	}
	
	
	
	private void ClearTableContent(GameObject Grid)
	{
		// GetComponentsInChildren also returns Grid's own Transform, which is why Grid is skipped
		// so that only its descendants are destroyed.
		Transform[] childTransorms = Grid.GetComponentsInChildren<Transform>();
		for (int i = 0; i < childTransorms.Length; i++) {
			if (childTransorms[i].gameObject == (Grid)) {
				continue;
			}
			Destroy (childTransorms [i].gameObject);
		}
		Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	
	public void ChooseEquip(UIGameItem item)
	{

	}
	
	//隐藏界面
	public void CloseUI()
	{
		// Deactivates this frame through the GUI frame manager; the second argument is passed as
		// false.
		LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EquipChooseFrame, false);
	}

	/// <summary>
	/// When an XData companion is present, its references overwrite the serialized fields before
	/// OnEnable and Start run.
	/// </summary>
	void Awake()
	{
		XDataEquipChooseFrameWrapper data = gameObject.GetComponent<XDataEquipChooseFrameWrapper>();
		if (data != null)
		{
			enabled = data.enabled;
			WeaponGrid = data.WeaponGrid;
			TemplateItem = data.TemplateItem;
			SuggestGrid = data.SuggestGrid;
			SuggestItem = data.SuggestItem;
			MyEquip = data.MyEquip;
			NoCurrentEquipText = data.NoCurrentEquipText;
			SuggsetEquipText = data.SuggsetEquipText;
		}
		
	}
}
