/*
 * Enum codes for alliance mail, equipment slots, items, mail parameters, push-notification
 * switches, resources, daily tasks and reward states. Most values are explicit and have gaps, so a
 * member's meaning rests on its number rather than its position: reordering members changes
 * nothing, while renumbering one changes what a stored or received number means.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
    public enum AllianceMailType
    {
        /// <summary>
        /// Codes 401 to 409 with no zero member, so default(AllianceMailType) is not a named value.
        /// </summary>
        AllianceAllow = 401,
        AllianceDismiss = 402,
        AllianceKick = 403,
        AlliancePromotion = 404,
        AllianceDemotion = 405,
        AllianceChangeChief = 406,
        AllianceContribution = 407,
        AllianceTech = 408,
        AllianceDeny = 409,
    }

    public enum EquipType
    {
        /// <summary>
        /// Starts at 1, so zero names no slot.
        /// </summary>
        Weapon = 1,
        Armor = 2,
        Helmet = 3,
        Decoration = 4,
    }

    public enum ItemType
    {
        physicalPower = 1,
        stamina = 2,
        gold = 3,
        mojo = 4,
        key = 5,
        treasureBox = 6,
        instanceRefresh = 7,
        warAvoid = 8,
        skillFragment = 9,
        honorStone = 10,
        sweepingTicket = 11,
        magicCrystal = 12,
        expItem = 14,
        heroResetItem = 20,
        heroMasterLevelResetItem = 21,
        heroMasteryItem = 22,
        /// <summary>
        /// Numbers skip 13, 15 to 18 and 23, and lotteryCardx10 (19) is declared after
        /// lotteryCardx1 (24), so declaration order says nothing about value.
        /// </summary>
        lotteryCardx1 = 24,
        lotteryCardx10 = 19,
    }

    public enum MailParamType
    {
        Title = 0,
        Content = 1,
        UserName = 2,
        NewName = 3,
        RewardType = 4,
        Count = 5,
        Countribution = 6,
        Tech = 7,
        Level = 8,
        AttackUser = 9,
        DefenceUser = 10,
        PlayBack = 11,
        BattleReward = 12,
        LootReward = 13,
        ArenaRankChange = 14,
        Reward = 15,
        GrabFragment = 16,
        RankChange = 17,
        TitleID = 18,
        RankScore = 19,
        HeroesNotInBattle = 20,
        /// <summary>
        /// Values jump from 20 to 31, 35 and 37; casting a missing number such as 21 gives an
        /// unnamed value rather than an error.
        /// </summary>
        PlaybackList = 31,
        ChickenQuality = 35,
        PlaybackDefencerIndex = 37,
    }

    public enum PushNotificationSwitcher
    {
        /// <summary>
        /// Values run from 0 to 5 without gaps, one for each switch.
        /// </summary>
        StanimaItemAvailable = 0,
        StanimaFull = 1,
        PowerFull = 2,
        FreeHeroRecruitment = 3,
        CityUnderAttack = 4,
        ChickenRunInvitation = 5,
    }

    public enum ResourceType
    {
        /// <summary>
        /// The ids from gold to population, and allianceCoin, equal GlobalType's currency values,
        /// so a cast between the two enums keeps those meanings.
        /// </summary>
        gold = 98000001,
        mojo = 98000002,
        bindingMojo = 98000003,
        stamina = 98000004,
        xp = 98000005,
        hero_xp = 98000006,
        population = 98000007,
        heroMedal = 98000008,
        allianceContribution = 98000009,
        power = 98000010,
        icon1 = 98000011,
        icon2 = 98000012,
        allianceCoin = 98000014,
    }

    public enum TaskID
    {
        /// <summary>
        /// The daily tasks that give the month card's and the lifetime card's daily reward.
        /// </summary>
        MonthCard = 72000039,
        LifetimeCard = 72000068,
    }

    public enum RewardStatus
    {
        /// <summary>
        /// Zero is Unavailable, so a default RewardStatus is Unavailable.
        /// </summary>
        Unavailable = 0,
        Available = 1,
        Withdrawn = 2,
    }
}
