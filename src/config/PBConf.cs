/*
 * Top-level protobuf-net config bundle that holds every config table as tagged fields 1 to 72.
 * Most fields are lists of per-entry records, alongside single-object members and a few scalars.
 * Lists start empty and stay empty when their tag is missing, while single-object members stay
 * null. protobuf-net appends decoded entries, so decoding into an existing PBConf extends its
 * lists rather than replacing them. Tag numbers, not property names, identify fields on the wire,
 * so renaming leaves existing data readable but renumbering does not.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBConf
    {
        /// <summary>
        /// abyssInstanceBaseConf and abyssInstanceConf are separate flat lists. Their records share
        /// an instanceId field, and the contract neither indexes nor groups either list by it.
        /// </summary>
        [ProtoMember(1)] public List<PBAbyssInstanceBaseConf> abyssInstanceBaseConf { get; set; } = new List<PBAbyssInstanceBaseConf>();
        [ProtoMember(2)] public List<PBAbyssInstanceConf> abyssInstanceConf { get; set; } = new List<PBAbyssInstanceConf>();
        /// <summary>
        /// Same base and level split as the abyss lists, with instanceId in both record types.
        /// </summary>
        [ProtoMember(3)] public List<PBAllianceInstanceBaseConf> allianceInstanceBaseConf { get; set; } = new List<PBAllianceInstanceBaseConf>();
        [ProtoMember(4)] public List<PBAllianceInstanceConf> allianceInstanceConf { get; set; } = new List<PBAllianceInstanceConf>();
        [ProtoMember(5)] public List<PBAllianceShopConf> allianceShopConf { get; set; } = new List<PBAllianceShopConf>();
        [ProtoMember(6)] public List<PBArenaShopConf> arenaShopConfs { get; set; } = new List<PBArenaShopConf>();
        /// <summary>
        /// A single-object member, null until tag 7 is read, unlike the lists around it.
        /// </summary>
        [ProtoMember(7)] public PBArtifactExpConf artExpConf { get; set; }
        [ProtoMember(8)] public List<PBArtifactConf> artifacts { get; set; } = new List<PBArtifactConf>();
        [ProtoMember(9)] public List<PBArtifactFragmentConf> artiFragments { get; set; } = new List<PBArtifactFragmentConf>();
        [ProtoMember(10)] public List<PBAttributeConf> attributeConfs { get; set; } = new List<PBAttributeConf>();
        /// <summary>
        /// A single object, null when tag 11 is absent; its five float lists arrive together with
        /// it.
        /// </summary>
        [ProtoMember(11)] public PBAttrMappingConf attrMapping { get; set; }
        [ProtoMember(12)] public List<PBBlackMarkerShopConf> blackMarkerShop { get; set; } = new List<PBBlackMarkerShopConf>();
        [ProtoMember(13)] public List<PBBuildingConf> buildingConf { get; set; } = new List<PBBuildingConf>();
        [ProtoMember(14)] public List<PBChickenRunLevelConf> chickenRunLevelConf { get; set; } = new List<PBChickenRunLevelConf>();
        [ProtoMember(15)] public List<PBConditionsConf> conditionsConf { get; set; } = new List<PBConditionsConf>();
        [ProtoMember(16)] public List<PBCrusadeBonus> crusadeBonuses { get; set; } = new List<PBCrusadeBonus>();
        [ProtoMember(17)] public List<PBCrusadeShopConf> crusadeShopConf { get; set; } = new List<PBCrusadeShopConf>();
        [ProtoMember(18)] public List<PBDailyTaskConf> dailyTasks { get; set; } = new List<PBDailyTaskConf>();
        [ProtoMember(19)] public List<PBDescTimeConf> descTime { get; set; } = new List<PBDescTimeConf>();
        [ProtoMember(20)] public List<PBEliteInstanceConf> eliteInstanceItems { get; set; } = new List<PBEliteInstanceConf>();
        [ProtoMember(21)] public List<PBEnlargeInstanceConf> enlargeInstanceItems { get; set; } = new List<PBEnlargeInstanceConf>();
        [ProtoMember(22)] public List<PBEquipConf> equipConf { get; set; } = new List<PBEquipConf>();
        /// <summary>
        /// A single object, null when tag 23 is absent.
        /// </summary>
        [ProtoMember(23)] public PBEquipEnhanceConf equipEnhanceConfs { get; set; }
        [ProtoMember(24)] public List<PBEquipFragmentConf> equipFragmentConfs { get; set; } = new List<PBEquipFragmentConf>();
        [ProtoMember(25)] public List<PBFlagEffectConf> flagConfs { get; set; } = new List<PBFlagEffectConf>();
        [ProtoMember(26)] public List<PBGemConf> gemConf { get; set; } = new List<PBGemConf>();
        [ProtoMember(27)] public List<PBGemFragmentConf> gemFragmentConf { get; set; } = new List<PBGemFragmentConf>();
        /// <summary>
        /// A single object, null when tag 28 is absent, so readers must check it before use.
        /// </summary>
        [ProtoMember(28)] public PBGlobalConf globalConf { get; set; }
        [ProtoMember(29)] public List<PBGlyphAffixConf> glyphAffixConfs { get; set; } = new List<PBGlyphAffixConf>();
        [ProtoMember(30)] public List<PBGlyphConf> glyphConfs { get; set; } = new List<PBGlyphConf>();
        /// <summary>
        /// A single object, null when tag 31 is absent.
        /// </summary>
        [ProtoMember(31)] public PBGlyphOpenConf glyphOpenConf { get; set; }
        [ProtoMember(32)] public List<PBGlyphPieceConf> glyphPieceConfs { get; set; } = new List<PBGlyphPieceConf>();
        /// <summary>
        /// glyphPolishCosts and glyphRecastCosts hold the same PBGlyphCostConf type under tags 33
        /// and 34, so an entry can only be told apart by the list it sits in.
        /// </summary>
        [ProtoMember(33)] public List<PBGlyphCostConf> glyphPolishCosts { get; set; } = new List<PBGlyphCostConf>();
        [ProtoMember(34)] public List<PBGlyphCostConf> glyphRecastCosts { get; set; } = new List<PBGlyphCostConf>();
        [ProtoMember(35)] public List<PBGlyphSetConf> glyphSetConfs { get; set; } = new List<PBGlyphSetConf>();
        [ProtoMember(36)] public List<PBGlyphShopConf> glyphShop { get; set; } = new List<PBGlyphShopConf>();
        [ProtoMember(37)] public List<PBGuideConf> guideConfs { get; set; } = new List<PBGuideConf>();
        [ProtoMember(38)] public List<PBGuideDetailConf> guideDetails { get; set; } = new List<PBGuideDetailConf>();
        [ProtoMember(39)] public List<PBHeroArtifactConf> heroArtifactConf { get; set; } = new List<PBHeroArtifactConf>();
        [ProtoMember(40)] public List<PBHeroLevelConf> heroLevelConf { get; set; } = new List<PBHeroLevelConf>();
        /// <summary>
        /// A single object, null when tag 41 is absent.
        /// </summary>
        [ProtoMember(41)] public PBHeroMasterConf heroMasterConf { get; set; }
        [ProtoMember(42)] public List<PBHeroRuneConf> heroRuneConf { get; set; } = new List<PBHeroRuneConf>();
        [ProtoMember(43)] public List<PBHeroSkillConf> heroSkillConf { get; set; } = new List<PBHeroSkillConf>();
        [ProtoMember(44)] public List<PBHeroTeamConf> heroTeamConf { get; set; } = new List<PBHeroTeamConf>();
        [ProtoMember(45)] public List<PBIconConf> iconConf { get; set; } = new List<PBIconConf>();
        /// <summary>
        /// initConf and instanceNewConf are single objects, null when tags 46 and 47 are absent.
        /// </summary>
        [ProtoMember(46)] public PBUserInitConf initConf { get; set; }
        [ProtoMember(47)] public PBInstanceNewConf instanceNewConf { get; set; }
        [ProtoMember(48)] public List<PBItemConf> items { get; set; } = new List<PBItemConf>();
        [ProtoMember(49)] public List<PBUserLevelConf> levelConf { get; set; } = new List<PBUserLevelConf>();
        [ProtoMember(50)] public List<PBLoopRewardConf> loopRewards { get; set; } = new List<PBLoopRewardConf>();
        /// <summary>
        /// monsterSkillConf reuses PBHeroSkillConf, so its entries have the same shape as those in
        /// heroSkillConf at tag 43 and are separated only by tag.
        /// </summary>
        [ProtoMember(51)] public List<PBHeroSkillConf> monsterSkillConf { get; set; } = new List<PBHeroSkillConf>();
        [ProtoMember(52)] public List<PBMysteryShopConf> mysteryShopConfs { get; set; } = new List<PBMysteryShopConf>();
        [ProtoMember(53)] public List<PBNewerTaskConf> newerTaskConf { get; set; } = new List<PBNewerTaskConf>();
        /// <summary>
        /// newWarriorConf and powerRankConf are single objects, null when tags 54 and 55 are
        /// absent.
        /// </summary>
        [ProtoMember(54)] public PBNewWarriorConf newWarriorConf { get; set; }
        [ProtoMember(55)] public PBPowerRankConf powerRankConf { get; set; }
        [ProtoMember(56)] public List<PBRaidConf> raidConfs { get; set; } = new List<PBRaidConf>();
        [ProtoMember(57)] public List<PBScenarioConf> scenarioConfs { get; set; } = new List<PBScenarioConf>();
        [ProtoMember(58)] public List<PBScrollConf> scrolls { get; set; } = new List<PBScrollConf>();
        [ProtoMember(59)] public List<PBSkillConf> skillConf { get; set; } = new List<PBSkillConf>();
        /// <summary>
        /// false is the default and is not written, so an absent tag 60 reads as false.
        /// </summary>
        [ProtoMember(60)] public bool skillEffectCompressed { get; set; }
        [ProtoMember(61)] public List<PBSkillLevelCost> skillLevelCosts { get; set; } = new List<PBSkillLevelCost>();
        [ProtoMember(62)] public List<PBSoulFragmentConf> soulFragmentConf { get; set; } = new List<PBSoulFragmentConf>();
        [ProtoMember(63)] public List<PBStarChestConf> starChestConfs { get; set; } = new List<PBStarChestConf>();
        [ProtoMember(64)] public List<PBStoreConf> storeItems { get; set; } = new List<PBStoreConf>();
        /// <summary>
        /// Goes with strExtraVersion at tag 66, an int that reads as 0 when absent.
        /// </summary>
        [ProtoMember(65)] public List<PBConfStringExtraConf> strExtraConf { get; set; } = new List<PBConfStringExtraConf>();
        [ProtoMember(66)] public int strExtraVersion { get; set; }
        [ProtoMember(67)] public List<PBTaskConf> tasks { get; set; } = new List<PBTaskConf>();
        [ProtoMember(68)] public List<PBTavernConf> tavernConf { get; set; } = new List<PBTavernConf>();
        [ProtoMember(69)] public List<PBTavernRewardConf> tavernRewardConf { get; set; } = new List<PBTavernRewardConf>();
        [ProtoMember(70)] public List<PBTechConf> techConf { get; set; } = new List<PBTechConf>();
        /// <summary>
        /// version reads 0 when tag 71 is absent, so a stored 0 and a missing version look the
        /// same.
        /// </summary>
        [ProtoMember(71)] public int version { get; set; }
        [ProtoMember(72)] public List<PBVipConf> vipConf { get; set; } = new List<PBVipConf>();
    }
}
