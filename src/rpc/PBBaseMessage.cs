/*
 * Carries one game action as a protocol buffer: tag 1 holds an Action code, and tags 2 to 212 each
 * hold an optional sub-message, one property per action that has a payload. A reader checks
 * action, then takes the property whose name matches it. Sub-message types such as
 * PBBindEmailMessage hold common and specific request and response parts. Action values come only
 * from the enum's declaration order, while property tags are written out by hand, so the two
 * numberings are kept in step manually and both must stay fixed once messages are exchanged. Two
 * empty sealed classes close a generic serializer base over the envelope and over the enum.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    /// <summary>
    /// One request or answer of a batch: action names the sub-message that is set. Each action has one property, named
    /// as the action with its first letter lowered (Action.BuildingSell: buildingSell), which PBBaseMessageExtension looks up by name.
    /// </summary>
    [ProtoContract]
    public class PBBaseMessage
    {
        /// <summary>
        /// Tag 1 carries the action as the enum's integer value. protobuf-net leaves out a field
        /// that equals its implicit zero default, so an action of DATA is never written, and an
        /// envelope decoded without tag 1 reads back as DATA. Nothing in the class ties this value
        /// to which sub-message is set, and every non-null property below is encoded whatever the
        /// action says.
        /// </summary>
        [ProtoMember(1)] public Action action { get; set; }
        /// <summary>
        /// Each sub-message is a reference type that stays null until set, and null properties are
        /// not written, so an envelope with one payload encodes only two fields. The action member
        /// abyssInstanceEnter already starts in lower case, so lowering its first letter changes
        /// nothing and the two names are identical.
        /// </summary>
        [ProtoMember(2)] public PBAbyssInstanceEnterMessage abyssInstanceEnter { get; set; }
        [ProtoMember(3)] public PBAbyssInstanceFightMessage abyssInstanceFight { get; set; }
        [ProtoMember(4)] public PBAbyssInstanceGetRewardMessage abyssInstanceGetReward { get; set; }
        [ProtoMember(5)] public PBAbyssInstancePrepareMessage abyssInstancePrepare { get; set; }
        [ProtoMember(6)] public PBAbyssInstanceRankPlaybackMessage abyssInstanceRankPlayback { get; set; }
        [ProtoMember(7)] public PBAccountVerifyCodeMessage accountVerifyCode { get; set; }
        [ProtoMember(8)] public PBActivityRecuiteMessage activityRecuite { get; set; }
        [ProtoMember(9)] public PBAgreeInviteMessage agreeInvite { get; set; }
        [ProtoMember(10)] public PBAllianceAllowRequestMessage allianceAllowRequest { get; set; }
        [ProtoMember(11)] public PBAllianceCancelRequestJoinMessage allianceCancelRequestJoin { get; set; }
        [ProtoMember(12)] public PBAllianceChangeAllianceChiefMessage allianceChangeAllianceChief { get; set; }
        [ProtoMember(13)] public PBAllianceChangeIconMessage allianceChangeIcon { get; set; }
        [ProtoMember(14)] public PBAllianceContributeResourceMessage allianceContributeResource { get; set; }
        [ProtoMember(15)] public PBAllianceCreateMessage allianceCreate { get; set; }
        [ProtoMember(16)] public PBAllianceDemotionMessage allianceDemotion { get; set; }
        [ProtoMember(17)] public PBAllianceDenyRequestMessage allianceDenyRequest { get; set; }
        [ProtoMember(18)] public PBAllianceDismissMessage allianceDismiss { get; set; }
        [ProtoMember(19)] public PBAllianceFetchDetailMessage allianceFetchDetail { get; set; }
        [ProtoMember(20)] public PBAllianceGetMessage allianceGet { get; set; }
        [ProtoMember(21)] public PBAllianceGetApplicantsMessage allianceGetApplicants { get; set; }
        [ProtoMember(22)] public PBAllianceGetInstanceListMessage allianceGetInstanceList { get; set; }
        [ProtoMember(23)] public PBAllianceGetMailsMessage allianceGetMails { get; set; }
        [ProtoMember(24)] public PBAllianceGetRankMessage allianceGetRank { get; set; }
        /// <summary>
        /// From this tag on, several alliance instance types drop the Message suffix, while their
        /// neighbours at tags 30 and 31 keep it. Only the property name follows the action, so the
        /// type name is no reliable route from an action to its payload.
        /// </summary>
        [ProtoMember(25)] public PBAllianceInstanceDropAppDetail allianceInstanceDropAppDetail { get; set; }
        [ProtoMember(26)] public PBAllianceInstanceDropApply allianceInstanceDropApply { get; set; }
        [ProtoMember(27)] public PBAllianceInstanceDropDist allianceInstanceDropDist { get; set; }
        [ProtoMember(28)] public PBAllianceInstanceFight allianceInstanceFight { get; set; }
        [ProtoMember(29)] public PBAllianceInstanceGetDropApps allianceInstanceGetDropApps { get; set; }
        [ProtoMember(30)] public PBAllianceInstanceGetDropsMessage allianceInstanceGetDrops { get; set; }
        [ProtoMember(31)] public PBAllianceInstanceGetDropsDistListMessage allianceInstanceGetDropsDistList { get; set; }
        [ProtoMember(32)] public PBAllianceInstanceGetMemberRank allianceInstanceGetMemberRank { get; set; }
        [ProtoMember(33)] public PBAllianceInstanceGetTotalRank allianceInstanceGetTotalRank { get; set; }
        [ProtoMember(34)] public PBAllianceInstanceOpen allianceInstanceOpen { get; set; }
        [ProtoMember(35)] public PBAllianceInstancePrepare allianceInstancePrepare { get; set; }
        [ProtoMember(36)] public PBAlliancePromotionMessage alliancePromotion { get; set; }
        [ProtoMember(37)] public PBAllianceRefreshMessage allianceRefresh { get; set; }
        [ProtoMember(38)] public PBAllianceRequestJoinMessage allianceRequestJoin { get; set; }
        [ProtoMember(39)] public PBAllianceSearchNameMessage allianceSearchName { get; set; }
        [ProtoMember(40)] public PBAllianceShopExchangeMessage allianceShopExchange { get; set; }
        [ProtoMember(41)] public PBAllianceUpdateSignatureMessage allianceUpdateSignature { get; set; }
        /// <summary>
        /// The eight alliance war properties, tags 42 to 49, also use types without the suffix.
        /// They pair with the actions AllianceWarFight (value 41) through AllianceWarSelectPlayer
        /// (value 48).
        /// </summary>
        [ProtoMember(42)] public PBAllianceWarFight allianceWarFight { get; set; }
        [ProtoMember(43)] public PBAllianceWarLayout allianceWarLayout { get; set; }
        [ProtoMember(44)] public PBAllianceWarMap allianceWarMap { get; set; }
        [ProtoMember(45)] public PBAllianceWarMemberList allianceWarMemberList { get; set; }
        [ProtoMember(46)] public PBAllianceWarReplay allianceWarReplay { get; set; }
        [ProtoMember(47)] public PBAllianceWarReportDetail allianceWarReportDetail { get; set; }
        [ProtoMember(48)] public PBAllianceWarReportList allianceWarReportList { get; set; }
        [ProtoMember(49)] public PBAllianceWarSelectPlayer allianceWarSelectPlayer { get; set; }
        [ProtoMember(50)] public PBArenaGrabFightMessage arenaGrabFight { get; set; }
        [ProtoMember(51)] public PBArenaGrabFindOppsMessage arenaGrabFindOpps { get; set; }
        [ProtoMember(52)] public PBArenaPVPFightMessage arenaPVPFight { get; set; }
        [ProtoMember(53)] public PBArenaShopExchangeMessage arenaShopExchange { get; set; }
        [ProtoMember(54)] public PBArtifactEnhanceMessage artifactEnhance { get; set; }
        /// <summary>
        /// PBBattleErrorLogMessage lays out commonRequest, request, commonResponse and response at
        /// tags 1 to 4, the same shape as PBBindEmailMessage on the next line. Those inner tag
        /// numbers are separate from the envelope's, which is why both start again at 1.
        /// </summary>
        [ProtoMember(55)] public PBBattleErrorLogMessage battleErrorLog { get; set; }
        [ProtoMember(56)] public PBBindEmailMessage bindEmail { get; set; }
        /// <summary>
        /// The property name follows the action BuildingHarvest, while its type puts the words in
        /// another order (PBHarvestBuildingMessage). The next four properties and buyOnSaleItem do
        /// the same, so trace an action by its property name rather than by its type name.
        /// </summary>
        [ProtoMember(57)] public PBHarvestBuildingMessage buildingHarvest { get; set; }
        [ProtoMember(58)] public PBHarvestConstructBuildingMessage buildingHarvestConstruct { get; set; }
        [ProtoMember(59)] public PBHarvestUpgradeBuildingMessage buildingHarvestUpgrade { get; set; }
        [ProtoMember(60)] public PBProduceBuildingMessage buildingProduce { get; set; }
        /// <summary>
        /// Worked example of the paired numbering: BuildingSell is the 61st member of Action, so
        /// its value is 60, and this property carries tag 61. Every property from
        /// abyssInstanceEnter (tag 2, action 1) through visitUser (tag 208, action 207) keeps this
        /// offset of one, because both lists hold the same names in the same order.
        /// </summary>
        [ProtoMember(61)] public PBSellBuildingMessage buildingSell { get; set; }
        [ProtoMember(62)] public PBBuildingUpgradeMessage buildingUpgrade { get; set; }
        [ProtoMember(63)] public PBBuyActivityPackageMessage buyActivityPackage { get; set; }
        [ProtoMember(64)] public PBOnSaleBuyMessage buyOnSaleItem { get; set; }
        [ProtoMember(65)] public PBBuyVipRewardMessage buyVipReward { get; set; }
        /// <summary>
        /// The thirteen cage properties, tags 66 to 78, all use types without the Message suffix.
        /// They pair with the Cage actions valued 65 to 77.
        /// </summary>
        [ProtoMember(66)] public PBCageAttack cageAttack { get; set; }
        [ProtoMember(67)] public PBCageCancelLayout cageCancelLayout { get; set; }
        [ProtoMember(68)] public PBCageDefenseHarvest cageDefenseHarvest { get; set; }
        [ProtoMember(69)] public PBCageDefenseInvite cageDefenseInvite { get; set; }
        [ProtoMember(70)] public PBCageFriendCancelLayout cageFriendCancelLayout { get; set; }
        [ProtoMember(71)] public PBCageFriendLayout cageFriendLayout { get; set; }
        [ProtoMember(72)] public PBCageGetEnemy cageGetEnemy { get; set; }
        [ProtoMember(73)] public PBCageGetHelpOtherLayout cageGetHelpOtherLayout { get; set; }
        [ProtoMember(74)] public PBCageHomeLayout cageHomeLayout { get; set; }
        [ProtoMember(75)] public PBCageRefreshOpponent cageRefreshOpponent { get; set; }
        [ProtoMember(76)] public PBCageReleaseSlave cageReleaseSlave { get; set; }
        [ProtoMember(77)] public PBCageRescue cageRescue { get; set; }
        [ProtoMember(78)] public PBCageRevengeInvite cageRevengeInvite { get; set; }
        [ProtoMember(79)] public PBChangeIconMessage changeIcon { get; set; }
        [ProtoMember(80)] public PBChangePasswordMessage changePassword { get; set; }
        [ProtoMember(81)] public PBChangeSignMessage changeSign { get; set; }
        [ProtoMember(82)] public PBChargeGetRewardMessage chargeGetReward { get; set; }
        [ProtoMember(83)] public PBChargeGetSelfInviteCodeMessage chargeGetSelfInviteCode { get; set; }
        [ProtoMember(84)] public PBChargeSetInviteCodeMessage chargeSetInviteCode { get; set; }
        [ProtoMember(85)] public PBCheckValidMessage checkValid { get; set; }
        [ProtoMember(86)] public PBCheckVersionMessage checkVersion { get; set; }
        [ProtoMember(87)] public PBChickenRunAttackMessage chickenRunAttack { get; set; }
        [ProtoMember(88)] public PBChickenRunBackMessage chickenRunBack { get; set; }
        [ProtoMember(89)] public PBChickenRunEscortMessage chickenRunEscort { get; set; }
        [ProtoMember(90)] public PBChickenRunHelpMessage chickenRunHelp { get; set; }
        [ProtoMember(91)] public PBChickenRunHelpViewMessage chickenRunHelpView { get; set; }
        [ProtoMember(92)] public PBChickenRunInviteMessage chickenRunInvite { get; set; }
        [ProtoMember(93)] public PBChickenRunLootPlaybackMessage chickenRunLootPlayback { get; set; }
        [ProtoMember(94)] public PBChickenRunLootPrepareMessage chickenRunLootPrepare { get; set; }
        [ProtoMember(95)] public PBChickenRunLootSearchMessage chickenRunLootSearch { get; set; }
        [ProtoMember(96)] public PBChickenRunRefreshMessage chickenRunRefresh { get; set; }
        [ProtoMember(97)] public PBChickenRunStartMessage chickenRunStart { get; set; }
        [ProtoMember(98)] public PBClickRefreshIconMessage clickRefreshIcon { get; set; }
        [ProtoMember(99)] public PBConvertSoulToHeroMessage convertSoulToHero { get; set; }
        [ProtoMember(100)] public PBCreateBuildingMessage createBuilding { get; set; }
        [ProtoMember(101)] public PBCreatePaymentOrderMessage createPaymentOrder { get; set; }
        [ProtoMember(102)] public PBCrossArenaFightMessage crossArenaFight { get; set; }
        [ProtoMember(103)] public PBCrossArenaGetTopRankMessage crossArenaGetTopRank { get; set; }
        [ProtoMember(104)] public PBCrossArenaHeroOperationMessage crossArenaHeroOperation { get; set; }
        [ProtoMember(105)] public PBCrossArenaLayoutArmyMessage crossArenaLayoutArmy { get; set; }
        [ProtoMember(106)] public PBCrossArenaSwitchSceneMessage crossArenaSwitchScene { get; set; }
        [ProtoMember(107)] public PBCrossArenaVisitArmyLayoutMessage crossArenaVisitArmyLayout { get; set; }
        [ProtoMember(108)] public PBCrusadeChangeStatusMessage crusadeChangeStatus { get; set; }
        [ProtoMember(109)] public PBCrusadeChooseOpponentMessage crusadeChooseOpponent { get; set; }
        [ProtoMember(110)] public PBCrusadeFightMessage crusadeFight { get; set; }
        [ProtoMember(111)] public PBCrusadeFriendMessage crusadeFriend { get; set; }
        [ProtoMember(112)] public PBCrusadeRewardMessage crusadeReward { get; set; }
        [ProtoMember(113)] public PBCrusadeShopExchangeMessage crusadeShopExchange { get; set; }
        [ProtoMember(114)] public PBCrusadeShopRefreshMessage crusadeShopRefresh { get; set; }
        [ProtoMember(115)] public PBCrusadeSweepMessage crusadeSweep { get; set; }
        [ProtoMember(116)] public PBDeleteFriendMessage deleteFriend { get; set; }
        [ProtoMember(117)] public PBEnhanceHeroAllEquipMessage enhanceHeroAllEquip { get; set; }
        [ProtoMember(118)] public PBEnhanceHeroSkillMessage enhanceHeroSkill { get; set; }
        [ProtoMember(119)] public PBEnlargeCityMessage enlargeCity { get; set; }
        [ProtoMember(120)] public PBEnlargeCityFightMessage enlargeCityFight { get; set; }
        [ProtoMember(121)] public PBEnlargeCityPrepareMessage enlargeCityPrepare { get; set; }
        [ProtoMember(122)] public PBEnlargeFriendMessage enlargeFriend { get; set; }
        [ProtoMember(123)] public PBEquipDecomposeMessage equipDecompose { get; set; }
        [ProtoMember(124)] public PBEquipEnhanceMessage equipEnhance { get; set; }
        [ProtoMember(125)] public PBEquipHeroMessage equipHero { get; set; }
        [ProtoMember(126)] public PBEquipRuneMessage equipRune { get; set; }
        [ProtoMember(127)] public PBEquipUpgradeMessage equipUpgrade { get; set; }
        [ProtoMember(128)] public PBEvolveHeroMessage evolveHero { get; set; }
        [ProtoMember(129)] public PBFindPVPOpponentMessage findPVPOpponent { get; set; }
        [ProtoMember(130)] public PBFindUserMessage findUser { get; set; }
        [ProtoMember(131)] public PBFriendAddBlackMessage friendAddBlack { get; set; }
        [ProtoMember(132)] public PBFriendOptGiftMessage friendOptGift { get; set; }
        [ProtoMember(133)] public PBFriendRemBlackMessage friendRemBlack { get; set; }
        [ProtoMember(134)] public PBGemDecomposeMessage gemDecompose { get; set; }
        /// <summary>
        /// The type's name has a lower-case g after PB. Only the property name has to match the
        /// action gemFragmentSynthesis, whose value is 134 to this tag's 135.
        /// </summary>
        [ProtoMember(135)] public PBgemFragmentSynthesisMessage gemFragmentSynthesis { get; set; }
        [ProtoMember(136)] public PBGemInlayMessage gemInlay { get; set; }
        [ProtoMember(137)] public PBGemShopExchangeMessage gemShopExchange { get; set; }
        [ProtoMember(138)] public PBGemShopRefreshMessage gemShopRefresh { get; set; }
        [ProtoMember(139)] public PBGemSynthesisMessage gemSynthesis { get; set; }
        [ProtoMember(140)] public PBGemUnInlayMessage gemUnInlay { get; set; }
        [ProtoMember(141)] public PBGetActivationCodeRewardMessage getActivationCodeReward { get; set; }
        [ProtoMember(142)] public PBGetActivityRankMessage getActivityRank { get; set; }
        [ProtoMember(143)] public PBGetActivityRewardMessage getActivityReward { get; set; }
        [ProtoMember(144)] public PBGetConfMessage getConf { get; set; }
        [ProtoMember(145)] public PBGetDailyTaskRewardMessage getDailyTaskReward { get; set; }
        [ProtoMember(146)] public PBGetFriendGiftMessage getFriendGift { get; set; }
        [ProtoMember(147)] public PBGetFriendPannelMessage getFriendPannel { get; set; }
        [ProtoMember(148)] public PBGetLanguageBaseConfMessage getLanguageBaseConf { get; set; }
        [ProtoMember(149)] public PBGetNewerTaskRewardMessage getNewerTaskReward { get; set; }
        [ProtoMember(150)] public PBGetPVPTopRankMessage getPVPTopRank { get; set; }
        [ProtoMember(151)] public PBGetRandomUserMessage getRandomUser { get; set; }
        [ProtoMember(152)] public PBGetServerListMessage getServerList { get; set; }
        [ProtoMember(153)] public PBGetTaskRewardMessage getTaskReward { get; set; }
        [ProtoMember(154)] public PBGlyphOperationMessage glyphOperation { get; set; }
        [ProtoMember(155)] public PBHelpBuildingSpeedMessage helpBuildingSpeed { get; set; }
        [ProtoMember(156)] public PBHeroBreakOutMessage heroBreakOut { get; set; }
        [ProtoMember(157)] public PBHeroCanFightMessage heroCanFight { get; set; }
        [ProtoMember(158)] public PBHeroResetMessage heroReset { get; set; }
        [ProtoMember(159)] public PBHeroSkillResetMessage heroSkillReset { get; set; }
        [ProtoMember(160)] public PBHeroSoldierUpgradeMessage heroSoldierUpgrade { get; set; }
        [ProtoMember(161)] public PBInstanceFightMessage instanceFight { get; set; }
        [ProtoMember(162)] public PBInstancePrepareMessage instancePrepare { get; set; }
        [ProtoMember(163)] public PBInstanceResetMessage instanceReset { get; set; }
        [ProtoMember(164)] public PBInstanceSweepMessage instanceSweep { get; set; }
        [ProtoMember(165)] public PBInviteFriendMessage inviteFriend { get; set; }
        [ProtoMember(166)] public PBItemBuyMessage itemBuy { get; set; }
        [ProtoMember(167)] public PBItemSellMessage itemSell { get; set; }
        [ProtoMember(168)] public PBItemUseMessage itemUse { get; set; }
        [ProtoMember(169)] public PBLayoutArmyMessage layoutArmy { get; set; }
        /// <summary>
        /// The trailing digit is part of both names. The action LogTracker1 is value 169 and this
        /// property is tag 170.
        /// </summary>
        [ProtoMember(170)] public PBLogTracker1Message logTracker1 { get; set; }
        [ProtoMember(171)] public PBLoginMessage login { get; set; }
        [ProtoMember(172)] public PBMailOperationMessage mailOperation { get; set; }
        [ProtoMember(173)] public PBMoveBuildingMessage moveBuilding { get; set; }
        [ProtoMember(174)] public PBMysteryAutoRefreshMessage mysteryAutoRefresh { get; set; }
        [ProtoMember(175)] public PBMysteryExchangeMessage mysteryExchange { get; set; }
        [ProtoMember(176)] public PBMysteryRefreshMessage mysteryRefresh { get; set; }
        [ProtoMember(177)] public PBMysterySummonMessage mysterySummon { get; set; }
        [ProtoMember(178)] public PBPay3PartyReceiptMessage pay3PartyReceipt { get; set; }
        [ProtoMember(179)] public PBPromoteHeroMessage promoteHero { get; set; }
        [ProtoMember(180)] public PBPushFunction pushFunction { get; set; }
        [ProtoMember(181)] public PBRaidInstanceFightMessage raidInstanceFight { get; set; }
        [ProtoMember(182)] public PBRaidInstancePrepareMessage raidInstancePrepare { get; set; }
        [ProtoMember(183)] public PBRandomEventEnemyFightMessage randomEventEnemyFight { get; set; }
        [ProtoMember(184)] public PBRandomEventEnemyPrepareMessage randomEventEnemyPrepare { get; set; }
        [ProtoMember(185)] public PBRandomEventGetRewardsMessage randomEventGetRewards { get; set; }
        [ProtoMember(186)] public PBRecoverAccountMessage recoverAccount { get; set; }
        [ProtoMember(187)] public PBRecruitHeroMessage recruitHero { get; set; }
        [ProtoMember(188)] public PBRegisterMessage register { get; set; }
        [ProtoMember(189)] public PBRegisterIOSNoteMessage registerIOSNote { get; set; }
        [ProtoMember(190)] public PBRejectInviteMessage rejectInvite { get; set; }
        [ProtoMember(191)] public PBSendAllianceMailMessage sendAllianceMail { get; set; }
        [ProtoMember(192)] public PBSendClientErrorMessage sendClientError { get; set; }
        [ProtoMember(193)] public PBSendMailMessage sendMail { get; set; }
        [ProtoMember(194)] public PBSetNameMessage setName { get; set; }
        [ProtoMember(195)] public PBSetNameUseMojoMessage setNameUseMojo { get; set; }
        [ProtoMember(196)] public PBSetUserSetMessage setUserSet { get; set; }
        [ProtoMember(197)] public PBSpeedUpBuildingMessage speedUpBuilding { get; set; }
        [ProtoMember(198)] public PBStarChestOpenMessage starChestOpen { get; set; }
        [ProtoMember(199)] public PBSyncMessage sync { get; set; }
        [ProtoMember(200)] public PBSynthesisArtifactMessage synthesisArtifact { get; set; }
        [ProtoMember(201)] public PBSynthesisEquipMessage synthesisEquip { get; set; }
        [ProtoMember(202)] public PBUnBindEmailMessage unBindEmail { get; set; }
        [ProtoMember(203)] public PBUnEquipHeroMessage unEquipHero { get; set; }
        [ProtoMember(204)] public PBUseGoldenFingerMessage useGoldenFinger { get; set; }
        [ProtoMember(205)] public PBUseMasteryItemMessage useMasteryItem { get; set; }
        [ProtoMember(206)] public PBVisitArmyDetailMessage visitArmyDetail { get; set; }
        [ProtoMember(207)] public PBVisitArmyLayoutMessage visitArmyLayout { get; set; }
        /// <summary>
        /// This property ends the run that mirrors Action's order. A property for a new action
        /// takes the next free tag, 213, whatever the action's value is, since the offset of one
        /// already fails for the four properties below. Fields with numbers this class does not
        /// declare are skipped when decoding.
        /// </summary>
        [ProtoMember(208)] public PBVisitUserMessage visitUser { get; set; }
        /// <summary>
        /// The four properties below are named exactly like their upper-case action members and do
        /// not keep the offset. ACT_RESORT_BAG is action 214 but uses tag 209, the very number
        /// Action gives ACT_ELITE_CONFIRM, so an action value must never be taken for a tag.
        /// </summary>
        [ProtoMember(209)] public PBResortBagMessage ACT_RESORT_BAG { get; set; }
        /// <summary>
        /// This is tag 211, while ACT_ELITE_PREPARE is action 210. The next property,
        /// ACT_ELITE_CONFIRM, is tag 212 and action 209.
        /// </summary>
        [ProtoMember(211)] public PBEliteInstancePrepareMessage ACT_ELITE_PREPARE { get; set; }
        [ProtoMember(212)] public PBEliteInstanceFightMessage ACT_ELITE_CONFIRM { get; set; }
        /// <summary>
        /// Declared last with tag 210, while ACT_HERO_SACRIFICE is action 212. Protobuf identifies
        /// fields by number, not by position in the class, so these four may sit in any order. Tags
        /// 1 to 212 are each used exactly once, and reusing any of them would make old and new data
        /// decode into the wrong property.
        /// </summary>
        [ProtoMember(210)] public PBHeroSacrificeMessage ACT_HERO_SACRIFICE { get; set; }

        /// <summary>
        /// No member has an explicit value, so each takes its position counting from zero: DATA is
        /// 0, and SvrTime, the last of 228 members, is 227. Because the action travels as that
        /// integer, inserting, removing or reordering a member shifts every later value and changes
        /// the meaning of stored or in-flight messages. Appending at the end shifts nothing.
        /// </summary>
        public enum Action
        {
            /// <summary>
            /// Value 0 and the implicit default, so an envelope whose action was never set reports
            /// DATA. No sub-message property pairs with it.
            /// </summary>
            DATA,
            abyssInstanceEnter,
            abyssInstanceFight,
            abyssInstanceGetReward,
            abyssInstancePrepare,
            abyssInstanceRankPlayback,
            accountVerifyCode,
            /// <summary>
            /// This member starts with a capital letter. Lowering only that letter gives
            /// activityRecuite, the property at tag 8, and the value here is 7. The rest of the
            /// spelling must match the property character for character.
            /// </summary>
            ActivityRecuite,
            AgreeInvite,
            AllianceAllowRequest,
            AllianceCancelRequestJoin,
            AllianceChangeAllianceChief,
            AllianceChangeIcon,
            AllianceContributeResource,
            AllianceCreate,
            AllianceDemotion,
            AllianceDenyRequest,
            AllianceDismiss,
            AllianceFetchDetail,
            AllianceGet,
            AllianceGetApplicants,
            AllianceGetInstanceList,
            AllianceGetMails,
            AllianceGetRank,
            AllianceInstanceDropAppDetail,
            AllianceInstanceDropApply,
            AllianceInstanceDropDist,
            AllianceInstanceFight,
            AllianceInstanceGetDropApps,
            AllianceInstanceGetDrops,
            AllianceInstanceGetDropsDistList,
            AllianceInstanceGetMemberRank,
            AllianceInstanceGetTotalRank,
            AllianceInstanceOpen,
            AllianceInstancePrepare,
            AlliancePromotion,
            AllianceRefresh,
            AllianceRequestJoin,
            AllianceSearchName,
            AllianceShopExchange,
            AllianceUpdateSignature,
            AllianceWarFight,
            AllianceWarLayout,
            AllianceWarMap,
            AllianceWarMemberList,
            AllianceWarReplay,
            AllianceWarReportDetail,
            AllianceWarReportList,
            AllianceWarSelectPlayer,
            ArenaGrabFight,
            ArenaGrabFindOpps,
            ArenaPVPFight,
            ArenaShopExchange,
            ArtifactEnhance,
            BattleErrorLog,
            /// <summary>
            /// Value 55, with property bindEmail at tag 56. Like abyssInstanceEnter it is already
            /// lower case, so the name carries over unchanged.
            /// </summary>
            bindEmail,
            BuildingHarvest,
            BuildingHarvestConstruct,
            BuildingHarvestUpgrade,
            BuildingProduce,
            BuildingSell,
            BuildingUpgrade,
            buyActivityPackage,
            BuyOnSaleItem,
            BuyVipReward,
            CageAttack,
            CageCancelLayout,
            CageDefenseHarvest,
            CageDefenseInvite,
            CageFriendCancelLayout,
            CageFriendLayout,
            CageGetEnemy,
            CageGetHelpOtherLayout,
            CageHomeLayout,
            CageRefreshOpponent,
            CageReleaseSlave,
            CageRescue,
            CageRevengeInvite,
            ChangeIcon,
            ChangePassword,
            ChangeSign,
            chargeGetReward,
            chargeGetSelfInviteCode,
            chargeSetInviteCode,
            CheckValid,
            CheckVersion,
            ChickenRunAttack,
            ChickenRunBack,
            ChickenRunEscort,
            ChickenRunHelp,
            ChickenRunHelpView,
            ChickenRunInvite,
            ChickenRunLootPlayback,
            ChickenRunLootPrepare,
            ChickenRunLootSearch,
            ChickenRunRefresh,
            ChickenRunStart,
            ClickRefreshIcon,
            ConvertSoulToHero,
            CreateBuilding,
            CreatePaymentOrder,
            CrossArenaFight,
            CrossArenaGetTopRank,
            CrossArenaHeroOperation,
            CrossArenaLayoutArmy,
            CrossArenaSwitchScene,
            CrossArenaVisitArmyLayout,
            CrusadeChangeStatus,
            CrusadeChooseOpponent,
            CrusadeFight,
            CrusadeFriend,
            CrusadeReward,
            CrusadeShopExchange,
            CrusadeShopRefresh,
            CrusadeSweep,
            DeleteFriend,
            EnhanceHeroAllEquip,
            EnhanceHeroSkill,
            EnlargeCity,
            EnlargeCityFight,
            EnlargeCityPrepare,
            EnlargeFriend,
            equipDecompose,
            equipEnhance,
            EquipHero,
            EquipRune,
            equipUpgrade,
            EvolveHero,
            FindPVPOpponent,
            FindUser,
            FriendAddBlack,
            FriendOptGift,
            FriendRemBlack,
            gemDecompose,
            gemFragmentSynthesis,
            gemInlay,
            GemShopExchange,
            GemShopRefresh,
            gemSynthesis,
            gemUnInlay,
            GetActivationCodeReward,
            getActivityRank,
            getActivityReward,
            GetConf,
            GetDailyTaskReward,
            GetFriendGift,
            GetFriendPannel,
            getLanguageBaseConf,
            getNewerTaskReward,
            GetPVPTopRank,
            GetRandomUser,
            GetServerList,
            GetTaskReward,
            GlyphOperation,
            HelpBuildingSpeed,
            HeroBreakOut,
            HeroCanFight,
            HeroReset,
            HeroSkillReset,
            HeroSoldierUpgrade,
            InstanceFight,
            InstancePrepare,
            InstanceReset,
            InstanceSweep,
            InviteFriend,
            itemBuy,
            itemSell,
            itemUse,
            LayoutArmy,
            LogTracker1,
            Login,
            MailOperation,
            MoveBuilding,
            MysteryAutoRefresh,
            MysteryExchange,
            MysteryRefresh,
            MysterySummon,
            Pay3PartyReceipt,
            PromoteHero,
            PushFunction,
            RaidInstanceFight,
            RaidInstancePrepare,
            randomEventEnemyFight,
            randomEventEnemyPrepare,
            randomEventGetRewards,
            recoverAccount,
            RecruitHero,
            Register,
            RegisterIOSNote,
            RejectInvite,
            SendAllianceMail,
            SendClientError,
            SendMail,
            SetName,
            SetNameUseMojo,
            SetUserSet,
            SpeedUpBuilding,
            StarChestOpen,
            Sync,
            SynthesisArtifact,
            synthesisEquip,
            unBindEmail,
            UnEquipHero,
            useGoldenFinger,
            useMasteryItem,
            VisitArmyDetail,
            VisitArmyLayout,
            VisitUser,
            /// <summary>
            /// The twenty members from here to the end take values 208 to 227. Only
            /// ACT_ELITE_CONFIRM, ACT_ELITE_PREPARE, ACT_HERO_SACRIFICE and ACT_RESORT_BAG among
            /// them have a property in this class, at tags 212, 211, 210 and 209. The other
            /// sixteen, this one included, have no payload property here, so an envelope with such
            /// an action carries only tag 1 unless other properties are set.
            /// </summary>
            ACT_CHOOSEHERO,
            ACT_ELITE_CONFIRM,
            ACT_ELITE_PREPARE,
            ACT_EXCEPTION,
            ACT_HERO_SACRIFICE,
            ACT_PVP_REGION_RANK,
            ACT_RESORT_BAG,
            ACT_SHOP_INDICATOR,
            ACT_SPECIAL_INFO,
            ArenaChallenge,
            ArenaReset,
            ArenaSearchReq,
            ArenaSweep,
            CrusadeReset,
            GET_NOTICE,
            GetWorldBossInfo,
            LoadAllUserData,
            NormalAttackResult,
            PvpStatusReq,
            /// <summary>
            /// Value 227, the highest. A member appended after it gets 228 and leaves every value
            /// already in use untouched.
            /// </summary>
            SvrTime,
        }
    }

    /// <summary>
    /// Empty sealed subclass that closes the generic serializer base over PBBaseMessage to give it
    /// a concrete type. All of its behaviour comes from that base.
    /// </summary>
    public sealed class PBBaseMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBaseMessage> { }
    /// <summary>
    /// Closes the same base over the bare Action enum, so an action code can be serialized on its
    /// own rather than as a whole envelope.
    /// </summary>
    public sealed class PBBaseMessageActionSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBaseMessage.Action> { }
}
