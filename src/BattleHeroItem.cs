/*
 * Draws one hero slot of a battle lineup from a BattleHeroInfo and turns clicks on it into GUI
 * messages or a toast. InitBattleHeroItem first draws the hero's portrait, frames, quality and
 * stars. In crusade mode only, it then shows either a dead mask or HP and energy bars taken from
 * the user's crusade view. The empty, locked and group flags are checked afterwards in that order,
 * so each can overwrite sprites set earlier. Awake takes every widget reference from a sibling
 * XData component when one exists.
 */
using UnityEngine;
using LittleEmpire2;
using System;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using view;

public class BattleHeroItem : MonoBehaviour {

	public BattleHeroInfo Info;
	public UISprite HeadIcon;
	public UISprite LevelIcon;
	public UISprite BackIcon;
	public UISprite SelIcon;
	
	public UISprite Back2Icon;
	
	public GameObject DeadMask;
	public GameObject AddIconObj;
	
	public ProgressBarView hpProgress;
	public ProgressBarView energyProgress;

	public GameObject Indicator;
	
	public UISprite Quility;
	public UISprite Star;

	private bool Anim;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private void InitBattleHeroItem(BattleHeroInfo In){
		Info = In;
		Quility.gameObject.SetActive(false);
		if(In.Hero != null){
			config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(In.Hero.gid);
			HeadIcon.spriteName = warriorConf.icon;
			LevelIcon.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(In.Hero.upgrade);
			Back2Icon.spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(In.Hero.upgrade);
			Quility.gameObject.SetActive(true);
			Quility.spriteName = UIUtils.GetFrameDecorationByHeroGrade(In.Hero.upgrade);
			Star.spriteName = UIUtils.GetStarSpriteByHeroStar(In.Hero.star);
			// Outside crusade mode the mask and both bars are hidden; inside it, a hero listed in
			// the crusade's deadHeros gets the mask and no bars.
			if(HeroToBattleFrame.isOpenInCrusade)
			{
				DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				view.PBViewCrusade crusade = user.ViewUser.crusade;
				if (crusade.deadHeros.Contains(In.Hero.gid))
				{
					DeadMask.SetActive(true);
					hpProgress.gameObject.SetActive(false);
					energyProgress.gameObject.SetActive(false);
				}
				else 
				{
					DeadMask.SetActive(false);
					hpProgress.gameObject.SetActive(true);
					energyProgress.gameObject.SetActive(true);
					
					// A living hero with no crusade entry is drawn at full HP and zero energy.
					// Otherwise hpRate is divided by the maximum HP from HeroToBattleFrameWrapper,
					// and both ratios are capped at 1, so a ratio of 1.5 draws as a full bar.
					view.PBViewCrusade.PBHero PBHero = CrusadeFrame.GetInCrusadeHero(In.Hero.gid);
					if (PBHero != null) 
					{
						int hpMax = HeroToBattleFrameWrapper.GetHeroHp(In.Hero);
						float hpRate = PBHero.hpRate / hpMax;
						hpProgress.SetProgress(hpRate > 1 ? 1 : hpRate, 0);
						energyProgress.SetProgress(PBHero.energyRate > 1 ? 1 : PBHero.energyRate, 0);
					}
					else 
					{
						hpProgress.SetProgress(1, 0);
						energyProgress.SetProgress(0, 0);
					}
				}
			}
			else 
			{
				DeadMask.SetActive(false);
				hpProgress.gameObject.SetActive(false);
				energyProgress.gameObject.SetActive(false);
			}
		}
		// Locked and group slots keep the portrait visible and put a fixed icon on it below.
		HeadIcon.gameObject.SetActive(! In.IsEmpty);
		if(In.IsEmpty){
			LevelIcon.spriteName = string.Empty;
			Back2Icon.spriteName = string.Empty;
			BackIcon.spriteName = "panel_changtaikuang";

			DeadMask.SetActive(false);
			hpProgress.gameObject.SetActive(false);
			energyProgress.gameObject.SetActive(false);
		}
		if(In.IsLocked){
			HeadIcon.spriteName = "icon_lock";
			LevelIcon.spriteName = string.Empty;
			BackIcon.spriteName = "panel_huikuang";
			Back2Icon.spriteName = string.Empty;
			
			DeadMask.SetActive(false);
			hpProgress.gameObject.SetActive(false);
			energyProgress.gameObject.SetActive(false);
		}
		if(In.IsGroup){
			HeadIcon.spriteName = "H_005_icon_03";

			LevelIcon.spriteName = string.Empty;
			BackIcon.spriteName = string.Empty;

			DeadMask.SetActive(false);
			hpProgress.gameObject.SetActive(false);
			energyProgress.gameObject.SetActive(false);
		}
		// The selection frame and indicator are set from their own flags, whatever the other flags
		// say.
		if(In.IsSelected){
			SelIcon.spriteName = "panel_pitch_on";
		}
		else {
			SelIcon.spriteName = string.Empty;
		}
		if(In.IsIndicator){
			Indicator.SetActive(true);
		} else {
			Indicator.SetActive(false);
		}
	}
	
	/// <summary>
	/// A slot with a hero always sends BattleHeroItemMsg. The empty and locked actions run only
	/// while HeroToBattleFrame.Instance.ViewOthersHeros is false, and a slot with both flags set
	/// gets both.
	/// </summary>
	void OnClick()
	{
		if(Info.Hero != null){
			BattleHeroItemMsg itemClickMsg = new BattleHeroItemMsg("BattleHeroItemMsg");
			itemClickMsg.Info = Info.Hero;
			
			App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(itemClickMsg);
		}
		if(!HeroToBattleFrame.Instance.ViewOthersHeros)
		{
			if(Info.IsEmpty){
				ActiveHeroMsg activeMsg = new ActiveHeroMsg("ActiveHeroMsg");
				activeMsg.HeroPos = Info.HeroPos;
				
				App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(activeMsg);
			}
			if(Info.IsLocked){
				String title = MultilanguageMgr.GetMutiText("text_424");
				// The text's {0} placeholder gets NeedUserLevel plus one, so NeedUserLevel 9 shows
				// 10.
				title = title.Replace("{0}", (Info.NeedUserLevel+1).ToString());
				UICommon.ShowToast(title);
			}
		}
	}
	
	void Awake () {
		XDataBattleHeroItem xDataComponent = this.GetComponent<XDataBattleHeroItem>();
		if(xDataComponent != null)
		{
			this.enabled = xDataComponent.enabled;
			HeadIcon = xDataComponent.HeadIcon;
			LevelIcon = xDataComponent.LevelIcon;
			BackIcon = xDataComponent.BackIcon;
			SelIcon = xDataComponent.SelIcon;
			Back2Icon = xDataComponent.Back2Icon;
			
			DeadMask = xDataComponent.DeadMask;

			AddIconObj = xDataComponent.AddIconObj;

			// The bars are fetched as ProgressBarView from the objects the data component points
			// to, and one is added when missing so that later SetProgress calls have a target.
			if (xDataComponent.hpProgress != null) 
			{
				hpProgress = xDataComponent.hpProgress.gameObject.GetComponent<ProgressBarView>();
				if (hpProgress == null) 
					hpProgress = xDataComponent.hpProgress.gameObject.AddComponent<ProgressBarView>();
			}

			if (xDataComponent.energyProgress != null) 
			{
				energyProgress = xDataComponent.energyProgress.gameObject.GetComponent<ProgressBarView>();
				if (energyProgress == null) 
					energyProgress = xDataComponent.energyProgress.gameObject.AddComponent<ProgressBarView>();
			}

			Indicator = xDataComponent.Indicator;

			Quility = xDataComponent.Quility;
			Star = xDataComponent.Star;
		}
	}
}
