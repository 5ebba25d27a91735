/*
 * Holds the game's static configuration as lookup tables built from one PBConf message, and
 * answers queries for buildings, heroes, items, glyphs, shops, tasks and instances.
 * InitGameConfigWithLocalData loads that message from the local-account data system and hands it
 * to InitGameConfig. InitGameConfig rebuilds the lookup tables, refills the instance, chest,
 * scenario, event, elite, alliance and abyss managers, and then asks the shop and task-list data
 * systems to rebuild data that depends on the new tables. Queries return null, 0 or an empty list
 * when nothing matches; most are dictionary hits, while per-level building, glyph-cost and
 * enlarge-instance queries scan lists for the first match. A second group reads live hero and
 * crusade views from the user, warrior and battle data systems and turns them into battle
 * WarriorInfo records and soldier configurations.
 */
using config;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using SyveRix;
using System;
using System.Collections.Generic;
using System.Linq;

using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic
{
    public class ConfigureMgr
    {
        public static int ConfServerSize;
        /// <summary>
        /// The message last given to InitGameConfig, assigned before the later tables are rebuilt,
        /// so GetInitConfig, the enlarge-instance list and the user-level table read from it.
        /// InitGameConfigWithLocalData also assigns it directly, so a null load leaves it null even
        /// though InitGameConfig then returns early.
        /// </summary>
        public PBConf Cfg;
        /// <summary>
        /// Extra string configuration loaded from the local account; its strExtraConf is passed to
        /// MultilanguageMgr after the main configuration's strings, and its strExtraVersion appears
        /// only in a log line.
        /// </summary>
        private PBConf stringConfig;

        /// <summary>
        /// The seven instance managers are created once with this object and refilled by
        /// InitGameConfig on each load rather than replaced, so references held elsewhere keep
        /// pointing at the managers in use.
        /// </summary>
        public InstanceConfigManager InstanceConfMgr = new InstanceConfigManager();
        public InstanceChestConfigManager InstanceChestConfMgr = new InstanceChestConfigManager();
        public ScenarioConfigManager ScenarioConfMgr = new ScenarioConfigManager();
        public EventInstanceConfigManager EventInstanceConfMgr = new EventInstanceConfigManager();
        public EliteInstanceConfigManager EliteInstanceConfigMgr = new EliteInstanceConfigManager();   // 功能开启给予精英副本配置
        public AllianceInstanceConfigManager AllianceInstanceConfigMgr = new AllianceInstanceConfigManager();
        public AbyssInstanceConfigManager AbyssInstanceConfigMgr = new AbyssInstanceConfigManager();

        //building
        private Dictionary<int, PBBuildingConf> buildingConfDic = new Dictionary<int, PBBuildingConf>();

        //equip
        private Dictionary<int, PBEquipConf> equipConfDic = new Dictionary<int, PBEquipConf>();
        
        //soul
        private Dictionary<int, PBSoulFragmentConf> soulDic = new Dictionary<int, PBSoulFragmentConf>(); 

        //gem
        private Dictionary<int, PBGemConf> gemDic = new Dictionary<int, PBGemConf>();
        /// <summary>
        /// Fragment configurations keyed by fragment gid; the next table holds the same objects
        /// keyed by the gem they belong to.
        /// </summary>
        private Dictionary<int, PBGemFragmentConf> gemFragmentDic = new Dictionary<int, PBGemFragmentConf>();
        /// <summary>
        /// Built from the same list as gemFragmentDic but keyed by gemGid; a fragment with gid 107
        /// for gem 7 is found both as gemFragmentDic[107] and gemToFragmentDic[7], and two
        /// fragments naming one gem make ToDictionary throw.
        /// </summary>
        private Dictionary<int, PBGemFragmentConf> gemToFragmentDic = new Dictionary<int, PBGemFragmentConf>();

        //tech
        private Dictionary<int, PBTechConf> techDic = new Dictionary<int, PBTechConf>();

        //task
        private Dictionary<int, PBTaskConf> taskDic = new Dictionary<int, PBTaskConf>();
        /// <summary>
        /// Daily tasks are built and queried apart from taskDic, so the same gid can appear in both
        /// without conflict.
        /// </summary>
        private Dictionary<int, PBDailyTaskConf> dailyTaskDic = new Dictionary<int, PBDailyTaskConf>();

        //glyphs
        private Dictionary<int, PBGlyphConf> glyphConfDic = new Dictionary<int, PBGlyphConf>();
        private Dictionary<int, PBGlyphAffixConf> glyphAffixConfDic = new Dictionary<int, PBGlyphAffixConf>();
        private Dictionary<int, PBGlyphSetConf> glyphSetConfDic = new Dictionary<int, PBGlyphSetConf>();
        /// <summary>
        /// GetGlyphFragmentConf and GetGlyphPieceConf both read this table.
        /// </summary>
        private Dictionary<int, PBGlyphPieceConf> glyphPieceConfDic = new Dictionary<int, PBGlyphPieceConf>();
        private Dictionary<int, List<int>> glyphSetDic = new Dictionary<int, List<int>>();      // (Set ID, [Glyph ID])
        private Dictionary<int, PBGlyphShopConf> glyphShopConfDic = new Dictionary<int, PBGlyphShopConf>();
        /// <summary>
        /// The polish and recast cost lists are searched by quality and lock count, and are cleared
        /// and refilled in place on reload, so the list objects themselves persist.
        /// </summary>
        private List<PBGlyphCostConf> polishCostConfs = new List<PBGlyphCostConf>();
        private List<PBGlyphCostConf> polishReCastConfs = new List<PBGlyphCostConf>();
        /// <summary>
        /// A single message rather than a table, taken from the configuration's glyphOpenConf; null
        /// until a load has set it.
        /// </summary>
        private PBGlyphOpenConf glyphOpenConf;

        //skill
        private Dictionary<int, PBSkillConf> skillConfDic = new Dictionary<int, PBSkillConf>();

        //store
        private Dictionary<KeyValuePair<int, int>, PBStoreConf> storeConfDic = new Dictionary<KeyValuePair<int, int>, PBStoreConf>(); // ((GID, lvRestrict), config)

        //item
        private Dictionary<int, PBItemConf> itemConfDic = new Dictionary<int, PBItemConf>();

        //enlarge
        private List<PBEnlargeInstanceConf> enlargeInstanceConfList = new List<PBEnlargeInstanceConf>();

        //Avatar
        private Dictionary<int, PBIconConf> iconConfDic = new Dictionary<int, PBIconConf>();

        //user
        private Dictionary<int, PBUserLevelConf> userLevelConfDic = new Dictionary<int, PBUserLevelConf>();

        //artifact
        private Dictionary<int, PBArtifactConf> artifactConfDict = new Dictionary<int, PBArtifactConf>();

        //warrior
        private Dictionary<int, PBHeroSkillConf> heroSkillDic = new Dictionary<int, PBHeroSkillConf>();

        //warrior team
        private Dictionary<int, PBHeroTeamConf> heroTeamDic = new Dictionary<int, PBHeroTeamConf>();

        //StarEquipment
        private Dictionary<int, PBHeroArtifactConf> heroArtifactDic = new Dictionary<int, PBHeroArtifactConf>();

        //Warrior
        private Dictionary<int, PBHeroLevelConf> heroLevelDic = new Dictionary<int, PBHeroLevelConf>();

        //tavern
        private Dictionary<int, PBTavernRewardConf> tavernRewardDic = new Dictionary<int, PBTavernRewardConf>();

        //flag
        private Dictionary<int, PBFlagEffectConf> flagEffectDic = new Dictionary<int, PBFlagEffectConf>();

        //artifact fragment
        private Dictionary<int, PBArtifactFragmentConf> artifactFragmentDic = new Dictionary<int, PBArtifactFragmentConf>();

        //tavern
        private Dictionary<int, PBTavernConf> tavernConfDic = new Dictionary<int, PBTavernConf>();

        //shop
        private Dictionary<int, PBArenaShopConf> battleShopConfDic = new Dictionary<int, PBArenaShopConf>();
        private Dictionary<int, PBAllianceShopConf> allianceShopConfDic = new Dictionary<int, PBAllianceShopConf>();
        private Dictionary<int, PBCrusadeShopConf> crusadeShopConfDic = new Dictionary<int, PBCrusadeShopConf>();

        /// <summary>
        /// Guide headers keyed by gid; their individual steps live in guideDetailConfDic under
        /// composite string keys.
        /// </summary>
        private Dictionary<int, PBGuideConf> guideConfDic = new Dictionary<int, PBGuideConf>();
        // id + "+" + step 做为 key
        private Dictionary<string, PBGuideDetailConf> guideDetailConfDic = new Dictionary<string, PBGuideDetailConf>();

        //Attributes
        private Dictionary<int, PBAttributeConf> attributeConfDict = new Dictionary<int, PBAttributeConf>();

        //equip fragment
        private Dictionary<int, PBEquipFragmentConf> equipFragmentDic = new Dictionary<int, PBEquipFragmentConf>();

        //mojo prices
        private Dictionary<int, userconfigs.PBMojoPriceConf> mojoPriceDic = new Dictionary<int, userconfigs.PBMojoPriceConf>();
        
        //scroll
        private Dictionary<int, PBScrollConf> scrollConfDic = new Dictionary<int, PBScrollConf>();

        //vip
        private Dictionary<int, PBVipConf> vipConfDic = new Dictionary<int, PBVipConf>();

        //crusade bonus
        private Dictionary<int, PBCrusadeBonus> crusadeBonusConfDic = new Dictionary<int, PBCrusadeBonus>();
        //hero team
        private Dictionary<int, PBHeroRuneConf> heroTeamConfDic = new Dictionary<int, PBHeroRuneConf>();

        #region WarriorInfo
        /// <summary>
        /// warriorItemConfDic, warriorEvolveConfDic and warriorSfConfDic come from the
        /// newWarriorConf sub-message and skillCostsConfDic from skillLevelCosts; items are keyed
        /// by gid, the other three by their id field.
        /// </summary>
        private Dictionary<int, PBWarriorItemConf> warriorItemConfDic = new Dictionary<int, PBWarriorItemConf>();
        private Dictionary<int, PBEvolveConf> warriorEvolveConfDic = new Dictionary<int, PBEvolveConf>();
        private Dictionary<int, PBHeroSfConf> warriorSfConfDic = new Dictionary<int, PBHeroSfConf>();
        private Dictionary<int, PBSkillLevelCost> skillCostsConfDic = new Dictionary<int, PBSkillLevelCost>();
        #endregion

        //Desc Time
        private Dictionary<string, PBDescTimeConf> DescTimeConfDic = new Dictionary<string, PBDescTimeConf>();

        //World Pvp
        private Dictionary<int, PBNewerTaskConf> serverPartyTaskDic = new Dictionary<int, PBNewerTaskConf>();

        /// <summary>
        /// The dictionary lookups return null until InitGameConfig has filled the tables.
        /// </summary>
        public ConfigureMgr()
        {
            
        }

        /// <summary>
        /// Returns the live table, not a copy; a later InitGameConfig assigns a new dictionary, so
        /// a reference kept across a reload keeps showing the old warriors.
        /// </summary>
        public Dictionary<int, PBWarriorItemConf> GetAllWarriorConfDic()
        {
            return warriorItemConfDic;
        }

        /// <summary>
        /// The main message goes through InitGameConfig first, which applies its own strExtraConf;
        /// the separately stored string config is applied afterwards, so its update runs last. A
        /// null main message is logged and skipped by InitGameConfig, but the string step below
        /// still runs.
        /// </summary>
        public void InitGameConfigWithLocalData()
        {
            DataSysLocalAccount localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            this.Cfg = localAccount.LoadConfigure();
            this.InitGameConfig(this.Cfg);
            this.stringConfig = localAccount.LoadStringExtraConfigure();
            Logger.LogMagenta("Perform string extra update from local, string config version: " + this.stringConfig.strExtraVersion);
            MultilanguageMgr.PerformStringUpdateFromConfig(this.stringConfig.strExtraConf);
        }

        /// <summary>
        /// Rebuilds every lookup table from one configuration message. Tables built with
        /// ToDictionary are replaced whole, so a reload drops entries missing from the new message;
        /// ToDictionary throws ArgumentException on a duplicate key and stops the load part-way.
        /// The tavern-reward, store and guide-detail tables are cleared and refilled, and the first
        /// entry seen for a key wins; the glyph-set lists are cleared and refilled.
        /// </summary>
        public void InitGameConfig(PBConf configure)
        {
            // A null message returns before anything is touched, so every table and manager keeps
            // the data of the previous load.
            if (configure == null)
            {
                Logger.LogError("Config is null!!!");
                return;
            }
            Logger.Log("InitGameConfig:" + configure.version);
            LBE.Ralrorex.ConfigsLoader configsLoader = new LBE.Ralrorex.ConfigsLoader();
            // The message goes to the external loader before any table here is rebuilt, so an
            // exception from it leaves the tables as they were.
            configsLoader.Load(configure);
            //init config data
            Cfg = configure;
            stringConfig = this.stringConfig;

            // Strings carried in the main message are applied before any table is rebuilt.
            MultilanguageMgr.PerformStringUpdateFromConfig(configure.strExtraConf);

            tavernRewardDic.Clear();
            foreach (PBTavernRewardConf item in configure.tavernRewardConf)
            {
                if (!tavernRewardDic.ContainsKey(item.level))
                    tavernRewardDic.Add(item.level, item);
            }

            storeConfDic.Clear();
            foreach (PBStoreConf item in configure.storeItems)
            {
                // The key is (itemGid, goodsLevel); one item at two goods levels gives two
                // entries, such as (5, 0) and (5, 2), and GetStoreItemConf finds each only with
                // the matching level argument.
                if (!storeConfDic.ContainsKey(new KeyValuePair<int,int>(item.itemGid, item.goodsLevel)))
                    this.storeConfDic.Add(new KeyValuePair<int,int>(item.itemGid, item.goodsLevel), item);
            }

            // Keyed by level like tavernRewardDic, but built from the separate tavernConf list and
            // read by GetTavernConf.
            tavernConfDic = configure.tavernConf.ToDictionary(conf => conf.level);
            flagEffectDic = configure.flagConfs.ToDictionary(conf => conf.flagNO);
            buildingConfDic = configure.buildingConf.ToDictionary(conf => conf.gId);
            equipConfDic = configure.equipConf.ToDictionary(conf => conf.gid);
            heroSkillDic = configure.heroSkillConf.ToDictionary(conf => conf.gid);
            heroLevelDic = configure.heroLevelConf.ToDictionary(conf => conf.level);
            artifactFragmentDic = configure.artiFragments.ToDictionary(conf => conf.gid);
            scrollConfDic = configure.scrolls.ToDictionary(conf => conf.gid);
            equipFragmentDic = configure.equipFragmentConfs.ToDictionary(conf => conf.gid);
            crusadeBonusConfDic = configure.crusadeBonuses.ToDictionary(conf => conf.gid); 
            soulDic = configure.soulFragmentConf.ToDictionary(conf => conf.gid);
            gemDic = configure.gemConf.ToDictionary(conf => conf.gid);
            gemFragmentDic = configure.gemFragmentConf.ToDictionary(conf => conf.gid);
            // Same source list as gemFragmentDic, re-keyed by the gem each fragment belongs to.
            gemToFragmentDic = configure.gemFragmentConf.ToDictionary(conf => conf.gemGid);
            techDic = configure.techConf.ToDictionary(conf => conf.gid);
            taskDic = configure.tasks.ToDictionary(conf => conf.gid);
            dailyTaskDic = configure.dailyTasks.ToDictionary(conf => conf.gid);
            skillConfDic = configure.skillConf.ToDictionary(conf => conf.gid);
            // Keyed by vipLevel, so GetVipConf takes a VIP level rather than a gid.
            vipConfDic = configure.vipConf.ToDictionary(conf => conf.vipLevel);
            glyphConfDic = configure.glyphConfs.ToDictionary(conf => conf.gid);
            glyphAffixConfDic = configure.glyphAffixConfs.ToDictionary(conf => conf.gid);
            glyphSetConfDic = configure.glyphSetConfs.ToDictionary(conf => conf.gid);
            glyphPieceConfDic = configure.glyphPieceConfs.ToDictionary(conf => conf.gid);
            glyphOpenConf = configure.glyphOpenConf;

            // Groups glyph gids by set id in config order. The table is cleared first, so a reload
            // rebuilds the lists instead of appending to them.
            glyphSetDic.Clear();
            // Example: glyphs 11 and 12 with setId 3 leave glyphSetDic[3] as [11, 12]; a set id
            // with no glyph gets no entry, and GetGlyphSetGlyphGids answers it with an empty list.
            List<PBGlyphConf> confs = configure.glyphConfs.ToList();
            foreach (var conf in confs)
            {
                if (!glyphSetDic.ContainsKey(conf.setId))
                    glyphSetDic.Add(conf.setId, new List<int>());
                glyphSetDic[conf.setId].Add(conf.gid);
            }

            glyphShopConfDic = configure.glyphShop.ToDictionary(conf => conf.gid);
            // The two cost lists are cleared and refilled rather than reassigned, so they keep
            // their identity across reloads.
            polishCostConfs.Clear();
            polishCostConfs.AddRange(configure.glyphPolishCosts);
            polishReCastConfs.Clear();
            polishReCastConfs.AddRange(configure.glyphRecastCosts);

            battleShopConfDic = configure.arenaShopConfs.ToDictionary(conf => conf.gid);
            allianceShopConfDic = configure.allianceShopConf.ToDictionary(conf => conf.gid);
            crusadeShopConfDic = configure.crusadeShopConf.ToDictionary(conf => conf.gid);

            // Keyed by the descId string with the default case-sensitive comparer, so
            // GetDescTimeConf must be given the exact spelling.
            DescTimeConfDic = configure.descTime.ToDictionary(Conf => Conf.descId);

            DataSysShop dsShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            // Runs after the glyph and shop tables above are rebuilt but before itemConfDic, the
            // icon table and every later table, so during this call those still hold the previous
            // load's data, or are empty on the first load.
            dsShop.InitDataSysShopInfo();

            itemConfDic = configure.items.ToDictionary(conf => conf.gid);

            // Takes the message's list object itself rather than a copy, so GetEnlargeInstanceConf
            // searches whatever that list holds.
            enlargeInstanceConfList = Cfg.enlargeInstanceItems;

            iconConfDic = configure.iconConf.ToDictionary(conf => conf.gid);

            InstanceChestConfMgr.Clear();
            // Chest configurations are added in message order after the manager is cleared.
            configure.starChestConfs.ForEach(e =>
            {
                InstanceChestConfMgr.AddConfig(e);
            });

            // Fill in daily and normal instance confs
            InstanceConfMgr.Clear();
            // Logs whether the normal-instance list is present before it is iterated.
            Logger.LogCyan("Conf log 3, instanceNewConf.normalInstances: " + (configure.instanceNewConf.normalInstances == null ? "null" : "not null"));
            // Normal, elite and artifact entries all go into InstanceConfMgr after the single
            // Clear above; these elite entries are distinct from EliteInstanceConfigMgr, which is
            // filled from eliteInstanceItems below.
            configure.instanceNewConf.normalInstances.ForEach(e => 
                {
                    InstanceConfMgr.ParseAndAddNormalLevel(e);
                });
            configure.instanceNewConf.eliteInstances.ForEach(e =>
            {
                InstanceConfMgr.ParseAndAddEliteLevel(e);
            });

            // Fill in artifact confs
            configure.instanceNewConf.instanceArts.ForEach(e =>
            {
                InstanceConfMgr.ParseAndAddArtConfig(e);
            });

            // Fill in elite instance confs
            EliteInstanceConfigMgr.Clear();
            configure.eliteInstanceItems.ForEach(e =>
            {
                EliteInstanceConfigMgr.ParseAndAdd(e);
            });

            // The scenario, event, alliance and abyss managers receive their lists whole; this
            // method does not clear them first, it only hands over the new data.
            ScenarioConfMgr.ParseConfig(configure.scenarioConfs);

            this.EventInstanceConfMgr.InitConfig(configure.raidConfs);

            AllianceInstanceConfigMgr.InitConfig(configure.allianceInstanceBaseConf, configure.allianceInstanceConf);
            AbyssInstanceConfigMgr.ResetConfig(configure.abyssInstanceBaseConf);
            AbyssInstanceConfigMgr.ResetLevelConfig(configure.abyssInstanceConf);

            // Cfg was set to configure earlier in this method, so this reads the same message's
            // level list.
            this.userLevelConfDic = this.Cfg.levelConf.ToDictionary(conf => conf.userLevel);

            this.artifactConfDict = configure.artifacts.ToDictionary(conf => conf.gid);
          
            this.attributeConfDict = configure.attributeConfs.ToDictionary(conf => conf.gid);

            
            this.heroTeamDic = configure.heroTeamConf.ToDictionary(conf => conf.gid);

            // heroTeamConfDic holds rune configurations from heroRuneConf and is what GetRuneConf
            // reads; heroTeamDic above holds the team configurations.
            this.heroTeamConfDic = configure.heroRuneConf.ToDictionary(conf => conf.gid);

            this.warriorItemConfDic = configure.newWarriorConf.warriors.ToDictionary(conf => conf.gid);
            // Evolve and star-fragment tables are keyed by their id field rather than by gid.
            this.warriorEvolveConfDic = configure.newWarriorConf.evolveConfs.ToDictionary(conf => conf.id);
            this.warriorSfConfDic = configure.newWarriorConf.heroSfConfs.ToDictionary(conf => conf.id);

            this.heroArtifactDic = configure.heroArtifactConf.ToDictionary(conf => conf.gid);

            guideConfDic = configure.guideConfs.ToDictionary(conf => conf.gid);
 
            skillCostsConfDic = configure.skillLevelCosts.ToDictionary(conf => conf.id);


            // Filled before the task-list data system rebuilds its helper data, so that rebuild
            // runs while this table already holds the new tasks.
            serverPartyTaskDic = configure.newerTaskConf.ToDictionary(conf => conf.gid);
            DataSysTaskList dsTakList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
            dsTakList.BuildServerPartyTaskHelperData();
            // Guide datail conf
            guideDetailConfDic.Clear();
            foreach (PBGuideDetailConf itemGuideDetailConf in configure.guideDetails)
            {
                // Guide gid and step joined by a plus sign: guide 12 step 3 gives "12+3", and the
                // separator keeps guide 1 step 23 ("1+23") apart from guide 12 step 23 ("12+23").
                string key = itemGuideDetailConf.guideGid + "+" + itemGuideDetailConf.step;
                if (!guideDetailConfDic.ContainsKey(key))
                {
                    guideDetailConfDic.Add(key, itemGuideDetailConf);
                }
            }
        }

        static long ArtifactLevelConfKey(int id, int level)
        {
            return ((long)id << 29) | level;
        }


        /// <summary>
        /// Scans every stored detail and returns the first whose guideGid and step both match; the
        /// table keeps one entry per (guide, step), so this yields the same entry a "gid+step" key
        /// lookup would, or null.
        /// </summary>
        public PBGuideDetailConf GetGuideDetailConf(int id,int step)
        {
            foreach (PBGuideDetailConf guideDetail in guideDetailConfDic.Values)
            {
                if (guideDetail.guideGid == id && guideDetail.step == step)
                    return guideDetail;
            }
            return null;
        }

        public PBDescTimeConf GetDescTimeConf(string DescId)
        {
            if (DescTimeConfDic.ContainsKey(DescId))
                return DescTimeConfDic[DescId];
            return null;
        }

        public PBGuideConf GetGuideConf(int id)
        {
            if (guideConfDic.ContainsKey(id))
                return guideConfDic[id];
            return null;
        }

        public PBTavernConf GetTavernConf(int level)
        {
            if (tavernConfDic.ContainsKey(level))
                return tavernConfDic[level];
            return null;
        }

        public PBFlagEffectConf GetFlagEffectConf(int flag)
        {
            if (flagEffectDic.ContainsKey(flag))
                return flagEffectDic[flag];
            return null;
        }

        /// <summary>
        /// Returns the values view of the current dictionary; after a reload replaces the table, a
        /// view held from before keeps reflecting the old one.
        /// </summary>
        public ICollection<PBFlagEffectConf> GetFlagEffectConfs()
        {
            return flagEffectDic.Values;
        }

        public PBHeroArtifactConf GetHeroArtifactConf(int id)
        {
            if (heroArtifactDic.ContainsKey(id))
                return heroArtifactDic[id];
            return null;
        }

        public PBEquipFragmentConf GetEquipFragmentConf(int gid)
        {
            if (equipFragmentDic.ContainsKey(gid))
                return equipFragmentDic[gid];
            return null;
        }

        public PBArtifactFragmentConf GetArtifactFragmentConf(int gid)
        {
            if (artifactFragmentDic.ContainsKey(gid))
                return artifactFragmentDic[gid];
            return null;
        }

        /// <summary>
        /// Returns the live artifact table; a reload assigns a new one, so a held reference goes
        /// stale.
        /// </summary>
        public Dictionary<int, PBArtifactConf> GetAllArifactConfigs()
        {
            return artifactConfDict;
        }

        /// <summary>
        /// Collects gids of artifacts whose type equals the enum value cast to int and whose
        /// showLevel is at most level, in dictionary enumeration order; with level 10, showLevel 5
        /// is included and showLevel 12 is not.
        /// </summary>
        public List<int> GetCanLootArtifactByLevel(PBArtifactConf.PBArtifactType artType, int level)
        {
            List<int> result = new List<int>();
            foreach (var itemArtConf in artifactConfDict.Values)
            {
                if (itemArtConf.type != (int)artType) continue;
                if (itemArtConf.showLevel <= level && !result.Contains(itemArtConf.gid))
                {
                    result.Add(itemArtConf.gid);
                }
            }
            return result;
        }

        /// <summary>
        /// Same rule for scrolls using showLv: every scroll unlocked at or below the given level,
        /// in dictionary enumeration order.
        /// </summary>
        public List<int> GetCanLootScrollByLevel(int level)
        {
            List<int> result = new List<int>();
            foreach (var itemScrollConf in scrollConfDic.Values)
            {
                if (itemScrollConf.showLv <= level && !result.Contains(itemScrollConf.gid))
                {
                    result.Add(itemScrollConf.gid);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads tavernRewardDic, where the first reward entry for each level in the message was
        /// kept.
        /// </summary>
        public PBTavernRewardConf GetLotteryRewardConf(int level)
        {
            if (tavernRewardDic.ContainsKey(level))
                return tavernRewardDic[level];

            return null;

        }

        /// <summary>
        /// Returns every warrior whose recommendArt list contains the artifact gid; an unknown gid
        /// gives an empty list, not null.
        /// </summary>
        public List<PBWarriorItemConf> QueryHerosByArtifact(int artifactGID)
        {
            return warriorItemConfDic.Values.Where(delegate(PBWarriorItemConf warriorConf)
            {
                return warriorConf.recommendArt.Contains(artifactGID);
            }).ToList();
        }

        public PBHeroTeamConf GetHeroTeamConf(int id)
        {
            if (heroTeamDic.ContainsKey(id))
                return heroTeamDic[id];

            return null;
        }

        public PBHeroRuneConf GetRuneConf(int id)
        {
            if (heroTeamConfDic.ContainsKey(id))
                return heroTeamConfDic[id];

            return null;
        }

        public PBWarriorItemConf GetWarriorConf(int gid)
        {
            PBWarriorItemConf conf = null;
            if (warriorItemConfDic.TryGetValue(gid, out conf))
            {
                return conf;
            }
            return null;
        }

        public PBEvolveConf GetWarriorEvolveConf(int id)
        {
            PBEvolveConf conf = null;
            if (warriorEvolveConfDic.TryGetValue(id, out conf))
                return conf;
            return null;
        }

        public PBHeroSfConf GetWarriorSfConf(int id)
        {
            PBHeroSfConf conf = null;
            if (warriorSfConfDic.TryGetValue(id, out conf))
                return conf;
            return null;
        }

        public PBSkillLevelCost GetSkillLevelCostConf(int id)
        {
            PBSkillLevelCost conf = null;
            if (skillCostsConfDic.TryGetValue(id, out conf))
                return conf;
            return null;
        }
        
        /// <summary>
        /// Get hero with given hero
        /// </summary>
        /// <param name="hero"></param>
        /// <returns></returns>
        public PBWarriorItemConf GetHeroConf(view.PBViewHero hero)
        {
            return GetWarriorConf(hero.gid);
        }

        /// <summary>
        /// Get hero of given id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PBWarriorItemConf GetHeroConf(long id)
        {
            view.PBViewHero info = GetHeroView(id);
            if (info == null)
                return null;

            PBWarriorItemConf conf = GetWarriorConf(info.gid);

            if (conf == null)
                Logger.LogWarning("Null configuration of hero: " + info.gid + ", star: " + info.upgrade);

            return conf;
        }

        /// <summary>
        /// Get hero level config
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public PBHeroLevelConf GetHeroLevelConf(int level)
        {
            if (heroLevelDic.ContainsKey(level))
                return heroLevelDic[level];
            return null;
        }

        /// <summary>
        /// Get hero skill config
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PBHeroSkillConf GetHeroSkillConf(int id)
        {
            if (heroSkillDic.ContainsKey(id))
                return heroSkillDic[id];
            return null;
        }

        /// <summary>
        /// Get the configuration used when creating a new user,
        /// </summary>
        /// <returns></returns>
        public PBUserInitConf GetInitConfig()
        {
            return Cfg.initConf;
        }

        /// <summary>
        /// Get icon configuration dictionary
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, PBIconConf> GetIconConfDic()
        {
            return iconConfDic;
        }

        /// <summary>
        /// The shop getters hand out the live dictionaries; each reload replaces them with new
        /// ones, so callers should fetch them again after a reload.
        /// </summary>
        public Dictionary<int, PBArenaShopConf> GetBattleShopDic()
        {
            return battleShopConfDic;
        }
        public Dictionary<int, PBAllianceShopConf> GetAllianceShopDic()
        {
            return allianceShopConfDic;
        }
        public Dictionary<int, PBGlyphShopConf> GetGlyphShopDic()
        {
            return glyphShopConfDic;
        }

        public Dictionary<int, PBCrusadeShopConf> GetCrusadeShopDic()
        {
            return crusadeShopConfDic;
        }

        public PBArenaShopConf GetBattleShopItem(int gid)
        {
            if (battleShopConfDic.ContainsKey(gid))
                return battleShopConfDic[gid];

            return null;
        }
        public PBAllianceShopConf GetAllianceShopItem(int gid)
        {
            if (allianceShopConfDic.ContainsKey(gid))
                return allianceShopConfDic[gid];

            return null;
        }
        public PBGlyphShopConf GetGlyphShopItem(int gid)
        {
            if (glyphShopConfDic.ContainsKey(gid))
                return glyphShopConfDic[gid];

            return null;
        }

        /// <summary>
        /// Searches by itemGid instead of the shop gid key, returning the first match in dictionary
        /// enumeration order.
        /// </summary>
        public PBGlyphShopConf GetGlyphShopItemByItemGid(int itemGid)
        {
            foreach (var conf in glyphShopConfDic.Values)
            {
                if (conf.itemGid == itemGid)
                    return conf;
            }
            return null;
        }

        /// <summary>
        /// Returns the first entry whose quality and lockCount both match exactly; quality 4 with 2
        /// locks needs an entry with exactly those two values, and there is no nearest-match
        /// fallback.
        /// </summary>
        public PBGlyphCostConf GetPolishCostConf(int quality, int lockCount)
        {
            foreach (var conf in polishCostConfs)
            {
                if (conf.quality == quality && conf.lockCount == lockCount)
                    return conf;
            }
            return null;
        }

        /// <summary>
        /// Same exact two-field match, over the recast cost list.
        /// </summary>
        public PBGlyphCostConf GetReCastCostConf(int quality, int lockCount)
        {
            foreach (var conf in polishReCastConfs)
            {
                if (conf.quality == quality && conf.lockCount == lockCount)
                    return conf;
            }
            return null;
        }

        public PBCrusadeShopConf GetCrusadeShopItem(int gid)
        {
            if (crusadeShopConfDic.ContainsKey(gid))
                return crusadeShopConfDic[gid];

            return null;
        }

        /// <summary>
        /// Get enlarge instance conf in config
        /// </summary>
        /// <param name="Level"></param>
        /// <param name="Progress"></param>
        /// <returns></returns>
        public PBEnlargeInstanceConf GetEnlargeInstanceConf(int Level,int Progress)
        {
            foreach (PBEnlargeInstanceConf Conf in enlargeInstanceConfList)
            {
                if (Conf.cityLevel == Level && Conf.levelIndex == Progress)
                    return Conf;
            }
            return null;
        }

        /// <summary>
        /// Get the item from configuration by Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PBItemConf GetItemConf(int id)
        {
            if (itemConfDic.ContainsKey(id))
                return itemConfDic[id];
            return null;
        }

        /// <summary>
        /// Get store conf by id
        /// </summary>
        public PBStoreConf GetStoreItemConf(int id, int level = 0)
        {
            KeyValuePair<int, int> key = new KeyValuePair<int, int>(id, level);
            if(storeConfDic.ContainsKey(key))
                return storeConfDic[key];
           
            return null;
        }

        /// <summary>
        /// get the user level config for the level
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public PBUserLevelConf GetUserLevelConf(int level)
        {
            return userLevelConfDic.ContainsKey(level) ? userLevelConfDic[level] : null;
        }

        public PBTaskConf GetTaskConf(int id)
        {
            if (taskDic.ContainsKey(id))
                return taskDic[id];

            return null;
        }

        public PBDailyTaskConf GetDailyTaskConf(int id)
        {
            if (dailyTaskDic.ContainsKey(id))
                return dailyTaskDic[id];

            return null;
        }

        /// <summary>
        /// World PVP task configure dictionary
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, PBNewerTaskConf> GetServerPartyTaskDic()
        {
            return serverPartyTaskDic;
        }

        public PBNewerTaskConf GetServerPartyTaskConf(int id)
        {
            if (serverPartyTaskDic.ContainsKey(id))
                return serverPartyTaskDic[id];

            return null;
        }

        #region get the server data

        /// <summary>
        /// Searches the current user's crusade friend heroes by the friend's user id (e.user.id),
        /// not by a hero id; null comes back when the user has no crusade view or no friend
        /// matches.
        /// </summary>
        public static view.PBViewCrusade.PBFriendHero GetFriendHeroView(long id)
        {
            DataSysUser Ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            view.PBViewCrusade pbCrusade = Ds.ViewUser.crusade;

            if (pbCrusade != null)
                return pbCrusade.friendHeros.Find(e => e.user.id == id);

            return null;
        }

        /// <summary>
        /// Tries the warrior data system, then HeroToBattleFrameWrapper when that finds nothing.
        /// While FightHeroPrepareFrame.viewMulServerPvpHeros is set, the result from
        /// DataSysBattleList.GetCrossHero replaces whatever the first two lookups found, even when
        /// it is null.
        /// </summary>
        public static view.PBViewHero GetHeroView(long id)
        {
            DataSysWarrior Ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            view.PBViewHero hero = Ds.GetHero(id);

            if (hero == null)
                hero = HeroToBattleFrameWrapper.GetHero(id);

            if (FightHeroPrepareFrame.viewMulServerPvpHeros)
            {
                hero = DataSysBattleList.GetCrossHero(id);
            }
            return hero;
        }

        /// <summary>
        /// Get the soldier info of a certain hero
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public LBE.Data.WarriorInfo[] GetLeadSoldiers(long id, float leftGrid, float topGrid, ref LBE.Data.WarriorInfo heroInfo)
        {
            view.PBViewHero hero = GetHeroView(id);

            int soldierLevel = 0;

            if (hero == null)
            {
                view.PBViewCrusade.PBFriendHero frindHero = GetFriendHeroView(id);
                if (frindHero != null)
                {
                    // The friend's stored heroinfo is turned into int arrays and read from offset
                    // 0; offset is passed by ref so Create can report how far it read, and it is
                    // not used afterwards.
                    int[][] data = LBE.Data.PlaybackElem.ToIntsInts(frindHero.heroinfo.ToArray());
                    int offset = 0;
                    heroInfo = LBE.Data.WarriorInfo.Create(data, ref offset);
                    heroInfo.leftGrid = leftGrid;
                    heroInfo.topGrid = topGrid;
                    soldierLevel = frindHero.soldierLevel;
                }
                else
                    return null;
            }
            else
            {
                heroInfo = LBE.Data.WarriorInfo.Create(hero.gid, hero.level, hero.upgrade, hero.star, hero.masteryLevel, leftGrid, topGrid);
                soldierLevel = hero.soldierLevel;
            }
            heroInfo.source = id;
            // The soldier level comes from the same source as heroInfo: the hero view or the
            // friend record.
            return HeroLeadSoldierConfigs.Instance.LeadSoldiers(heroInfo, soldierLevel, true);
        }

        /// <summary>
        /// Get the soldier configuration of a certain hero
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PBWarriorItemConf[] GetLeadSoldiers(long id)
        {
            DataSysWarrior Ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            view.PBViewHero hero = Ds.GetHero(id);

            if (hero == null)
                hero = HeroToBattleFrameWrapper.GetHero(id);

            if (hero == null)
                return null;

            LBE.Data.WarriorInfo heroInfo = LBE.Data.WarriorInfo.Create(hero.gid, hero.level, hero.upgrade, hero.star, hero.masteryLevel);
            heroInfo.source = id;
            LBE.Data.WarriorInfo[] soldiers = HeroLeadSoldierConfigs.Instance.LeadSoldiers(heroInfo, hero.soldierLevel, true);
            if (soldiers != null)
            {
                PBWarriorItemConf[] confs = new PBWarriorItemConf[soldiers.Length];
                for (int i = 0; i < confs.Length; ++i)
                    confs[i] = GetWarriorConf(soldiers[i].Type);
                return confs;
            }
            return null;
        }

        /// <summary>
        /// Get Building dictionary
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, PBBuildingConf> GetBuildingConfDic()
        {
            return buildingConfDic;
        }

        /// <summary>
        /// Get building config from id
        /// </summary>
        /// <returns></returns>
        public PBBuildingConf GetBuildingConf(int id)
        {
            if (buildingConfDic.ContainsKey(id))
                return buildingConfDic[id];
            return null;
        }

        /// <summary>
        /// get myne production per hour from level
        /// </summary>
        /// <param name="Lv"></param>
        /// <returns></returns>
        public int GetProductionPerHour(int Lv)
        {
            // Reads through App.Game.ConfigureMgr rather than this instance and expects the
            // gold-mine building to be configured; a level with no matching row yields 0, such as
            // level 99 when mine rows cover levels 1 to 20.
            PBBuildingConf Conf = App.Game.ConfigureMgr.GetBuildingConf((int)GlobalType.Goldmine);
            foreach (PBGoldenMineConf GMConf in Conf.goldenMineConf)
            {
                if (GMConf.level == Lv)
                    return GMConf.productionPerHour;
            }
            return 0;
        }

        /// <summary>
        /// get production storage from level
        /// </summary>
        /// <param name="Lv"></param>
        /// <returns></returns>
        public int GetStorage(int Lv)
        {
            PBBuildingConf Conf = App.Game.ConfigureMgr.GetBuildingConf((int)GlobalType.Goldmine);
            foreach (PBGoldenMineConf GMConf in Conf.goldenMineConf)
            {
                if (GMConf.level == Lv)
                    return GMConf.storage;
            }
            return 0;
        }

        /// <summary>
        /// Get the equip conf from config
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PBEquipConf GetEquipConf(int id)
        {
            if (equipConfDic.ContainsKey(id))
                return equipConfDic[id];
            return null;
        }

        public PBGlyphConf GetGlyphConf(int gid)
        {
            if (glyphConfDic.ContainsKey(gid))
                return glyphConfDic[gid];
            return null;
        }

        public PBGlyphPieceConf GetGlyphFragmentConf(int gid)
        {
            if (glyphPieceConfDic.ContainsKey(gid))
                return glyphPieceConfDic[gid];
            return null;
        }

        public PBGlyphAffixConf GetGlyphAffixConf(int gid)
        {
            if (glyphAffixConfDic.ContainsKey(gid))
                return glyphAffixConfDic[gid];
            return null;
        }

        public PBGlyphSetConf GetGlyphSetConf(int gid)
        {
            if (glyphSetConfDic.ContainsKey(gid))
                return glyphSetConfDic[gid];
            return null;
        }

        public PBGlyphPieceConf GetGlyphPieceConf(int gid)
        {
            if (glyphPieceConfDic.ContainsKey(gid))
                return glyphPieceConfDic[gid];
            return null;
        }

        public PBGlyphOpenConf GetGlyphOpenConf()
        {
            return this.glyphOpenConf;
        }

        /// <summary>
        /// Returns the stored list itself, so a caller that changes it changes the table until the
        /// next reload; an unknown set gets a fresh empty list.
        /// </summary>
        public List<int> GetGlyphSetGlyphGids(int glyphSetGid)
        {
            if (glyphSetDic.ContainsKey(glyphSetGid))
                return glyphSetDic[glyphSetGid];
            return new List<int>();
        }

        public PBGemConf GetGemConf(int id)
        {
            if (gemDic.ContainsKey(id))
                return gemDic[id];
            return null;
        }

        public PBGemFragmentConf GetGemFragmentConf(int id)
        {
            if (gemFragmentDic.ContainsKey(id))
                return gemFragmentDic[id];
            return null;
        }

        /// <summary>
        /// Looks the fragment up by the gem's gid through gemToFragmentDic rather than by fragment
        /// gid.
        /// </summary>
        public PBGemFragmentConf GetGemFragmentConfByGemID(int gemGid)
        {
            if (gemToFragmentDic.ContainsKey(gemGid))
                return gemToFragmentDic[gemGid];
            return null;
        }

        public PBSoulFragmentConf GetSoulConf(int id)
        {
            if (soulDic.ContainsKey(id))
                return soulDic[id];
            return null;
        }

        public Dictionary<int, PBSoulFragmentConf> GetSoulDic()
        {
            return soulDic;
        }

        /// <summary>
        /// Get skill conf
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PBSkillConf GetSkillConf(int id)
        {
            if (skillConfDic.ContainsKey(id))
                return skillConfDic[id];
            return null;
        }

        public PBVipConf GetVipConf(int Level)
        {
            if (vipConfDic.ContainsKey(Level))
                return vipConfDic[Level];
            return null;
        }

        public PBArtifactConf GetArtifactConf(int id)
        {
            PBArtifactConf conf = null;
            if(artifactConfDict.TryGetValue(id, out conf))
            {
                return conf;
            }
            return null;
        }

        public PBScrollConf GetScrollConf(int id)
        {
            PBScrollConf conf = null;
            if (scrollConfDic.TryGetValue(id, out conf))
            {
                return conf;
            }
            return null;
        }

        public PBCrusadeBonus GetCrusadeBonusConf(int gid)
        {
            PBCrusadeBonus conf = null;
            if (crusadeBonusConfDic.TryGetValue(gid, out conf))
            {
                return conf;
            }
            return null;
        }

        /// <summary>
        /// Returns the iconId of the matching icon configuration, or null when the index is
        /// unknown.
        /// </summary>
        public string GetAvatarIconName(int iconIndex)
        {
            string iconName = null;

            PBIconConf conf = null;
            if (iconConfDic.TryGetValue(iconIndex, out conf))
            {
                iconName = conf.iconId;
            }

            return iconName;
        }

        /// <summary>
        /// Searches the building's countConf rows for exactly this user level; an unknown building
        /// or level gives null.
        /// </summary>
        public PBBuildingCountConf GetBuildingCountConf(int id, int UserLevel)
        {
            if (buildingConfDic.ContainsKey(id))
            {
                foreach (PBBuildingCountConf Conf in buildingConfDic[id].countConf)
                {
                    if (Conf.userLevel == UserLevel)
                        return Conf;
                }
            }
            return null;
        }

        /// <summary>
        /// Get building population conf from building id and level
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public PBBuildingPopulationConf GetBuildingPopulationConf(int id, int level)
        {
            if (buildingConfDic.ContainsKey(id))
            {
                foreach (PBBuildingPopulationConf Conf in buildingConfDic[id].poplationConf)
                {
                    if (Conf.level == level)
                        return Conf;
                }
            }
            return null;
        }

        /// <summary>
        /// Get building upgrade conf from building id and level
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <returns></returns>
        public PBBuildingUpgradeConf GetBuildingUpgradeConf(int id, int level)
        {
            if (buildingConfDic.ContainsKey(id))
            {
                foreach (PBBuildingUpgradeConf Conf in buildingConfDic[id].upgradeConf)
                {
                    if (Conf.level == level)
                        return Conf;
                }
            }
            return null;
        }
        
        /// <summary>
        /// First row of the building's wallConf list whose level matches, or null when the building
        /// or level is unknown.
        /// </summary>
        public PBCastleWallConf GetCastleWallConf(int id, int level)
        {
            if(buildingConfDic.ContainsKey(id))
            {
                foreach(PBCastleWallConf Conf in buildingConfDic[id].wallConf)
                {
                    if (Conf.level == level)
                        return Conf;
                }
            }
            return null;
        }

        /// <summary>
        /// Get cost gold from building upgrade conf
        /// </summary>
        /// <param name="Conf"></param>
        /// <returns></returns>
        public int GetCostGold(PBBuildingUpgradeConf Conf)
        {
            if (Conf == null)
            {
                return 0;
            }

            int Cost = 0;
            foreach (PBConfReward Reward in Conf.cost)
            {
                if (Reward.type == (int)ResourceType.gold)
                    Cost = Reward.count;
            }
            return Cost;
        }

        /// <summary>
        /// get cost mojo from building upgrade conf
        /// </summary>
        /// <param name="Conf"></param>
        /// <returns></returns>
        public int GetCostMojo(PBBuildingUpgradeConf Conf)
        {
            if (Conf == null)
            {
                return 0;
            }

            int Cost = 0;
            foreach (PBConfReward Reward in Conf.cost)
            {
                if (Reward.type == (int)ResourceType.mojo)
                    Cost = Reward.count;
            }
            return Cost;
        }

        /// <summary>
        /// get reward conf from upgrade conf
        /// </summary>
        /// <param name="Conf"></param>
        /// <returns></returns>
        public PBConfReward GetReward(PBBuildingUpgradeConf Conf)
        {
            if (Conf == null)
            {
                return null;
            }

            PBConfReward SpecialReward = null;
            foreach (PBConfReward Reward in Conf.cost)
            {
                if (Reward.count > 0)
                    SpecialReward = Reward;
            }
            return SpecialReward;
        }

        /// <summary>
        /// get tech conf from config by Id
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public PBTechConf GetTechConf(int Id)
        {
            if (techDic.ContainsKey(Id))
                return techDic[Id];
            return null;
        }

        /// <summary>
        /// Get "ProduceCostGold" from upgradeConf
        /// </summary>
        /// <returns></returns>
        public int GetCostGold(PBBuildingProductionConf Conf)
        {
            if(Conf == null)
            {
                return 0;
            }

            int Cost = 0;
            foreach (PBConfReward Reward in Conf.cost)
            {
                if (Reward.type == (int)ResourceType.gold)
                    Cost = Reward.count;
            }
            return Cost;
        }
        
        /// <summary>
        /// Like GetProductionPerHour but for any building id, returning the whole matching mine
        /// row.
        /// </summary>
        public PBGoldenMineConf GetGoldenMineConf(int id, int level)
        {
            if (buildingConfDic.ContainsKey(id))
            {
                foreach (PBGoldenMineConf Conf in buildingConfDic[id].goldenMineConf)
                {
                    if (Conf.level == level)
                        return Conf;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Both productionLevel and productionId must match; the first such row wins.
        /// </summary>
        public PBBuildingProductionConf GetBuildingProductionConf(int id, int ProductionLevel, int ProductionId)
        {
            if (buildingConfDic.ContainsKey(id))
            {
                foreach (PBBuildingProductionConf Conf in buildingConfDic[id].productionConf)
                {
                    if (Conf.productionLevel == ProductionLevel && Conf.productionId == ProductionId)
                        return Conf;
                }
            }
            return null;
        }

        public PBAttributeConf GetAttributeConf(int gid)
        {
            PBAttributeConf conf = null;

            if (this.attributeConfDict.TryGetValue(gid, out conf))
            {
                return conf;
            }

            return null;
        }

        /// <summary>
        /// Exact, case-sensitive match on the attr string; the first hit in dictionary order is
        /// returned, or null.
        /// </summary>
        public PBAttributeConf GetAttributeConf(string attr)
        {
            return this.attributeConfDict.Values.FirstOrDefault(e => e.attr == attr);
        }

        public PBAttributeConf GetAttributeConf(PBAbilityType type)
        {
            // Matched by value: a type has several names (ABILITY_HP and HP are one), and Enum.GetName
            // gives any one of them. A value with no named member finds no configuration.
            return this.attributeConfDict.Values.FirstOrDefault(e => Enum.TryParse(e.attr, out PBAbilityType named) && named == type);
        }

        /// <summary>
        /// Same by-value matching as the PBAbilityType overload, against LBE.AbilityType;
        /// Enum.TryParse also accepts a numeric attr such as "3", which then matches the member
        /// with value 3.
        /// </summary>
        public PBAttributeConf GetAttributeConf(LBE.AbilityType type)
        {
            return this.attributeConfDict.Values.FirstOrDefault(e => Enum.TryParse(e.attr, out LBE.AbilityType named) && named == type);
        }

        #endregion

        /// <summary>
        /// Copies count, type and level into a new view reward; a null input gives null.
        /// </summary>
        public view.PBViewReward ConvertToViewReward(PBConfReward reward)
        {
            if (reward == null)
                return null;

            return new view.PBViewReward() { count = reward.count, type = reward.type,level=reward.level };
        }

        /// <summary>
        /// Builds a new list in the same order; an empty input gives an empty list and a null input
        /// gives null.
        /// </summary>
        public List<view.PBViewReward> ConvertToViewReward(List<PBConfReward> rewards)
        {
            if (rewards == null)
                return null;

            List<view.PBViewReward> result = new List<view.PBViewReward>();
            foreach (PBConfReward temp in rewards)
            {
                view.PBViewReward viewR = new view.PBViewReward();
                viewR.count = temp.count;
                viewR.type = temp.type;
                viewR.level = temp.level;
                result.Add(viewR);
            }

            return result;
        }

        /// <summary>
        /// Neither lifecycle hook does anything; the tables are filled only through InitGameConfig.
        /// </summary>
        public void Start() { }

        public void Shutdown() { }
    }
}
