/*
 * Converts packed opponent army data into the view records used to show arena opponents: heroes,
 * equips, artifact skills, glyphs and runes. Int lists are decoded through PlaybackElem.ToIntsInts
 * into ArmyInfo or HeroInfo, and each hero then goes through GetViewsByHeroInfo, whose output
 * lists are merged by the list-building methods. Ids for the records come from static counters
 * shared by every caller. GetViewHeroListByArmyData resets those counters before it starts, while
 * GetCrossArenaViewHeroListByData carries on from their current values. An instance also holds
 * ranking dictionaries and an arena reward countdown, set by Init and lowered by UpdataPerSec.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LBE.Data;
using LBE;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using view;
using UnityEngine;
using config;

namespace LittleEmpire2.GameLogic.DataSystem
{
	public class DataSysBattleList : DataSys
	{
		public Dictionary<long,BattleItemInfo> BattleItemInfos = new Dictionary<long, BattleItemInfo>();
		public Dictionary<long,TopListItemInfo> TopListInfos = new Dictionary<long, TopListItemInfo>();
		public float RewardLeftTime;
		public Dictionary<long,BattleItemInfo> crossArenaOpps = new Dictionary<long, BattleItemInfo>();
		public List<PBViewUserHeroPowerRank> heroPowerRankList = new List<PBViewUserHeroPowerRank>();
		
		/// <summary>
		/// Id counters handed out with post-increment, so the first equip after a reset gets 10000
		/// and the next 10001; hero ids likewise start at 30000.
		/// </summary>
		public static long fackEquipViewStartId = 10000;
		public static long fackArtiViewStartId = 20000;
		public static long fackHeroViewStartId = 30000;
		public static PBViewPVPOpponent CurrentOpponentInfo = new PBViewPVPOpponent();
		public static PBViewCrossArenaOpponent opp = new PBViewCrossArenaOpponent();
		/// <summary>
		/// The GetCross* lookups below search these lists by id or gid.
		/// </summary>
		public static List<PBViewHero> crossViewHeroList = new List<PBViewHero>();
		public static List<PBViewEquip> crossEquipList = new List<PBViewEquip>();
		public static List<PBViewUserArtifactSkill> crossArtList = new List<PBViewUserArtifactSkill>();
		public static List<PBViewGlyph> crossGlyphList = new List<PBViewGlyph>();
		
		public DataSysBattleList(int id) : base(id)
		{
			
		}
		
		public void Init()
		{
			DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			// The countdown is copied from the user's arena data once here; after that only
			// UpdataPerSec changes it, so the user data system must be loaded before this call.
			RewardLeftTime = user.ViewUser.arena.rewardLeftTime;
		}
		
		/// <summary>
		/// Both countdowns are clamped at 0. The cross-arena finish time lives in the user's own
		/// data and only ticks while BattleListFrame.viewMulServerPvpHeros is set.
		/// </summary>
		public void UpdataPerSec(int Delta)
		{
			RewardLeftTime -= Delta;
			if(RewardLeftTime < 0)
				RewardLeftTime = 0;
			
			if(BattleListFrame.viewMulServerPvpHeros)
			{
				DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				user.ViewUser.crossArenaInfo.leftToArenaFinish -= Delta;
				if(user.ViewUser.crossArenaInfo.leftToArenaFinish < 0)
					user.ViewUser.crossArenaInfo.leftToArenaFinish = 0;
			}
		}
		
		public override void Update()
		{
		}
		
		/// <summary>
		/// Builds one hero record and fills three out lists with its equips, artifact skills and
		/// glyphs; index becomes the hero's pos. Every call takes ids from the static counters, so
		/// it changes shared state.
		/// </summary>
		public static PBViewHero GetViewsByHeroInfo(HeroInfo info, int index, out List<PBViewEquip> viewEquipList, out List<PBViewUserArtifactSkill> viewArtList, out List<PBViewGlyph> viewGlyphList)
		{
			viewEquipList = new List<PBViewEquip>();
			viewArtList = new List<PBViewUserArtifactSkill>();
			viewGlyphList = new List<PBViewGlyph>();
			PBViewHero viewHero = new PBViewHero();
			viewHero.id = fackHeroViewStartId++;
			viewHero.gid = info.Config.type;
			viewHero.upgrade = info.Config.upgrade;
			viewHero.level = info.level;
			viewHero.pos = index;
			viewHero.star = info.star;
			viewHero.masteryLevel = info.masterLevel; 
			
			// SpellsInfo holds gid/level pairs, and oper counts the pairs to pick a skill slot;
			// pairs past the fourth are ignored. Example: {101,3,205,1} gives skill1 101 at level
			// 3 and skill2 205 at level 1.
			int[] skill = info.SpellsInfo;//skill1Gid;skill1Level; skill2gid;...
			int oper = 0;
			for (int i = 0; i < skill.Length; i+=2)
			{
				int skillGid = skill[i];
				int skillLevel = skill[i+1];
				switch(oper)
				{
				case 0:
				{
					viewHero.skill1Gid = skillGid;
					viewHero.skill1Level = skillLevel;
					break;
				}
				case 1:
				{
					viewHero.skill2Gid = skillGid;
					viewHero.skill2Level = skillLevel;
					break;
				}
				case 2:
				{
					viewHero.skill3Gid = skillGid;
					viewHero.skill3Level = skillLevel;
					break;
				}
				case 3:
				{
					viewHero.skill4Gid = skillGid;
					viewHero.skill4Level = skillLevel;
					break;
				}
				default:
					break;
				}
				oper++;
			}
			// 0 marks the left decoration as empty. The first Decoration equip fills the left slot
			// and any later one goes to the right slot.
			viewHero.decorationLeftId = 0;
			// EquipsInfo holds gid/level pairs, one equip per pair.
			for (int i = 0; i < info.EquipsInfo.Length; i+=2)
			{
				
				PBViewEquip viewEquip = new PBViewEquip();
				viewEquip.id = fackEquipViewStartId++;
				viewEquip.gid = info.EquipsInfo[i];
				viewEquip.level = info.EquipsInfo[i+1];
				PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
				// Works on a copy, so positions can be marked -1 without changing the equip
				// config.
				List<int> materialsList = new List<int>();
				materialsList.AddRange(equipConf.materialList);
				int gemIndex = 0;
				
				// GemsInfo is read in triples whose first value is the owning equip gid and whose
				// second is the gem gid. Each gem goes into the slot at the first unmarked
				// position of its gid in the material list, and that position is then marked -1 so
				// a second identical gem takes the next one. Example: materials {7,7,9} with two
				// gems of gid 7 fill slot0 and slot1. A gem not found (-1), or found past index 5,
				// sets no slot.
				for(int ii = 0; ii < info.GemsInfo.Length; ii+=3)
				{
					if(info.GemsInfo[ii] == viewEquip.gid)
					{
						int gemGid = info.GemsInfo[ii+1];
						int materialIndex = materialsList.FindIndex(e=>e==gemGid);
						if(materialIndex!=-1)
						{
							materialsList[materialIndex] = -1;
						}
						switch(materialIndex)
						{
						case 0:
						{
							viewEquip.slot0Gid = gemGid;
							break;
						}
						case 1:
						{
							viewEquip.slot1Gid = gemGid;
							break;
						}
						case 2:
						{
							viewEquip.slot2Gid = gemGid;
							break;
						}
						case 3:
						{
							viewEquip.slot3Gid = gemGid;
							break;
						}
						case 4:
						{
							viewEquip.slot4Gid = gemGid;
							break;
						}
						case 5:
						{
							viewEquip.slot5Gid = gemGid;
							break;
						}
						default:
							break;
					}
						gemIndex++;
					
					
					}
				}
				
				
				viewEquipList.Add(viewEquip);
			
				
				PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
				// The equip's config type picks which hero field stores the equip's view id.
				if(conf.type == (int)EquipType.Weapon)
				{
					viewHero.weaponId = viewEquip.id;
				}
				else if(conf.type == (int)EquipType.Helmet)
				{
					viewHero.armetId = viewEquip.id;
				}
				else if(conf.type == (int)EquipType.Armor)
				{
					viewHero.clothId = viewEquip.id;
				}
				else if(conf.type == (int)EquipType.Decoration)
				{
					if(viewHero.decorationLeftId == 0)
					{
						viewHero.decorationLeftId = viewEquip.id;
					}
					else
					{
						viewHero.decorationRightId = viewEquip.id;
					}
					
				}
				
			}
			for (int i = 0; i < info.ArtifactInfo.Length; i+=2)
			{
				PBViewUserArtifactSkill viewArt = new PBViewUserArtifactSkill();
				viewArt.gid = info.ArtifactInfo[0];
				viewArt.level = info.ArtifactInfo[1];
				viewArtList.Add(viewArt);
				viewHero.artifactGid = viewArt.gid;
			}
			// Each GlyphInfo row holds the glyph gid first and then affix gid/value pairs.
			// Example: {50,3,120,4,80} gives glyph 50 with affix 3 = 120 and affix 4 = 80. heroId
			// links the glyph to the hero id assigned above.
			for (int i = 0; i < info.GlyphInfo.Length; i++)
			{
				PBViewGlyph viewGlyph = new PBViewGlyph();
				viewGlyph.gid = info.GlyphInfo[i][0];
				viewGlyph.heroId = viewHero.id;
				for(int ii=1; ii < info.GlyphInfo[i].Length; ii+=2)
				{
					viewGlyph.affixGids.Add(info.GlyphInfo[i][ii]);
					viewGlyph.affixValues.Add(info.GlyphInfo[i][ii+1]);
				}
				viewGlyphList.Add(viewGlyph);
			}
			return viewHero;
			
		}
		
		/// <summary>
		/// Each tech item aimed at TechTarget.Warrior becomes a rune: abilityType is the rune gid
		/// and the value, cut to an int, is the quality. A null army or null TechSegments gives an
		/// empty list, so callers can AddRange without checks.
		/// </summary>
		public static void GetViewUserRuneByArmyInfo(ArmyInfo armyInfo,out List<PBViewUserRune> viewRuneList)
		{
			viewRuneList = new List<PBViewUserRune>();
			if(armyInfo == null || armyInfo.TechSegments == null)
			{
				return;
			}
			foreach(var techSegment in armyInfo.TechSegments)
			{
				if(techSegment.techInfo != null)
				{
					var items = techSegment.techInfo.GetItems();
					if(items!=null)
					{
						var runeItems = items.FindAll(e=>e.target==TechTarget.Warrior);
						if(runeItems!=null)
						{
							foreach(var runeItem in runeItems)
							{
								int runeGid = runeItem.abilityType;
								int quality = (int)runeItem.value;
								PBViewUserRune viewRune = new PBViewUserRune();
								viewRune.runeGid = runeGid;
								viewRune.quality = quality;
								viewRuneList.Add(viewRune);
							}
						}
					}
				}
			}
			
		}
		
		/// <summary>
		/// WarriorInfo.Create moves offset forward past each record, and the loop stops once offset
		/// reaches the end. The `as HeroInfo` cast gives null for a record that is not a hero, and
		/// that null is still added.
		/// </summary>
		public static List<HeroInfo> GetHeroInfosByIntList(List<int> dataList, int version)
		{
			
			var ds = PlaybackElem.ToIntsInts(dataList.ToArray());
			List<HeroInfo> list = new List<HeroInfo>();
			int offset = 0;
			while(offset < ds.Length)
			{
				var hero = WarriorInfo.Create(ds, ref offset, version) as HeroInfo;
				list.Add(hero);
			}
			
			return list;
		}
		
		/// <summary>
		/// Returns the value of the last ability whose type matches, cut to an int, or 0 when none
		/// matches.
		/// </summary>
		private static int GetValue( AbilityType Type, Ability[] Abi)
		{
			float ValueF =0;
			for(int i = 0; i < Abi.Length; i++)
			{
				if(Type == Abi[i].type)
				{
					ValueF = Abi[i].value;
				}
			}
			
			return (int)ValueF;
		}
		
		/// <summary>
		/// Linear search that returns the first match or null; GetCrossHero and GetCrossArt work
		/// the same way.
		/// </summary>
		public static PBViewEquip GetCrossEquip(long Id)
		{
			PBViewEquip viewEquip = null;
			foreach(var equip in DataSysBattleList.crossEquipList)
			{
				if(equip.id == Id)
				{
					viewEquip = equip;
					break;
				}
			}
			return viewEquip;
		}
		
		public static PBViewHero GetCrossHero(long Id)
		{
			PBViewHero viewHero = null;
			foreach(var hero in DataSysBattleList.crossViewHeroList)
			{
				if(hero.id == Id)
				{
					viewHero = hero;
					break;
				}
			}
			return viewHero;
		}
		
		public static PBViewUserArtifactSkill GetCrossArt(int Gid)
		{
			PBViewUserArtifactSkill viewArt = null;
			foreach(var art in DataSysBattleList.crossArtList)
			{
				if(art.gid == Gid)
				{
					viewArt = art;
					break;
				}
			}
			return viewArt;
		}
		
		/// <summary>
		/// Each cross-arena hero carries its own packed data and is decoded with version 5. Its pos
		/// follows its order in infos, and the id counters are not reset here.
		/// </summary>
		public static void GetCrossArenaViewHeroListByData
			( List<PBViewCrossArenaHeroInfo> infos,
			 out List<PBViewHero> viewHeroList,
			 out List<PBViewEquip> equipList,
			 out List<PBViewUserArtifactSkill> artList,
			 out List<PBViewGlyph> viewGlyphList)
		{
			viewHeroList = new List<PBViewHero>();
			equipList = new List<PBViewEquip>();
			artList = new List<PBViewUserArtifactSkill>();
			viewGlyphList = new List<PBViewGlyph>();
			
			int oper = 0;
			foreach(var hero in infos)
			{
				var ds = PlaybackElem.ToIntsInts(hero.heroData.ToArray());
				int offset = 0;
				var heroInfo = WarriorInfo.Create(ds, ref offset, 5) as HeroInfo;
				List<PBViewEquip> viewEquip = new List<PBViewEquip>();
				List<PBViewUserArtifactSkill> viewArt = new List<PBViewUserArtifactSkill>();
				List<PBViewGlyph> viewGlyph;
				
				PBViewHero viewHero = GetViewsByHeroInfo(heroInfo, oper, out viewEquip, out viewArt, out viewGlyph);
				
				viewHeroList.Add(viewHero);
				equipList.AddRange(viewEquip);
				artList.AddRange(viewArt);
				viewGlyphList.AddRange(viewGlyph);
				oper++;
				
			}
		}
		
		
		/// <summary>
		/// Resets the id counters, converts every hero entry in the army, then adds the army's
		/// runes. When notInBattleHeors is given, those heroes are appended with positions after
		/// the army's heroes: with three army heroes at pos 0–2, the first extra hero gets pos 3.
		/// </summary>
		public static void GetViewHeroListByArmyData(List<int> armyData, int versionId, List<int> notInBattleHeors,out List<PBViewHero> viewHeroList, out List<PBViewEquip> viewEquipList, out List<PBViewUserArtifactSkill> viewArtList,out List<PBViewUserRune> viewRuneList, out List<PBViewGlyph> viewGlyphList)
		{
			viewHeroList = new List<PBViewHero>();
			viewEquipList = new List<PBViewEquip>();
			viewArtList = new List<PBViewUserArtifactSkill>();
			viewRuneList = new List<PBViewUserRune>();
            viewGlyphList = new List<PBViewGlyph>();
			// Because of this reset, each army's ids start from the same base values on every
			// call.
			fackEquipViewStartId = 10000;
			fackArtiViewStartId = 20000;
			fackHeroViewStartId = 30000;
			ArmyInfo info = new ArmyInfo();
			info.Initiate(PlaybackElem.ToIntsInts(armyData.ToArray()), versionId);
			int oper = 0;
			
			for (int i = 0; i < info.GetHeroCount(); i++)
			{
				var heroInfo = info.GetHero(i);
				// Entries that are not heroes are skipped and do not use up a position.
				if(!heroInfo.IsHero)
				{
					continue;
				}
				List<PBViewEquip> tmpViewEquipList = new List<PBViewEquip>();
				List<PBViewUserArtifactSkill> tmpViewArtList = new List<PBViewUserArtifactSkill>();
				List<PBViewGlyph> tmpViewGlyphList;
				PBViewHero viewHero = GetViewsByHeroInfo(heroInfo, oper, out tmpViewEquipList, out tmpViewArtList, out tmpViewGlyphList);
				viewHeroList.Add(viewHero);
				
				viewEquipList.AddRange(tmpViewEquipList);
				viewArtList.AddRange(tmpViewArtList);
				viewGlyphList.AddRange(tmpViewGlyphList);
				oper++;
			}
			
			
			List<PBViewUserRune> tmpViewRuneList = null;
			GetViewUserRuneByArmyInfo(info, out tmpViewRuneList);
			viewRuneList.AddRange(tmpViewRuneList);
			// With no extra heroes, the lists hold only the army's heroes, equips, artifact
			// skills, glyphs and runes.
			if(notInBattleHeors == null)
				return;

			var deffInfoList = GetHeroInfosByIntList(notInBattleHeors, versionId);
			foreach(var heroInfo in deffInfoList)
			{
				List<PBViewEquip> tmpViewEquipList = new List<PBViewEquip>();
				List<PBViewUserArtifactSkill> tmpViewArtList = new List<PBViewUserArtifactSkill>();
				List<PBViewGlyph> tmpViewGlyphList;
				PBViewHero viewHero = GetViewsByHeroInfo(heroInfo, oper, out tmpViewEquipList, out tmpViewArtList,out tmpViewGlyphList);
				viewHeroList.Add(viewHero);
				
				viewEquipList.AddRange(tmpViewEquipList);
				viewArtList.AddRange(tmpViewArtList);
				viewGlyphList.AddRange(tmpViewGlyphList);
				oper++;
			}
		}
		
	}
	
}
