/*
 * Shows one soldier slot with name, count, level and icon, and on tap sends a SoldierItemInfoMsg
 * describing that soldier. A SoldierId of zero or less marks an empty slot: InitCastleSoldier
 * blanks every widget and hides the level and count icons, and OnClick does nothing. Awake copies
 * the id and references from an XDataCastleSoldier before Init runs.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using view;

public class CastleSoldier : MonoBehaviour
{
	public int SoldierId;
	public GameObject NameLabel;
	public GameObject LevelLabel;
	public GameObject NumLabel;
	public GameObject Icon;
	public GameObject LvIcon;
	public GameObject NumIcon;

	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	private void InitCastleSoldier(int Id)
	{
		SoldierId = Id;

		if(Id > 0)
		{
			LvIcon.SetActive(true);
			NumIcon.SetActive(true);

			config.PBWarriorItemConf peopleConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(Id);

			UILabel Label = NameLabel.GetComponent<UILabel>();
			Label.text = LittleEmpire2.MultilanguageMgr.GetMutiText(peopleConf.nameId);

			DataSysWarrior dataWarrior = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

			Label = NumLabel.GetComponent<UILabel>();
			DataSysUser userDataSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			PBViewCrusade crusade = userDataSys.ViewUser.crusade;
			// While the crusade challenge frame is open and a crusade stage is in progress, the
			// count comes from the crusade's own soldier list instead of the army total.
			if (LittleEmpire2.App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CrusadeChallengeFrame) && crusade != null && crusade.currentStage != 0)
			{
				// The soldiers list is read as id, count pairs, so [101, 30, 102, 12] gives 12 for
				// id 102. If the id is absent, the label keeps its previous text.
				for (int i = 0; i < crusade.soldiers.Count; i += 2)
				{
					if (Id == crusade.soldiers[i])
					{
						Label.text = crusade.soldiers[i + 1].ToString();
						break;
					}
				}
			}
			else
				Label.text = dataWarrior.GetSoldierCount(Id).ToString();

			Label = LevelLabel.GetComponent<UILabel>();
			// Displays the production level plus one, so level 0 shows "Lv1".
			Label.text = "Lv" + (dataWarrior.GetSoldierProductLevel(Id) + 1); //等级

			UISprite Sprite = Icon.GetComponent<UISprite>();

			config.PBWarriorItemConf ItemConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(Id);

			Sprite.spriteName = ItemConf.icon;

		}
		else
		{
			LvIcon.SetActive(false);
			NumIcon.SetActive(false);

			UILabel Label = NameLabel.GetComponent<UILabel>();
			Label.text = string.Empty;
			
			DataSysWarrior dataWarrior = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
			Label = NumLabel.GetComponent<UILabel>();
			Label.text = string.Empty; 

			Label = LevelLabel.GetComponent<UILabel>();
			Label.text = string.Empty; //等级

			UISprite Sprite = Icon.GetComponent<UISprite>();
			Sprite.spriteName = string.Empty;
				
		}
	}


	void OnClick()
	{
		if(SoldierId > 0)
		{
			SoldierItemInfoMsg msg = new SoldierItemInfoMsg("SoldierItemInfoMsg");

			// The message reports the army total count, even when the label shows the crusade
			// count.
			SoldierRecruitmentInfo Info = new SoldierRecruitmentInfo();
			Info.Type = SoldierId;

			config.PBWarriorItemConf peopleConf = LittleEmpire2.App.Game.ConfigureMgr.GetWarriorConf(SoldierId);
			DataSysWarrior dataWarrior = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
			Info.CurrnetNum = dataWarrior.GetSoldierCount(SoldierId);

			Info.Level = dataWarrior.GetSoldierProductLevel(SoldierId);
			Info.Name = LittleEmpire2.MultilanguageMgr.GetMutiText(peopleConf.nameId);
		
			// Cost and time come from the barracks production config at the soldier's level; if
			// that is missing, the elf tree house config is tried. When both are missing, CostGold
			// and SpendTime keep their defaults.
			config.PBBuildingProductionConf soldierdataConf = LittleEmpire2.App.Game.ConfigureMgr.GetBuildingProductionConf((int)GlobalType.Barracks, Info.Level, SoldierId);
			if (soldierdataConf != null)
			{
				Info.CostGold = LittleEmpire2.App.Game.ConfigureMgr.GetCostGold(soldierdataConf);
				Info.SpendTime = soldierdataConf.useTime;
			}
			else
			{
				soldierdataConf = 
					LittleEmpire2.App.Game.ConfigureMgr.GetBuildingProductionConf(
						(int)GlobalType.ElfTreeHouse, 
					    Info.Level, SoldierId);
				if (soldierdataConf != null)
				{
					Info.CostGold = LittleEmpire2.App.Game.ConfigureMgr.GetCostGold(soldierdataConf);
					Info.SpendTime = soldierdataConf.useTime;
				}
			}

			msg.Info = Info;

			LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);

		}

	}

	void Awake()
	{
		XDataCastleSoldier xd = this.GetComponent<XDataCastleSoldier>();
		if (xd != null) {
			this.enabled = xd.enabled;
			SoldierId = xd.SoldierId;
			NameLabel = xd.NameLabel;
			LevelLabel = xd.LevelLabel;
			NumLabel = xd.NumLabel;
			Icon = xd.Icon;
			LvIcon = xd.LvIcon;
			NumIcon = xd.NumIcon;

		}
	}
}
