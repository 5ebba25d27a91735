/*
 * Keeps the player's heroes and soul fragments in memory, heroes keyed by hero id and fragments by
 * gid, together with the army snapshot, the home layout timer and the saved team selections.
 * Several readers use DataSysUser.ViewUser instead of the local dictionaries: GetHeroDic,
 * GetHeroPosSortedDic, GetSoulDic, GetHeroWithSameGid and NeedShowRedMarkSoul all read its heroes
 * or soulFragments lists, so the two views can differ unless both are updated. Team selections go
 * to PlayerPrefs under keys that end with the current user's id, so DataSysUser must already hold
 * ViewUser before any save or load. Hero levelling combines the level config table with the user's
 * level as a cap.
 */
using System;
using System.Collections.Generic;
using config;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysWarrior : DataSys
    {
        #region 英雄列表
        public static List<string> OppoNames = new List<string>();
        public static List<int> OppoIcons = new List<int>();
        public const int XiaoXiaoLargenSkillGid = 40000223;
        public const float XiaoXiaoLargenScale = 1.3f;
        public const int JianShengWuDiZhanGid = 40000010;
        public const int JianShengWuDiZhanGid2 = 40000124;
        public const int PandaQiuZhuangShanDianGid = 40000522;
        public const int TongKuNvWangGid = 40000564;
        /// <summary>
        /// Filled by AddHero, UpdateHero and UpdateHeros and keyed by each hero's id. Through
        /// AddHero, the first hero stored under an id stays in place.
        /// </summary>
        private Dictionary<long, PBViewHero> heroDic = new Dictionary<long, PBViewHero>();//英雄
        /// <summary>
        /// Keyed by fragment gid, so a second fragment with the same gid replaces the first.
        /// </summary>
        private Dictionary<int, PBViewSoulFragment> soulDic = new Dictionary<int, PBViewSoulFragment>();//灵魂碎片
        /// <summary>
        /// Starts as an empty army, so the soldier getters return 0 before SetArmy is called.
        /// SetArmy can still set it to null, and those getters also return 0 in that case.
        /// </summary>
        private PBViewArmy Army = new PBViewArmy();
        public PBViewHomeLayout HomeLayout;
        /// <summary>
        /// Only the disk loaders cap these lists at five distinct ids. This class does not limit
        /// ids added to them directly.
        /// </summary>
        public List<long> CarryedHeros = new List<long>();
        public List<long> CrossArena1Heros = new List<long>();
        public List<long> CrossArena2Heros = new List<long>();
        public List<long> CrossArena3Heros = new List<long>();
        public List<PBViewHelpLayout> MyDispatch = new List<PBViewHelpLayout>();

        public List<PBViewUserSimple> CageOppo = new List<PBViewUserSimple>();
        public List<PBViewUserSimple> CageEnemy = new List<PBViewUserSimple>();
        public static long RobUserId;
        public static long SlaveBuildingId;
        public static long HelpUserId;

        public DataSysWarrior(int id) : base(id)
        {
        }

        /// <summary>
        /// Counts leftTime down by Delta only while it is still positive, so the last step can
        /// leave it below zero. For example, leftTime 3 with Delta 5 becomes -2 and then stays
        /// there. Nothing happens while HomeLayout is null.
        /// </summary>
        public void UpdataPerSec(int Delta)
        {
            if (null != HomeLayout && HomeLayout.leftTime > 0)
            {
                HomeLayout.leftTime -= Delta;
            }
        }
        /// <summary>
        /// Both keys get the current user's id appended, so each account on the device keeps its
        /// own saved selection.
        /// </summary>
        private const string carryedHerosName = "CarryedHerosIds";
        private const string crossArenaCarryedHerosName = "CrossArenaCarryedHerosIds";
        /// <summary>
        /// Writes the three cross-arena teams as one string, with each id followed by a comma and
        /// each team closed by a colon. Teams [7,9], [] and [4] give "7,9,::4,:". The loader splits
        /// on the colons first and ignores pieces that do not parse.
        /// </summary>
        public void SaveCrossArenaHerosToDisk()
        {
            DataSysUser mgr = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            string strHeroIds = string.Empty;
            string compStr = ":";
            for (int i = 0; i < CrossArena1Heros.Count; i++)
            {
                strHeroIds += CrossArena1Heros[i].ToString();
                // This test holds for every index in the loop, so a comma also follows the last
                // id. The empty piece this leaves is skipped by TryParse on load.
                if (i < CrossArena1Heros.Count)
                {
                    strHeroIds += ",";
                }
            }
            strHeroIds += compStr;
            for (int i = 0; i < CrossArena2Heros.Count; i++)
            {
                strHeroIds += CrossArena2Heros[i].ToString();
                if (i < CrossArena2Heros.Count)
                {
                    strHeroIds += ",";
                }
            }
            strHeroIds += compStr;
            for (int i = 0; i < CrossArena3Heros.Count; i++)
            {
                strHeroIds += CrossArena3Heros[i].ToString();
                if (i < CrossArena3Heros.Count)
                {
                    strHeroIds += ",";
                }
            }
            strHeroIds += compStr;

            PlayerPrefs.SetString(crossArenaCarryedHerosName + mgr.ViewUser.userInfo.id, strHeroIds);
        }

        public void LoadCrossArenaHerosFromDisk()
        {

            DataSysUser mgr = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // This clears the three arena lists, so ids already in them do not stay and count
            // toward the five-hero limit.
            CrossArena1Heros.Clear();
            CrossArena2Heros.Clear();
            CrossArena3Heros.Clear();
            // GetString returns an empty string when the key was never written, which ends the
            // load with all three lists empty.
            string heroIds = PlayerPrefs.GetString(crossArenaCarryedHerosName + mgr.ViewUser.userInfo.id);
            if (String.IsNullOrEmpty(heroIds))
                return;

            // A string written by SaveCrossArenaHerosToDisk has three colons and splits into four
            // pieces, the last one empty. A stored value with fewer than two colons makes the
            // compareteams[1] or compareteams[2] access throw IndexOutOfRangeException.
            string[] compareteams = heroIds.Split(':');
            string[] team0heroIds = compareteams[0].Split(',');
            foreach (string i in team0heroIds)
            {
                long heroid;
                // An id is kept only if it parses as a long, the team still has fewer than five
                // ids, and the id is not already present, so "1,1,2," yields [1,2]. The other two
                // teams follow the same rule.
                if (Int64.TryParse(i, out heroid) && CrossArena1Heros.Count < 5 && !CrossArena1Heros.Contains(heroid))
                    CrossArena1Heros.Add(heroid);
            }

            string[] team1heroIds = compareteams[1].Split(',');
            foreach (string i in team1heroIds)
            {
                long heroid;
                if (Int64.TryParse(i, out heroid) && CrossArena2Heros.Count < 5 && !CrossArena2Heros.Contains(heroid))
                    CrossArena2Heros.Add(heroid);
            }

            string[] team2heroIds = compareteams[2].Split(',');
            foreach (string i in team2heroIds)
            {
                long heroid;
                if (Int64.TryParse(i, out heroid) && CrossArena3Heros.Count < 5 && !CrossArena3Heros.Contains(heroid))
                    CrossArena3Heros.Add(heroid);
            }
        }

        /// <summary>
        /// Uses the same comma-after-every-id format as the cross-arena save but with no colons, so
        /// [3,8] is stored as "3,8,".
        /// </summary>
        public void SaveCarryedHerosToDisk()
        {
            DataSysUser mgr = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            string strHeroIds = string.Empty;
            for (int i = 0; i < CarryedHeros.Count; i++)
            {
                strHeroIds += CarryedHeros[i].ToString();
                if (i < CarryedHeros.Count)
                {
                    strHeroIds += ",";
                }
            }

            PlayerPrefs.SetString(carryedHerosName + mgr.ViewUser.userInfo.id, strHeroIds);
        }

        public void LoadCarryedHerosFormDisk()
        {
            DataSysUser mgr = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            CarryedHeros.Clear();
            string heroIds = PlayerPrefs.GetString(carryedHerosName + mgr.ViewUser.userInfo.id);
            // An empty or missing value splits into one empty piece, which fails TryParse and
            // leaves the list empty.
            string[] heroids = heroIds.Split(',');
            foreach (string i in heroids)
            {
                long heroid;
                if (Int64.TryParse(i, out heroid) && CarryedHeros.Count < 5 && !CarryedHeros.Contains(heroid))
                    CarryedHeros.Add(heroid);
            }
        }

        /// <summary>
        /// Adds exp one level at a time. Each pass compares hero.xp + exp with the xp the current
        /// level needs. If there is enough, the hero either levels up and carries the rest over,
        /// or, when already at the user's level, stops at exactly that need and the remainder is
        /// dropped. Example: at level 3 needing 100 with xp 40, gaining 150 moves the hero to level
        /// 4 with exp 90 and xp 0. If level 4 needs 120, the next pass sets xp to 90.
        /// </summary>
        public void AddHeroExp(PBViewHero hero, int exp)
        {
            DataSysUser mgr = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            while (exp > 0)
            {
                int nextLvExp = GetHeroExpByLv(hero.level);
                if (hero.xp + exp >= nextLvExp)
                {
                    // Hero level is capped at the user's level. The state set here, with xp equal
                    // to the level's need, is what IsHeroFullExp checks.
                    if (hero.level == mgr.ViewUser.level)
                    {
                        hero.xp = nextLvExp;
                        exp = 0;
                    }
                    else
                    {
                        hero.level++;
                        // hero.xp still holds its old value here, so this subtracts only the
                        // amount that was missing to finish the level.
                        exp -= nextLvExp - hero.xp;
                        hero.xp = 0;
                    }
                }
                else
                {
                    hero.xp += exp;
                    exp = 0;
                }
            }
        }

        /// <summary>
        /// Treats config xp as a running total, so one level's need is its entry minus the previous
        /// level's entry. If level 5 has 500 and level 4 has 350, level 5 needs 150. A level with
        /// no previous entry uses its own value, and a level without config returns Int32.MaxValue.
        /// </summary>
        public int GetHeroExpByLv(int lv)
        {
            PBHeroLevelConf cur_conf = App.Game.ConfigureMgr.GetHeroLevelConf(lv);
            PBHeroLevelConf pre_conf = App.Game.ConfigureMgr.GetHeroLevelConf(lv - 1);
            if (null == pre_conf)
            {
                return null != cur_conf ? cur_conf.xp : Int32.MaxValue;
            }
            else
            {
                if (null == cur_conf)
                    return Int32.MaxValue;

                return cur_conf.xp - pre_conf.xp;
            }
        }

        /// <summary>
        /// True only when the hero is at the user's level and its xp equals that level's need,
        /// which is the state AddHeroExp leaves when it caps.
        /// </summary>
        public bool IsHeroFullExp(PBViewHero hero)
        {
            DataSysUser mgr = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            return hero.level == mgr.ViewUser.level && GetHeroExpByLv(hero.level) == hero.xp;
        }

        /// <summary>
        /// GetHero returns null for an unknown id, and the overload below then throws
        /// NullReferenceException when it reads hero.level.
        /// </summary>
        public bool IsHeroFullExp(long heroId)
        {
            PBViewHero hero = GetHero(heroId);
            return IsHeroFullExp(hero);
        }

        /// <summary>
        /// Reads skillinfo as a flat list of triples: the first value is the skill id and the third
        /// is a bound on hero.upgrade, while the middle value is not read. A skill is kept when
        /// upgrade is at most its bound, and each kept id is followed by a 0. With skillinfo [101,
        /// x, 5, 102, x, 2] and upgrade 3, the result is [101, 0]. The list length must be a
        /// multiple of three, or skillinfo[i + 2] goes out of range.
        /// </summary>
        public int[] GetHeroSpells(PBViewHero hero)
        {
            List<int> result = new List<int>();
            PBHeroSkillConf heroSkillConf = App.Game.ConfigureMgr.GetHeroSkillConf(hero.gid);
            for (int i = 0; i < heroSkillConf.skillinfo.Count; i += 3)
            {
                if (hero.upgrade <= heroSkillConf.skillinfo[i + 2])
                {
                    result.Add(heroSkillConf.skillinfo[i]);
                    result.Add(0);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// If a hero's id is already stored, the stored hero is not replaced and only a log line is
        /// written. UpdateHero overwrites instead.
        /// </summary>
        public void AddHero(PBViewHero hero)
        {
            if (!heroDic.ContainsKey(hero.id))
            {
                heroDic.Add(hero.id, hero);
            }
            else
            {
                Logger.Log("hero add failed, hero already in dic.");
            }
        }

        /// <summary>
        /// Collects the gid of each hero whose heroState is 0, once per gid, so two such heroes
        /// with the same gid give one entry.
        /// </summary>
        public int[] GetAllOnHomeHeroGid()
        {
            List<int> genIds = new List<int>();
            foreach (var item in heroDic.Values)
            {
                if (item.heroState == 0 && !genIds.Contains(item.gid))
                {
                    genIds.Add(item.gid);
                }
            }

            return genIds.ToArray();
        }

        /// <summary>
        /// An id that is not stored only produces a log line. The PBViewHero overload below ignores
        /// a missing hero silently.
        /// </summary>
        public void RemoveHero(long heroID)
        {
            if (heroDic.ContainsKey(heroID))
            {
                heroDic.Remove(heroID);
            }
            else
            {
                Logger.Log("hero add failed, hero already in dic.");
            }
        }

        public void RemoveHero(PBViewHero hero)
        {
            if (heroDic.ContainsKey(hero.id))
            {
                heroDic.Remove(hero.id);
            }
        }

        public void UpdateHero(PBViewHero hero)
        {
            if (heroDic.ContainsKey(hero.id))
            {
                heroDic[hero.id] = hero;
            }
            else
            {
                AddHero(hero);
            }
        }
        
        /// <summary>
        /// Scans every value instead of looking up the key. Because heroDic is keyed by hero.id,
        /// the result is the same, and it is null when the id is absent.
        /// </summary>
        public PBViewHero GetHero(long heroID)
        {
            foreach (PBViewHero item in heroDic.Values)
            {
                if (item.id == heroID)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Searches the user's heroes list rather than heroDic, and returns the first hero with
        /// this gid, or null.
        /// </summary>
        public PBViewHero GetHeroWithSameGid(int gid)
        {
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            foreach (PBViewHero item in dataSysUser.ViewUser.heroes)
            {
                if (item.gid == gid)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Orders heroes by ascending pos, and equal positions compare as 0.
        /// </summary>
        private int DefaultComparator(PBViewHero lhs, PBViewHero rhs)
        {
            int posOrder;
            if (lhs.pos == rhs.pos)
            {
                posOrder = 0;
            }
            else
            {
                posOrder = lhs.pos > rhs.pos ? 1 : -1;
            }

            return posOrder;
        }
        
        /// <summary>
        /// Builds a new dictionary from ViewUser.heroes on every call. Two heroes with the same id
        /// in that list make Dictionary.Add throw ArgumentException.
        /// </summary>
        public Dictionary<long, PBViewHero> GetHeroDic()
        {
            Dictionary<long, PBViewHero> HeroDic = new Dictionary<long, PBViewHero>();
            DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            foreach (PBViewHero item in dataSysUser.ViewUser.heroes)
            {
                HeroDic.Add(item.id, item);
            }
            return HeroDic;
        }

        public Dictionary<long, PBViewHero> GetHeroPosSortedDic()
        {
            Dictionary<long, PBViewHero> HeroDic = new Dictionary<long, PBViewHero>();
            DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

            // Sorts ViewUser.heroes in place, so the shared list stays reordered by pos after this
            // call. List.Sort is not stable, so heroes with equal pos may swap places.
            dataSysUser.ViewUser.heroes.Sort(DefaultComparator);
            foreach (PBViewHero item in dataSysUser.ViewUser.heroes)
            {
                HeroDic.Add(item.id, item);
            }
            return HeroDic;
        }
        #endregion

        #region 灵魂

        /// <summary>
        /// Unlike AddHero, a fragment whose gid is already stored replaces the stored one, so
        /// AddSoul and UpdateSoul have the same effect.
        /// </summary>
        public void AddSoul(PBViewSoulFragment soul)
        {
            if (!soulDic.ContainsKey(soul.gid))
            {
                soulDic.Add(soul.gid, soul);
            }
            else
            {
                soulDic[soul.gid] = soul;
            }
        }

        public void RemoveSoul(int soulID)
        {
            if (soulDic.ContainsKey(soulID))
            {
                soulDic.Remove(soulID);
            }
        }

        public void RemoveSoul(PBViewSoulFragment soul)
        {
            if (soulDic.ContainsKey(soul.gid))
            {
                soulDic.Remove(soul.gid);
            }
        }

        public void UpdateSoul(PBViewSoulFragment soul)
        {
            if (soulDic.ContainsKey(soul.gid))
            {
                soulDic[soul.gid] = soul;
            }
            else
            {
                AddSoul(soul);
            }
        }

        public PBViewSoulFragment GetSoul(int soulID)
        {
            if (soulDic.ContainsKey(soulID))
            {
                return soulDic[soulID];
            }

            return null;
        }

        /// <summary>
        /// Built fresh from ViewUser.soulFragments, and a repeated gid in that list makes
        /// Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, PBViewSoulFragment> GetSoulDic()
        {
            Dictionary<int, PBViewSoulFragment> SoulDic = new Dictionary<int, PBViewSoulFragment>();
            DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            foreach (PBViewSoulFragment item in dataSysUser.ViewUser.soulFragments)
            {
                SoulDic.Add(item.gid, item);
            }
            return SoulDic;
        }

        /// <summary>
        /// Returns the first stored hero whose warrior config gives this fragment gid as sfId, or
        /// null.
        /// </summary>
        public PBViewHero GetHeroBySoulID(int soulID)
        {
            foreach (PBViewHero item in heroDic.Values)
            {
                PBWarriorItemConf heroConf = App.Game.ConfigureMgr.GetHeroConf(item);
                if (heroConf.sfId == soulID)
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces the whole collection. If the incoming list repeats an id, the first hero with
        /// that id is kept, because AddHero does not overwrite.
        /// </summary>
        public void UpdateHeros(List<PBViewHero> heros)
        {
            heroDic.Clear();
            foreach (PBViewHero item in heros)
            {
                AddHero(item);
            }
        }

        /// <summary>
        /// Replaces all fragments. If a gid repeats, the last fragment wins, because AddSoul
        /// overwrites.
        /// </summary>
        public void UpdateSouls(List<PBViewSoulFragment> souls)
        {
            soulDic.Clear();
            foreach (PBViewSoulFragment item in souls)
            {
                AddSoul(item);
            }
        }
        /// <summary>
        /// True when at least one of the user's fragments has a config, a count of at least its
        /// recruitCost, and no hero of its recruitHeroId in the user's heroes list. For example, a
        /// fragment with count 30 and cost 30 for a hero not yet owned returns true. Fragments
        /// without a config are skipped.
        /// </summary>
        public bool NeedShowRedMarkSoul()
        {
            DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            foreach (PBViewSoulFragment item in dataSysUser.ViewUser.soulFragments)
            {
                PBSoulFragmentConf conf = App.Game.ConfigureMgr.GetSoulConf(item.gid);
                if (conf != null)
                {
                    if (item.count >= conf.recruitCost)
                    {
                        int index = dataSysUser.ViewUser.heroes.FindIndex(delegate(PBViewHero hero)
                        {
                            return hero.gid == conf.recruitHeroId;
                        });
                        //not exist this hero
                        if (index == -1)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region 兵种

        public void SetArmy(PBViewArmy army)
        {
            Army = army;
        }

        /// <summary>
        /// If several entries share the type, the last one wins. A missing army or type gives 0.
        /// </summary>
        public int GetSoldierProductLevel(int Type)
        {
            int ProductLevel = 0;
            if (Army == null)
            {
                return ProductLevel;
            }
            if (Army.soldierLevel.Count == 0)
            {
                return ProductLevel;
            }
            foreach (PBViewArmy.PBViewArmySoldierLevel CurSoldierLevel in Army.soldierLevel)
            {
                if (CurSoldierLevel.type == Type)
                {
                    ProductLevel = CurSoldierLevel.level;
                }
            }
            return ProductLevel;
        }

        /// <summary>
        /// Follows the same rule as the level lookup: the last entry of the type wins, and a null
        /// army or an absent type gives 0.
        /// </summary>
        public int GetSoldierCount(int Type)
        {
            int Count = 0;
            if (Army == null)
            {
                return Count;
            }
            foreach (global::view.PBViewArmy.PBViewArmySoldierCount CurSoldierNum in Army.soldiers)
            {
                if (CurSoldierNum.type == Type)
                {
                    Count = CurSoldierNum.count;
                }
            }
            return Count;
        }

        //是否激活成功
        public bool IsActiveCompositeId(PBViewHero Hero, int cId)
        {
            // Active only when the user holds an artifact skill for the hero's artifactGid and
            // that skill's gid equals the itemId configured for cId.
            bool isActive = false;
            PBHeroArtifactConf heroArtifactConf = App.Game.ConfigureMgr.GetHeroArtifactConf(cId);
            DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            PBViewUserArtifactSkill mySkill = dataSysUser.GetArtifactSkillByGID(Hero.artifactGid);
            if (mySkill != null && mySkill.gid == heroArtifactConf.itemId)
            {
                isActive = true;
            }
            return isActive;
        }
        #endregion
    }
}
