/*
 * Shows one warrior or hero entry for a battle, with its localized name and a count. InitItemID
 * takes a warrior config gid, while InitHeroID resolves an owned hero by id and flags the row as a
 * hero. RefreshNum then reads that hero's carried count from BattleMainFrame.CarryedHeros.
 */
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using view;

public class BattleSoldierItem : MonoBehaviour
{
	private bool isHero;

	private long ID;

	private int GID;

	public GameObject nameLabel;

	public GameObject Num;

	public GameObject textureUI;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void InitItemID(int gid)
	{
		this.isHero = false;
		this.GID = gid;
		PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(this.GID);
		this.nameLabel.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText(warriorConf.nameId);
	}

	private void InitHeroID(long id)
	{
		this.isHero = true;
		this.ID = id;
		DataSysWarrior dataSysWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
		PBViewHero hero = dataSysWarrior.GetHero(this.ID);
		this.GID = hero.gid;
		// The hero's name config is looked up by the instance id, not by the gid read just above.
		PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetHeroConf(this.ID);
		this.nameLabel.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText(heroConf.nameId);
		this.Num.GetComponent<UILabel>().text = "1";
	}

	private void RefreshNum()
	{
		UILabel numUILabel = this.Num.GetComponent<UILabel>();
		// Only hero rows that appear in CarryedHeros are updated; otherwise the label keeps its
		// old text.
		if (this.isHero && BattleMainFrame.CarryedHeros.ContainsKey(this.ID))
		{
			numUILabel.text = BattleMainFrame.CarryedHeros[this.ID].ToString();
		}
	}
}
