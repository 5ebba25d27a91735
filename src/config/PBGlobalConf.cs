/*
 * Protobuf record holding one flat set of game-wide settings on fields 1 to 85, numbered in
 * case-insensitive alphabetical order of the property names. Most settings are integers, alongside
 * three floats, four bools, one string and three repeated integer lists. Only the lists have
 * initializers, so a missing field reads as 0, false, null or an empty list, and the reading code
 * sees those as real values. A new setting needs a new, unused field number; reusing or
 * renumbering one sends stored values into the wrong property.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGlobalConf
    {
        [ProtoMember(1)] public int activityPanelLevel { get; set; }
        [ProtoMember(2)] public int allianceCreateMojo { get; set; }
        [ProtoMember(3)] public int allianceDailyMaxContribute { get; set; }
        [ProtoMember(4)] public int allianceInstanceFightCount { get; set; }
        [ProtoMember(5)] public int allianceMaxVatality { get; set; }
        /// <summary>
        /// Float, like hpRecoverRate and slaveSendTime; all other numeric settings here are
        /// integers.
        /// </summary>
        [ProtoMember(6)] public float arenaPVPHeroXp { get; set; }
        [ProtoMember(7)] public int arenaRefreshMojo { get; set; }
        [ProtoMember(8)] public int autoSkillLevel { get; set; }
        [ProtoMember(9)] public int battleFightTime { get; set; }
        [ProtoMember(10)] public int blackshopAddCost { get; set; }
        [ProtoMember(11)] public int blackshopCost { get; set; }
        /// <summary>
        /// Each SkipSwitch integer sits beside a matching Lv integer on the next field number:
        /// chicken, grab, guildWar, pvp, rescue and slave.
        /// </summary>
        [ProtoMember(12)] public int chickenSkipSwitch { get; set; }
        [ProtoMember(13)] public int chickenSkipSwitchLv { get; set; }
        [ProtoMember(14)] public int crossArenaOpenLevel { get; set; }
        /// <summary>
        /// The crusade, blackshop and glyph costs are separate integers; the record itself does not
        /// derive one from another.
        /// </summary>
        [ProtoMember(15)] public int crusadeAddCost { get; set; }
        [ProtoMember(16)] public int crusadeCost { get; set; }
        [ProtoMember(17)] public int crusadeOpenLevel { get; set; }
        /// <summary>
        /// Only string setting; it is null when absent, so the reading code must allow for null.
        /// </summary>
        [ProtoMember(18)] public string customerServiceUrl { get; set; }
        [ProtoMember(19)] public int dailyTaskOpenLevel { get; set; }
        [ProtoMember(20)] public int defencePro { get; set; }
        [ProtoMember(21)] public int eliteInstanceDayCount { get; set; }
        [ProtoMember(22)] public int eliteInstanceOpenLevel { get; set; }
        [ProtoMember(23)] public int energyRecoverRate { get; set; }
        [ProtoMember(24)] public int glyphAddCost { get; set; }
        [ProtoMember(25)] public int glyphMojoCost { get; set; }
        [ProtoMember(26)] public int grabCostPower { get; set; }
        [ProtoMember(27)] public int grabOpenLevel { get; set; }
        /// <summary>
        /// End sits on field 28 before Start on 29 only because of name order; nothing here checks
        /// that start comes before end.
        /// </summary>
        [ProtoMember(28)] public int grabProtectEndTime { get; set; }
        [ProtoMember(29)] public int grabProtectStartTime { get; set; }
        [ProtoMember(30)] public int grabSkipSwitch { get; set; }
        [ProtoMember(31)] public int grabSkipSwitchLv { get; set; }
        [ProtoMember(32)] public int grabSweepCount { get; set; }
        [ProtoMember(33)] public int grabSweepLevel { get; set; }
        [ProtoMember(34)] public int guildBattleFightTime { get; set; }
        [ProtoMember(35)] public int guildWarMaxMember { get; set; }
        /// <summary>
        /// Bools such as this one read as false when absent, so a missing entry means off.
        /// </summary>
        [ProtoMember(36)] public bool guildwarOpen { get; set; }
        [ProtoMember(37)] public int guildWarSkipSwitch { get; set; }
        [ProtoMember(38)] public int guildWarSkipSwitchLv { get; set; }
        [ProtoMember(39)] public int heroResetMojo { get; set; }
        [ProtoMember(40)] public int homeDefendLevel { get; set; }
        [ProtoMember(41)] public float hpRecoverRate { get; set; }
        /// <summary>
        /// idleTime and idleTimeFrame are independent integers on fields 42 and 43.
        /// </summary>
        [ProtoMember(42)] public int idleTime { get; set; }
        [ProtoMember(43)] public int idleTimeFrame { get; set; }
        [ProtoMember(44)] public int instanceElitResetItem { get; set; }
        [ProtoMember(45)] public int instanceResetItemId { get; set; }
        [ProtoMember(46)] public bool loopActivity { get; set; }
        [ProtoMember(47)] public int masteryLevel { get; set; }
        /// <summary>
        /// Reads as 0 when absent, which no level comparison would pass.
        /// </summary>
        [ProtoMember(48)] public int maxUserLevel { get; set; }
        [ProtoMember(49)] public int mysteryMojoAddCount { get; set; }
        [ProtoMember(50)] public int mysteryMojoCount { get; set; }
        [ProtoMember(51)] public int mysterySummonMojo { get; set; }
        /// <summary>
        /// First of the three repeated integer lists, with powerItemGid and staminaItemId; each is
        /// empty when absent.
        /// </summary>
        [ProtoMember(52)] public List<int> newActiveL10nSet { get; set; } = new List<int>();
        [ProtoMember(53)] public int newBattleFightTime { get; set; }
        [ProtoMember(54)] public List<int> powerItemGid { get; set; } = new List<int>();
        [ProtoMember(55)] public int powerRecoverTime { get; set; }
        [ProtoMember(56)] public int powerSavingFrame { get; set; }
        /// <summary>
        /// Single gid stored apart from the powerItemGid list on field 54.
        /// </summary>
        [ProtoMember(57)] public int powerShopGid { get; set; }
        [ProtoMember(58)] public int promptLevel { get; set; }
        [ProtoMember(59)] public int pvpLevel { get; set; }
        [ProtoMember(60)] public int pvpSkipSwitch { get; set; }
        [ProtoMember(61)] public int pvpSkipSwitchLv { get; set; }
        [ProtoMember(62)] public int pvpStamina { get; set; }
        [ProtoMember(63)] public int pvpSweepCount { get; set; }
        [ProtoMember(64)] public int pvpSweepLevel { get; set; }
        [ProtoMember(65)] public int raidInstanceLevel { get; set; }
        [ProtoMember(66)] public int renameMojo { get; set; }
        [ProtoMember(67)] public int repeatSweepOpenLevel { get; set; }
        [ProtoMember(68)] public int rescueSkipSwitch { get; set; }
        [ProtoMember(69)] public int rescueSkipSwitchLv { get; set; }
        [ProtoMember(70)] public int rookieProtectEndLevel { get; set; }
        [ProtoMember(71)] public bool shareButton { get; set; }
        [ProtoMember(72)] public int shopMaxBuyCount { get; set; }
        [ProtoMember(73)] public bool showFeedback { get; set; }
        [ProtoMember(74)] public int skillResetMojo { get; set; }
        [ProtoMember(75)] public float slaveSendTime { get; set; }
        [ProtoMember(76)] public int slaveSkipSwitch { get; set; }
        [ProtoMember(77)] public int slaveSkipSwitchLv { get; set; }
        [ProtoMember(78)] public List<int> staminaItemId { get; set; } = new List<int>();
        [ProtoMember(79)] public int staminaItemShopGid { get; set; }
        [ProtoMember(80)] public int staminaRecoverTime { get; set; }
        [ProtoMember(81)] public int sweepDefaultCount { get; set; }
        [ProtoMember(82)] public int sweepItemId { get; set; }
        [ProtoMember(83)] public int sweepItemShopGid { get; set; }
        [ProtoMember(84)] public int sweepOpenLevel { get; set; }
        [ProtoMember(85)] public int unBindEmailCost { get; set; }
    }
}
