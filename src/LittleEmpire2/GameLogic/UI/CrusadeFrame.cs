/*
 * Drives the crusade screen and keeps static caches of the heroes that have already fought in the
 * current crusade. The constructor stores itself in the static Instance, which the crusade result
 * frame uses to call back into this frame. Active refreshes the view, hides the main UI frame and
 * closes the diamond purchase frame if it is active. RebuildCrusadeInvolvedHeroData refills three
 * static dictionaries keyed by hero gid from the user's crusade data, and GetInCrusadeHero reads
 * the first of them, returning null for any gid it does not hold.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class CrusadeFrame : GUIFrame
    {
        public CrusadeFrame(int id)
            : base(id)
        {
			Instance = this;
			needBlurScene = false;
			haveShowAnimation = false;
			isModal = false;
        }

		public static CrusadeFrame Instance=null;

		/// <summary>
		/// All three dictionaries share the same gid keys and are cleared and filled together; the
		/// hero entry holds rates, while the other two hold the raw hp and energy numbers.
		/// </summary>
		public static Dictionary<int,view.PBViewCrusade.PBHero> InvolvedHeroDic = new Dictionary<int,view.PBViewCrusade.PBHero>();
		public static Dictionary<int,int> InvolvedHeroHpDic = new Dictionary<int,int>();
		public static Dictionary<int,int> InvolvedHeroEnergyDic = new Dictionary<int, int>();

		public static List<PBViewReward> lastWinRewards = new List<PBViewReward>();

		public static List<int> lastWinBuffs = new List<int>();
		public static bool lastBattleWin = false;

        public override void Active()
        {
            base.Active();
			CallWapperFunction("RefreshUI");
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MainUIFrame);
			if(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BuyDiamondFrame))
			{
				App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuyDiamondFrame);
			}
        }

		public static void RebuildCrusadeInvolvedHeroData()
		{
			InvolvedHeroDic.Clear();
			InvolvedHeroHpDic.Clear();
			InvolvedHeroEnergyDic.Clear();
			DataSysUser userDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			PBViewCrusade crusade = userDS.ViewUser.crusade;
			// fightedHeros is a flat list read in steps of three: gid, current hp, current energy,
			// so it must hold whole triples. For example [7, 300, 20] gives hero 7 with hp 300 and
			// energy 20.
			for(int i=0;i<crusade.fightedHeros.Count;i+=3)
			{
				PBViewCrusade.PBHero hero = new PBViewCrusade.PBHero();
				hero.gid = crusade.fightedHeros[i];
				PBViewHero worker= userDS.ViewUser.heroes.Find((PBViewHero item)=>{return item.gid == hero.gid;});
				// If the user owns no hero with this gid, the rates keep whatever values a new
				// PBHero starts with, but the raw hp and energy are still stored below.
				if(worker!=null)
				{
					// Rates are fractions of the maximum: hp 300 against a max of 600 gives 0.5.
					// Energy is divided by the first entry of the warrior config's maxEnergy.
					hero.hpRate =(float)crusade.fightedHeros[i+1] / GameLogicUtil.GetHeroMaxHp(worker);
					hero.energyRate = (float)crusade.fightedHeros[i+2] / App.Game.ConfigureMgr.GetWarriorConf(hero.gid).maxEnergy[0];
				}
				// Dictionary.Add throws on a repeated key, so each gid may appear only once in
				// fightedHeros.
				InvolvedHeroDic.Add(hero.gid,hero);
				InvolvedHeroHpDic.Add(hero.gid,crusade.fightedHeros[i+1]);
				InvolvedHeroEnergyDic.Add(hero.gid,crusade.fightedHeros[i+2]);
			}
		}

		public static PBViewCrusade.PBHero GetInCrusadeHero(int gid)
		{
			if(InvolvedHeroDic.ContainsKey(gid))
			{
				return InvolvedHeroDic[gid];
			}
			return null;

		}

		/// <summary>
		/// The back button runs the view's GoBackToCity, and returning true reports it as handled.
		/// </summary>
		public override bool OnAndroidBackButton ()
		{
			CallWapperFunction("GoBackToCity");
			return true;
		}
    }
}
