/*
 * Supplies the game's UI logic with shared static helpers that read the user, warrior, item, rune
 * and building data systems together with configuration tables. BuildNeedItemLists fills the need
 * caches, and NeedThisItemRightNow and GetNeededItemFitHerosList then read them, so a rebuild must
 * run before those queries reflect a change in equipment. The hero indicator checks and the
 * activity indicator checks each compute a yes/no flag for a red dot, and some activity checks
 * also read static show flags that start true and are switched off by Clear methods.
 * CreateHeroInfo turns a hero view into battle-engine data, and
 * GetEmptyArmyInfoWithAllTechSegments adds building and rune bonuses so warriors and power can be
 * computed. The rest handles artifact synthesis checks, localized strings, sharing, horn items and
 * going back to login.
 */
using System.Collections.Generic;
using System;
using SyveRix;
using System.Linq;
using LittleEmpire2.GameLogic.Chat;

namespace LittleEmpire2.GameLogic
{
    #region ExtenMethods

    /// <summary>
    /// Every field here is static, so the need caches and indicator flags are shared by every
    /// caller and keep their values between calls until they are rebuilt or cleared.
    /// </summary>
    static class GameLogicUtil
    {
        /// <summary>
        /// PlayHeroSound treats any negative index as "pick at random", so passing this -1 constant
        /// selects a random voice clip.
        /// </summary>
        public const int RandomHeroSound = -1;
        /// <summary>
        /// Set by BuildNeedItemLists when at least one hero has artifactGid 0. NeedThisItemRightNow
        /// returns it for artifact fragments that synthesize a scroll.
        /// </summary>
        static bool haveEmptyArtifact;
        /// <summary>
        /// Distinct gem gids that fit an empty gem slot on some hero's equipment, plus material
        /// gems for those that the bag lacks. Kept in step with needGemToHeroList.
        /// </summary>
        static List<int> needGemList = new List<int>();
        /// <summary>
        /// Distinct gem fragment gids that lead to a needed gem, filled alongside needGemList by
        /// the same scan.
        /// </summary>
        static List<int> needGemFragmentList = new List<int>();
        /// <summary>
        /// EquipType values, stored as int, for which at least one hero has an empty slot.
        /// NeedThisItemRightNow compares an equipment config's type against this list.
        /// </summary>
        static List<int> needEquipTypeList = new List<int>();
        /// <summary>
        /// Maps a needed gem gid to the distinct hero config gids (hero.gid, not instance id) that
        /// need it. GetNeededItemFitHerosList returns the stored list itself, not a copy.
        /// </summary>
        static Dictionary<int, List<int> > needGemToHeroList = new Dictionary<int, List<int> >();
        /// <summary>
        /// Maps a needed gem fragment gid to the distinct hero config gids it serves, in the same
        /// shape as needGemToHeroList.
        /// </summary>
        static Dictionary<int, List<int> > needGemFragmentToHeroList = new Dictionary<int, List<int> >();

        /// <summary>
        /// Rebuilds every need cache from the user's current heroes. Each hero's five slots are
        /// checked in turn: an empty slot (id 0) adds its equipment type once, and a filled slot
        /// has its gem slots scanned by BuildGemNeedMapForThisEquip. Example: hero A lacks a
        /// weapon, hero B lacks both ornaments and nothing else is empty, which gives
        /// needEquipTypeList = [Weapon, Decoration].
        /// </summary>
        static public void BuildNeedItemLists()
        {
            // All caches and the artifact flag are reset before the scan, so a gem inlaid or an
            // item equipped since the last build drops out of the results.
            needGemList.Clear();
            needGemToHeroList.Clear();
            needGemFragmentList.Clear();
            needGemFragmentToHeroList.Clear();
            needEquipTypeList.Clear();
            haveEmptyArtifact = false;
            DataSystem.DataSysUser userSysData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
            DataSystem.DataSysWarrior warriorSysData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR) as DataSystem.DataSysWarrior;
            // The artifact flag is only ever set to true inside this loop, so a single hero
            // without an artifact is enough to keep it on for the whole build.
            foreach (var hero in userSysData.ViewUser.heroes)
            {
                // An artifactGid of 0 is the "no artifact worn" case.
                if (hero.artifactGid == 0)
                {
                    haveEmptyArtifact = true;
                }
                if (hero.weaponId == 0)
                {
                    // The Contains guard keeps each equipment type in the list at most once,
                    // however many heroes share the empty slot.
                    if (!needEquipTypeList.Contains((int)DataSystem.EquipType.Weapon))
                    {
                        needEquipTypeList.Add((int)DataSystem.EquipType.Weapon);
                    }
                }
                else
                {
                    // Find returns null when no owned equipment has this id, and
                    // BuildGemNeedMapForThisEquip returns at once on null, so such a slot adds
                    // nothing.
                    BuildGemNeedMapForThisEquip(userSysData.ViewUser.equips.Find(e => e.id == hero.weaponId), hero.gid);
                }

                if (hero.armetId == 0)
                {
                    if (!needEquipTypeList.Contains((int)DataSystem.EquipType.Helmet))
                    {
                        needEquipTypeList.Add((int)DataSystem.EquipType.Helmet);
                    }
                }
                else
                {
                    // The helmet slot is stored in the field named armetId.
                    BuildGemNeedMapForThisEquip(userSysData.ViewUser.equips.Find(e => e.id == hero.armetId), hero.gid);
                }

                if (hero.clothId == 0)
                {
                    if (!needEquipTypeList.Contains((int)DataSystem.EquipType.Armor))
                    {
                        needEquipTypeList.Add((int)DataSystem.EquipType.Armor);
                    }
                }
                else
                {
                    // The armor slot is stored in the field named clothId.
                    BuildGemNeedMapForThisEquip(userSysData.ViewUser.equips.Find(e => e.id == hero.clothId), hero.gid);
                }

                if (hero.decorationLeftId == 0)
                {
                    if (!needEquipTypeList.Contains((int)DataSystem.EquipType.Decoration))
                    {
                        needEquipTypeList.Add((int)DataSystem.EquipType.Decoration);
                    }

                }
                else
                {
                    BuildGemNeedMapForThisEquip(userSysData.ViewUser.equips.Find(e => e.id == hero.decorationLeftId), hero.gid);
                }
                // Both ornament slots map to the same Decoration type, so two empty ornament slots
                // still add only one entry.
                if (hero.decorationRightId == 0)
                {
                    if (!needEquipTypeList.Contains((int)DataSystem.EquipType.Decoration))
                    {
                        needEquipTypeList.Add((int)DataSystem.EquipType.Decoration);
                    }
                }
                else
                {
                    BuildGemNeedMapForThisEquip(userSysData.ViewUser.equips.Find(e => e.id == hero.decorationRightId), hero.gid);
                }
            }
        }

        /// <summary>
        /// Records the gems that one equipped item still needs for the given hero. For each gem
        /// slot below equipConf.gemSlot, materialList at the same index names the gem that belongs
        /// there. Filled slots are skipped and empty ones are recorded. If that gem has no crafting
        /// materials, its fragment (when one is configured) is recorded as well. Otherwise each
        /// material gem missing from the bag is recorded along with its fragment. Calling this
        /// directly adds to the existing caches and does not clear them.
        /// </summary>
        static public void BuildGemNeedMapForThisEquip(view.PBViewEquip viewEquip, int heroGid)
        {
            // A null view comes from a failed lookup of the equipment id in BuildNeedItemLists and
            // is treated as nothing to record.
            if (viewEquip == null)
            {
                return;
            }
            var equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
            //遍历已镶嵌宝石 找到没镶嵌宝石格子
            for (int gemSlotIndex = 0; gemSlotIndex < equipConf.gemSlot; ++gemSlotIndex)
            {
                // materialList is indexed by slot, so it must hold at least gemSlot entries for
                // this loop to stay in range.
                int gemNeedId = equipConf.materialList[gemSlotIndex];
                // A slot counts as filled when its matching slotNGid is positive. Only indexes 0
                // to 5 have a field to test.
                if ((gemSlotIndex == 0 && viewEquip.slot0Gid > 0) || (gemSlotIndex == 1 && viewEquip.slot1Gid > 0) ||
                    (gemSlotIndex == 2 && viewEquip.slot2Gid > 0) || (gemSlotIndex == 3 && viewEquip.slot3Gid > 0) ||
                    (gemSlotIndex == 4 && viewEquip.slot4Gid > 0) || (gemSlotIndex == 5 && viewEquip.slot5Gid > 0))
                {
					continue;
                }
                // The slot's own gem is recorded whether or not the bag already holds it. Only
                // material gems are checked against the bag below.
                AddNeedGemRecord(gemNeedId, heroGid);
                var mainGemConf = App.Game.ConfigureMgr.GetGemConf(gemNeedId);
                var userSysData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
                // A gem with no material list cannot be crafted from other gems, so its fragment
                // is the only further item to record.
                if (mainGemConf.material.Count == 0)
                {
                    config.PBGemFragmentConf fragmentConf = App.Game.ConfigureMgr.GetGemFragmentConfByGemID(gemNeedId);
                    // Not every gem has a fragment config, so a null result simply records nothing
                    // more.
                    if (fragmentConf != null)
                    {
                        AddNeedGemFragmentRecord(fragmentConf.gid, heroGid);
                    }
                }
                else
                {
                    int mainGemMatIndex;
                    for (mainGemMatIndex = 0; mainGemMatIndex < mainGemConf.material.Count; ++mainGemMatIndex)
                    {
                        // Only presence in the bag is tested, not quantity. Example: a gem needing
                        // two of material 5 is satisfied here by owning a single 5.
                        int propBagIndex = userSysData.ViewUser.gem.FindIndex(Gem => Gem.gid == mainGemConf.material[mainGemMatIndex].type);
                        if (propBagIndex == -1)
                        {
                            //如果包里没有 这个宝石就加入列表
                            AddNeedGemRecord(mainGemConf.material[mainGemMatIndex].type, heroGid);
                            config.PBGemFragmentConf fragmentConf = App.Game.ConfigureMgr.GetGemFragmentConfByGemID(mainGemConf.material[mainGemMatIndex].type);
                            if (fragmentConf != null)
                            {
                                AddNeedGemFragmentRecord(fragmentConf.gid, heroGid);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a fragment to the flat list and its hero to the map, skipping duplicates in both.
        /// Example: recording fragment 7 for hero 3 twice, then for hero 4, leaves list [7] and map
        /// {7: [3, 4]}.
        /// </summary>
        static private void AddNeedGemFragmentRecord(int gemFragmentGid,int heroGid)
        {
            if (!needGemFragmentList.Contains(gemFragmentGid))
            {
                needGemFragmentList.Add(gemFragmentGid);
            }
            if (!needGemFragmentToHeroList.ContainsKey(gemFragmentGid))
            {
                // The first record for a fragment creates its hero list and seeds it with the
                // current hero. Later calls go through the duplicate check in the else branch.
                needGemFragmentToHeroList.Add(gemFragmentGid, new List<int>());
                needGemFragmentToHeroList[gemFragmentGid].Add(heroGid);
            }
            else
            {
                if (!needGemFragmentToHeroList[gemFragmentGid].Contains(heroGid))
                {
                    needGemFragmentToHeroList[gemFragmentGid].Add(heroGid);
                }
            }
        }

        /// <summary>
        /// Same bookkeeping as AddNeedGemFragmentRecord, for gems: the flat list and the
        /// gem-to-heroes map both stay free of duplicates and always hold the same set of gem keys.
        /// </summary>
        static private void AddNeedGemRecord(int gemGid, int heroGid)
        {
            if(!needGemList.Contains(gemGid))
            {
                needGemList.Add(gemGid);
            }
            if (!needGemToHeroList.ContainsKey(gemGid))
            {
                needGemToHeroList.Add(gemGid, new List<int>());
                needGemToHeroList[gemGid].Add(heroGid);
            }
            else
            {
                if(!needGemToHeroList[gemGid].Contains(heroGid))
                {
                    needGemToHeroList[gemGid].Add(heroGid);
                }
            }
        }

        /// <summary>
        /// Returns the hero config gids that can use an item, or null. Gems and gem fragments come
        /// from the caches built by BuildNeedItemLists. Artifacts, scrolls and artifact fragments
        /// are resolved through configuration to the heroes that can wear the artifact, keeping
        /// only heroes the user owns. The result is null when the type is unhandled or the
        /// configuration lists no heroes. It is an empty list when heroes are configured but none
        /// is owned.
        /// </summary>
        static public List<int> GetNeededItemFitHerosList(int gid)
        {
            #region needed gem
            // The type checks run in order and the first match decides the branch, so an id is
            // treated as a gem before any other type is tried.
            if (((GlobalType)gid).IsGem())
            {
                if (needGemToHeroList.ContainsKey(gid))
                {
                    // The cached list is returned directly, so a caller that edits it changes the
                    // cache until the next rebuild.
                    return needGemToHeroList[gid];
                }
                else
                {
                    return null;
                }
            }
            else if (((GlobalType)gid).IsGemFragment())
            {
                if (needGemFragmentToHeroList.ContainsKey(gid))
                {
                    return needGemFragmentToHeroList[gid];
                }
                else
                {
                    return null;
                }
            }
            #endregion
            #region needed artifact
            else if (((GlobalType)gid).IsArtifact())
            {
                // heros.Count is read straight away, so QueryHerosByArtifact must return a list,
                // possibly empty, rather than null.
                var heros = App.Game.ConfigureMgr.QueryHerosByArtifact(gid);
                if (heros.Count > 0)
                {
                    var userData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
                    List<int> suitHeroList = new List<int>();
                    foreach (var item in heros)
                    {
                        // Ownership is matched on config gid, so owning any instance of that hero
                        // counts.
                        if (userData.ViewUser.heroes.Find(e => e.gid == item.gid) != null)
                        {
                            suitHeroList.Add(item.gid);
                        }
                    }
                    return suitHeroList;
                }
                else
                {
                    return null;
                }
            }
            else if (((GlobalType)gid).IsScroll())
            {
                var scroll = App.Game.ConfigureMgr.GetScrollConf(gid);
                // A scroll is resolved to the artifact it synthesizes, and that artifact's heroes
                // are then filtered exactly as in the artifact branch.
                var heros = App.Game.ConfigureMgr.QueryHerosByArtifact(scroll.synthesisArt);
                if (heros.Count > 0)
                {
                    var userData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
                    List<int> suitHeroList = new List<int>();
                    foreach (var item in heros)
                    {
                        if (userData.ViewUser.heroes.Find(e => e.gid == item.gid) != null)
                        {
                            suitHeroList.Add(item.gid);
                        }
                    }
                    return suitHeroList;
                }
                else
                {
                    return null;
                }
            }
            else if (((GlobalType)gid).IsArtifactFragment())
            {
                config.PBArtifactFragmentConf artFragmentConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(gid);
                // Only fragments that build a scroll have a hero path: fragment to scroll, scroll
                // to artifact, artifact to heroes. Any other fragment returns null.
                if(!((GlobalType)artFragmentConf.synthesisArtifactGid).IsScroll())
                {
                    return null;
                }
                var scroll = App.Game.ConfigureMgr.GetScrollConf(artFragmentConf.synthesisArtifactGid);
                var heros = App.Game.ConfigureMgr.QueryHerosByArtifact(scroll.synthesisArt);
                if (heros.Count > 0)
                {
                    var userData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
                    List<int> suitHeroList = new List<int>();
                    foreach (var item in heros)
                    {
                        if (userData.ViewUser.heroes.Find(e => e.gid == item.gid) != null)
                        {
                            suitHeroList.Add(item.gid);
                        }
                    }
                    return suitHeroList;
                }
                else
                {
                    return null;
                }
            }
            #endregion
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Answers whether an item currently fills a need. Gems and gem fragments are looked up in
        /// the caches. Equipment counts when its type is among the empty slot types, whatever hero
        /// it suits. An artifact fragment that builds a scroll counts when some hero has no
        /// artifact. Every other type returns false, including whole artifacts and scrolls.
        /// </summary>
        static public bool NeedThisItemRightNow(int gid)
        {
            #region needed gem
            if (((GlobalType)gid).IsGem())
            {
                return needGemList.Contains(gid);
            }
            else if (((GlobalType)gid).IsGemFragment())
            {
                return needGemFragmentList.Contains(gid);
            }
            #endregion
            #region needed equip
            else if (((GlobalType)gid).IsEquip())
            {
                var equipConf = App.Game.ConfigureMgr.GetEquipConf(gid);
                // Example: if some hero has no helmet, every helmet config id returns true here
                // regardless of quality or hero type.
                return needEquipTypeList.Contains(equipConf.type);
            }
            #endregion
            #region needed artifact
            else if (((GlobalType)gid).IsArtifactFragment())
            {
                config.PBArtifactFragmentConf artifactFragmentConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(gid);
                // The fragment's synthesis target decides the case, and only scroll targets can
                // return true.
                var artifactType = (GlobalType)artifactFragmentConf.synthesisArtifactGid;
                if (artifactType.IsScroll())
                {
                    //now scroll is only for the the first one;
                    return haveEmptyArtifact;
                }
                else
                {
                    return false;
                }
            }
            #endregion
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true as soon as the bag holds any item whose config type is heroMasteryItem, and
        /// false otherwise. Only the bag is consulted here.
        /// </summary>
        static public bool IsHeroCanMasterLevelUp(long heroId)
        {
            //正在放的时候等级可能还不够，不再这里判断了
            view.PBViewItem ViewItem = null;
            var userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            // Find stops at the first match, so one mastery item of any count is enough.
            ViewItem = userSysData.ViewUser.items.Find(e =>
            {
                return App.Game.ConfigureMgr.GetItemConf(e.gid).type == (int)DataSystem.ItemType.heroMasteryItem;
            });

            if (ViewItem == null)
            {
                return false;
            }
            else
            {
                return true;
            }

        }

        /// <summary>
        /// Looks the hero up by instance id. Soldiers can be upgraded when the lead-soldier config
        /// has items for the hero's gid at its current upgrade tier and the soldier level is still
        /// below the hero level. Example: hero level 30 with soldier level 28 gives true, and 30/30
        /// gives false. IsHeroSoldierUpgradable applies the same rule to a hero view.
        /// </summary>
        static public bool IsHeroCanLevelUpSoldier(long heroId)
        {
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            view.PBViewHero heroView = userSysData.ViewUser.heroes.Find(e => e.id == heroId);
            if (heroView == null)
            {
                return false;
            }
            bool canUpgrade = false;
            // A null or empty item array means this gid and upgrade pair has no soldier step
            // configured, so the result stays false.
            var items = HeroLeadSoldierConfigs.Instance.GetItems(heroView.gid, heroView.upgrade);
            if (items != null && items.Length > 0)
            {
                canUpgrade = heroView.soldierLevel < heroView.level;
            }
            return canUpgrade;
        }

        /// <summary>
        /// Finds the hero by instance id and compares the soul fragments needed for the next star
        /// against those held. The held fragments are the entry whose soul config recruits this
        /// hero's gid. Example: 20 needed and 25 held gives true. A hero with no matching soul
        /// fragment entry gives false. This variant has no star cap, unlike CanHeroBreakOut.
        /// </summary>
        static public bool IsHeroCanBreakOut(long heroId)
        {
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            view.PBViewHero heroView = userSysData.ViewUser.heroes.Find(e => e.id == heroId);
            if (heroView == null)
            {
                return false;
            }

            config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(heroView.gid);
            float needSoulCount = warriorConf.GetSfUpCount(heroView.star);
            // Each soul fragment is matched by its soul config's recruitHeroId, and the first
            // fragment that recruits this hero's gid is used.
            var soulFragement = userSysData.ViewUser.soulFragments.Find(e => App.Game.ConfigureMgr.GetSoulConf(e.gid).recruitHeroId == heroView.gid);
            if (soulFragement == null)
            {
                return false;
            }

            return needSoulCount <= soulFragement.count;
        }

        /// <summary>
        /// An equipped item can be strengthened while its level is below the account level.
        /// Example: an equipment level of 20 with an account level of 21 gives true, and 21 gives
        /// false. An id of 0 (empty slot) or an id with no matching owned equipment gives false.
        /// </summary>
        static private bool CanEquipStrangthen(long equipId)
        {
            if (equipId == 0)
            {
                return false;
            }

            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            view.PBViewEquip equipView = userSysData.ViewUser.equips.Find(e => e.id == equipId);
            if (equipView == null)
            {
                return false;
            }

            return equipView.level < userSysData.ViewUser.level;

        }

        /// <summary>
        /// Looks the hero up through the warrior system and returns true if any of its five slots
        /// passes CanEquipStrangthen. The || chain stops at the first slot that can be
        /// strengthened.
        /// </summary>
        static public bool IsHeroHaveEquipCanStrengthen(long heroId)
        {
            DataSystem.DataSysWarrior sysWarriorData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR) as DataSystem.DataSysWarrior;
            view.PBViewHero viewHero = sysWarriorData.GetHero(heroId);
            if (viewHero == null)
            {
                return false;
            }
            if (CanEquipStrangthen(viewHero.weaponId)
                ||CanEquipStrangthen(viewHero.clothId)
                ||CanEquipStrangthen(viewHero.armetId)
                ||CanEquipStrangthen(viewHero.decorationRightId)
                ||CanEquipStrangthen(viewHero.decorationLeftId))
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// More experience can be gained only while the hero's level is below the account level and
        /// the bag holds at least one experience item. At equal level the bag is not consulted.
        /// </summary>
        static public bool IsHeroCanHaveMoreExp(long heroId)
        {
            DataSystem.DataSysWarrior sysWarriorData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR) as DataSystem.DataSysWarrior;
            view.PBViewHero viewHero = sysWarriorData.GetHero(heroId);
            if (viewHero == null)
            {
                return false;
            }
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            if (viewHero.level < userSysData.ViewUser.level)
            {
                return HaveExpItemInBag();
            }

            return false;

        }

        /// <summary>
        /// True when any bag item's config type is expItem. Items whose config lookup returns null
        /// are skipped, not treated as matches.
        /// </summary>
        static public bool HaveExpItemInBag()
        {
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            if(userSysData.ViewUser.items.Find(
                e => App.Game.ConfigureMgr.GetItemConf(e.gid)!=null && App.Game.ConfigureMgr.GetItemConf(e.gid).type == (int)DataSystem.ItemType.expItem)!=null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds the hero by instance id and defers to the user system's artifact check for its
        /// config gid. An unknown id gives false.
        /// </summary>
        static public bool IsHeroHaveWearArtifact(long heroId)
        {
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            view.PBViewHero heroView = userSysData.ViewUser.heroes.Find(e => e.id == heroId);
            if (heroView == null)
            {
                return false;
            }
            return userSysData.CanActiveArtifactForHero(heroView.gid);
        }

        /// <summary>
        /// Drives the aggregate hero red dot. It is true when any hero's own indicator is on, or
        /// when enough souls are held to recruit a hero the user does not yet have. The hero loop
        /// stops at the first hit, and CanSummonSouls only runs when no hero indicator is on.
        /// </summary>
        static public bool HaveHeroIndicatorOn()
        {
            bool ret = false;
            DataSystem.DataSysWarrior sysWarriorData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR) as DataSystem.DataSysWarrior;
            var heroDic = sysWarriorData.GetHeroDic();
            foreach (var hero in heroDic.Values)
            {
                if (GetHeroIndicatorFlag(hero))
                {
                    ret = true;
                    break;
                }
            }
            if (!ret && CanSummonSouls())
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// A hero at level 0 never shows the indicator. Otherwise any one of five checks is enough,
        /// and || stops evaluating at the first one that passes.
        /// </summary>
        static public bool GetHeroIndicatorFlag(view.PBViewHero Hero)
        {
            if (Hero.level == 0)
            {
                return false;
            }
            if (CanHeroActiveArtifact(Hero)
                || IsHeroHaveEquipCanGemOrUP(Hero)
                || IsHeroSoldierUpgradable(Hero)
                || CanHeroBreakOut(Hero)
                || CanHeroAdv(Hero))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A hero can advance once its level reaches the evolve level for its current upgrade tier
        /// and every equipped slot holds gear whose grade exceeds that tier. Empty slots (id 0) do
        /// not block. Example: upgrade 2 with equipment grades 3, 3 and 4 gives true, and one
        /// grade-2 item gives false.
        /// </summary>
        static public bool CanHeroAdv(view.PBViewHero Hero)
        {
            config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
            if (Hero.level < warriorConf.GetEvolveLevel(Hero.upgrade))
            {
                return false;
            }
            bool ret = true;
            DataSystem.DataSysItem sysItemData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_ITEM) as DataSystem.DataSysItem;
            Int64[] equipIdList = { Hero.armetId, Hero.weaponId, Hero.decorationLeftId, Hero.decorationRightId, Hero.clothId };
            foreach (var equipid in equipIdList)
            {
                if (equipid > 0)
                {
                    view.PBViewEquip viewEquip = sysItemData.GetEquip(equipid);
                    config.PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
                    int equipGrade = UI.Utils.UIUtils.GetEquipGrade(equipConf.quality, equipConf.distinctionLevel);
                    // The grade comes from quality and distinctionLevel through UIUtils. A grade
                    // at or below the hero's tier is enough to stop the scan with false.
                    if (Hero.upgrade >= equipGrade)
                    {
                        ret = false;
                        break;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Three conditions must all hold: the hero has reached the global grabOpenLevel, it wears
        /// no artifact (artifactGid 0), and the user system reports an artifact it could activate.
        /// Example: open level 25, hero level 24 gives false even if an artifact is available.
        /// </summary>
        static public bool CanHeroActiveArtifact(view.PBViewHero Hero)
        {
            bool ret = false;
            DataSystem.DataSysUser userSysData = App.Game.DataSysMgr.DataSysUser;
            int heroLevel = Hero.level;
            int openLevel = App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel;

            if (heroLevel >= openLevel
                && Hero.artifactGid == 0
                && userSysData.CanActiveArtifactForHero(Hero.gid))
            {
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Compares the soul count held under the warrior config's sfId with the count needed for
        /// the next star, and stops at star 6. Example: 30 needed, 30 held, star 5 gives true; the
        /// same counts at star 6 give false. A missing soul entry counts as 0 held.
        /// </summary>
        static public bool CanHeroBreakOut(view.PBViewHero Hero)
        {
            config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);

            DataSystem.DataSysWarrior sysWarriorData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR) as DataSystem.DataSysWarrior;
            int sfId = warriorConf.sfId;
            float haveSoulCount = 0;
            if (sysWarriorData.GetSoul(sfId) != null)
            {
                haveSoulCount = sysWarriorData.GetSoul(sfId).count;
            }

            float needSoulCount = warriorConf.GetSfUpCount(Hero.star);
            return haveSoulCount >= needSoulCount && Hero.star < 6;
        }

        /// <summary>
        /// Same rule as IsHeroSoldierUpgradable's counterpart IsHeroCanLevelUpSoldier, but applied
        /// to a hero view. A null view or gid 0 gives false without reading configuration.
        /// </summary>
        static public bool IsHeroSoldierUpgradable(view.PBViewHero Hero)
        {
            bool ret = false;
            if (Hero != null && Hero.gid != 0)
            {
                var items = HeroLeadSoldierConfigs.Instance.GetItems(Hero.gid, Hero.upgrade);
                if (items != null && items.Length > 0)
                {
                    ret = Hero.soldierLevel < Hero.level;
                }
            }
            return ret;
        }

        /// <summary>
        /// Walks every soul config and returns true at the first soul that is held in enough
        /// quantity to recruit a hero the user does not own yet. Souls the user has no entry for
        /// are skipped. Souls whose hero is already owned never count, however many are held.
        /// Example: recruitCost 50 with 60 held and the hero not owned gives true.
        /// </summary>
        static public bool CanSummonSouls()
        {
            bool ret = false;
            DataSystem.DataSysWarrior sysWarriorData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR) as DataSystem.DataSysWarrior;
            var SoulDic = App.Game.ConfigureMgr.GetSoulDic();
            foreach (var key in SoulDic.Keys)
            {
                var ViewSoul = sysWarriorData.GetSoul(key);
                if (ViewSoul == null)
                {
                    continue;
                }
                var conf = SoulDic[key];
           
                int heroGid = conf.recruitHeroId;
                // An index of -1 means no owned hero has the recruit target's gid.
                int index = Radical.FindIndex(sysWarriorData.GetHeroDic(), hero => hero.Value.gid == heroGid);
                if (index == -1)
                {
                    if (ViewSoul != null && ViewSoul.count >= conf.recruitCost)
                    {
                        ret = true;
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Predicate over the integer equipment state that UIUtils.GetEquipState returns for one
        /// equipped item.
        /// </summary>
        public delegate bool CheckState(int st);
        //check the hero has any equip
        static public bool IsHeroHaveEquipIsStatus(view.PBViewHero viewHero,CheckState check)
        {
            if (viewHero == null)
            {
                return false;
            }
            bool haveEquipCanUp = false;
            DataSystem.DataSysItem sysItemData = (DataSystem.DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_ITEM);
            Int64[] equipIdList = { viewHero.armetId, viewHero.weaponId, viewHero.decorationLeftId, viewHero.decorationRightId, viewHero.clothId };
            foreach (var equipid in equipIdList)
            {
                if (equipid > 0)
                {
                    view.PBViewEquip viewEquip = sysItemData.GetEquip(equipid);
                    int equipState = UI.Utils.UIUtils.GetEquipState(viewEquip);
                    if (check(equipState))
                    {
                        haveEquipCanUp = true;
                        break;
                    }
                }
            }
            return haveEquipCanUp;
        }

        /// <summary>
        /// Accepts any positive state, so it covers the states checked separately by
        /// IsHeroHaveEquipCanUpgrade (2) and IsHeroHaveGemCanInlay (1), as well as any larger
        /// state.
        /// </summary>
        static public bool IsHeroHaveEquipCanGemOrUP(view.PBViewHero viewHero)
        {
            return IsHeroHaveEquipIsStatus(viewHero, (st) => { return st > 0; });
        }

        /// <summary>
        /// Looks the hero up by instance id and tests for state 2. A null lookup falls through to
        /// IsHeroHaveEquipIsStatus, which returns false.
        /// </summary>
        static public bool IsHeroHaveEquipCanUpgrade(long heroId)
        {
            var sysWarriorData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR) as DataSystem.DataSysWarrior;
            var viewHero = sysWarriorData.GetHero(heroId);
            return IsHeroHaveEquipIsStatus(viewHero, (st) => { return st == 2; });
        }

        /// <summary>
        /// Looks the hero up by instance id and tests for state 1, under the same null handling as
        /// IsHeroHaveEquipCanUpgrade.
        /// </summary>
        static public bool IsHeroHaveGemCanInlay(long heroId)
        {
            var sysWarriorData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR) as DataSystem.DataSysWarrior;
            var viewHero = sysWarriorData.GetHero(heroId);

            return IsHeroHaveEquipIsStatus(viewHero, (st) => { return st == 1; });
        }

        /// <summary>
        /// Returns false for an unknown hero, a missing hero config, or honor below the evolve cost
        /// for the current upgrade tier. Otherwise it returns true. Example: 500 honor held against
        /// a cost of 600 gives false, and 600 gives true.
        /// </summary>
        static public bool IsHeroCanEvolve(long heroId)
        {
            var sysWarriorData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR) as DataSystem.DataSysWarrior;
            DataSystem.DataSysItem sysItemdata = (DataSystem.DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_ITEM);
            var viewHero = sysWarriorData.GetHero(heroId);
            if (viewHero == null) return false;
            var haveHonor = sysItemdata.GetCurHonorCount();
            var warriorConf = App.Game.ConfigureMgr.GetHeroConf(viewHero);
            if (warriorConf == null)return false;
            var needHonor = warriorConf.GetEvolveCostHonor(viewHero.upgrade);
            if (haveHonor < needHonor) return false;
            float haveSoulCount = 0;
            if (sysWarriorData.GetSoul(warriorConf.sfId) != null)
            {
                haveSoulCount = sysWarriorData.GetSoul(warriorConf.sfId).count;
            }

            return true;
        }

        /// <summary>
        /// True whenever the hero has at least one skill point. A missing hero or a point count of
        /// 0 or below gives false.
        /// </summary>
        static public bool IsHeroHaveSkillCanLevelUp(long heroId)
        {
            DataSystem.DataSysWarrior sysWarriorData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR) as DataSystem.DataSysWarrior;
            DataSystem.DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
            var viewHero = sysWarriorData.GetHero(heroId);
            if (viewHero == null)
                return false;

            //不判断技能是否到等级上限和技能书类型，如果可以使用技能指示点，则认为技能可升级
            int skillPoint = viewHero.skillPoint;
            if (skillPoint <= 0)
                return false;

            return true;
        }

        /// <summary>
        /// skillinfo is read as a flat list of three-value groups starting with the skill gid
        /// followed by its priority, so the loop steps by 3. Example: [101, 5, x, 102, 8, y] with
        /// skill 102 gives 8. A skill that is not listed gets priority 0.
        /// </summary>
        private static int GetSkillPriority(int HeroGid, int SkillGid)
        {
            int priority = 0;

            config.PBHeroSkillConf heroSkillConf = App.Game.ConfigureMgr.GetHeroSkillConf(HeroGid);
            for (int i = 0; i < heroSkillConf.skillinfo.Count; i = i + 3)
            {
                if (SkillGid == heroSkillConf.skillinfo[i])
                {
                    priority = heroSkillConf.skillinfo[i + 1];
                    break;
                }
            }

            return priority;
        }

        /// <summary>
        /// Carries one skill's sort key and the gid and level that CreateHeroInfo writes out after
        /// sorting.
        /// </summary>
        public class SkillPriorityData
        {
            public int priority;
            public int gid;
            public int level;

            public SkillPriorityData(int _priority, int _gid, int _level)
            {
                priority = _priority;
                gid = _gid;
                level = _level;
            }
        }

        /// <summary>
        /// Orders higher priority first: returning 1 when lhs is lower moves it later. Equal
        /// priorities compare as 0, and List.Sort is not stable, so tied skills have no guaranteed
        /// order. Example: priorities 5, 8, 3 sort to 8, 5, 3.
        /// </summary>
        private static int SkillPriorityComparator(SkillPriorityData lhs, SkillPriorityData rhs)
        {
            int result;
            if (lhs.priority == rhs.priority)
            {
                result = 0;
            }
            else
            {
                result = (lhs.priority < rhs.priority) ? 1 : -1;
            }
            return result;
        }

        /// <summary>
        /// Resource name of the last clip started by PlayHeroSound, kept so the next non-unique
        /// play can stop it. Null until the first play.
        /// </summary>
        private static string lastHeroSound = null;

        /// <summary>
        /// A hero has HeroSoundCount voice clips, "hero_{gid}_{n}" with n from 1.
        /// </summary>
        public const int HeroSoundCount = 3;

        /// <summary>
        /// Plays voice number index of the hero; -1 picks one at random. A hero's voice stops the
        /// one before it, unless unique, when it is not started while that one still plays.
        /// </summary>
        public static void PlayHeroSound(int heroGid, int index, bool unique)
        {
            if (index < 0)
            {
                // UnityEngine.Random.Range with int arguments excludes the upper bound, so this
                // picks 1 to HeroSoundCount inclusive.
                index = UnityEngine.Random.Range(1, HeroSoundCount + 1);
            }
            string name = "hero_" + heroGid + "_" + index;
            // lastHeroSound is updated even for unique plays, so the next non-unique play stops
            // whichever clip was started most recently.
            if (!unique && lastHeroSound != null)
            {
                App.SoundMgr.Stop(lastHeroSound);
            }
            App.SoundMgr.Play(name, false, 1f, unique);
            lastHeroSound = name;
        }
        /// <summary>
        /// Builds battle-engine hero data from a hero view. Skills are sorted by configured
        /// priority and written as gid/level pairs. Equipment is written as gid/level pairs, inlaid
        /// gems as equipment-gid/gem-gid/0 triples, and the worn artifact as a gid/level pair.
        /// Glyphs go in as nested arrays. Only left is tested for -1, so top is ignored whenever
        /// left is -1.
        /// </summary>
        public static LBE.Data.HeroInfo CreateHeroInfo(view.PBViewHero hero, int left = -1, int top = -1)
        {
            LBE.Data.HeroInfo heroInfo;
            // 如果Left或者Top是-1，那么代表不需要排列在阵型中
            if (left == -1)
            {
                heroInfo = (LBE.Data.HeroInfo)LBE.Data.WarriorInfo.Create(hero.gid, hero.level, hero.upgrade, hero.star, hero.masteryLevel);
            }
            else
            {
                heroInfo = (LBE.Data.HeroInfo)LBE.Data.WarriorInfo.Create(hero.gid, hero.level, hero.upgrade, hero.star, hero.masteryLevel, left, top);
            }

            var sysItemData = (DataSystem.DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_ITEM);
            view.PBViewEquip viewEquip;
            List<int> equipsInfo = new List<int>();
            List<int> artifactInfo = new List<int>();
            List<int> gemInfo = new List<int>();
            List<int> spellsInfo = new List<int>();

            List<SkillPriorityData> skillPriorityDatas = new List<SkillPriorityData>();

            // A skill slot is included only when it has a gid and its level is not -1.
            if (hero.skill1Gid != 0 && hero.skill1Level != -1)
            {
                int priority = GetSkillPriority(hero.gid, hero.skill1Gid);
                skillPriorityDatas.Add(new SkillPriorityData(priority, hero.skill1Gid, hero.skill1Level));
            }
            
            if (hero.skill2Gid != 0 && hero.skill2Level != -1)
            {
                int priority = GetSkillPriority(hero.gid, hero.skill2Gid);
                skillPriorityDatas.Add(new SkillPriorityData(priority, hero.skill2Gid, hero.skill2Level));
            }

            if (hero.skill3Gid != 0 && hero.skill3Level != -1)
            {
                int priority = GetSkillPriority(hero.gid, hero.skill3Gid);
                skillPriorityDatas.Add(new SkillPriorityData(priority, hero.skill3Gid, hero.skill3Level));
            }

            if (hero.skill4Gid != 0 && hero.skill4Level != -1)
            {
                int priority = GetSkillPriority(hero.gid, hero.skill4Gid);
                skillPriorityDatas.Add(new SkillPriorityData(priority, hero.skill4Gid, hero.skill4Level));
            }

            // Sorting before flattening fixes the order of SpellsInfo by priority, highest first.
            skillPriorityDatas.Sort(SkillPriorityComparator);

            // Example: skill 201 at level 3 with priority 8 and skill 202 at level 1 with priority
            // 5 flatten to [201, 3, 202, 1].
            for (int i = 0; i < skillPriorityDatas.Count; ++i)
            {
                spellsInfo.Add(skillPriorityDatas[i].gid);
                spellsInfo.Add(skillPriorityDatas[i].level);
            }

            // This slot order (weapon, helmet, armor, left, right) fixes the order of EquipsInfo
            // and GemsInfo.
            Int64[] equipIdList = { hero.weaponId, hero.armetId, hero.clothId, hero.decorationLeftId, hero.decorationRightId };
            foreach (var equipid in equipIdList)
            {
                if (equipid != 0)
                {
                    viewEquip = sysItemData.GetEquip(equipid);
                    // An id with no matching equipment is skipped entirely, so it adds neither
                    // equipment nor gem entries.
                    if (viewEquip == null)
                    {
                        continue;
                    }
                    equipsInfo.Add(viewEquip.gid);
                    equipsInfo.Add(viewEquip.level);
                    foreach (var gemid in new int[] { viewEquip.slot0Gid, viewEquip.slot1Gid, viewEquip.slot2Gid,
                            viewEquip.slot3Gid,viewEquip.slot4Gid,viewEquip.slot5Gid })
                    {
                        // Each filled gem slot adds its own triple. Example: equipment 1500 with
                        // gems 1100 in slot 0 and 1102 in slot 3 adds [1500, 1100, 0, 1500, 1102,
                        // 0].
                        if (gemid> 0)
                        {
                            gemInfo.Add(viewEquip.gid);
                            gemInfo.Add(gemid);
                            gemInfo.Add( 0);
                        }
                    }
                }
            }
            if (hero.artifactGid > 0)
            {
                DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
                // The artifact level comes from the user's artSkill entry with the same gid.
                // Without one, ArtifactInfo stays empty even though the hero wears an artifact.
                var art = userSysData.ViewUser.artSkill.Find(e => e.gid == hero.artifactGid);
                if (art != null)
                {
                    artifactInfo.Add(art.gid);
                    artifactInfo.Add(art.level);
                }
            }
            heroInfo.SpellsInfo = spellsInfo.ToArray();
            heroInfo.EquipsInfo = equipsInfo.ToArray();
            heroInfo.ArtifactInfo = artifactInfo.ToArray();
            heroInfo.GemsInfo = gemInfo.ToArray();

            heroInfo.GlyphInfo = GetHeroGlyphArrayArray(hero.id);
            return heroInfo;
        }

        #region user glyph
        /// <summary>
        /// Returns one int array per glyph equipped on the hero: the glyph gid followed by
        /// gid/value pairs for each positive affix. Example: affixGids [3, 0, 5] with affixValues
        /// [10, 0, 7] gives [gid, 3, 10, 5, 7]. affixValues must be at least as long as affixGids.
        /// </summary>
        public static int[][] GetHeroGlyphArrayArray(long heroId)
        {
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            var glyphIdsList = userSysData.GetHeroEquipedGlyph(heroId);
            int[][] glyph = new int[glyphIdsList.Count][];
            for (int i = 0; i < glyphIdsList.Count; ++i)
            {
                List<int> currGlyphValues = new List<int>();
                var viewHeroGlyph = userSysData.GetGlyph(glyphIdsList[i]);
                currGlyphValues.Add(viewHeroGlyph.gid);
                for (int j = 0; j < viewHeroGlyph.affixGids.Count; j++)
                {
                    if(viewHeroGlyph.affixGids[j]>0)
                    {
                        currGlyphValues.Add(viewHeroGlyph.affixGids[j]);
                        currGlyphValues.Add(viewHeroGlyph.affixValues[j]);
                    }
                }
                glyph[i] = currGlyphValues.ToArray();
            }
            return glyph;
        }
        #endregion

        /// <summary>
        /// Builds a complete warrior, including a fresh tech-segment pass over buildings and runes,
        /// just to read its abilities, so each call repeats that work.
        /// </summary>
        public static LBE.Ability[] GetHeroAbilitys(view.PBViewHero heroView)
        {
            var warrior = CreateWarrior(heroView);
            return warrior.Abilities;
        }
        /// <summary>
        /// Creates a warrior from a hero view without a formation position, through CreateHeroInfo
        /// and the HeroInfo overload.
        /// </summary>
        public static LBE.Warrior CreateWarrior(view.PBViewHero hero)
        {
            LBE.Data.HeroInfo heroInfo = GameLogicUtil.CreateHeroInfo(hero);

            return GameLogicUtil.CreateWarrior(heroInfo);
        }

        /// <summary>
        /// The single warrior is placed in an army that carries only the current building and rune
        /// tech segment, so its abilities include those bonuses.
        /// </summary>
        public static LBE.Warrior CreateWarrior(LBE.Data.HeroInfo heroInfo)
        {
            LBE.Data.ArmyInfo armyInfo = GameLogicUtil.GetEmptyArmyInfoWithAllTechSegments();

            return LBE.Utils.ArmyHelper.CreateSingle(heroInfo, armyInfo);
        }

        /// <summary>
        /// All warriors share one army built with the current tech segment, and
        /// ArmyHelper.CreateAll creates them together.
        /// </summary>
        public static LBE.Warrior[] CreateWarriors(LBE.Data.WarriorInfo[] infos)
        {
            LBE.Data.ArmyInfo armyInfo = GameLogicUtil.GetEmptyArmyInfoWithAllTechSegments();

            foreach (LBE.Data.WarriorInfo wi in infos)
            {
                armyInfo.AddWarrior(wi);
            }

            return LBE.Utils.ArmyHelper.CreateAll(armyInfo);
        }

        /// <summary>
        /// Same as the WarriorInfo overload, but each hero view is first converted with
        /// CreateHeroInfo without a formation position.
        /// </summary>
        public static LBE.Warrior[] CreateWarriors(view.PBViewHero[] heroViews)
        {
            LBE.Data.ArmyInfo armyInfo = GameLogicUtil.GetEmptyArmyInfoWithAllTechSegments();

            foreach (view.PBViewHero hero in heroViews)
            {
                armyInfo.AddWarrior(GameLogicUtil.CreateHeroInfo(hero));
            }

            return LBE.Utils.ArmyHelper.CreateAll(armyInfo);
        }

        /// <summary>
        /// Reads the HP ability from a freshly built warrior. The value is truncated to int by the
        /// cast, and 0 is returned when no HP ability is present.
        /// </summary>
        public static int GetHeroMaxHp(view.PBViewHero hero)
        {
            var abilities = GetHeroAbilitys(hero);
            int index = Radical.FindIndex(abilities, e => e.type == LBE.AbilityType.HP);
            if (index == -1)
            {
                return 0;
            }
            return (int)abilities[index].value;
        }

        /// <summary>
        /// Computes the power of the carried heroes only. Each carried id is matched to a hero view
        /// and ids without one are skipped. Each hero is added as a group at its soldier level to
        /// an army that holds the current tech segment, with the building power sum in ExtraData.
        /// The float result of Compute is truncated to int.
        /// </summary>
        public static int ReCalculatePower()
        {
            DataSystem.DataSysWarrior sysData = (DataSystem.DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_WARRIOR);
            DataSystem.DataSysUser userData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);

            LBE.Data.ArmyInfo armyInfo = GameLogicUtil.GetEmptyArmyInfoWithAllTechSegments();

            foreach (long id in sysData.CarryedHeros)
            {
                var hero = userData.ViewUser.heroes.Find(e => e.id == id);
                if (hero != null)
                {
                    LBE.Data.HeroInfo heroInfo = GameLogicUtil.CreateHeroInfo(hero);

                    LBE.Ralrorex.PlaybackUtils.AddHeroGroup(armyInfo, heroInfo, hero.soldierLevel, true);
                }
            }

            return (int)LBE.Ralrorex.PowerRankManager.Instance.Compute(armyInfo);
        }

        /// <summary>
        /// Two equipment ids are in the same upgrade tree when they are identical, or when both
        /// configs exist, share a type and list the same hero types according to
        /// SysUtil.IsIntListTheSame. A missing config gives false.
        /// </summary>
        public static bool IsEquipBelongsToTheSameUpgradeTree(int aGid, int bGid)
        {
            if (aGid == bGid)
            {
                return true;
            }
            var aConf = App.Game.ConfigureMgr.GetEquipConf(aGid);
            var bConf = App.Game.ConfigureMgr.GetEquipConf(bGid);
            if (aConf == null || bConf == null)
            {
                return false;
            }

            if (aConf.type != bConf.type)
            {
                return false;
            }

            return LittleEmpire2.Base.Util.SysUtil.IsIntListTheSame(aConf.heroTypeList,bConf.heroTypeList);
        }

        /// <summary>
        /// Compares quality first and distinctionLevel only on equal quality. Example: quality 3
        /// with distinction 1 beats quality 2 with distinction 5. Equal ids, missing configs or
        /// fully equal keys give false.
        /// </summary>
        public static bool IsAEquipBatterThanB(int aGid, int bGid)
        {
            if (aGid == bGid)
            {
                return false;
            }

            var aEquipConf = App.Game.ConfigureMgr.GetEquipConf(aGid);
            var bEquipConf = App.Game.ConfigureMgr.GetEquipConf(bGid);
            if (aEquipConf == null || bEquipConf == null)
            {
                return false;
            }

            if (aEquipConf.quality != bEquipConf.quality)
            {
                return aEquipConf.quality > bEquipConf.quality;
            }

            return aEquipConf.distinctionLevel > bEquipConf.distinctionLevel;
        }

        /// <summary>
        /// Counts the activities whose indicator is on. Activity configs are filtered through
        /// IsSpecialActivity and deduplicated by type, with the first config of each type kept and
        /// later ones logged. GetActivityIndicator is then asked once per remaining type.
        /// </summary>
        public static int GetAllActivityIndicatorCount()
        {
            int count = 0;
            List<userconfigs.PBActivityConf> conflist = new List<userconfigs.PBActivityConf>();
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            // 去除掉1007， 1001， 1009， 1023， 1024 这5种活动
            foreach (userconfigs.PBActivityConf conf in userSysData.ActivityConfs)
            {
                // Null configs are skipped before their type is read.
                if (conf != null && IsSpecialActivity(conf.type))
                {
                    if (!ContainsConf(conflist, conf))
                    {
                        conflist.Add(conf);
                    }
                    else
                    {
                        Logger.LogRed("duplicate:" + conf.type);
                    }
                }
            }
            // Because the list holds one config per type, each activity type adds at most 1 to the
            // count.
            foreach (userconfigs.PBActivityConf conf in conflist)
            {
                if(GetActivityIndicator(conf.type))
                {
                    ++count;
                }
            }
            return count;
        }

        /// <summary>
        /// Dispatches on activity type to the matching indicator check. Types without a case give
        /// false. The daily gift case is evaluated inline.
        /// </summary>
        public static bool GetActivityIndicator(int activityType)
        {
            switch (activityType)
            {
                // Daily gift rules are scanned in order and the first deciding rule ends the scan.
                // A missing user activity gives false. Only rules with status 2 whose level
                // requirement is met are considered. entry[0].valueIntArray holds claimed levels
                // stored as needLevel - 1, and eight claims mean all are taken. Example: account
                // level 9 (+1 = 10), a rule needing 10 and claims [4] give true. int.Parse throws
                // on non-numeric rule values.
                case (int)userconfigs.PBActivityConf.PBActivityType.EVERY_DAY_GIFT:
                    bool haveReward = false;
                    DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
                    userconfigs.PBActivityConf conf = userSysData.GetActivityConf(activityType);
                    view.PBViewUserActivity viewAct = userSysData.GetActivity(activityType);
                    if (conf != null)
                    {
                        foreach (var rule in conf.rules)
                        {
                            // value1解释为领取状态，value2解释为领奖需求等级
                            int needLevel = int.Parse(rule.value2);
                            int status = int.Parse(rule.value1);

                            if (viewAct == null)
                            {
                                haveReward = false;
                                break;
                            }

                            // ViewUser.level + 1 is compared with the configured level, matching
                            // the needLevel - 1 form used for claimed entries.
                            if (viewAct != null && status == 2 &&
                                userSysData.ViewUser.level + 1 >= needLevel)
                            {
                                // No entries at all means nothing has been claimed, so the first
                                // eligible rule lights the indicator.
                                if (viewAct.data.entry.Count == 0)
                                {
                                    haveReward = true;
                                    break;
                                }

                                if (viewAct.data.entry.Count > 0
                                    && viewAct.data.entry[0].valueIntArray.Count == 8)
                                {
                                    haveReward = false;
                                    break;
                                }

                                if (viewAct.data.entry.Count > 0
                                    && !viewAct.data.entry[0].valueIntArray.Contains(needLevel - 1))
                                {
                                    // 没有领取
                                    haveReward = true;
                                    break;
                                }
                            }
                        }
                    }
                    return haveReward;

                case (int)userconfigs.PBActivityConf.PBActivityType.NEW_LEVEL:
                    return GetNewLevelIndicator();
                    
                case (int)userconfigs.PBActivityConf.PBActivityType.NEW_LOGIN:
                    return GetNewLoginIndicator();

                case (int)userconfigs.PBActivityConf.PBActivityType.MANUAL_SHOOTER:
                    return GetShooterIndicator();

                case (int)userconfigs.PBActivityConf.PBActivityType.DISCOUNT_PURCHASE:
                    return GetDiscountIndicator();

                case (int)userconfigs.PBActivityConf.PBActivityType.MONTH_LIFE_CARD:
                    return GetMonthLifetimeCardIndicator();

                case (int)userconfigs.PBActivityConf.PBActivityType.GIFT_PACKAGE:
                    return GetGiftPackageIndicator();

                case (int)userconfigs.PBActivityConf.PBActivityType.DAY_ACCUMULATE_PAY:
                    return GetDayAccumulatePayIndicator();
                case (int)userconfigs.PBActivityConf.PBActivityType.FEE_CHIPS_ACTIVITY:
                    return GetScoreRecuiteIndicator();

                default:
                    return false;
            }
        }
        /// <summary>
        /// Returns true for every activity type except the five listed, which
        /// GetAllActivityIndicatorCount therefore never counts.
        /// </summary>
        public static bool IsSpecialActivity(int type)
        {
            bool ret = false;
            if (type != (int)userconfigs.PBActivityConf.PBActivityType.EVERY_DAY_RECRUIT &&
                type != (int)userconfigs.PBActivityConf.PBActivityType.EVERYDAYFREESHOP &&
                type != (int)userconfigs.PBActivityConf.PBActivityType.WEEKEND_GUILD_LOVE_RECRUIT &&
                type != (int)userconfigs.PBActivityConf.PBActivityType.SIGN_IN_ACTIVITY &&
                type != (int)userconfigs.PBActivityConf.PBActivityType.FEE_VIP_CHIPS_ACTIVITY)
            {
                ret = ret || true;
            }
            return ret;
        }

        /// <summary>
        /// Indicator for the fee-chips activity. A rule with value1 "1" supplies the cost limit
        /// from value5. A rule with value1 "2" lights the indicator when its score (value2) is
        /// below the user activity's value2. Finally, holding more mojo than the cost limit also
        /// lights it. Example: cost limit 100 and 150 mojo gives true whatever the scores. Without
        /// a config the result is false.
        /// </summary>
        public static bool GetScoreRecuiteIndicator()
        {
            bool haveReward = false;
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            view.PBViewUserActivity viewAct = userSysData.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.FEE_CHIPS_ACTIVITY);
            userconfigs.PBActivityConf conf = userSysData.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.FEE_CHIPS_ACTIVITY);
            if (conf != null)
            {
                int costLimit = 0;
                foreach (var rule in conf.rules)
                {
                    //约定：第一个就是消耗属性，第二个是积分属性，第三个是兑换物属性
                    //scoreRecruit score_need    5       10      1
                    if ((int)userconfigs.PBActivityConf.PBActivityType.FEE_CHIPS_ACTIVITY == conf.type)
                    {
                        // value1解释为属性类型，1为积分获取条件，2为兑换条件，3为领取物品条件
                        if (rule.value1 == "1")
                        {
                            costLimit = int.Parse(rule.value5);
                        }
                        else if (rule.value1 == "2")
                        {
                            int score = int.Parse(rule.value2);
                            if(viewAct != null && score<viewAct.value2)
                            {
                                haveReward = true;
                            }
                        }
                        else if (rule.value1.Equals("3"))
                        {

                        }

                    }
                }

                // When no "1" rule exists the limit stays 0, so any positive mojo balance lights
                // the indicator.
                if (userSysData.ViewUser.mojo > costLimit)
                {
                    haveReward = true;
                }
            }
            return haveReward;
        }

        /// <summary>
        /// Indicator for the sign-in activity. Rules are indexed by position, and the rule at the
        /// index in viewAct.value1 is examined. Status 2 gives true. Status 3 gives true when the
        /// VIP level reaches that rule's value2 - 1. A missing user activity gives true as soon as
        /// one rule exists. GetActivityIndicator has no case for this type, and IsSpecialActivity
        /// excludes it.
        /// </summary>
        public static bool GetSignInIndicator()
        {
            bool haveReward = false;
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            view.PBViewUserActivity viewAct = userSysData.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.SIGN_IN_ACTIVITY);
            userconfigs.PBActivityConf conf = userSysData.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.SIGN_IN_ACTIVITY);
            if (conf != null)
            {
                int sequeue = 0;
                foreach (var rule in conf.rules)
                {
                    int signvp = int.Parse(rule.value1);

                    if (viewAct == null)
                    {
                        haveReward = true;
                        break;
                    }

                    if (sequeue == viewAct.value1)
                    {
                        int complete_status = viewAct.value2;
                        if (complete_status == 2)
                        {
                            haveReward = true;
                            break;
                        }
                        else if (complete_status == 3)
                        {
                            if (userSysData.ViewUser.vip.vipLevel >= (int.Parse(rule.value2) - 1))
                            {
                                haveReward = true;
                                break;
                            }
                        }
                    }

                    sequeue++;
                }
            }
            return haveReward;
        }

        /// <summary>
        /// Indicator for the VIP sign-in activity. Each rule needs VIP level value2 - 1. Without a
        /// user activity, the first rule the VIP level satisfies gives true. Otherwise only the
        /// rule at index viewAct.value1 is checked, and any status other than 1 with enough VIP
        /// level gives true. Example: VIP 4 with the current rule needing value2 5 (4) and status 2
        /// gives true.
        /// </summary>
        public static bool GetVipSignInIndicator()
        {
            bool haveReward = false;
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            view.PBViewUserActivity viewAct = userSysData.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.FEE_VIP_CHIPS_ACTIVITY);
            userconfigs.PBActivityConf conf = userSysData.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.FEE_VIP_CHIPS_ACTIVITY);
            if (conf != null)
            {
                int sequeue = 0;
                foreach (var rule in conf.rules)
                {
                    int signvip = int.Parse(rule.value2) - 1;

                    if (viewAct == null &&
                        userSysData.ViewUser.vip.vipLevel >= signvip)
                    {
                        haveReward = true;
                        break;
                    }

                    if (viewAct != null && sequeue == viewAct.value1)
                    {
                        int complete_status = viewAct.value2;
                        if (complete_status != 1 &&
                            userSysData.ViewUser.vip.vipLevel >= signvip)
                        {
                            haveReward = true;
                            break;
                        }
                    }

                    sequeue++;
                }
            }
            return haveReward;
        }


        /// <summary>
        /// Indicator for the new-login activity. value1 is the number of login days needed and
        /// viewAct.value1 the days logged. A missing user activity gives true as soon as one rule
        /// exists. A rule whose day count is reached and whose count is not in the claimed list
        /// gives true. Claimed entries here store the day count itself, not count - 1. Example: 5
        /// days logged, rule 3, claimed [1, 2] gives true.
        /// </summary>
        public static bool GetNewLoginIndicator()
        {
            bool haveReward = false;
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            userconfigs.PBActivityConf conf = userSysData.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.NEW_LOGIN);
            view.PBViewUserActivity viewAct = userSysData.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.NEW_LOGIN);

            if (conf != null)
            {
                foreach (var rule in conf.rules)
                {
                    // 至少要满足一个条件才是指示点
                    // value1解释为领奖需求登录天数
                    int needDays = int.Parse(rule.value1);

                    if (viewAct == null)
                    {
                        haveReward = true;
                        break;
                    }

                    if (viewAct != null && viewAct.value1 >= needDays)
                    {
                        if (viewAct.data.entry.Count == 0)
                        {
                            haveReward = true;
                            break;
                        }

                        if (viewAct.data.entry.Count > 0
                            && !viewAct.data.entry[0].valueIntArray.Contains(needDays))
                        {
                            // 没有领取
                            haveReward = true;
                            break;
                        }
                    }
                }
            }
            return haveReward;
        }

        /// <summary>
        /// Indicator for the shooter activity. viewAct.value1 counts rewards already taken (0
        /// without a user activity). While it is below the number of rules, the show flag alone
        /// lights the indicator. Once the flag is cleared, the next rule's mojo amount in value1
        /// must not exceed the balance. Example: 2 taken, rule 2 needs 300, balance 250 gives
        /// false. An unparsable value leaves 0, which any balance meets.
        /// </summary>
        static public bool GetShooterIndicator()
        {
            bool haveReward = false;
            DataSystem.DataSysUser userSysData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;

            userconfigs.PBActivityConf shooterConf = userSysData.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.MANUAL_SHOOTER);
            if (shooterConf != null)
            {
                int hadRewardCount = 0;
                view.PBViewUserActivity ViewAct = userSysData.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.MANUAL_SHOOTER);
                if (ViewAct != null)
                {
                    hadRewardCount = ViewAct.value1;
                }

                if (hadRewardCount < shooterConf.rules.Count)
                {
                    if (showShooterIndicatorIfConfigured)
                    {
                        haveReward = true;
                    }
                    else if (hadRewardCount < shooterConf.rules.Count)
                    {
                        int mojoTobeObtain = 0;
                        int.TryParse(shooterConf.rules[hadRewardCount].value1, out mojoTobeObtain);
                        haveReward = mojoTobeObtain <= userSysData.ViewUser.mojo;
                    }
                }
            }
            return haveReward;
        }
        /// <summary>
        /// Turns the shooter show flag back on, so GetShooterIndicator lights again while rewards
        /// remain regardless of mojo.
        /// </summary>
        static public void ResetShooterIndicator()
        {
            showShooterIndicatorIfConfigured = true;
        }
        /// <summary>
        /// Turns the shooter show flag off, after which GetShooterIndicator depends on the mojo
        /// balance.
        /// </summary>
        static public void ClearFirstTimeShooterIndicator()
        {
            showShooterIndicatorIfConfigured = false;
        }
        /// <summary>
        /// Starts true, so the shooter indicator shows by flag until ClearFirstTimeShooterIndicator
        /// runs.
        /// </summary>
        static bool showShooterIndicatorIfConfigured = true;


        /// <summary>
        /// True only while the show flag is on and the user has an activity entry of this type.
        /// Once cleared, the flag stays off for the rest of the run, as nothing shown sets it back.
        /// </summary>
        static public bool GetDayAccumulatePayIndicator()
        {
            DataSystem.DataSysUser userSysData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
            return showDayAccumulatePayIndicatorIfConfigured && userSysData.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.DAY_ACCUMULATE_PAY) != null;
        }
        static public void ClearDayAccumulatePayIndicator()
        {
            showDayAccumulatePayIndicatorIfConfigured = false;
        }
        static bool showDayAccumulatePayIndicatorIfConfigured = true;

        /// <summary>
        /// Each rule's value1 is a day number. The user activity's value1 is a bit mask of days
        /// already bought and value2 the days reached. A rule lights the indicator when its day is
        /// reached and its bit is clear. Example: days reached 3, mask 0b0110 (days 1 and 2 taken),
        /// rules 1, 2, 3 gives true through day 3. C# masks int shift counts to five bits, so day
        /// 32 tests bit 0.
        /// </summary>
        static public bool GetDiscountIndicator()
        { 
            //每一天的折扣购买是否拥有新的购买权益
            DataSystem.DataSysUser userSysData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
            int purchaseState = 0, purchaseDays = 0;
            var Active = userSysData.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.DISCOUNT_PURCHASE);
            if (Active != null)
            {
                purchaseState = Active.value1;
                purchaseDays = Active.value2;
            }
            // Any and the null check short-circuit, so no rule is parsed when the config is
            // absent.
            var conf = userSysData.ActivityConfs.Find(e => e.type == (int)userconfigs.PBActivityConf.PBActivityType.DISCOUNT_PURCHASE);

            return conf != null && conf.rules.Any(rule =>
                                    {
                                        int days = int.Parse(rule.value1);
                                        return (purchaseDays >= days && ((purchaseState & (1 << days))) == 0);
                                    });
        }

        /// <summary>
        /// Checks the month card and lifetime card offers from the first mojo config, so MojoConfs
        /// must hold at least one entry. For each offered card: not owned lights the indicator only
        /// while the show flag is on, and owned lights it when the card's daily task exists and its
        /// status is not 2. Either card alone can set the result to true.
        /// </summary>
        static public bool GetMonthLifetimeCardIndicator()
        {
            bool haveReward = false;
            DataSystem.DataSysUser userSysData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
            var Mojos = userSysData.MojoConfs[0];
            {
                //如果没有月卡
                var MojoMonth = Mojos.prices.Find(e => e.type == (int)userconfigs.PBMojoPriceConf.PBMojoProductType.MONTH_CARD);
                if (MojoMonth != null)
                {
                    // A monthCardDays value of 0 or below is treated as not owning the month card.
                    if (userSysData.ViewUser.monthCardDays <= 0)
                    {
                        if (ShowMonthLifetimeCardIndicator)
                            haveReward = true;
                    }
                    else
                    {
                        //已经买过（领取任务
                        var TaskSys = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_TASKLIST) as DataSystem.DataSysTaskList;
                        var DailyTask = TaskSys.GetDailyTask((int)DataSystem.TaskID.MonthCard);
                        if (DailyTask != null && DailyTask.status != 2)
                            haveReward = true;
                    }

                }
            }
            {
                //如果没有终身
                var MojoMonth = Mojos.prices.Find(e => e.type == (int)userconfigs.PBMojoPriceConf.PBMojoProductType.LIFETIME_CARD);
                if (MojoMonth != null)
                {
                    if (!userSysData.ViewUser.lifeCardEnable)
                    {
                        if(ShowMonthLifetimeCardIndicator)
                            haveReward = true;
                    }
                    else
                    {
                        var TaskSys = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_TASKLIST) as DataSystem.DataSysTaskList;
                        var DailyTask = TaskSys.GetDailyTask((int)DataSystem.TaskID.LifetimeCard);
                        if (DailyTask != null && DailyTask.status != 2)
                            haveReward = true;
                    }
                }
            }
            return haveReward;
        }
        /// <summary>
        /// Clears the show flag, so unowned cards stop lighting the indicator while owned cards can
        /// still light it through their daily task.
        /// </summary>
        static public void ClearMonthLifeCardIndicatorShow()
        {
            ShowMonthLifetimeCardIndicator = false;
        }
        static bool ShowMonthLifetimeCardIndicator = true;

        /// <summary>
        /// Indicator for the gift package activity. The show flag lights it on its own, but the
        /// rules are still scanned. Each rule's bought count comes from the entry whose key parses
        /// to the rule id, and value1 is the purchase limit. value4 picks a level (1), VIP (2) or
        /// activity-time (3) requirement with threshold value5. The first rule left in state 0
        /// lights the indicator.
        /// </summary>
        static public bool GetGiftPackageIndicator()
        {
            bool haveReward = false;
            int gid = (int)userconfigs.PBActivityConf.PBActivityType.GIFT_PACKAGE;
                
            DataSystem.DataSysUser userSysData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
            userconfigs.PBActivityConf ShooterConf = userSysData.GetActivityConf(gid);
            view.PBViewUserActivity ViewAct = userSysData.GetActivity(gid);
            if (ShooterConf != null)
            {
                if (ShowGiftPackageIndicator)//激活过！
                    haveReward = true;

                int packageState = 0;
                foreach (var RConf in ShooterConf.rules)
                {
                    int count = 0;
                    if (ViewAct != null && ViewAct.data != null && ViewAct.data.entry != null)
                    {
                        // Entry keys are parsed with long.Parse for every comparison, so a
                        // non-numeric key throws.
                        var it = ViewAct.data.entry.Find(e => long.Parse(e.key) == RConf.id);
                        if (it != null)
                            count = it.valueInt;
                        else
                            Logger.Log("entry is null");
                    }
                    // packageState is not reset per rule, so once any rule is bought out or locked, no
                    // later rule can light the indicator.
                    if (count >= int.Parse(RConf.value1))
                        packageState = 1; // 已经购买
                    //中间是人物等级
                    if (RConf.value4 == "1")
                    {
                        // Level and VIP thresholds are compared against value5 - 1. Example:
                        // value5 10 locks the rule while ViewUser.level is below 9.
                        if (userSysData.ViewUser.level < int.Parse(RConf.value5) - 1)
                            packageState = 2;
                    }//什么人vip
                    else if (RConf.value4 == "2")
                    {
                        if (userSysData.ViewUser.vip.vipLevel < int.Parse(RConf.value5) - 1)
                            packageState = 2;
                    }//什么时候
                    else if (RConf.value4 == "3")
                    {
                        int ActivityTime = 0;
                        if (ViewAct != null)
                            ActivityTime = ViewAct.value1;
                        if (ActivityTime < int.Parse(RConf.value5))
                            packageState = 2;
                    }
                    if (packageState == 0)
                    {
                        haveReward = true;
                        break;
                    }
                }
            }
            return haveReward;
        }
        /// <summary>
        /// Clears the gift package show flag, after which only an available rule can light the
        /// indicator.
        /// </summary>
        static public void ClearGiftPackageIndicatorShow()
        {
            ShowGiftPackageIndicator = false;
        }
        static bool ShowGiftPackageIndicator = true;

        /// <summary>
        /// Indicator for the new-level activity. value1 is the level needed. The indicator is lit
        /// once ViewUser.level + 1 reaches it and the level is unclaimed, with claims stored as
        /// needLevel - 1 in entry[0]. A missing user activity lights it as soon as any rule's level
        /// is reached. Example: level 14 (+1 = 15), rule 15, claims [9] gives true.
        /// </summary>
        static public bool GetNewLevelIndicator()
        {
            bool haveReward = false;
            DataSystem.DataSysUser userSysData = (DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            userconfigs.PBActivityConf conf = userSysData.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.NEW_LEVEL);
            view.PBViewUserActivity viewAct = userSysData.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.NEW_LEVEL);
            if (conf != null)
            {
                foreach (var rule in conf.rules)
                {
                    // 至少要满足一个条件才是指示点
                    // value1解释为领奖需求等级
                    int needLevel = int.Parse(rule.value1);

                    if (viewAct == null &&
                        userSysData.ViewUser.level + 1 >= needLevel)
                    {
                        haveReward = true;
                        break;
                    }

                    if (viewAct != null &&
                        userSysData.ViewUser.level + 1 >= needLevel)
                    {
                        if (viewAct.data.entry.Count == 0)
                        {
                            haveReward = true;
                            break;
                        }

                        if (viewAct.data.entry.Count > 0
                            && !viewAct.data.entry[0].valueIntArray.Contains(needLevel - 1))
                        {
                            // 没有领取
                            haveReward = true;
                            break;
                        }
                    }
                }
            }
            return haveReward;
        }
      
        /// <summary>
        /// Matches configs by type only. A null config or list gives false. The loop does not stop
        /// at the first match, but the result is the same.
        /// </summary>
        public static bool ContainsConf(List<userconfigs.PBActivityConf> ActivityConfs, userconfigs.PBActivityConf Conf)
        {
            bool Contain = false;
            if (Conf == null || ActivityConfs == null)
                return Contain;
            foreach (var _conf in ActivityConfs)
            {
                if (_conf.type == Conf.type)
                {
                    Contain = true;

                }
            }
            return Contain;
        }

        /// <summary>
        /// Checks whether the user holds the materials to synthesize an artifact. Scrolls go to
        /// CanThisScrollOrDingBeSynthesis. ARTIFACT types need every listed fragment in at least
        /// the listed count. COMMON_HELPER and COMMON_HERO types need each scroll material held and
        /// each artifact material held once per listing. Any other type returns true.
        /// </summary>
        public static bool CanThisArtifactBeSynthesis(int artifactGid)
        {
            if (((GlobalType)artifactGid).IsScroll())
            {
                return CanThisScrollOrDingBeSynthesis(artifactGid);
            }
            
            DataSystem.DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
            config.PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(artifactGid);
            // A copy of the user's artifact list is searched below instead of the view list
            // itself.
            var heroArtList = new List<view.PBViewHeroArtifact>();
            foreach (var artifact in userData.ViewUser.artifacts)
            {
                heroArtList.Add(artifact);
            }
            Dictionary<int, int> materialCheckList = new Dictionary<int, int>();
            //检查碎片够不够
            if(artifactConf.type == (int)config.PBArtifactConf.PBArtifactType.ARTIFACT)
            {
                foreach (var mat in artifactConf.synConf)
                {
                    var fragmentIndex = userData.ViewUser.heroArtFragments.FindIndex(fragment => fragment.gid == mat.gid);
                    if (fragmentIndex == -1)
                    {
                        return false;
                    }
                    var currfragment = userData.ViewUser.heroArtFragments[fragmentIndex];
                    if(currfragment.count<mat.count)
                    {
						return false;
                    }
                }
            }
            //检查另外两种类型的  是不是有一项合成包中
            else if (artifactConf.type == (int)config.PBArtifactConf.PBArtifactType.COMMON_HELPER ||
                artifactConf.type == (int)config.PBArtifactConf.PBArtifactType.COMMON_HERO)
            {
                // Scroll materials are checked for presence only, without counting.
                foreach (var mat in artifactConf.synConf)
                {
                    if (((GlobalType)mat.gid).IsScroll())
                    {
                        int scrollIndex = userData.ViewUser.scrolls.FindIndex(scroll => scroll.gid == mat.gid);
                        if(scrollIndex == -1)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        var currArtifact = heroArtList.Find(artifact => artifact.gid == mat.gid);
                        if (currArtifact != null)
                        {
                            // The first use of an artifact material loads its owned count, and
                            // each later listing of the same gid uses one more. Example: a recipe
                            // listing artifact 40 twice with one owned passes the first listing
                            // and fails the second.
                            if (!materialCheckList.ContainsKey(currArtifact.gid))
                            {
                                materialCheckList.Add(currArtifact.gid, currArtifact.count);
                            }
                            if (materialCheckList[currArtifact.gid] > 0)
                            {
                                materialCheckList[currArtifact.gid]--;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Gathers the material gids of a scroll (synthesisMaterialMap) or of an artifact (synConf)
        /// and returns true only when the user owns at least one of each. Counts are not compared,
        /// so owning one fragment of each kind is enough.
        /// </summary>
        public static bool CanThisScrollOrDingBeSynthesis(int artifactGid)
        {
            //如果是卷轴 检查是否有 唯一的碎片
            List<int> checkFragmentList = new List<int>();
            if (((GlobalType)artifactGid).IsScroll())
            {
                var scroll = App.Game.ConfigureMgr.GetScrollConf(artifactGid);
                foreach (var mat in scroll.synthesisMaterialMap)
                {
                    checkFragmentList.Add(mat.gid);
                }
            }
            else
            {
                var artifact = App.Game.ConfigureMgr.GetArtifactConf(artifactGid);
                foreach (var mat in artifact.synConf)
                {
                    checkFragmentList.Add(mat.gid);
                }
            }
            DataSystem.DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
            foreach (var fragmentGid in checkFragmentList)
            {
                var fragmentIndex = userData.ViewUser.heroArtFragments.FindIndex(fragment => fragment.gid == fragmentGid);
                if (fragmentIndex == -1)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when the artifact's recipe has no scroll, when the user already owns that
        /// scroll, or when the user owns any fragment whose config synthesizes that scroll.
        /// Otherwise it returns false.
        /// </summary>
        public static bool HaveScrollFragmentForArtifact(config.PBArtifactConf conf)
        {
            bool ret = true;
            DataSystem.DataSysUser Data = App.Game.DataSysMgr.DataSysUser;
            var Scroll = conf.synConf.Find(mat => DataSystem.DataSysUser.IsScorll(mat.gid));
            if (Scroll != null)
            {
                int scrollIndex = Data.ViewUser.scrolls.FindIndex(scroll => scroll.gid == Scroll.gid);
                if (scrollIndex == -1)
                {
                    ret = false;

                    var ScrollConf = App.Game.ConfigureMgr.GetScrollConf(Scroll.gid);

                    foreach (var material in ScrollConf.synthesisMaterialMap)
                    {

                        // The search is over every owned fragment and asks whether its synthesis
                        // target is this scroll, so any one such fragment sets the result to true.
                        var fragment = Data.ViewUser.heroArtFragments.Find(
                            scrollFragment =>
                            {
                                var fragConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(scrollFragment.gid);
                                return fragConf.synthesisArtifactGid == Scroll.gid;
                            });
                        if (fragment != null)
                        {
                            ret = true;
                        }
                    }

                }
            }
            return ret;
        }

        /// <summary>
        /// Builds an army with no warriors and one tech segment holding the current bonuses. Each
        /// building whose deco battle config covers its level adds its power rank to a running sum,
        /// and each nonzero ability at that level is added as a City delta. Equipped runes are then
        /// set on the Warrior target at their current quality. The power sum is stored as
        /// ExtraData[0].
        /// </summary>
        public static LBE.Data.ArmyInfo GetEmptyArmyInfoWithAllTechSegments()
        {
            // 建筑术
            LBE.Data.TechInfo decTechInfo = new LBE.Data.TechInfo();
            int count = 0;
            var buildings = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_BUILDINGS) as DataSystem.DataSysBuildings;
            foreach (view.PBViewBuilding building in buildings.BuildList)
            {
                config.PBBuildingConf conf = App.Game.ConfigureMgr.GetBuildingConf(building.type);
                // decoBattleConfs is indexed by the building's level, so only buildings with a
                // config entry at that index contribute bonuses or power.
                if (conf != null && conf.decoBattleConfs.Count > building.level)
                {  
                    count += LBE.Ralrorex.PowerRankManager.Instance.Conf.GetBuildingPowerRank(building.type, building.level);

                    config.PBBuildingDecoBattleConf decoConf = conf.decoBattleConfs[building.level];
                    for (int i = 0; i < decoConf.abilities.Count; ++i)
                    {
                        // Note: make sure at client side the ability value is not zero!
                        // to fix illegal null combination while doing AbilityType.Force operation
                        if (decoConf.abilityValues[i] != 0)
                        {
                            // The ability is converted through its string form with Enum.Parse,
                            // which accepts either an enum name or a numeric string.
                            decTechInfo.Delta(LBE.Data.TechTarget.City, (LBE.AbilityType)System.Enum.Parse(typeof(LBE.AbilityType), decoConf.abilities[i].ToString()), decoConf.abilityValues[i]);
                        }
                    }
                }
            }

            // Rune tech reset.
            DataSystem.DataSysRune sysdata = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_RUNE) as DataSystem.DataSysRune;
            // The quality map is rebuilt and the carried runes refreshed before EquipedRune and
            // GetCurrentRuneQuality are read, so the values come from the latest user data.
            sysdata.ReBuildRuneQualityMap();
            sysdata.RefreshCarruedRuneByViewUser();
            
            foreach (int rune in sysdata.EquipedRune)
            {
                decTechInfo.Set(LBE.Data.TechTarget.Warrior, rune, sysdata.GetCurrentRuneQuality(rune));
            }

            LBE.Data.TechSegment segment = new LBE.Data.TechSegment(decTechInfo);

            LBE.Data.ArmyInfo armyInfo = new LBE.Data.ArmyInfo();
            armyInfo.TechSegments = new LBE.Data.TechSegment[] { segment };
            armyInfo.ExtraData = new int[]{count};
            return armyInfo;
        }

        /// <summary>
        /// Computes the same tech segment and building power sum as
        /// GetEmptyArmyInfoWithAllTechSegments, but writes them into an existing army. It replaces
        /// that army's TechSegments and ExtraData and does not touch its warriors.
        /// </summary>
        public static void SetArmyInfoWithAllTechSegments(ref LBE.Data.ArmyInfo armyInfo)
        {
            // 建筑术
            LBE.Data.TechInfo decTechInfo = new LBE.Data.TechInfo();
            int count = 0;
            var buildings = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_BUILDINGS) as DataSystem.DataSysBuildings;
            foreach (view.PBViewBuilding building in buildings.BuildList)
            {
                config.PBBuildingConf conf = App.Game.ConfigureMgr.GetBuildingConf(building.type);
                if (conf != null && conf.decoBattleConfs.Count > building.level)
                {  
                    count += LBE.Ralrorex.PowerRankManager.Instance.Conf.GetBuildingPowerRank(building.type, building.level);

                    config.PBBuildingDecoBattleConf decoConf = conf.decoBattleConfs[building.level];
                    for (int i = 0; i < decoConf.abilities.Count; ++i)
                    {
                        // Note: make sure at client side the ability value is not zero!
                        // to fix illegal null combination while doing AbilityType.Force operation
                        if (decoConf.abilityValues[i] != 0)
                        {
                            decTechInfo.Delta(LBE.Data.TechTarget.City, (LBE.AbilityType)System.Enum.Parse(typeof(LBE.AbilityType), decoConf.abilities[i].ToString()), decoConf.abilityValues[i]);
                        }
                    }
                }
            }

            // Rune tech reset.
            DataSystem.DataSysRune sysdata = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_RUNE) as DataSystem.DataSysRune;
            sysdata.ReBuildRuneQualityMap();
            sysdata.RefreshCarruedRuneByViewUser();
            
            foreach (int rune in sysdata.EquipedRune)
            {
                decTechInfo.Set(LBE.Data.TechTarget.Warrior, rune, sysdata.GetCurrentRuneQuality(rune));
            }

            LBE.Data.TechSegment segment = new LBE.Data.TechSegment(decTechInfo);

            armyInfo.TechSegments = new LBE.Data.TechSegment[] { segment };
            armyInfo.ExtraData = new int[]{count};
        }

        /// <summary>
        /// Stores the chosen channel in Share.ShareId for OnShareResult to read. For channels other
        /// than Vkontakte it captures a screenshot to Share.png and queues an AutoRunEvent with an
        /// empty action and a one-second delay. For Vkontakte it writes the bytes of the Share text
        /// resource to ResourceMgr.RussiaShareFile.
        /// </summary>
        static public void RussiaShare(int Id, string Text = "")
        {
            Share.ShareId = Id;
            if (Id != (int)Share.Channel.Vkontakte)
            {
                UnityEngine.Application.CaptureScreenshot("Share.png", 1);

               
                LittleEmpire2.GameLogic.GameEvent.AutoRunEvent ev = new LittleEmpire2.GameLogic.GameEvent.AutoRunEvent(() => {});
                ev.delay = 1.0f;
                App.Game.EventMgr.SendEvent(ev);
            }
            else
            {
                var ShareText = UnityEngine.Resources.Load<UnityEngine.TextAsset>("Share"); 
                System.IO.File.WriteAllBytes(LittleEmpire2.Base.ResMgr.ResourceMgr.RussiaShareFile, ShareText.bytes);
            }
            UnityEngine.Debug.Log(LittleEmpire2.Base.ResMgr.ResourceMgr.RussiaShareFile);
        }
        /// <summary>
        /// Handles a share result code: 0 shows a failure toast, 1 requests any earned share
        /// rewards and then shows a toast, and 2 does nothing.
        /// </summary>
        static public void OnShareResult(int Result)
        {
            //失败
            if (Result == 0)
            {
                UI.UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1798"));
            }
            //成功
            else if (Result == 1)
            {
                DataSystem.DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
                var Act = User.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.FACEBOOK_SHARE);
                var Conf = User.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.FACEBOOK_SHARE);
                // The Facebook share reward is requested only when the first rule's value1 equals
                // the channel stored in Share.ShareId, and the activity is either absent or in the
                // SHARED status.
                if (Conf != null)
                    if (int.Parse(Conf.rules[0].value1) == Share.ShareId)
                    {
                        if (Act == null || (Act != null && Act.value1 == (int)userconfigs.PBActivityConf.PBShareStatus.SHARED))
                            HttpMsgSender.HttpShopSender.GetActivityRewardRequest(Conf.id, 1);
                    }
                var Conf1 = User.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.EMAIL_BIND);
                if (Conf1 != null)
                {
                    // The email-bind reward is requested only for the Vkontakte channel, under the
                    // same absent-or-SHARED test on its own activity.
                    if ((int)Share.Channel.Vkontakte == Share.ShareId)
                    {
                        Act = User.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.EMAIL_BIND);
                        if (Act == null || (Act != null && Act.value1 == (int)userconfigs.PBActivityConf.PBShareStatus.SHARED))
                            HttpMsgSender.HttpShopSender.GetActivityRewardRequest(Conf1.id, 1);
                    }
                }
                UI.UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1797"));
            }//已经领奖了
            else if (Result == 2)
            {

            }
        }
        /// <summary>
        /// Prepares and sends a feed post for the FACEBOOK_SHARE or WEIBO_SHARE activity. The
        /// config id and the first rule's id are stored in Share for the reward callback. The icon
        /// and link come from value5/value6 or value4/value5 respectively. Weibo sharing only
        /// proceeds when some rule's value1 equals ViewUser.level + 1. Other types and a missing
        /// config return without sending.
        /// </summary>
        static public void FacebookShare(userconfigs.PBActivityConf.PBActivityType type)
        {
            DataSystem.DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
            var conf = User.GetActivityConf((int)type);
            UnityEngine.Debug.Log("FacebookShare  conf:"+conf+" type:"+type);
            if (conf == null)
                return;
            //发送到服务器的活动ID
            Share.ShareConfGid = conf.id;
            //构造活动，
            Share.ShareId = (int)conf.rules[0].id;

            //填充链接和描述
            string LinkIcon = string.Empty;
            string ActivityLink = string.Empty;
            //有分数限制的好友分享
            if (type == userconfigs.PBActivityConf.PBActivityType.FACEBOOK_SHARE)
            {
                LinkIcon = conf.rules[0].value5;
                ActivityLink = conf.rules[0].value6;
                //微博分享
            }
            else if (type == userconfigs.PBActivityConf.PBActivityType.WEIBO_SHARE)
            {
                var ret = false;
                for (int i = 0; i < conf.rules.Count; i++)
                {
                    if (int.Parse(conf.rules[i].value1) == User.ViewUser.level + 1)
                    {
                        ret = true;
                        break;
                    }
                }
                if (!ret)
                {
                    return;
                }
                LinkIcon = conf.rules[0].value4;
                ActivityLink = conf.rules[0].value5;
            }
            else
                return;
            //描述和图片
            var title = GetExtraConfValue(conf.rules[0].extraConf.l10nTitle);
            var Detail = GetExtraConfValue(conf.rules[0].extraConf.l10nContent);
            UnityEngine.Debug.Log("FacebookShare  title:"+title+" url:"+ActivityLink);
            
            FacebookHelper.SendFeed(ActivityLink, title, Detail, LinkIcon, OnFaceBookShareCB);
        }

        /// <summary>
        /// Returns the value whose key equals the current language code, else the first entry's
        /// value. An empty list throws on the fallback.
        /// </summary>
        static private string GetExtraConfValue(List<userconfigs.PBActivityConf.PBEntry> entrys)
        {
            foreach(var entry in entrys)
            {
                if(string.Compare(entry.key,MultilanguageMgr.GetCurMultilangStringCode())==0)
                {
                    return entry.value;
                }
            }
            return entrys[0].value;
        }

        /// <summary>
        /// Runs when the feed post completes and claims the reward with the activity id and rule id
        /// stored by FacebookShare.
        /// </summary>
        static void OnFaceBookShareCB()
        {
            HttpMsgSender.HttpShopSender.GetActivityRewardRequest(Share.ShareConfGid, Share.ShareId);
        }       
        //活动的标题，国际化
        static public string GetTitle(userconfigs.PBActivityConf Conf)
        {
            string title = string.Empty;
            if (Conf != null && Conf.l10nTitleMap != null)
            {
                title = QueryLangString(Conf.l10nTitleMap);
            }

            return title;
        }
        //奖励描述
        static public string GetRewardDesc(userconfigs.PBActivityRuleConf RConf)
        {
            return QueryLangString(RConf.packageMessage.l10nName);
        }
        //活动的描述
        static public string GetDesc(userconfigs.PBActivityConf conf)
        {
            string Desc = QueryLangString(conf.l10nDescMap);
            
            return Desc.Replace("\\n", "\n");
        }

        /// <summary>
        /// Picks a localized string in priority order: an entry keyed by the current language code
        /// (first match wins and ends the scan), then an entry keyed by the ANY_L10N name (the last
        /// one seen wins), then an entry with an empty key. When none exists, it returns an empty
        /// string. Example: entries for the ANY_L10N key and the empty key, with no
        /// current-language key, give the ANY_L10N value.
        /// </summary>
        static public string QueryLangString(List<userconfigs.PBActivityConf.PBEntry> entries)
        {
            // The fallback key is the enum member's name string, not its numeric value.
            string OtherKey = Enum.GetName(typeof(config.PBConfStringExtraConf.PBExtraL10n), config.PBConfStringExtraConf.PBExtraL10n.ANY_L10N);
            string ret;
            string CurLangValue = string.Empty;
            string CurCHValue = string.Empty;
            string CurOtherValue = string.Empty;
            string CurKey = MultilanguageMgr.GetCurMultilangStringCode();
            bool HaveCurKey = false;
            bool HaveCHKey = false;
      
            foreach (var entry in entries)
            {
                //如果有用户语言的文字，使用用户语言文字
                if (string.Compare(entry.key, CurKey) == 0)
                {
                    //找到了CurKey的文字
                    CurLangValue = entry.value;
                    HaveCurKey = true;
                    break;
                }

                if (string.Compare(entry.key, OtherKey) == 0)//如果是其他文字
                {
                    CurOtherValue = entry.value;
                    HaveCHKey = true;
                }
                //中文字放着
                else if (string.Compare(entry.key, string.Empty) == 0)
                {
                    CurCHValue = entry.value;//
                }
            }
            //如果没有找到用户的文字
            if (!HaveCurKey)
            {
                if(HaveCHKey)
                {
                    CurLangValue = CurOtherValue;
                }
                else
                {
                    CurLangValue = CurCHValue;
                }
            }
            ret = CurLangValue;
            return ret;
        }
        /// <summary>
        /// Fills time placeholders in a localized text. For ServerTime, each timeOffset (in
        /// seconds) is added to today's local midnight and then shifted by the server's
        /// offsetInMinute, and the result replaces {0}, {1} and so on in order. Example: offset
        /// 3600 with offsetInMinute 480 gives 01:00 + 8 h = 09:00. For TimeZone, {0} becomes "UTC "
        /// plus the sign and the absolute hour offset of the last login server's zone. A missing
        /// config gives an empty string.
        /// </summary>
        static public string GetDescTimeReplaceString(string StrId)
        {
            string desc = string.Empty;
            var descTimeConf = App.Game.ConfigureMgr.GetDescTimeConf(StrId);
            if (descTimeConf != null)
            {
                if (descTimeConf.type == (int)userconfigs.PBDescTimeType.ServerTime)
                {
                    desc = MultilanguageMgr.GetMutiText(StrId);
                    int index = 0;
                    foreach (var time in descTimeConf.timeOffset)
                    {
                        //offsetInMinute--时区，值是时间偏移量，单位为分钟，表示此服务器相对于0时区的偏移量，为0则表示此时区同0时区
                        //东正西负，亚洲都是东正，欧美都是西负
                        DataSystem.DataSysUser Data = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
                        DateTime theDay = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        DateTime seventhDay = theDay.AddSeconds(time);
                        DateTime datadTime = seventhDay.AddMinutes(Data.offsetInMinute);
                        desc = desc.Replace("{" + index + "}", datadTime.ToShortTimeString());
                        ++index;
                    }
                }
                else if (descTimeConf.type == (int)userconfigs.PBDescTimeType.TimeZone)
                {
                    desc = MultilanguageMgr.GetMutiText(StrId);
                    //offsetInMinute--时区，值是时间偏移量，单位为分钟，表示此服务器相对于0时区的偏移量，为0则表示此时区同0时区
                    DataSystem.DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_LOCAL_ACCOUNT) as DataSystem.DataSysLocalAccount;
                    // serverLists is indexed by the last login server id, so that id must be a
                    // valid key.
                    view.PBViewServer server = localAccount.serverLists[localAccount.GetLastLoginServerID()];
                    if (localAccount.zoneInfoDic.ContainsKey(server.timeZoneId))
                    {
                        var zone = localAccount.zoneInfoDic[server.timeZoneId];
                        string prefix = zone.offsetHour > 0 ? "+" : "-";
                        string zoneStr = "UTC " + prefix + UnityEngine.Mathf.Abs(zone.offsetHour);
                        desc = desc.Replace("{0}", zoneStr);
                    }
                }

            }
            return desc;
        }
        /// <summary>
        /// Resolves an item's display name by testing type predicates in order, and the first
        /// matching type decides which config is read. An unknown type or a missing config leaves
        /// the empty string.
        /// </summary>
        static public string GetItemName(int Gid)
        {
            string Name = string.Empty;
            //勇士104
            if (DataSystem.DataSysUser.IsWarrior(Gid))
            {
                var warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Gid);
                if (warriorConf != null)
                {
                    Name = MultilanguageMgr.GetMutiText(warriorConf.nameId);
                }
            }
            //道具1
            else if (DataSystem.DataSysUser.IsItem(Gid))
            {
                var itemConf = App.Game.ConfigureMgr.GetItemConf(Gid);
                if (itemConf != null)
                {
                    Name = MultilanguageMgr.GetMutiText(itemConf.nameId);
                }
            }
            //宝石11
            else if (DataSystem.DataSysUser.IsGem(Gid))
            {
                var gemConf = App.Game.ConfigureMgr.GetGemConf(Gid);
                if (gemConf != null)
                {
                    Name = MultilanguageMgr.GetMutiText(gemConf.nameId);
                }
            }
            //宝石碎片12
            else if (DataSystem.DataSysUser.IsGemFrag(Gid))
            {
                var gemFragConf = App.Game.ConfigureMgr.GetGemFragmentConf(Gid);
                if (gemFragConf != null)
                {
                    Name = MultilanguageMgr.GetMutiText(gemFragConf.nameId);
                }
            }//装备15
            else if (DataSystem.DataSysUser.IsEquip(Gid))
            {
                var equipConf = App.Game.ConfigureMgr.GetEquipConf(Gid);
                if (equipConf != null)
                {
                    Name = MultilanguageMgr.GetMutiText(equipConf.nameId);
                }
            }//物魂虫31
            else if (DataSystem.DataSysUser.IsSoul(Gid))
            {
                var soulConf = App.Game.ConfigureMgr.GetSoulConf(Gid);
                if (soulConf != null)
                {
                    Name = MultilanguageMgr.GetMutiText(soulConf.nameId);
                }
            }
            //神器18
            else if (DataSystem.DataSysUser.IsArtifact(Gid))
            {
                var artifactConf = App.Game.ConfigureMgr.GetArtifactConf(Gid);
                if (artifactConf != null)
                {
                    Name = MultilanguageMgr.GetMutiText(artifactConf.nameId);
                }
            }
            //卷轴19
            else if (DataSystem.DataSysUser.IsScorll(Gid))
            {
                var SorollConf = App.Game.ConfigureMgr.GetScrollConf(Gid);
                if (SorollConf != null)
                {
                    Name = MultilanguageMgr.GetMutiText(SorollConf.nameId);
                }
            }
            else if (DataSystem.DataSysUser.IsHero(Gid))
            {
                var heroConf = App.Game.ConfigureMgr.GetWarriorConf(Gid);
                if (heroConf != null)
                {
                    Name = MultilanguageMgr.GetMutiText(heroConf.nameId);
                }
            }
            else if (DataSystem.DataSysUser.IsArtifactFragment(Gid))
            {
                var fragConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(Gid);
                if (fragConf != null)
                {
                    Name = MultilanguageMgr.GetMutiText(fragConf.nameId);
                }
            }
            else if (((GlobalType)Gid).IsEquipFragment())
            {
                var fragConf = App.Game.ConfigureMgr.GetEquipFragmentConf(Gid);
                Name = MultilanguageMgr.GetMutiText(fragConf.nameId);
            }
            return Name;
        }

        /// <summary>
        /// Opens a confirmation dialog for the horn item (GlobalType.SuoNa). If at least one is
        /// held, confirming calls UserLaba. Otherwise the dialog text includes the chat send
        /// duration and confirming calls BuyLaba.
        /// </summary>
        static public void UseLaba()
        {
			config.PBItemConf conf = App.Game.ConfigureMgr.GetItemConf((int)GlobalType.SuoNa);
			var itemSys = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_ITEM) as DataSystem.DataSysItem;
			var shopData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_SHOP) as DataSystem.DataSysShop;
			int mojo = shopData.CalSingleShopItemMojo((int)GlobalType.SuoNa);
            string titile = MultilanguageMgr.GetMutiText("text_452");
            string msg = MultilanguageMgr.GetMutiText("text_453");
            int count = itemSys.GetItemCount((int)GlobalType.SuoNa);
            if (count > 0)
            {
                string  strRest = MultilanguageMgr.GetMutiText("text_1122");
				UI.UICommon.ShowCommonDlg(strRest, true, string.Empty, string.Empty, string.Empty, string.Empty,
					string.Empty, string.Empty, string.Empty, UserLaba);
            }
            else
            {
                float sendDuration = ChatManager.Instance.SendDuration;
                string comfirmText = MultilanguageMgr.GetMutiText("text_1309").Replace("{0}", sendDuration.ToString());
				UI.UICommon.ShowCommonDlg(comfirmText, true, string.Empty, string.Empty, string.Empty, string.Empty,
					string.Empty, string.Empty, string.Empty, BuyLaba);
            }
        }

        /// <summary>
        /// Does nothing unless confirmed. The balance must exceed the shop price strictly: a
        /// balance equal to the price is routed to the insufficient-mojo handler. On success it
        /// sends a purchase request for one horn and closes the item confirmation frame.
        /// </summary>
        static public void BuyLaba(bool Conform)
        {
            if (Conform)
            {
                DataSystem.DataSysUser userSysData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
                var shopData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_SHOP) as DataSystem.DataSysShop;
                var mojo = shopData.CalSingleShopItemMojo((int)GlobalType.SuoNa);
                if (userSysData.ViewUser.mojo <= mojo)
                {
                    UI.ShopFrame.Instance.DealInsufficientMojo();
                    return;
                }
                LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendBuyItemRequset((int)GlobalType.SuoNa, 0, 1, 0);
                App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.ItemConfirmFrame, false); 
            }
        }

        /// <summary>
        /// Does nothing unless confirmed. With no horn held, or a count of 0 or below, it shows a
        /// toast and stops. Otherwise it sends a use request for one horn by the item's instance id
        /// and closes the confirmation frame.
        /// </summary>
        static public void UserLaba(bool Conform)
        {
            if (Conform)
            {
                DataSystem.DataSysUser userSysData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as DataSystem.DataSysUser;
                view.PBViewItem viewItem = userSysData.GetItem((int)GlobalType.SuoNa);
                if (viewItem == null || viewItem.count <= 0)
                {
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_655"));
                    return;
                }
                LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendPBItemUseMessage(viewItem.id, 1);
                App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.ItemConfirmFrame, false); 
            }

        }

        /// <summary>
        /// Closes the server selection frame, switches to the login state, and only then calls
        /// OnBackToLogin to clear the current game state.
        /// </summary>
        public static void PerformChangeAccountAction()
        {
            App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.ServerSelectFrame, false);
            App.Game.GameStateMgr.SwitchTo(GameState.GameStateID.ST_LOGIN, new GameState.LoginStateParam(), true);
            //清理当前游戏状态，以回到登录状态
            App.Game.OnBackToLogin();
        }
    } 
    #endregion
}
