/*
 * Protobuf message for a full user snapshot with 118 tagged members: repeated fields as lists
 * initialized empty, nested messages as references that stay null when absent, and scalars. 34 of
 * the 47 scalars keep a nullable backing field plus a public XSpecified flag. protobuf-net reads
 * that flag to decide whether the member is present, so a real 0 or false can be told apart from
 * "not sent". The other 13 scalars are plain auto-properties, where an absent field and a default
 * value read the same after decoding.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUser
    {
        /// <summary>
        /// Lists such as abyssInstance are created at construction, so code can Add to them or
        /// iterate them without a null check.
        /// </summary>
        [ProtoMember(1)] public List<PBViewUserAbyssInstance> abyssInstance { get; set; } = new List<PBViewUserAbyssInstance>();
        [ProtoMember(2)] public List<PBViewUserAbyssLevel> abyssLevel { get; set; } = new List<PBViewUserAbyssLevel>();
        [ProtoMember(3)] public List<PBViewAbyssInstanceRank> abyssRank { get; set; } = new List<PBViewAbyssInstanceRank>();
        [ProtoMember(4)] public List<PBViewUserActivity> activity { get; set; } = new List<PBViewUserActivity>();
        /// <summary>
        /// addFriend reads through the nullable _addFriend: when nothing was set or decoded, the
        /// getter falls back to 0. Any assignment, 0 included, stores a value and so marks the
        /// field present. Example: a fresh instance reads addFriend as 0 with addFriendSpecified
        /// false. After addFriend = 0 it still reads 0, but addFriendSpecified is true, so tag 5 is
        /// written with value 0.
        /// </summary>
        [ProtoMember(5)] public int addFriend { get { return _addFriend ?? default(int); } set { _addFriend = value; } }
        /// <summary>
        /// Null means unset; this one field backs both addFriend and addFriendSpecified.
        /// </summary>
        private int? _addFriend;
        /// <summary>
        /// The setter acts only when the request differs from the current state, because value ==
        /// (_addFriend == null) holds exactly then. Setting true while unset stores addFriend,
        /// which is 0 at that moment, making the field present with 0. Setting false while set
        /// resets it to null and discards the stored number. Setting true while already set, or
        /// false while already unset, changes nothing.
        /// </summary>
        public bool addFriendSpecified { get { return _addFriend != null; } set { if (value == (_addFriend == null)) _addFriend = value ? addFriend : null; } }
        /// <summary>
        /// Nested message members such as alliance have no Specified flag; they stay null until
        /// assigned or decoded, so callers must null-check before reading inside them.
        /// </summary>
        [ProtoMember(6)] public PBViewAlliance alliance { get; set; }
        /// <summary>
        /// allianceDrops is a repeated int field; decoding adds entries to the pre-made list, so an
        /// absent field leaves an empty list rather than null.
        /// </summary>
        [ProtoMember(7)] public List<int> allianceDrops { get; set; } = new List<int>();
        [ProtoMember(8)] public PBViewAllianceMember allianceMember { get; set; }
        [ProtoMember(9)] public PBViewUserAltar altar { get; set; }
        [ProtoMember(10)] public PBViewArenaPVP arena { get; set; }
        [ProtoMember(11)] public List<PBViewPVPOpponent> arenaOpps { get; set; } = new List<PBViewPVPOpponent>();
        [ProtoMember(12)] public PBViewArmy army { get; set; }
        [ProtoMember(13)] public List<PBViewHeroArtifact> artifacts { get; set; } = new List<PBViewHeroArtifact>();
        [ProtoMember(14)] public List<PBViewUserArtifactSkill> artSkill { get; set; } = new List<PBViewUserArtifactSkill>();
        /// <summary>
        /// bagCapacity follows the same nullable pattern as addFriend. A caller that needs to know
        /// whether the sender included it must read bagCapacitySpecified, because 0 comes back both
        /// for "absent" and for an explicit 0.
        /// </summary>
        [ProtoMember(15)] public int bagCapacity { get { return _bagCapacity ?? default(int); } set { _bagCapacity = value; } }
        private int? _bagCapacity;
        public bool bagCapacitySpecified { get { return _bagCapacity != null; } set { if (value == (_bagCapacity == null)) _bagCapacity = value ? bagCapacity : null; } }
        [ProtoMember(16)] public List<PBViewBuilding> buildings { get; set; } = new List<PBViewBuilding>();
        [ProtoMember(17)] public List<int> busyHelpHeros { get; set; } = new List<int>();
        [ProtoMember(18)] public List<PBViewUserBuyRecord> buyRecord { get; set; } = new List<PBViewUserBuyRecord>();
        [ProtoMember(19)] public List<int> carryRune { get; set; } = new List<int>();
        [ProtoMember(20)] public List<int> chartArtGid { get; set; } = new List<int>();
        [ProtoMember(21)] public PBViewChickenRunEscort chickenRunEscort { get; set; }
        [ProtoMember(22)] public int cityLevel { get { return _cityLevel ?? default(int); } set { _cityLevel = value; } }
        private int? _cityLevel;
        public bool cityLevelSpecified { get { return _cityLevel != null; } set { if (value == (_cityLevel == null)) _cityLevel = value ? cityLevel : null; } }
        [ProtoMember(23)] public List<PBViewUserArtifactSkill> crossArenaArtSkill { get; set; } = new List<PBViewUserArtifactSkill>();
        /// <summary>
        /// The crossArena layouts and info are nested messages that stay null when absent; the
        /// three crossArena rune lists (tags 25, 27 and 29) are independent repeated int fields.
        /// </summary>
        [ProtoMember(24)] public PBViewCrossArenaAttackLayout crossArenaAttackLayout { get; set; }
        [ProtoMember(25)] public List<int> crossArenaAttackRune { get; set; } = new List<int>();
        [ProtoMember(26)] public PBViewCrossArenaDefenseLayout crossArenaDefenseLayout { get; set; }
        [ProtoMember(27)] public List<int> crossArenaDefenseRune { get; set; } = new List<int>();
        [ProtoMember(28)] public PBViewCrossArenaInfo crossArenaInfo { get; set; }
        [ProtoMember(29)] public List<int> crossArenaRune { get; set; } = new List<int>();
        [ProtoMember(30)] public List<PBViewCrossArenaHeroInfo> crossViewHeros { get; set; } = new List<PBViewCrossArenaHeroInfo>();
        [ProtoMember(31)] public PBViewCrusade crusade { get; set; }
        /// <summary>
        /// crusadeCoin, gold, mojo and glyphStone use the nullable pattern, so an update like gold
        /// += 5 on an unset instance reads 0, stores 5 and marks the field present from then on.
        /// </summary>
        [ProtoMember(32)] public int crusadeCoin { get { return _crusadeCoin ?? default(int); } set { _crusadeCoin = value; } }
        private int? _crusadeCoin;
        public bool crusadeCoinSpecified { get { return _crusadeCoin != null; } set { if (value == (_crusadeCoin == null)) _crusadeCoin = value ? crusadeCoin : null; } }
        [ProtoMember(33)] public PBViewUserCrusadeShop crusadeShop { get; set; }
        [ProtoMember(34)] public List<PBViewUserDailyTask> dailytasks { get; set; } = new List<PBViewUserDailyTask>();
        [ProtoMember(35)] public int enlargeProgress { get { return _enlargeProgress ?? default(int); } set { _enlargeProgress = value; } }
        private int? _enlargeProgress;
        public bool enlargeProgressSpecified { get { return _enlargeProgress != null; } set { if (value == (_enlargeProgress == null)) _enlargeProgress = value ? enlargeProgress : null; } }
        [ProtoMember(36)] public List<PBViewEquipFragment> equipFragments { get; set; } = new List<PBViewEquipFragment>();
        [ProtoMember(37)] public List<PBViewEquip> equips { get; set; } = new List<PBViewEquip>();
        [ProtoMember(38)] public List<PBViewFriendRelation> friendRelation { get; set; } = new List<PBViewFriendRelation>();
        [ProtoMember(39)] public List<PBViewUserSimple> friends { get; set; } = new List<PBViewUserSimple>();
        [ProtoMember(40)] public List<PBViewGem> gem { get; set; } = new List<PBViewGem>();
        [ProtoMember(41)] public List<PBViewGemFragment> gemFragment { get; set; } = new List<PBViewGemFragment>();
        [ProtoMember(42)] public int giftReceiveNum { get { return _giftReceiveNum ?? default(int); } set { _giftReceiveNum = value; } }
        private int? _giftReceiveNum;
        public bool giftReceiveNumSpecified { get { return _giftReceiveNum != null; } set { if (value == (_giftReceiveNum == null)) _giftReceiveNum = value ? giftReceiveNum : null; } }
        [ProtoMember(43)] public List<PBViewFriendGift> gifts { get; set; } = new List<PBViewFriendGift>();
        [ProtoMember(44)] public List<PBViewGlyphFragment> glyphFragments { get; set; } = new List<PBViewGlyphFragment>();
        [ProtoMember(45)] public List<PBViewGlyph> glyphs { get; set; } = new List<PBViewGlyph>();
        [ProtoMember(46)] public PBViewUserGlyphShop glyphShop { get; set; }
        [ProtoMember(47)] public int glyphStone { get { return _glyphStone ?? default(int); } set { _glyphStone = value; } }
        private int? _glyphStone;
        public bool glyphStoneSpecified { get { return _glyphStone != null; } set { if (value == (_glyphStone == null)) _glyphStone = value ? glyphStone : null; } }
        [ProtoMember(48)] public int gold { get { return _gold ?? default(int); } set { _gold = value; } }
        private int? _gold;
        public bool goldSpecified { get { return _gold != null; } set { if (value == (_gold == null)) _gold = value ? gold : null; } }
        [ProtoMember(49)] public List<PBViewArenaRevenge> grabRevengeList { get; set; } = new List<PBViewArenaRevenge>();
        /// <summary>
        /// hasAbyssInstance and the other has-flags declared as plain auto-properties (tags 50, 51,
        /// 52, 55, 59, 60, 65, 66, 67, 70, 71, 72 and 76) have no Specified companion, so after
        /// decoding a false cannot be told from a missing field.
        /// </summary>
        [ProtoMember(50)] public bool hasAbyssInstance { get; set; }
        [ProtoMember(51)] public bool hasAbyssInstanceRank { get; set; }
        [ProtoMember(52)] public bool hasAbyssLevel { get; set; }
        /// <summary>
        /// hasActivity, unlike the plain has-flags next to it, keeps a bool? backing field, so
        /// hasActivitySpecified separates an explicit false from an absent field; assigning
        /// hasActivity = false makes it present.
        /// </summary>
        [ProtoMember(53)] public bool hasActivity { get { return _hasActivity ?? default(bool); } set { _hasActivity = value; } }
        private bool? _hasActivity;
        public bool hasActivitySpecified { get { return _hasActivity != null; } set { if (value == (_hasActivity == null)) _hasActivity = value ? hasActivity : null; } }
        [ProtoMember(54)] public bool hasAllianceApplicant { get { return _hasAllianceApplicant ?? default(bool); } set { _hasAllianceApplicant = value; } }
        private bool? _hasAllianceApplicant;
        public bool hasAllianceApplicantSpecified { get { return _hasAllianceApplicant != null; } set { if (value == (_hasAllianceApplicant == null)) _hasAllianceApplicant = value ? hasAllianceApplicant : null; } }
        /// <summary>
        /// Plain bool with no nullable backing; nothing in this class links it to allianceDrops or
        /// any other list.
        /// </summary>
        [ProtoMember(55)] public bool hasAllianceDropApp { get; set; }
        [ProtoMember(56)] public bool hasArtifact { get { return _hasArtifact ?? default(bool); } set { _hasArtifact = value; } }
        private bool? _hasArtifact;
        public bool hasArtifactSpecified { get { return _hasArtifact != null; } set { if (value == (_hasArtifact == null)) _hasArtifact = value ? hasArtifact : null; } }
        [ProtoMember(57)] public bool hasArtifactFragment { get { return _hasArtifactFragment ?? default(bool); } set { _hasArtifactFragment = value; } }
        private bool? _hasArtifactFragment;
        public bool hasArtifactFragmentSpecified { get { return _hasArtifactFragment != null; } set { if (value == (_hasArtifactFragment == null)) _hasArtifactFragment = value ? hasArtifactFragment : null; } }
        /// <summary>
        /// Nothing in this class ties a has-flag to the list of similar name. Setting hasBuildings
        /// does not touch buildings, and filling buildings does not set hasBuildings, so code that
        /// relies on the pair must keep both in step itself.
        /// </summary>
        [ProtoMember(58)] public bool hasBuildings { get { return _hasBuildings ?? default(bool); } set { _hasBuildings = value; } }
        private bool? _hasBuildings;
        public bool hasBuildingsSpecified { get { return _hasBuildings != null; } set { if (value == (_hasBuildings == null)) _hasBuildings = value ? hasBuildings : null; } }
        [ProtoMember(59)] public bool hasBusyHelpHeros { get; set; }
        [ProtoMember(60)] public bool hasChartArtGid { get; set; }
        [ProtoMember(61)] public bool hasEquipFragment { get { return _hasEquipFragment ?? default(bool); } set { _hasEquipFragment = value; } }
        private bool? _hasEquipFragment;
        public bool hasEquipFragmentSpecified { get { return _hasEquipFragment != null; } set { if (value == (_hasEquipFragment == null)) _hasEquipFragment = value ? hasEquipFragment : null; } }
        [ProtoMember(62)] public bool hasEquips { get { return _hasEquips ?? default(bool); } set { _hasEquips = value; } }
        private bool? _hasEquips;
        public bool hasEquipsSpecified { get { return _hasEquips != null; } set { if (value == (_hasEquips == null)) _hasEquips = value ? hasEquips : null; } }
        [ProtoMember(63)] public bool hasGemFragment { get { return _hasGemFragment ?? default(bool); } set { _hasGemFragment = value; } }
        private bool? _hasGemFragment;
        public bool hasGemFragmentSpecified { get { return _hasGemFragment != null; } set { if (value == (_hasGemFragment == null)) _hasGemFragment = value ? hasGemFragment : null; } }
        [ProtoMember(64)] public bool hasGems { get { return _hasGems ?? default(bool); } set { _hasGems = value; } }
        private bool? _hasGems;
        public bool hasGemsSpecified { get { return _hasGems != null; } set { if (value == (_hasGems == null)) _hasGems = value ? hasGems : null; } }
        [ProtoMember(65)] public bool hasGlyph { get; set; }
        [ProtoMember(66)] public bool hasGlyphFragment { get; set; }
        [ProtoMember(67)] public bool hasGrabRevenge { get; set; }
        /// <summary>
        /// hasHeroes (tag 68) and heroes (tag 79) are independent members, both on the wire and in
        /// memory.
        /// </summary>
        [ProtoMember(68)] public bool hasHeroes { get { return _hasHeroes ?? default(bool); } set { _hasHeroes = value; } }
        private bool? _hasHeroes;
        public bool hasHeroesSpecified { get { return _hasHeroes != null; } set { if (value == (_hasHeroes == null)) _hasHeroes = value ? hasHeroes : null; } }
        [ProtoMember(69)] public bool hasItems { get { return _hasItems ?? default(bool); } set { _hasItems = value; } }
        private bool? _hasItems;
        public bool hasItemsSpecified { get { return _hasItems != null; } set { if (value == (_hasItems == null)) _hasItems = value ? hasItems : null; } }
        [ProtoMember(70)] public bool hasLayoutHero { get; set; }
        [ProtoMember(71)] public bool hasNewerTask { get; set; }
        [ProtoMember(72)] public bool hasPVPRevenge { get; set; }
        [ProtoMember(73)] public bool hasScrolls { get { return _hasScrolls ?? default(bool); } set { _hasScrolls = value; } }
        private bool? _hasScrolls;
        public bool hasScrollsSpecified { get { return _hasScrolls != null; } set { if (value == (_hasScrolls == null)) _hasScrolls = value ? hasScrolls : null; } }
        [ProtoMember(74)] public bool hasSoulFragments { get { return _hasSoulFragments ?? default(bool); } set { _hasSoulFragments = value; } }
        private bool? _hasSoulFragments;
        public bool hasSoulFragmentsSpecified { get { return _hasSoulFragments != null; } set { if (value == (_hasSoulFragments == null)) _hasSoulFragments = value ? hasSoulFragments : null; } }
        [ProtoMember(75)] public bool hasUserArtSkill { get { return _hasUserArtSkill ?? default(bool); } set { _hasUserArtSkill = value; } }
        private bool? _hasUserArtSkill;
        public bool hasUserArtSkillSpecified { get { return _hasUserArtSkill != null; } set { if (value == (_hasUserArtSkill == null)) _hasUserArtSkill = value ? hasUserArtSkill : null; } }
        /// <summary>
        /// hasUserRune (tag 76) is a plain bool, while its neighbour hasUserArtSkill has a
        /// Specified flag; check which pattern a flag uses before relying on absence.
        /// </summary>
        [ProtoMember(76)] public bool hasUserRune { get; set; }
        [ProtoMember(77)] public PBViewHelpUserInfo helpUserInfo { get; set; }
        [ProtoMember(78)] public List<PBViewArtifactFragment> heroArtFragments { get; set; } = new List<PBViewArtifactFragment>();
        [ProtoMember(79)] public List<PBViewHero> heroes { get; set; } = new List<PBViewHero>();
        [ProtoMember(80)] public PBViewHomeLayout homeLayout { get; set; }
        [ProtoMember(81)] public PBViewInstance instance { get; set; }
        [ProtoMember(82)] public PBViewFriendInvite inviteUsers { get; set; }
        [ProtoMember(83)] public List<PBViewItem> items { get; set; } = new List<PBViewItem>();
        [ProtoMember(84)] public List<PBViewHeroSimple> layoutHeros { get; set; } = new List<PBViewHeroSimple>();
        /// <summary>
        /// leftPowerRecoverTime and leftStaminaRecoverTime are int values with the nullable
        /// pattern; the class stores whatever number it receives, with no range check or unit
        /// conversion.
        /// </summary>
        [ProtoMember(85)] public int leftPowerRecoverTime { get { return _leftPowerRecoverTime ?? default(int); } set { _leftPowerRecoverTime = value; } }
        private int? _leftPowerRecoverTime;
        public bool leftPowerRecoverTimeSpecified { get { return _leftPowerRecoverTime != null; } set { if (value == (_leftPowerRecoverTime == null)) _leftPowerRecoverTime = value ? leftPowerRecoverTime : null; } }
        [ProtoMember(86)] public int leftStaminaRecoverTime { get { return _leftStaminaRecoverTime ?? default(int); } set { _leftStaminaRecoverTime = value; } }
        private int? _leftStaminaRecoverTime;
        public bool leftStaminaRecoverTimeSpecified { get { return _leftStaminaRecoverTime != null; } set { if (value == (_leftStaminaRecoverTime == null)) _leftStaminaRecoverTime = value ? leftStaminaRecoverTime : null; } }
        /// <summary>
        /// level reads 0 when unset; test levelSpecified rather than comparing with 0 when the
        /// difference matters.
        /// </summary>
        [ProtoMember(87)] public int level { get { return _level ?? default(int); } set { _level = value; } }
        private int? _level;
        public bool levelSpecified { get { return _level != null; } set { if (value == (_level == null)) _level = value ? level : null; } }
        [ProtoMember(88)] public bool lifeCardEnable { get { return _lifeCardEnable ?? default(bool); } set { _lifeCardEnable = value; } }
        private bool? _lifeCardEnable;
        public bool lifeCardEnableSpecified { get { return _lifeCardEnable != null; } set { if (value == (_lifeCardEnable == null)) _lifeCardEnable = value ? lifeCardEnable : null; } }
        [ProtoMember(89)] public PBViewUserLoopReward loopReward { get; set; }
        [ProtoMember(90)] public int mojo { get { return _mojo ?? default(int); } set { _mojo = value; } }
        private int? _mojo;
        public bool mojoSpecified { get { return _mojo != null; } set { if (value == (_mojo == null)) _mojo = value ? mojo : null; } }
        [ProtoMember(91)] public int monthCardDays { get { return _monthCardDays ?? default(int); } set { _monthCardDays = value; } }
        private int? _monthCardDays;
        public bool monthCardDaysSpecified { get { return _monthCardDays != null; } set { if (value == (_monthCardDays == null)) _monthCardDays = value ? monthCardDays : null; } }
        [ProtoMember(92)] public PBViewUserMysteryItem mysteryItem { get; set; }
        /// <summary>
        /// Elements come from the config namespace rather than view, so this message also depends
        /// on that type's contract.
        /// </summary>
        [ProtoMember(93)] public List<config.PBNewerTaskPatternConf> newerTaskPattern { get; set; } = new List<config.PBNewerTaskPatternConf>();
        [ProtoMember(94)] public List<PBViewUserNewerTask> newerTasks { get; set; } = new List<PBViewUserNewerTask>();
        [ProtoMember(95)] public List<int> optionalGuide { get; set; } = new List<int>();
        [ProtoMember(96)] public int power { get { return _power ?? default(int); } set { _power = value; } }
        private int? _power;
        public bool powerSpecified { get { return _power != null; } set { if (value == (_power == null)) _power = value ? power : null; } }
        /// <summary>
        /// pushSetting is the only 64-bit scalar here; its long? backing field follows the same
        /// rules as the int ones and reads 0L when unset.
        /// </summary>
        [ProtoMember(97)] public long pushSetting { get { return _pushSetting ?? default(long); } set { _pushSetting = value; } }
        private long? _pushSetting;
        public bool pushSettingSpecified { get { return _pushSetting != null; } set { if (value == (_pushSetting == null)) _pushSetting = value ? pushSetting : null; } }
        [ProtoMember(98)] public List<PBViewArenaRevenge> pvpRevengeList { get; set; } = new List<PBViewArenaRevenge>();
        [ProtoMember(99)] public PBViewRaidInstance raidInstance { get; set; }
        [ProtoMember(100)] public PBViewUserEnemyAttack randomEventEnemyAttack { get; set; }
        [ProtoMember(101)] public List<PBViewUserRune> runes { get; set; } = new List<PBViewUserRune>();
        [ProtoMember(102)] public List<PBViewHeroArtifact> scrolls { get; set; } = new List<PBViewHeroArtifact>();
        [ProtoMember(103)] public List<PBViewSoulFragment> soulFragments { get; set; } = new List<PBViewSoulFragment>();
        [ProtoMember(104)] public int stamina { get { return _stamina ?? default(int); } set { _stamina = value; } }
        private int? _stamina;
        public bool staminaSpecified { get { return _stamina != null; } set { if (value == (_stamina == null)) _stamina = value ? stamina : null; } }
        /// <summary>
        /// starChest stays null when absent; once an instance exists, its history list is empty
        /// rather than null.
        /// </summary>
        [ProtoMember(105)] public PBViewStarChest starChest { get; set; }
        [ProtoMember(106)] public List<PBViewUserTask> tasks { get; set; } = new List<PBViewUserTask>();
        [ProtoMember(107)] public PBViewUserTavern tavern { get; set; }
        [ProtoMember(108)] public PBViewUserTech tech { get; set; }
        [ProtoMember(109)] public int usedPopulation { get { return _usedPopulation ?? default(int); } set { _usedPopulation = value; } }
        private int? _usedPopulation;
        public bool usedPopulationSpecified { get { return _usedPopulation != null; } set { if (value == (_usedPopulation == null)) _usedPopulation = value ? usedPopulation : null; } }
        [ProtoMember(110)] public List<PBViewAllianceSimple> userAppAlliance { get; set; } = new List<PBViewAllianceSimple>();
        [ProtoMember(111)] public PBViewUserBlackMarker userBlackMarker { get; set; }
        [ProtoMember(112)] public PBViewUserGuide userGuide { get; set; }
        /// <summary>
        /// userInfo and the friends list (tag 39) share the element type PBViewUserSimple but
        /// travel under separate tags.
        /// </summary>
        [ProtoMember(113)] public PBViewUserSimple userInfo { get; set; }
        [ProtoMember(114)] public PBViewUserMysteryBox userMysteryBox { get; set; }
        [ProtoMember(115)] public PBViewUserOpenServerAttr userServerAttr { get; set; }
        [ProtoMember(116)] public PBViewUserVip vip { get; set; }
        /// <summary>
        /// wallHp follows the nullable pattern; the class applies no lower or upper bound to it.
        /// </summary>
        [ProtoMember(117)] public int wallHp { get { return _wallHp ?? default(int); } set { _wallHp = value; } }
        private int? _wallHp;
        public bool wallHpSpecified { get { return _wallHp != null; } set { if (value == (_wallHp == null)) _wallHp = value ? wallHp : null; } }
        /// <summary>
        /// xp has the highest tag, 118. New members need unused tag numbers, and changing an
        /// existing tag breaks decoding against a peer that still uses the old number.
        /// </summary>
        [ProtoMember(118)] public int xp { get { return _xp ?? default(int); } set { _xp = value; } }
        private int? _xp;
        /// <summary>
        /// xpSpecified = true on an unset instance stores 0, so tag 118 is written with 0;
        /// xpSpecified = false discards any stored xp.
        /// </summary>
        public bool xpSpecified { get { return _xp != null; } set { if (value == (_xp == null)) _xp = value ? xp : null; } }
    }

    /// <summary>
    /// Closes the generic message serializer base over PBViewUser, giving a named, sealed,
    /// non-generic type for it.
    /// </summary>
    public sealed class PBViewUserSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUser> { }
}
