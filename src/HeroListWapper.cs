/*
 * Builds the hero list. It filters the player's heroes by the selected tab's type, sorts them, and
 * packs them two per row into containers for an InfiniteListPopulator. When
 * HeroListFrame.viewMulServerPvpHeros is set, DataSysBattleList.crossViewHeroList is listed
 * instead, without souls. Otherwise soul fragments for heroes not yet owned are added as well.
 * Recruitable ones go ahead of the heroes, and the rest, when ShowSoul is true, follow a split
 * row. CurrentHeroType keeps the active filter for RefreshCurrentList, and cachedHeroDatas keeps
 * the built rows so RefreshDataItems can swap in fresh hero data. listPopulator is looked up in
 * OnEnable, which must happen before any list is built.
 */
using UnityEngine;
using LittleEmpire2.Base.InfiniteList;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using config;

public class HeroListWapper : MonoBehaviour {
	/// <summary>
	/// Positions of the tabs in DownTabs and UpTabs. GetHeroType maps each one to an EHeroType
	/// value.
	/// </summary>
	private enum TabIndex
	{
		All = 0,
		Wizard,
		Warrior,
		Healer,
	};

	/// <summary>
	/// Pairs a soul's owned count with its config so non-recruitable souls can be sorted by count.
	/// </summary>
	private class SoulTempSortData
	{
		public int Count;
		public PBSoulFragmentConf Conf;
	}

	public GameObject GridHero;
	public GameObject HeroItem;
	public UILabel title;
	public GameObject HeroExpHint;
	public UILabel HeroCount;

	/// <summary>
	/// When false, souls that can't be recruited yet are dropped. Recruitable ones are still listed
	/// outside eHeroExp mode.
	/// </summary>
	public bool ShowSoul = true;

	private InfiniteListPopulator listPopulator;

	/// <summary>
	/// InitHeroList treats 0 as no type filter.
	/// </summary>
	int CurrentHeroType = 0;

	public GameObject[] DownTabs;
	public GameObject[] UpTabs;
	/// <summary>
	/// Rows from the last InitHeroList. Their indexes match the populator's rows, which
	/// RefreshDataItems relies on.
	/// </summary>
	ArrayList cachedHeroDatas;

	void OnEnable() {
		listPopulator = gameObject.GetComponentInChildren<InfiniteListPopulator>();
	}

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Applies the open mode, resets to the All type and rebuilds the list with the All tab
	/// selected.
	/// </summary>
	private void InitHeroListUI()
	{
		// Only eHeroExp mode sets the title text. Other modes leave it as it was.
		if (HeroListFrame.eOpenModel == HeroListFrameOpenModel.eHeroExp)
		{
			title.text = MultilanguageMgr.GetMutiText("text_968");
			HeroExpHint.SetActive(true);
		}
		else
		{
			HeroExpHint.SetActive(false);
		}
		CurrentHeroType = GetHeroType(TabIndex.All);
		InitHeroList(CurrentHeroType);
		UpdateTabState((int)TabIndex.All);
	}

	private void SetShowSoul(bool show){
		ShowSoul = show;
	}

	private void RefreshCurrentList()
	{
		InitHeroList(CurrentHeroType);
	}

	private void RefreshDataItems()
	{
		if(cachedHeroDatas != null)
		{
			bool needRefresh = false;
			for(int i = 0; i < cachedHeroDatas.Count; ++i)
			{
				HeroListItemContainerData itemContainerData = (HeroListItemContainerData)cachedHeroDatas[i];
				foreach(HeroListItemData data in itemContainerData.Values)
				{
					if(data.DType == HeroListItemData.Type.Hero)
					{
						// needRefresh is never reset. Once a row holding a hero is found, that row
						// and every later row are refreshed.
						needRefresh = true;
						PBViewHero hero = (PBViewHero)data.Value;
						DataSysUser dataUser = App.Game.DataSysMgr.DataSysUser;
						// Matches by gid, not id, against the user's current hero list. If no
						// match is found, the old value is kept.
						PBViewHero newHeroData = dataUser.ViewUser.heroes.Find((PBViewHero e) => {
							return e.gid == hero.gid;
						});
						if(newHeroData != null)
						{
							data.Value = newHeroData;
						}
					}
				}
				if(needRefresh)
				{
					listPopulator.RefreshItem(itemContainerData, i);
				}
			}
		}
	}

	/// <summary>
	/// Returning 1 puts lhs later, so higher recruit state comes first, then higher quality.
	/// </summary>
	int DefaultSoulComparator(PBViewSoulFragment lhs, PBViewSoulFragment rhs)
	{
		int result;
		if (lhs.GetQuality() == rhs.GetQuality() &&
		    lhs.GetSoulRecruitState() == rhs.GetSoulRecruitState())
		{
			result = 0;
		}
		else
		{
			result = (lhs.GetSoulRecruitState() < rhs.GetSoulRecruitState() ||
			(lhs.GetSoulRecruitState() == rhs.GetSoulRecruitState() &&
			lhs.GetQuality() < rhs.GetQuality())) ?
				1 : -1;
		}
		return result;
	}

	
	private void InitHeroListCrossArena(int herotype)
	{

	}

	private void InitHeroList(int herotype)
	{
		if(!HeroListFrame.viewMulServerPvpHeros)
		{
			ArrayList contentList = new ArrayList();
			DataSysWarrior warriorDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
			Dictionary<long, PBViewHero> heroDictionary = warriorDataSys.GetHeroDic();
			// Counts all heroes, before the tab's type filter.
			HeroCount.text = heroDictionary.Count.ToString();
			List<PBViewHero> heroViewList = heroDictionary.Values.Where(
				hero => herotype == 0 || hero.GetConf().type == herotype
				).ToList();
			// Keys are applied in order: level, then upgrade, then star, then gid as the final
			// tie-break.
			heroViewList.Sort(
				new CompareChain<PBViewHero>(true)
					.Add((PBViewHero data) => { return data.level; }, false)
					.Add((PBViewHero data) => { return data.upgrade; }, false)
					.Add((PBViewHero data) => { return data.star; }, false)
					.Add((PBViewHero data) => { return data.gid; }, false)
				);
			List<HeroListItemData> heroDatas = new List<HeroListItemData>();
			heroViewList.ForEach(e => {
				heroDatas.Add(new HeroListItemData(HeroListItemData.Type.Hero, e));
			});
	
			var tempSoulDatas = new List<SoulTempSortData>();
			var soulDic = App.Game.ConfigureMgr.GetSoulDic();
			foreach (int soulGid in soulDic.Keys)
			{
				var soul = warriorDataSys.GetSoul(soulGid);
				var conf = soulDic[soulGid];
				var count = (soul == null) ? 0 : soul.count;
				// Skips a soul with no fragments owned whose getType is 0.
				if (count == 0 && conf.getType == 0)
				{
					continue;
				}
				var heroGID = conf.recruitHeroId;
				// The hero check uses the type-filtered list. An owned hero of another type is
				// missed here but then dropped by the type check below, so owned heroes never show
				// as souls.
				var hero = heroViewList.Find(h => h.gid == heroGID);
				if (hero != null)
				{
					continue;
				}
				if (herotype != 0)
				{
					var warriorConf = App.Game.ConfigureMgr.GetWarriorConf(conf.recruitHeroId);
					if (warriorConf.type != herotype)
					{
						continue;
					}
				}

				if (soul != null && soul.count >= conf.recruitCost && HeroListFrame.eOpenModel != HeroListFrameOpenModel.eHeroExp)
				{
					// Inserting at 0 puts recruitable souls before every hero, in reverse order of
					// the dictionary's iteration. eHeroExp mode never lists them here.
					heroDatas.Insert(0, new HeroListItemData(HeroListItemData.Type.Soul, conf));
				}
				else
				{
					if (ShowSoul)
					{
						var data = new SoulTempSortData();
						data.Conf = conf;
						data.Count = count;
						tempSoulDatas.Add(data);
					}
				}
			}

			// Pairs items into rows. Five items give rows [0,1], [2,3] and [4].
			for (int i = 0; i < heroDatas.Count; i += 2)
			{
				HeroListItemContainerData heroContainerData = new HeroListItemContainerData(HeroListItemContainerData.Type.Normal);
				for (int j = i; j < heroDatas.Count && j < i + 2; ++j)
				{
					heroContainerData.addValue(heroDatas[j]);
				}
				if (heroContainerData.Values.Count > 0)
				{
					contentList.Add(heroContainerData);
				}
			}

			// soul container
			if (ShowSoul)
			{
				if (tempSoulDatas.Count > 0)
				{
					// The split row separates hero rows from the soul rows below it.
					contentList.Add(new HeroListItemContainerData(HeroListItemContainerData.Type.Split));

					// Soul rows are ordered by owned count, then by gid.
					tempSoulDatas.Sort(
						new CompareChain<SoulTempSortData>(true)
						.Add((SoulTempSortData data) => { return data.Count; }, false)
						.Add((SoulTempSortData data) => { return data.Conf.gid; }, false)
						);
					
					for (int i = 0; i < tempSoulDatas.Count; i += 2)
					{
						HeroListItemContainerData soulContainerData = new HeroListItemContainerData(HeroListItemContainerData.Type.Normal);
						for (int j = i; j < tempSoulDatas.Count && j < i + 2; ++j)
						{
							var itemData = new HeroListItemData (HeroListItemData.Type.Soul, tempSoulDatas [j].Conf);
							soulContainerData.addValue (itemData);
						}
						if (soulContainerData.Values.Count > 0)
						{
							contentList.Add(soulContainerData);
						}
					}
				}
			}
			// Cached before InitTableView so refresh indexes line up with what the populator
			// shows.
			cachedHeroDatas = contentList;
			listPopulator.InitTableView(contentList);
		}
		else
		{
			ArrayList contentList = new ArrayList();
			DataSysWarrior warriorDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
			// Cross-server mode counts and lists only crossViewHeroList. Souls are not added.
			HeroCount.text = DataSysBattleList.crossViewHeroList.Count.ToString();
			List<PBViewHero> heroViewList = DataSysBattleList.crossViewHeroList.Where(
				hero => herotype == 0 || hero.GetConf().type == herotype
				).ToList();
			heroViewList.Sort(
				new CompareChain<PBViewHero>(true)
					.Add((PBViewHero data) => { return data.level; }, false)
					.Add((PBViewHero data) => { return data.upgrade; }, false)
					.Add((PBViewHero data) => { return data.star; }, false)
					.Add((PBViewHero data) => { return data.gid; }, false)
				);
			List<HeroListItemData> heroDatas = new List<HeroListItemData>();
			heroViewList.ForEach(e => {
				heroDatas.Add(new HeroListItemData(HeroListItemData.Type.Hero, e));
			});
			
			for (int i = 0; i < heroDatas.Count; i += 2)
			{
				HeroListItemContainerData heroContainerData = new HeroListItemContainerData(HeroListItemContainerData.Type.Normal);
				for (int j = i; j < heroDatas.Count && j < i + 2; ++j)
				{
					heroContainerData.addValue(heroDatas[j]);
				}
				if (heroContainerData.Values.Count > 0)
				{
					contentList.Add(heroContainerData);
				}
			}
			
			cachedHeroDatas = contentList;
			listPopulator.InitTableView(contentList);
		}
	}

	/// <summary>
	/// Rebuilds with eAll only when checked. CurrentHeroType and tab visuals are left unchanged.
	/// </summary>
	void ShowHeroGrid(bool isChecked)
	{
		if (isChecked)
		{
			InitHeroList((int)EHeroType.eAll);
		}
	}

	void RefreshHeroState()
	{
	}

	private void RefreshCurrentUsedItem(long heroId)
	{
		// Calls RefreshCurrentUsedItemCount with the id on every component under GridHero.
		GridHero.BroadcastMessage("RefreshCurrentUsedItemCount", heroId);
	}

	private void OnTabItemClick(int idx)
	{
		UpdateTabState(idx);
		// An index outside TabIndex falls through GetHeroType's switch and yields eAll.
		CurrentHeroType = GetHeroType((TabIndex)idx);
		InitHeroList(CurrentHeroType);
	}

	/// <summary>
	/// Shows all up tabs and hides all down tabs, then swaps the selected one. Each array is
	/// bounds-checked on its own, so an index past an array's end changes nothing in that array.
	/// </summary>
	private void UpdateTabState(int tab)
	{
		foreach(var g in UpTabs)
		{
			g.SetActive(true);
		}
		foreach(var g in DownTabs)
		{
			g.SetActive(false);
		}
		if(tab < DownTabs.Count())
		{
			DownTabs[tab].SetActive(true);
		}
		if(tab < UpTabs.Count())
		{
			UpTabs[tab].SetActive(false);
		}
	}

	private int GetHeroType(TabIndex idx)
	{
		var eHeroType = (int)EHeroType.eAll;
		switch(idx)
		{
		case TabIndex.All:
			eHeroType = (int)EHeroType.eAll;
			break;
		case TabIndex.Wizard:
			eHeroType = (int)EHeroType.eWizard;
			break;
		case TabIndex.Warrior:
			eHeroType = (int)EHeroType.eWarrior;
			break;
		case TabIndex.Healer:
			eHeroType = (int)EHeroType.eHealer;
			break;
		}
		return eHeroType;
	}

	/// <summary>
	/// If an XDataHeroListWapper component exists, its enabled state and references replace the
	/// serialized fields. ShowSoul keeps its own value.
	/// </summary>
	void Awake() {
		XDataHeroListWapper xData = GetComponent<XDataHeroListWapper>();
		if (xData != null) {
			enabled = xData.enabled;
			GridHero = xData.GridHero;
			HeroItem = xData.HeroItem;
			title = xData.title;
			HeroExpHint = xData.HeroExpHint;
			HeroCount = xData.HeroCount;
			DownTabs = xData.DownTabs;
			UpTabs = xData.UpTabs;
		}
	}
}
