/*
 * Builds a scrollable list of hero soul fragments, four per row. Awake copies its scene references
 * from an XDataHeroSoulListWapper on the same object. InitImprintList, called through
 * InitHeroListUI or after a delay from RefreshCurrentList, gathers the owned fragments plus
 * zero-count placeholders. It sorts them with DefaultSoulComparator and passes rows of ids to the
 * populator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using System;
using config;
using view;
using LittleEmpire2.Base.InfiniteList;

public class HeroSoulListWapper : MonoBehaviour
{
	public GameObject GridImprint;
	public GameObject ImprintItem;
	public GameObject NoSouls;
	public UILabel HeroCount;

	public InfiniteListPopulator populator;

	// Use this for initialization
	void Start ()
	{
	}

	void Update ()
	{
	}

	private void InitHeroListUI ()
	{
		InitImprintList ();
	}

	//This method can refresh the current hero list while this parent widget return from detail page.
	private void RefreshCurrentList ()
	{
		//Since the hero list sorting is depend on hp damage state, we refresh the list later.
		Invoke ("InitImprintList", 0.2f);		
	}


	/// <summary>
	/// Sorts heroes in descending order. Returning 1 when lhs ranks lower puts it after rhs, so a
	/// higher state comes first, then quality, upgrade and level. For example, with equal states
	/// and qualities 3 and 5 it returns 1, so the quality 5 hero goes first.
	/// </summary>
	private int DefaultComparator (PBViewHero lhs, PBViewHero rhs)
	{
		if ((lhs.heroState == rhs.heroState) &&
		    (lhs.GetQuality () == rhs.GetQuality ()) &&
		    (lhs.upgrade == rhs.upgrade) &&
		    (lhs.level == rhs.level)) {
			return 0;
		}

		if ((lhs.heroState < rhs.heroState) ||
		    ((lhs.heroState == rhs.heroState) && (lhs.GetQuality () < rhs.GetQuality ())) ||
		    ((lhs.heroState == rhs.heroState) && (lhs.GetQuality () == rhs.GetQuality ()) && (lhs.upgrade < rhs.upgrade)) ||
		    ((lhs.heroState == rhs.heroState) && (lhs.GetQuality () == rhs.GetQuality ()) && (lhs.upgrade == rhs.upgrade) && (lhs.level < rhs.level))) {
			return 1;
		} else {
			return -1;
		}
	}

	/// <summary>
	/// Uses the same descending scheme for fragments, keyed on recruit state, then quality, then
	/// count.
	/// </summary>
	private int DefaultSoulComparator (PBViewSoulFragment lhs, PBViewSoulFragment rhs)
	{

		if ((lhs.GetQuality () == rhs.GetQuality ()) && (lhs.GetSoulRecruitState () == rhs.GetSoulRecruitState ()) && (lhs.count == rhs.count)) {
			return 0;
		}

		if ((lhs.GetSoulRecruitState () < rhs.GetSoulRecruitState ()) ||
		    ((lhs.GetSoulRecruitState () == rhs.GetSoulRecruitState ()) && (lhs.GetQuality () < rhs.GetQuality ())) ||
		    ((lhs.GetSoulRecruitState () == rhs.GetSoulRecruitState ()) && (lhs.GetQuality () == rhs.GetQuality ()) && (lhs.count < rhs.count))) {
			return 1;
		} else {
			return -1;
		}
	}
	
	void InitImprintList ()
	{
		NoSouls.SetActive (false);
		DataSysWarrior hero_sys = App.Game.DataSysMgr.GetDataSys (DataSysID.DS_WARRIOR) as DataSysWarrior;
		Dictionary<int, PBViewSoulFragment> imprintDic = hero_sys.GetSoulDic ();
		
		List<int> soulIds = new List<int> ();
		List<PBViewSoulFragment> ImprintModels = new List<PBViewSoulFragment> ();
		
		// Fragments with no soul config entry are dropped, and the kept ids let the next loop skip
		// souls the player already holds.
		foreach (view.PBViewSoulFragment heroclone in imprintDic.Values) {
			if (App.Game.ConfigureMgr.GetSoulConf (heroclone.gid) != null) {
				ImprintModels.Add (heroclone);
				soulIds.Add (heroclone.gid);
			}
			
		}
		
		Dictionary<int, PBSoulFragmentConf> soulConf = App.Game.ConfigureMgr.GetSoulDic ();
		// Adds a zero-count placeholder for each configured soul with showType 0 that the player
		// does not hold, so unowned souls still appear.
		foreach (int id in soulConf.Keys) {
			if (soulConf [id].showType != 0) {
				continue;
			} else if (!soulIds.Contains (id)) {
				PBViewSoulFragment model = new PBViewSoulFragment ();
				model.gid = id;
				model.count = 0;
				ImprintModels.Add (model);
			}
		}
		
		ImprintModels.Sort (new Comparison<PBViewSoulFragment> (DefaultSoulComparator));		
		ArrayList list = new ArrayList ();
		
		var user = App.Game.DataSysMgr.GetDataSys (DataSysID.DS_USER) as DataSysUser;
		// Below level 9 the outer loop runs only once, so just the first row of up to four ids is
		// shown.
		if (user.ViewUser.level < 9) {
			for (int i = 0; i < 4; i += 4) {
				List<int> tempList = new List<int> ();
				for (int j = i; j < ImprintModels.Count && j < i + 4; ++j) {
					tempList.Add (ImprintModels [j].gid);
				}
				
				if (tempList.Count > 0) {
					list.Add (tempList);
				}
			}
		} else {
			// Splits the sorted ids into rows of four; for example, 10 fragments give rows of 4, 4
			// and 2.
			for (int i = 0; i < ImprintModels.Count; i += 4) {
				List<int> tempList = new List<int> ();
				for (int j = i; j < ImprintModels.Count && j < i + 4; ++j) {
					tempList.Add (ImprintModels [j].gid);
				}
				
				if (tempList.Count > 0) {
					list.Add (tempList);
				}
			}

		}

		populator.InitTableView (list, 0);
		// The empty-state object is hidden at the start and shown again only when neither
		// fragments nor placeholders exist.
		if (ImprintModels.Count == 0) {
			NoSouls.SetActive (true);
		}
	}

	void Awake ()
	{
		// Field values come from the companion component, and the populator is fetched from, or
		// added to, the object holding the stored populator.
		var xdata = GetComponent<XDataHeroSoulListWapper> ();
		if (xdata != null) {
			this.enabled = xdata.enabled;
			this.GridImprint = xdata.GridImprint;
			this.ImprintItem = xdata.ImprintItem;
			this.NoSouls = xdata.NoSouls;
			this.HeroCount = xdata.HeroCount;
			if (xdata.populator != null) {
				this.populator = xdata.populator.gameObject.GetComponent<InfiniteListPopulator> ();
				if (this.populator == null) {
					this.populator = xdata.populator.gameObject.AddComponent<InfiniteListPopulator> ();
				}
			}
		}
	

	}

}
