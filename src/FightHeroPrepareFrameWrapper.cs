/*
 * Drives a hero lineup screen with a filterable hero list, up to five chosen heroes shown as 3D
 * models on fixed roots, equipped rune slots with summed attributes, and a total power label.
 * InitUI rebuilds the carried list (CarryedHeros in the warrior data system) for the current
 * prepare mode, dropping bad ids, duplicates and heroes that mode does not allow, then places each
 * remaining hero through AddHeroToEmptyRoot. ModeIdArray records which hero id fills each root,
 * and cachedHeroModes keeps one model per hero id so choosing a hero again reuses its model. In
 * cross-server mode, three saved formations are swapped through CarryedHeros using the static
 * curCrossArenaArmyType, and the current lineup is saved before each switch. Each successful add
 * and each remove recomputes power, and abyss mode also caps how many new heroes may join.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using view;
using userconfigs;
using config;
using LittleEmpire2;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.InfiniteList;

public class FightHeroPrepareFrameWrapper : MonoBehaviour
{
	/// <summary>
	/// Receives the rows built by RefreshTable, one list of heroes per row.
	/// </summary>
	public InfiniteListPopulator listPopulator;
	public LotteryItem[] SelectedRunes;
	public UISprite[] AttIcons;
	public UILabel[] AttName;
	public UILabel[] AttDesc;
	public UIToggle ToggleAll;
	public UIToggle ToggleAtk;
	public UIToggle ToggleDef;
	public UIToggle ToggleAssist;
	public UILabel TotalPower;
	public UILabel HeroCount;
	public GameObject[] ModelRoots;
	public Camera Camera3D;
	public GameObject[] Locks;
	public GameObject[] Adds;
	public GameObject Indicator;
	public GameObject ShareBtn;
    public GameObject FormationGroup;
	
	/// <summary>
	/// Hero id on each of the five model roots, where 0 or a negative value means empty. ModelRoots
	/// is indexed by the same slot number, so it needs at least five entries.
	/// </summary>
	private long[] ModeIdArray = new long[5];
	/// <summary>
	/// Row width for the hero list. For example, 16 heroes give rows of 7, 7 and 2.
	/// </summary>
	private int itemPerLine = 7;
	/// <summary>
	/// Starts at -1 so the first RefreshTable call always builds the list. Later calls with the
	/// same type return at once and keep the list that is already shown.
	/// </summary>
	private int currentHeroType = -1;
	/// <summary>
	/// Maps a rune slot count to the user level taken from the first sorted level config with that
	/// count. Keys are 1-based slot numbers. The map is filled in InitUI and never cleared, so the
	/// ContainsKey guard there keeps repeat calls from adding duplicate keys.
	/// </summary>
	private Dictionary<int, int> runeOpenCountToLevelDic = new Dictionary<int, int>();
	/// <summary>
	/// One entry per hero id ever shown. Entries are never removed, and deselected models are only
	/// deactivated.
	/// </summary>
	private Dictionary<long, HeroModelData> cachedHeroModes = new Dictionary<long, HeroModelData>();
	
	/// <summary>
	/// Holds one hero's model and the root it belongs on. The model stays null until OnResReady
	/// runs, so ChangeToNewPos and HideYourselfIfYourAreOnIndex only record rootIndex and
	/// isNowActive while it is null, and OnResReady applies what they recorded.
	/// </summary>
	public class HeroModelData
	{
		public GameObject[] ModelRoots;
		public long viewId;
		public GameObject model;
		public int rootIndex;
		public bool isNowActive;
		
		public HeroModelData(long viewId, int index, GameObject[] roots)
		{
			this.viewId = viewId;
			this.ModelRoots = roots;
			this.rootIndex = index;
			this.isNowActive = true;
		}
		
		/// <summary>
		/// Moves a cached model to another root, resets its local position, shows it and fires the
		/// "idle" animator trigger.
		/// </summary>
		public void ChangeToNewPos(int index)
		{
			rootIndex = index;
			isNowActive = true;
			if(null != model) {
				model.transform.parent = ModelRoots[rootIndex].transform;
				model.transform.localPosition = Vector3.zero;
				model.SetActive(true);
				
				Animator animator = model.GetComponent<Animator>();
				animator.SetTrigger("idle");
			}
		}
		
		/// <summary>
		/// Acts only when this model sits on the given root. TryHideTargetIndexShowingModel calls
		/// it on every cached entry, so one call clears whichever hero sat on that root.
		/// </summary>
		public void HideYourselfIfYourAreOnIndex(int index)
		{
			if(rootIndex == index) {
				isNowActive = false;
				if(null != model) {
					model.SetActive(false);
				}
			}
		}
		
		/// <summary>
		/// Parents the loaded object to the current rootIndex, which may have changed since loading
		/// began. It then applies scale, the configured UI direction as a Y rotation, config
		/// effects and the HeroInfo layer. The final SetActive uses isNowActive, so a hero
		/// deselected before loading finished stays hidden.
		/// </summary>
		public void OnResReady(GameObject go)
		{
			this.model = go;
			go.transform.parent = ModelRoots[rootIndex].transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one * 250f;
			
			go.AddComponent<RenderQueueController>();
			
			PBWarriorItemConf conf = App.Game.ConfigureMgr.GetHeroConf(viewId);
			go.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			go.transform.rotation = Quaternion.Euler(0f, (float)conf.uiDirection, 0f);
			LogicObjFactory.SuitWarriorEffect(go, conf.effectDetailList);
			
			go.SetLayerRecursively(LayerMask.NameToLayer("HeroInfo"));
			model.SetActive(isNowActive);
		}
	}
	
	private void Start()
	{
	}
	
	/// <summary>
	/// Re-enables all four tab colliders, then disables the collider of the first checked toggle in
	/// the order Atk, Def, All, Assist, so the active tab cannot be clicked again. These map to
	/// hero types 1, 2, 0 and 3. If no toggle is checked, the table is left as it is.
	/// </summary>
	public void ToggleSwitchNotice()
	{
		RefershBoxColliders();
		
		if(ToggleAtk.value)
		{
			ToggleAtk.gameObject.GetComponent<BoxCollider>().enabled = false;
			RefreshTable(1);
		}
		else if(ToggleDef.value)
		{
			ToggleDef.gameObject.GetComponent<BoxCollider>().enabled = false;
			RefreshTable(2);
		}
		else if(ToggleAll.value)
		{
			ToggleAll.gameObject.GetComponent<BoxCollider>().enabled = false;
			RefreshTable(0);
		}
		else if(ToggleAssist.value)
		{
			ToggleAssist.gameObject.GetComponent<BoxCollider>().enabled = false;
			RefreshTable(3);
		}
	}
	
	public void OnRussiaShare(){
		GameLogicUtil.FacebookShare(PBActivityConf.PBActivityType.RUSSIAN_FESTIVAL);
	}
	
	/// <summary>
	/// Empties each of the five roots, which also removes those ids from CarryedHeros and hides
	/// their models. InitUI then rebuilds the roots from whatever CarryedHeros holds.
	/// </summary>
	private void Refresh()
	{
		for (int i = 0; i < 5; i++)
		{
			RemoveHeroByIndex(i);
		}
		InitUI();
	}
	
	// 保存阵型，处理编号为1的阵型 /////////////////////////////////////////////////////////////
	public void FormatFirst(){
		// SetLastCrossArenaHeros must run before curCrossArenaArmyType changes, because it writes
		// the current lineup into the formation of the old type. If the type changed first, the
		// lineup on screen would overwrite formation 1 before it is loaded.
		SetLastCrossArenaHeros();
		FightHeroPrepareFrame.curCrossArenaArmyType = 1;
		
		DataSysWarrior warriorData = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
		warriorData.CarryedHeros.Clear();
		warriorData.CarryedHeros.AddRange(warriorData.CrossArena1Heros);
		
		Refresh();
	}
	// 保存阵型，处理编号为2的阵型 /////////////////////////////////////////////////////////////
	public void FormatSec(){
		// Same steps as FormatFirst, but for formation 2.
		SetLastCrossArenaHeros();
		FightHeroPrepareFrame.curCrossArenaArmyType = 2;
		
		DataSysWarrior warriorData = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
		warriorData.CarryedHeros.Clear();
		warriorData.CarryedHeros.AddRange(warriorData.CrossArena2Heros);
		
		Refresh();
	}
	// 保存阵型，处理编号为3的阵型 /////////////////////////////////////////////////////////////
	public void FormatThird(){
		// Same steps as FormatFirst, but for formation 3.
		SetLastCrossArenaHeros();
		FightHeroPrepareFrame.curCrossArenaArmyType = 3;
		
		DataSysWarrior warriorData = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
		warriorData.CarryedHeros.Clear();
		warriorData.CarryedHeros.AddRange(warriorData.CrossArena3Heros);
		
		Refresh();
	}
	
	/////////////////// 保存英雄阵型到丰富用户数据
	void SetLastCrossArenaHeros(){
		// Copies CarryedHeros into the formation list matching curCrossArenaArmyType. Any other
		// type copies nothing, but all formations are still written to disk.
		DataSysWarrior warriorData = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
		if(FightHeroPrepareFrame.curCrossArenaArmyType == 1){
			warriorData.CrossArena1Heros.Clear();
			warriorData.CrossArena1Heros.AddRange(warriorData.CarryedHeros);
		}
		else if(FightHeroPrepareFrame.curCrossArenaArmyType == 2){
			warriorData.CrossArena2Heros.Clear();
			warriorData.CrossArena2Heros.AddRange(warriorData.CarryedHeros);
		}
		else if(FightHeroPrepareFrame.curCrossArenaArmyType == 3){
			warriorData.CrossArena3Heros.Clear();
			warriorData.CrossArena3Heros.AddRange(warriorData.CarryedHeros);
		}
		
		warriorData.SaveCrossArenaHerosToDisk();
	}
	
	
	// 是否是其他对阵保存的数据 true-其他阵型已包含 false-(没有或只包含本阵) //////////
	public static bool IsCrossArenaContains(long Id){
		// Type 1 checks lists 2 and 3, type 2 checks 1 and 3, and type 3 checks 1 and 2. Any other
		// type returns false. InitUI uses this to keep a hero out of more than one formation.
		bool isContains = false;
		DataSysWarrior warriorData = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
		
		if(FightHeroPrepareFrame.curCrossArenaArmyType == 1){
			if(warriorData.CrossArena2Heros.Contains(Id) || warriorData.CrossArena3Heros.Contains(Id)){
				isContains = true;
			}
		}
		else if(FightHeroPrepareFrame.curCrossArenaArmyType == 2){
			if(warriorData.CrossArena1Heros.Contains(Id) || warriorData.CrossArena3Heros.Contains(Id)){
				isContains = true;
			}
		}
		else if(FightHeroPrepareFrame.curCrossArenaArmyType == 3){
			if(warriorData.CrossArena1Heros.Contains(Id) || warriorData.CrossArena2Heros.Contains(Id)){
				isContains = true;
			}
		}
		
		return isContains;
	}
	
	public void InitUI()
	{
		DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		
		// The share button shows only when the global shareButton flag is on and the user has an
		// activity config of that activity type.
		if (ShareBtn != null)
		{
			ShareBtn.SetActive(false);
			if (App.Game.ConfigureMgr.Cfg.globalConf.shareButton)
			{
				PBActivityConf shareAct = dataUser.GetActivityConf((int)PBActivityConf.PBActivityType.RUSSIAN_FESTIVAL);
				if (shareAct != null)
				{
					ShareBtn.SetActive(true);
				}
			}
		}

		// In abyss mode the label shows changes already used against the instance's allowed count,
		// for example "2 / 5". Its parent object is hidden in every other mode.
		if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eAbyss)
		{
			HeroCount.gameObject.transform.parent.gameObject.SetActive(true);
			PBViewUserAbyssInstance abyssInstance = (PBViewUserAbyssInstance)FightHeroPrepareFrame.Instance.PrepareParam;
			HeroCount.text = abyssInstance.heroChangeCount.ToString() + " / " + App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceConfig(abyssInstance.instanceId).HeroChangeCount.ToString();
		}
		else
		{
			HeroCount.gameObject.transform.parent.gameObject.SetActive(false);
		}
		
		// Sorts the shared level config list in place, so the first config met for each runeCount
		// decides that slot's unlock level.
		App.Game.ConfigureMgr.Cfg.levelConf.Sort((new CompareChain<PBUserLevelConf>(false)).Add(item=>item.userLevel, false));
		foreach(PBUserLevelConf levelConf in App.Game.ConfigureMgr.Cfg.levelConf)
		{
			if(!runeOpenCountToLevelDic.ContainsKey(levelConf.runeCount) && levelConf.runeCount > 0)
			{
				runeOpenCountToLevelDic.Add(levelConf.runeCount, levelConf.userLevel);
			}
		}
		// Each key k drives Locks[k-1], so keys must lie between 1 and Locks.Length. A slot is
		// locked while the user level is below its recorded level.
		foreach(int lockAtIndex in runeOpenCountToLevelDic.Keys)
		{
			Locks[lockAtIndex-1].SetActive(dataUser.ViewUser.level < runeOpenCountToLevelDic[lockAtIndex]);
		}
		
		
		// Rune data is rebuilt here because RefreshSelectedRunes at the end of InitUI reads it.
		DataSysRune dataRune = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
		dataRune.ReBuildRuneQualityMap();
		dataRune.RefreshCarruedRuneByViewUser();
		
		DataSysWarrior dataWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		// Loads from disk only when the list is empty, so a lineup already in memory takes
		// precedence.
		if (dataWarrior.CarryedHeros.Count == 0)
		{
			dataWarrior.LoadCarryedHerosFormDisk();
		}
		
        // The formation group is visible only in cross-server mode. There, all three formations
        // are loaded from disk and the one for the current type replaces CarryedHeros.
        FormationGroup.SetActive(false);
		if(FightHeroPrepareFrame.viewMulServerPvpHeros){    // 多服跨服数据要特殊处理
			dataWarrior.LoadCrossArenaHerosFromDisk();
			if(FightHeroPrepareFrame.curCrossArenaArmyType == 1){
				dataWarrior.CarryedHeros.Clear();
				dataWarrior.CarryedHeros.AddRange(dataWarrior.CrossArena1Heros);
			}
			else if(FightHeroPrepareFrame.curCrossArenaArmyType == 2){
				dataWarrior.CarryedHeros.Clear();
				dataWarrior.CarryedHeros.AddRange(dataWarrior.CrossArena2Heros);
			}
			else if(FightHeroPrepareFrame.curCrossArenaArmyType == 3){
				dataWarrior.CarryedHeros.Clear();
				dataWarrior.CarryedHeros.AddRange(dataWarrior.CrossArena3Heros);
			}
            FormationGroup.SetActive(true);
		}
		
		// Non-positive ids never name a hero and are dropped before checking.
		dataWarrior.CarryedHeros.RemoveAll(e => e <= 0);
		
		// Removals are collected and applied after the loop, because the loop indexes
		// CarryedHeros. addIds catches repeats, for example [5, 5]: the second 5 goes to
		// removeIds, and List.Remove drops only the first match, leaving [5].
		List<long> removeIds = new List<long>();
		List<long> addIds = new List<long>();
		
		for (int i = 0; i < dataWarrior.CarryedHeros.Count; i++)
		{
			if (addIds.Contains(dataWarrior.CarryedHeros[i]))
			{
				removeIds.Add(dataWarrior.CarryedHeros[i]);
				continue;
			}
			
			// In cross-server mode the hero is looked up in crossViewHeroList instead, and that
			// result replaces the first lookup.
			PBViewHero viewHero = dataUser.ViewUser.heroes.Find(e => e.id == dataWarrior.CarryedHeros[i]);
			
			if(FightHeroPrepareFrame.viewMulServerPvpHeros){    // 多服跨服数据要特殊处理
				viewHero = DataSysBattleList.crossViewHeroList.Find(e => e.id == dataWarrior.CarryedHeros[i]);
			}
	
			// Each mode excludes heroes it cannot use, matched by gid while removal uses id.
			// Crusade and abyss drop dead heroes, chicken attack drops escorting heroes, city
			// defense drops busy helpers, and cross arena drops heroes in another formation. Help
			// defense drops heroes in the home army or busy helping. Chicken defence drops heroes
			// in the user's own escort or, when that does not match, in any escort item.
			if (viewHero != null)
			{
				if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrusade)
				{
					PBViewCrusade crusadeData = dataUser.ViewUser.crusade;
					if (crusadeData.deadHeros.Contains(viewHero.gid))
					{
						removeIds.Add(viewHero.id);
						continue;
					}
				}
				else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eAbyss)
				{
					PBViewUserAbyssInstance abyssInstance = (PBViewUserAbyssInstance)FightHeroPrepareFrame.Instance.PrepareParam;
					if(abyssInstance.deadHero.Contains(viewHero.gid))
					{
						removeIds.Add(viewHero.id);
						continue;
					}
				}
				else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eChickenAttack)
				{
					DataSysChickenRun chickenData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
					if(chickenData.EscortHeros.Contains(viewHero.gid))
					{
						removeIds.Add(viewHero.id);
						continue;
					}
				}
				else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCityDefense)
				{
					DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
					if(dataSysUser.ViewUser.busyHelpHeros.Contains(viewHero.gid))
					{
						removeIds.Add(viewHero.id);
						continue;
					}
				}
				else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrossArena ||
						FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eCrossArenaDef)
				{
					if (IsCrossArenaContains(viewHero.id))
					{
						removeIds.Add(viewHero.id);
						continue;
					}
				}
				else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eHelpDefense)
				{
					DataSysWarrior dataSysWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
					if(dataSysWarrior.HomeLayout.myArmyData.Contains(viewHero.gid))
					{
						removeIds.Add(viewHero.id);
						continue;
					}
					
					DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
					if(dataSysUser.ViewUser.busyHelpHeros.Contains(viewHero.gid))
					{
						removeIds.Add(viewHero.id);
						continue;
					}
				}
				else if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eChickenDefence)
				{
					DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
					if(dataSysUser.ViewUser.chickenRunEscort != null)
					{
						if((dataSysUser.ViewUser.chickenRunEscort.self != null) && dataSysUser.ViewUser.chickenRunEscort.self.heroIds.Contains(viewHero.gid))
						{
							 removeIds.Add(viewHero.id);
							 continue;
						}
						else if (dataSysUser.ViewUser.chickenRunEscort.items != null)
						{
							bool checkDumplicate = false;
							foreach(var item in dataSysUser.ViewUser.chickenRunEscort.items)
							{
								if(item.heroIds.Contains(viewHero.gid))
								{
									removeIds.Add(viewHero.id);
									checkDumplicate = true;
									break;
								}
							}
							
							if(checkDumplicate)
							{
								continue;
							}
						}
					}
				}
				// If all five roots are full, AddHeroToEmptyRoot returns false and the id still
				// stays in CarryedHeros. In abyss mode the call only refreshes the count label,
				// because addToCarryedHeros is false here.
				addIds.Add(viewHero.id);
				AddHeroToEmptyRoot(viewHero.id);
			}
			else
			{
				removeIds.Add(dataWarrior.CarryedHeros[i]);
			}
		}
		
		// Applies the collected removals once iteration over CarryedHeros is over.
		foreach(var id in removeIds)
		{
			dataWarrior.CarryedHeros.Remove(id);
		}
		// The runes refresh before the tab refresh. If the tab type is unchanged since the last
		// build, RefreshTable returns without rebuilding.
		RefreshSelectedRunes();
		ToggleSwitchNotice();
	}
	
	public void RefreshTable(int heroType)
	{
		// The same type as the list already built means nothing to redo.
		if(currentHeroType == heroType)
		{
			return;
		}
		currentHeroType = heroType;
		
		DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
	
		List<PBViewHero> viewHeroList = new List<PBViewHero>();

		// Single-server mode lists the user's own heroes, and cross-server mode lists
		// crossViewHeroList. Type 0 accepts every hero.
		if(! FightHeroPrepareFrame.viewMulServerPvpHeros){    // 说明是单服数据
			foreach (var item in dataUser.ViewUser.heroes)
			{
				if (heroType == 0 || item.GetConf().type == heroType)
				{
					viewHeroList.Add(item);
				}
			}
		}
		else{       //说明是跨服数据
			foreach (var item in DataSysBattleList.crossViewHeroList)
			{
				if (heroType == 0 || item.GetConf().type == heroType)
				{
					viewHeroList.Add(item);
				}
			}
		}
		
		// Heroes are ordered by level, then star, upgrade, config type and gid, with each later
		// key breaking ties left by the earlier ones.
		viewHeroList.Sort((
			new CompareChain<PBViewHero>(false))
			.Add(item=>item.level, true)
			.Add(item=>item.star, true)
			.Add(item=>item.upgrade, true)
			.Add(item=>item.GetConf().type, false)
			.Add(item=>item.gid, true)
		);
		
		// Slices the sorted heroes into rows of itemPerLine, and the last row holds the remainder.
		ArrayList list = new ArrayList();
		
		for(int i=0; i<viewHeroList.Count; i+= itemPerLine)
		{
			List<PBViewHero> tempList = new List<PBViewHero>();
			for(int j = i; j < viewHeroList.Count && j < i + itemPerLine; ++j)
			{
				tempList.Add(viewHeroList[j]);
			}
			list.Add(tempList);
		}
		
		listPopulator.InitTableView(list);
	}
	
	public void RefershBoxColliders()
	{
		// Each toggle's object must carry a BoxCollider, since the result of GetComponent is used
		// directly.
		ToggleAtk.gameObject.GetComponent<BoxCollider>().enabled = true;
		ToggleDef.gameObject.GetComponent<BoxCollider>().enabled = true;
		ToggleAll.gameObject.GetComponent<BoxCollider>().enabled = true;
		ToggleAssist.gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	private void OpenRuneChooseFrame(int index)
	{
		DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// index is the 0-based slot, so the lookup uses index+1. The lookup throws if no level
		// config has that rune count.
		int requireLevel=runeOpenCountToLevelDic[index+1];
		if(dataUser.ViewUser.level<requireLevel)
		{
			// The first slot uses a different toast text from the others, and both take
			// requireLevel+1 as the format argument.
			if(index == 0)
			{
				UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1425"),requireLevel+1),0 );
				
			}
			else
			{
				UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1426"),requireLevel+1),0 );
				
			}
			return;
		}

		App.Game.GUIFrameMgr.Active((int)GameFrameID.RuneChooseFrame);
	}
	
	private void RefreshSelectedRunes()
	{
		DataSysRune dataRune = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
		
		DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// The indicator shows only when the first slot is unlocked, no rune is equipped, and at
		// least one rune is active. Key 1 must exist in runeOpenCountToLevelDic.
		if (dataUser.ViewUser.level >= runeOpenCountToLevelDic[1] && dataRune.EquipedRune.Count == 0 && dataRune.ActivedRunesCount > 0)
		{
			Indicator.SetActive(true);
		}
		else
		{
			Indicator.SetActive(false);
		}
		
		// Equipped runes fill the first slots in order, so their count must not exceed
		// SelectedRunes.Length or Adds.Length.
		for(int i=0; i < dataRune.EquipedRune.Count; ++i)
		{
			SelectedRunes[i].RefreshItemByGid(dataRune.EquipedRune[i]);
			SelectedRunes[i].gameObject.SetActive(true);
			Adds[i].SetActive(false);
		}
		
		// The next emptySoltCount slots show an add marker unless locked, and a locked slot still
		// uses up one of that count. For example, 3 active and 1 equipped marks slots 1 and 2, and
		// later slots show nothing.
		int emptySoltCount = dataRune.ActivedRunesCount - dataRune.EquipedRune.Count;
		for(int i=dataRune.EquipedRune.Count; i < SelectedRunes.Length; ++i)
		{
			SelectedRunes[i].gameObject.SetActive(false);
			if(emptySoltCount > 0)
			{
				Adds[i].SetActive(!Locks[i].activeSelf);
				emptySoltCount--;
			}
			else
			{
				Adds[i].SetActive(false);
			}
		}

		// 处理统计技能数据
		Dictionary<PBAbilityType, int> runeAttrTempTable = new Dictionary<PBAbilityType, int>();
		// Sums each ability type over all equipped runes. values[i] pairs with ability[i], taken
		// from qualityConf at the rune's current quality.
		foreach (int runeId in dataRune.EquipedRune)
		{
			PBHeroRuneConf runeBaseData = App.Game.ConfigureMgr.GetRuneConf(runeId);
			int RuneQuality = dataRune.GetCurrentRuneQuality(runeId);
			for(int i=0; i<runeBaseData.ability.Count; i++)
			{
				PBAbilityType abType = runeBaseData.ability[i];
				int abValue = runeBaseData.qualityConf[RuneQuality].values[i];
				// 保存到Dinctionary中
				if(runeAttrTempTable.ContainsKey(abType)){
					runeAttrTempTable[abType] = runeAttrTempTable[abType] + abValue;
				}
				else{
					runeAttrTempTable.Add(abType, abValue);
				}
			}
		}
		
		// 显示统计技能属性
		int row = 0;
		// Fills one row per distinct ability type. Percentage types use integer division, so 1550
		// shows as "15%".
		foreach(var item in runeAttrTempTable.Keys){
			PBAttributeConf attrData = App.Game.ConfigureMgr.GetAttributeConf(item);
			AttName[row].text = MultilanguageMgr.GetMutiText(attrData.nameId);
			AttDesc[row].text = DataSysUser.IsAbilityTypePercentageShow(item)? 
				runeAttrTempTable[item]/100 + "%" :
				runeAttrTempTable[item].ToString();
			row++;
		}
		
		// Blanks the rows after the filled ones, up to index 4.
		for(int emptyRow = row; emptyRow < 5; ++emptyRow)
		{
			AttName[emptyRow].text = string.Empty;
			AttDesc[emptyRow].text = string.Empty;
		}
		ReCalculatePower();
	}
	
	private void ReCalculatePower()
	{
		DataSysWarrior dataWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// Starts from an empty army info and adds a hero group for each carried hero that can be
		// found. Missing heroes are skipped, so they add no power.
		LBE.Data.ArmyInfo info = GameLogicUtil.GetEmptyArmyInfoWithAllTechSegments();
		
		foreach (var id in dataWarrior.CarryedHeros)
		{
			PBViewHero viewHero = dataUser.ViewUser.heroes.Find(e => e.id == id);
			
			// 如果是多服跨服数据则要从其他的数据取
			if(FightHeroPrepareFrame.viewMulServerPvpHeros){
				// In cross-server mode GetCrossHero replaces the user-hero lookup.
				viewHero = DataSysBattleList.GetCrossHero(id);
			}
			
			if (viewHero != null)
			{
				var heroInfo = GameLogicUtil.CreateHeroInfo(viewHero, -1, -1);
				LBE.Ralrorex.PlaybackUtils.AddHeroGroup(info, heroInfo, viewHero.soldierLevel, true);
			}
		}
		// The label shows whatever PowerRankManager computes for the assembled army.
		TotalPower.text = (LBE.Ralrorex.PowerRankManager.Instance.Compute(info)).ToString();
	}
	
	/// <summary>
	/// 玩家点击战斗英雄列表时的回调
	/// </summary>
	/// <param name="viewHero"></param>
	private void ClickOnFightHero(PBViewHero viewHero)
	{
		// Clicking toggles the hero in or out of the lineup. Removal is ignored while a newbie
		// guide is active, and adding goes to the first empty root and plays the hero's sound.
		DataSysWarrior wariorSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		
		if (wariorSys.CarryedHeros.Contains(viewHero.id))
		{
			if(App.Game.NewbieGuideMgr.ActiveNewbieGuide == null)
			{
				wariorSys.CarryedHeros.Remove(viewHero.id);
				RemoveHeroFormRoot(viewHero.id);
			}
		}
		else
		{
			AddHeroToEmptyRoot(viewHero.id, true, viewHero.gid);
		}
	}
	
	/// <summary>
	/// With Add set, this appends heroId for a moment, counts carried heroes whose gid is not in
	/// fightingHero, then removes it again. It rejects when that count exceeds the changes left.
	/// For example, 5 allowed and 3 used leave 2, so 2 new heroes plus a new candidate gives 3 and
	/// a toast. Without Add it only updates the label.
	/// </summary>
	private bool RefreshAbyssHeroCount(long heroId, bool Add)
	{
		DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		DataSysWarrior dataWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		if (Add)
		{
			dataWarrior.CarryedHeros.Add(heroId);
		}
		
		PBViewUserAbyssInstance abyssInstance = (PBViewUserAbyssInstance)FightHeroPrepareFrame.Instance.PrepareParam;
		int availableToReplace = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceConfig(abyssInstance.instanceId).HeroChangeCount - abyssInstance.heroChangeCount;
		DataSysAbyss dataAbyssSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
		
		int changeAmount = 0;
		// 计算已经选择上阵的人
		foreach (var heroID in dataWarrior.CarryedHeros)
		{
			// Assumes every carried id exists in ViewUser.heroes, since the result of Find is
			// dereferenced directly.
			int gid = dataUser.ViewUser.heroes.Find(e => e.id == heroID).gid;
			if (!abyssInstance.fightingHero.Contains(gid))
			{
				changeAmount ++;
			}
		}
		if (Add)
		{
			dataWarrior.CarryedHeros.Remove(heroId);
			if (changeAmount > availableToReplace)
			{
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1888"),0);
				return false;
			}
		}
		
		// Shows used changes plus the new heroes now chosen, against the allowed total.
		HeroCount.text = ((abyssInstance.heroChangeCount + changeAmount).ToString() + " / " + App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceConfig(abyssInstance.instanceId).HeroChangeCount.ToString());
			
		return true;
	}
	
	/// <summary>
	/// Returns false, changing nothing, when all roots are full or the abyss check rejects. On
	/// success it records the slot, shows the model, tells list rows to refresh their selection
	/// marks, and recomputes power.
	/// </summary>
	private bool AddHeroToEmptyRoot(long heroId, bool addToCarryedHeros = false, int heroGid = 0)
	{
		int index = GetFirstEmptyHeroRootIndex();
		if (index == -1)
		{
			return false;
		}
		if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eAbyss)
		{
			// 英雄上阵判断
			if(! RefreshAbyssHeroCount(heroId, addToCarryedHeros && true))
			{
				return false;
			}
		}
		// Only a click adds the id to CarryedHeros, because InitUI passes ids that are already in
		// it.
		if (addToCarryedHeros)
		{
			DataSysWarrior dataWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
			dataWarrior.CarryedHeros.Add(heroId);
			
			GameLogicUtil.PlayHeroSound(heroGid,1,false);
		}
		ModeIdArray[index] = heroId;
		PutHeroToRoot(heroId, index);
		listPopulator.BroadcastMessage("RefreshSelectedMask", SendMessageOptions.DontRequireReceiver);
		ReCalculatePower();
		return true;
	}
	
	/// <summary>
	/// Acts only when the slot holds a hero, but power is recomputed either way.
	/// </summary>
	private void RemoveHeroByIndex(int index)
	{
		long heroId = ModeIdArray[index];
		if (heroId > 0)
		{
			ModeIdArray[index] = 0;
			TryHideTargetIndexShowingModel(index);
			
			DataSysWarrior dataWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
			dataWarrior.CarryedHeros.Remove(heroId);
			if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eAbyss)
			{
				RefreshAbyssHeroCount(heroId, false);
			}
			listPopulator.BroadcastMessage("RefreshSelectedMask", SendMessageOptions.DontRequireReceiver);
		}
		ReCalculatePower();
	}
	
	/// <summary>
	/// If the hero is on no root, CarryedHeros and the models are left unchanged.
	/// </summary>
	private void RemoveHeroFormRoot(long heroId)
	{
		int index = GetHeroIndexById(heroId);
		if (index >= 0)
		{
			DataSysWarrior dataWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
			dataWarrior.CarryedHeros.Remove(heroId);			
			ModeIdArray[index] = 0;
			TryHideTargetIndexShowingModel(index);
			if (FightHeroPrepareFrame.Instance.PrepareType == FightHeroPrepareFrame.EPrepareType.eAbyss)
			{
				RefreshAbyssHeroCount(heroId, false);
			}
			listPopulator.BroadcastMessage("RefreshSelectedMask", SendMessageOptions.DontRequireReceiver);
		}
		ReCalculatePower();
	}
	
	/// <summary>
	/// Hides whichever cached model sits on the given root.
	/// </summary>
	private void TryHideTargetIndexShowingModel(int index)
	{
		foreach(var dataModel in cachedHeroModes.Values)
		{
			dataModel.HideYourselfIfYourAreOnIndex(index);
		}
	}
	
	
	private void PutHeroToRoot(long heroId, int rootIndex)
	{
		if (rootIndex < 0)
		{
			Logger.LogCyan("hero full");
			return;
		}
		
		// Clears the root's current occupant before the new hero goes there.
		TryHideTargetIndexShowingModel(rootIndex);
		
		if(cachedHeroModes.ContainsKey(heroId))
		{
			cachedHeroModes[heroId].ChangeToNewPos(rootIndex);
		}
		else
		{
			HeroModelData heroModel = new HeroModelData(heroId, rootIndex, ModelRoots);
			// The entry is cached before the config check, so a hero with no config stays cached
			// without a model.
			cachedHeroModes.Add(heroId, heroModel);

			PBWarriorItemConf hero = App.Game.ConfigureMgr.GetHeroConf(heroId);
			if(hero == null)	return;
			
			// When the character object is ready, CharMaker's callback hands it to this hero's
			// OnResReady, which attaches it to the hero's current root.
			var charMaker = new LittleEmpire2.SkillPlayer.CharMaker(hero, true, false, (GameObject go, bool hasNormalMap) => {
				heroModel.OnResReady(go);
			});
			
			charMaker.Make();
		}
	}
	
	/// <summary>
	/// Returns the first slot with id 0 or below, or -1 when all five are taken.
	/// </summary>
	private int GetFirstEmptyHeroRootIndex()
	{
		for (int i = 0; i < ModeIdArray.Length; i++)
		{
			if (ModeIdArray[i] <= 0)
			{
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Returns -1 when the hero is on no root.
	/// </summary>
	private int GetHeroIndexById(long heroId)
	{
		for (int i = 0; i < ModeIdArray.Length; i++)
		{
			if (ModeIdArray[i] == heroId)
			{
				return i;
			}
		}
		return -1;
	}
	
	void ConfirmFight()
	{
		// Single-server mode needs at least one hero and saves the carried list to disk.
		// Cross-server mode first stores the current lineup into its formation, then needs all
		// three formations to be non-empty. Only when the check passes does the frame close and
		// the callback run.
		DataSysWarrior dataWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		if(! FightHeroPrepareFrame.viewMulServerPvpHeros){    // 如果不是多服则要保存到本地
			if (dataWarrior.CarryedHeros.Count == 0)
			{
				UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1385"), 0f);
				return;
			}
			dataWarrior.SaveCarryedHerosToDisk();
		}
		else{       // 否则要保存编组到丰富用户数据中
			
			SetLastCrossArenaHeros();
			//判断是否3个编组中有一组没有英雄的情况
			if(dataWarrior.CrossArena1Heros.Count == 0
				|| dataWarrior.CrossArena2Heros.Count == 0 
				|| dataWarrior.CrossArena3Heros.Count == 0)
			{
				UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1385"), 0f);
				return;
			}
		}
		
		
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FightHeroPrepare);
		FightHeroPrepareFrame.Instance.ExcuteCallBack();
	}
	
	private void CloseUI()
	{
		// Closes the frame without saving the lineup and clears the frame restore stack.
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FightHeroPrepare);
		App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
	}
	
	private void Awake()
	{
		// When a XDataFightHeroPrepareFrameWrapper sits on the same object, its references replace
		// the inspector ones. The list populator and rune items are fetched, or added when
		// missing, on the objects it names, and a null rune entry stays null in SelectedRunes.
		XDataFightHeroPrepareFrameWrapper xData = this.GetComponent<XDataFightHeroPrepareFrameWrapper>();
		if(xData != null)
		{
			this.enabled = xData.enabled;
			if(xData.listPopulator != null)
			{
				listPopulator = xData.listPopulator.gameObject.GetComponent<InfiniteListPopulator>();
				if(listPopulator == null) 
				{
					listPopulator = xData.listPopulator.gameObject.AddComponent<InfiniteListPopulator>();
				}
			}
			
			SelectedRunes = new LotteryItem[xData.SelectedRunes.Length];
			for(int i = 0; i < xData.SelectedRunes.Length; i++)
			{
				if(xData.SelectedRunes[i] != null)
				{
					SelectedRunes[i] = xData.SelectedRunes[i].gameObject.GetComponent<LotteryItem>();
					if(SelectedRunes[i] == null) 
					{
						SelectedRunes[i] = xData.SelectedRunes[i].gameObject.AddComponent<LotteryItem>();
					}
				}
			}
			
			AttIcons = xData.AttIcons;
			AttName = xData.AttName;
			AttDesc = xData.AttDesc;
			ToggleAtk = xData.ToggleAtk;
			ToggleDef = xData.ToggleDef;
			ToggleAll = xData.ToggleAll;
            ToggleAssist = xData.ToggleAssist;
			TotalPower = xData.TotalPower;
			HeroCount = xData.HeroCount;
			ModelRoots = xData.ModelRoots;
			Camera3D = xData.Camera3D;
			Locks = xData.Locks;
			Adds = xData.Adds;
			Indicator = xData.Indicator;
			ShareBtn = xData.ShareBtn;
            FormationGroup = xData.FormationGroup;
		}
	}
}
