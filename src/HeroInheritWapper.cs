/*
 * A Unity panel for choosing a hero whose progress is passed to the hero shown first. InitHero
 * stores that hero's id in currentHeroID, shows its name, quality, level and icon, and clears the
 * preview. It then calls FillHeros to rebuild the grid of candidate heroes. Each candidate is
 * cloned from the HeroItem template and receives "InitHeroItem" with its id. InitInheritHero
 * previews a chosen candidate: it enables the confirm button, predicts the current hero's level
 * after taking the candidate's exp, and calls ShowRewards to list honor, skill item and sf totals
 * for the candidate.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using view;
using config;

public class HeroInheritWapper : MonoBehaviour {
	public GameObject Name;
	public GameObject NewHeroName;
	public UISprite OldQuality;
	public UISprite Quality;
	public GameObject OldLevel;
	public GameObject NewLevel;
	public GameObject ExpBar;
	public GameObject ExpLabel;
	public GameObject Grid;
	public GameObject HeroItem;
	public UILabel addLevel;
	public UILabel addExp;
	public GameObject pic;
	public GameObject newHerpPic;
	public GameObject NoTeacher;
	public UIButton ConfirmButton;
	public GameObject RewardRoot;
	public UILabel[] Rewards;

	/// <summary>
	/// Set only by InitHero. FillHeros leaves this hero out of the grid, InitInheritHero treats it
	/// as the receiver, and RefreshRewards rebuilds the panel for it.
	/// </summary>
	private long currentHeroID;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Hides the rewards, sets HeroInheritFrame.inheritID to 0 and reruns InitHero. That turns the
	/// confirm button off again and blanks the preview fields.
	/// </summary>
	private void RefreshRewards()
	{
		RewardRoot.SetActive(false);
		HeroInheritFrame.inheritID = 0;
		InitHero(currentHeroID);
	}

	// Update is called once per frame
	void Update () {
	
	}

	void ClearHeroChildren() {
		Transform[] childrenTransforms = Grid.GetComponentsInChildren<Transform>();
		foreach (var child in childrenTransforms) {
			// GetComponentsInChildren also returns Grid's own Transform and, if it sits under
			// Grid, the template. Both must survive, or the next AddHeroItem has nothing to clone.
			if (child.gameObject == Grid || child.gameObject == HeroItem) {
				continue;
			}
			// Destroy only takes effect later in the frame, so deactivating first hides the old
			// items at once.
			child.gameObject.SetActive(false);
			GameObject.Destroy(child.gameObject);
		}
		// Assumes Grid's parent carries a UIScrollView. The list scrolls back to its start for the
		// new items.
		Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		Quality.gameObject.SetActive(false);
	}

	void AddHeroItem(long itemID) {
		GameObject heroObject = Instantiate(HeroItem);
		heroObject.SetActive(true);
		// Setting parent keeps the world transform, so position and scale are reset afterwards to
		// sit the clone in grid space.
		heroObject.transform.parent = Grid.transform;
		heroObject.transform.localPosition = Vector3.zero;
		heroObject.transform.localScale = Vector3.one;
		heroObject.SendMessage("InitHeroItem", itemID);
		// Asks UIGrid to lay out all children again on its next update, not at once.
		Grid.GetComponent<UIGrid>().repositionNow = true;
	}

	/// <summary>
	/// Returning 1 puts lhs after rhs. Higher level goes first, then at equal level lower quality,
	/// then lower upgrade. Example: two heroes of level 10 with qualities 3 and 2 give 1 for (3,
	/// 2), so the quality-2 hero comes first.
	/// </summary>
	int DefaultComparator(PBViewHero lhs, PBViewHero rhs)
	{
		int result;
		if (lhs.GetQuality() == rhs.GetQuality() &&
		    lhs.upgrade == rhs.upgrade &&
		    lhs.level == rhs.level)
		{
			result = 0;
		}
		else
		{
			result = (
				lhs.level < rhs.level ||
				(
					(lhs.level == rhs.level) &&
					(
						lhs.GetQuality() > rhs.GetQuality() ||
						(
							lhs.GetQuality() == rhs.GetQuality() &&
							lhs.upgrade > rhs.upgrade
						)
					)
				)
			) ?
				1 : -1;
		}
		return result;
	}
	void FillHeros() {
		ClearHeroChildren();
		RewardRoot.SetActive(false);
		DataSysWarrior warriorDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		var heroDictionary = warriorDataSys.GetHeroDic();
		int heroCount = 0;
		
		var list = new System.Collections.Generic.List<PBViewHero>();
		foreach(var hero in heroDictionary.Values)
		{
			list.Add(hero);
		}
		list.Sort(DefaultComparator);

		foreach (var hero in list) {
			// Only heroes with level above 0, in Normal state, other than the current hero, become
			// candidates.
			if (currentHeroID != hero.id && hero.level > 0 && hero.heroState == (int)LBE.HeroState.Normal) {
				AddHeroItem(hero.id);
				++heroCount;
			}
		}

		// The NoTeacher hint appears only when no candidate was added.
		NoTeacher.SetActive(0 == heroCount);
		Grid.GetComponent<UIGrid>().ResetScrollAbility(9);
	}
	void InitHero(long heroID)
	{
		// InitHero must run before InitInheritHero, which reads currentHeroID to find the
		// receiving hero.
		ConfirmButton.isEnabled = false;
		currentHeroID = heroID;
		DataSysWarrior warriorDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		PBViewHero oldheroinfo = warriorDataSys.GetHero(heroID);

		PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(oldheroinfo.gid);
		Name.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText(warriorConf.nameId);
		UISprite qualitySprite = OldQuality;
		if(null != qualitySprite)
		{
			// Quality 1 to 3 map to white, green and blue, and 4 and 5 share purple. Any other
			// value keeps the sprite's previous name.
			switch(warriorConf.quality)
			{
			case 1:
				qualitySprite.spriteName = "panel_white";
				break;
			case 2:
				qualitySprite.spriteName = "panel_green";
				break;
			case 3:
				qualitySprite.spriteName = "panel_blue";
				break;
			case 4:
			case 5:
				qualitySprite.spriteName = "panel_purple";
				break;
			default:
				break;
			}
		}
		// The stored level is shown plus one, so level 0 reads "Lv.1".
		OldLevel.GetComponent<UILabel>().text = "Lv." + (oldheroinfo.level + 1);
		pic.GetComponent<UISprite>().spriteName = warriorConf.icon;
		NewLevel.GetComponent<UILabel>().text = string.Empty;
		NewHeroName.GetComponent<UILabel>().text = string.Empty;
		addLevel.text = string.Empty;
		addExp.text = string.Empty;
		FillHeros();
		Quality.gameObject.SetActive(false);
	}
	void InitInheritHero(long heroID)
	{
		ConfirmButton.isEnabled = true;
		DataSysWarrior warriorDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		PBViewHero oldheroinfo = warriorDataSys.GetHero(heroID);
		PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(oldheroinfo.gid);
		NewHeroName.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText(warriorConf.nameId);
		NewLevel.GetComponent<UILabel>().text = "Lv." + (oldheroinfo.level + 1);
		UISprite qualitySprite = Quality;
		if(null != qualitySprite)
		{
			switch(warriorConf.quality)
			{
			case 1:
				qualitySprite.spriteName = "panel_white";
				break;
			case 2:
				qualitySprite.spriteName = "panel_green";
				break;
			case 3:
				qualitySprite.spriteName = "panel_blue";
				break;
			case 4:
			case 5:
				qualitySprite.spriteName = "panel_purple";
				break;
			default:
				break;
			}
		}
		newHerpPic.GetComponent<UISprite>().spriteName = warriorConf.icon;
		Quality.gameObject.SetActive(true);
		PBHeroLevelConf thisLevelLevelInfo = App.Game.ConfigureMgr.GetHeroLevelConf(oldheroinfo.level);
		
		// Total exp of the chosen hero: its level's table xp scaled by expFactor, plus its current
		// xp. Example: expFactor 2, table xp 100 and xp 30 give 230.
		int thisLevelExp = warriorConf.expFactor * thisLevelLevelInfo.xp + oldheroinfo.xp;
		PBViewHero newhero = warriorDataSys.GetHero(currentHeroID);
		int newherothislevelxp = 0;
		
		PBWarriorItemConf newWarriorConf = App.Game.ConfigureMgr.GetWarriorConf(newhero.gid);
		
		// Uses the table entry for its own level, like the hero passed in; when there is none,
		// only its current xp is counted.
		PBHeroLevelConf temp = App.Game.ConfigureMgr.GetHeroLevelConf(newhero.level);
		if (temp == null)
			newherothislevelxp = newhero.xp;
		else
			newherothislevelxp = newWarriorConf.expFactor * temp.xp + newhero.xp;
		//计算原武将当前等级的exp加上被继承武将当前等级的exp
		int wholeexp = thisLevelExp + newherothislevelxp;
		// Raises the level while a next-level entry exists and its scaled threshold fits in
		// wholeexp. Example: expFactor 2, wholeexp 330 and next thresholds 150 then 200 give 300 ≤
		// 330, so one step up, then 400 > 330 stops. The gain is 1.
		int level = newhero.level;
		while (App.Game.ConfigureMgr.GetHeroLevelConf(level + 1) != null &&
		       newWarriorConf.expFactor * (App.Game.ConfigureMgr.GetHeroLevelConf(level + 1).xp) <= wholeexp) {
			Logger.Log((level + 1) + " " + newWarriorConf.expFactor * (App.Game.ConfigureMgr.GetHeroLevelConf(level + 1).xp) + " " + wholeexp);
			++level;
		}
		
		int newherolevel = level - newhero.level;
		// [00ff00] is an NGUI color tag, so the gain shows in green after the current level.
		addLevel.text = "Lv." + (newhero.level + 1) + "+[00ff00]" + newherolevel;
		// Shows the receiver's xp plus only the chosen hero's exp total, not wholeexp.
		addExp.text = "Exp:" + (newhero.xp) + "+[00ff00]" + thisLevelExp;	
		ShowRewards(oldheroinfo);
	}
	/// <summary>
	/// Totals are for the chosen hero, not the receiver.
	/// </summary>
	void ShowRewards(PBViewHero hero)
	{
		RewardRoot.SetActive(true);
		int honor = 0;
		int heroexp = 0;
		int sfcount = 0;
		// Adds each upgrade step's own cost, the one at that step's index. For example, upgrade 3
		// gives the costs at 0, 1 and 2.
		for (int i = 0; i < hero.upgrade; ++i)
		{
			var heroconf = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
			honor += heroconf.GetEvolveCostHonor(i);
			sfcount += heroconf.GetSfUpCount(i);
		}
		heroexp += GetSkillItemCost(hero.skill1Gid, hero.skill1Level);
		heroexp += GetSkillItemCost(hero.skill2Gid, hero.skill2Level);
		heroexp += GetSkillItemCost(hero.skill3Gid, hero.skill3Level);
		heroexp += GetSkillItemCost(hero.skill4Gid, hero.skill4Level);

		// Rewards needs at least three labels: honor, skill items, then sf count.
		Rewards[0].text = honor.ToString();
		Rewards[1].text = heroexp.ToString();
		Rewards[2].text = sfcount.ToString();
	}

	/// <summary>
	/// Sums the first `level` entries of the skill's cost table, so level 0 gives 0. Example: level
	/// 3 with counts 1, 2, 4, … gives 7.
	/// </summary>
	int GetSkillItemCost(int skillGid, int level)
	{
		int itemCount = 0;
		var skillConf = App.Game.ConfigureMgr.GetSkillConf(skillGid);
		var skillCostConf = App.Game.ConfigureMgr.GetSkillLevelCostConf(skillConf.costId);
		for (int i = 0; i < level; ++i)
		{
			itemCount += skillCostConf.costItemCount[i];
		}
		return itemCount;
	}

	/// <summary>
	/// When an XDataHeroListWapper-style XDataHeroInheritWapper component is present, its enabled
	/// state and references replace the serialized fields. Otherwise the fields stay as assigned.
	/// </summary>
	void Awake() {
		XDataHeroInheritWapper xData = GetComponent<XDataHeroInheritWapper>();
		if (xData != null) {
			enabled = xData.enabled;
			Name = xData.Name;
			NewHeroName = xData.NewHeroName;
			OldQuality = xData.OldQuality;
			Quality = xData.Quality;
			OldLevel = xData.OldLevel;
			NewLevel = xData.NewLevel;
			ExpBar = xData.ExpBar;
			ExpLabel = xData.ExpLabel;
			Grid = xData.Grid;
			HeroItem = xData.HeroItem;
			addLevel = xData.addLevel;
			addExp = xData.addExp;
			pic = xData.pic;
			newHerpPic = xData.newHerpPic;
			NoTeacher = xData.NoTeacher;
			ConfirmButton = xData.ConfirmButton;
			RewardRoot = xData.RewardRoot;
			Rewards = xData.Rewards;
		}
	}
}
