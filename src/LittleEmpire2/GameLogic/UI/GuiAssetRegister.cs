using App.GameLogic.Scripts;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 注册窗口资源
    /// </summary>
    class GuiAssetRegister
    {
        /// <summary>
        /// 注册公共窗口UI
        /// </summary>
        public static void RegisterGuiFrameCommonAssetes()
        {
            // Each call pairs a GUIFrame enum value with the name of the asset that draws that
            // screen. The string is passed through unchanged, so it must match the asset's own
            // name exactly, including spellings such as "SoldierInfomation" or
            // "EmenyWarriorTipsUI". Enum names and asset names often differ, so look a screen up
            // by its enum value, not by guessing from the asset name.
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CONFIRM_DIALOG, "MessageBoxUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.LOADING, "loadingGo");
            // QUICK_LOGIN, LOGIN_MAIN and LOGIN_USER_LIST are switched between by
            // AccountLoginFrame, so all three need an asset here before the login flow runs.
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.QUICK_LOGIN, "AccountQuickLoginUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CITY_MAIN, "CityMainUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.WORLD_BIG_MAP, "MainUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ASSEMBLE_BUILDING_SELECT, "BuildingMenuCreate");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_SELECT, "BuildingMenuSelect");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HARVEST_SELECT, "HarvestMenu");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_LIST, "BuildingList");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_SOLIDER_RECRUITMENT, "SoldierRecruitment");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_SOLIDER_INFORMATION, "SoldierInfomation");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_SOLIDER_UPGRADE_STATUS, "SoldierUpgradeInfo");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_SOLIDER_UPGRADE, "SoldierUpgrade");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_SCIENCE_UPGRADE, "ScienceUpgrade");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_SCIENCE_UPGRADE, "HeroScienceUpgrade");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_BUILDING_UPGRADE_INFO, "BuildingUpgradeInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_BUILDING_SELL_INFO, "BuildingSellInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FRIENDS_FRAME, "FriendsUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MAIL_HOME, "Mail2UI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MAIL_CONTENT_ATTACH, "MailContentAttachUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MAIL_CONTENT, "MailContentUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MAIL_NEW_TO, "MailCompose2UI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FAST_FRIEND, "SocialDialogUI");
            // The enum names of these account screens do not match their assets. DIRECT_LOGIN
            // draws the registration screen and FORGETPASSWORD draws the change-password screen.
            // AccountRegisterFrame and AccountChangePasswordFrame close themselves by these ids.
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.LOGIN_MAIN, "AccountLoginUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.DIRECT_LOGIN, "AccountRegisterUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FORGETPASSWORD, "AccountChangePasswordUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BATTLE_MAININFO, "BattleMainUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.LOGIN_SERVER_LIST, "ServerSelectUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_RECRUITMENT, "BistroUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_PREVIEW, "HeroInformationUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_LIST, "HeroListUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_SOUL_LIST, "HeroSoulList");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.INFO, "InfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_INHERIT, "HeroInheritUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_EVOLVE_CONFORM, "HeroEvolveConformUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_ON_BATTLE, "HeroToBattleUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_CHOOSE, "HeroChooseUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_SKILL_LEVEL_UP, "SkillLevelUpUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_INFO, "EquipInfomationUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_ALTAR, "HeroAltarUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_ALTAR_CHOOSE, "HeroAltarChooseUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.DESCRIPTION_DIALOG, "DescriptionDialogUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_FRAGMENT, "EquipFragmentUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_STRENGTHEN, "EquipStrengthenUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_DESTROY, "EquipDecomposeUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GEM_SYNTHETIC, "GemSynthesisUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GEM_INLAY, "GemInlayUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GLYPH_CHOOSE, "GlyphChooseUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GLYPH_INFO, "GlyphInformationUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GLYPH_POLISH, "GlyphPolishUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GLYPH_RECASTING, "GlyphUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GLYPH_FRAGMENT, "GlyphFragmentUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GLYPH_DESTROY, "GlyphDecomposeUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GLYPH_SELECT, "GlyphSelectUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GLYPH_INFO_SMALL, "GlyphSmallInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BAG, "BagUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ITEM_USE, "ItemConfirmUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FRIENDS_VISIT, "VisitUserMainUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HELP_SPEED_UP, "HelpSpeedUpUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.PLAYER_INTERACT, "PlayerInteractionUI");
            // FRIENDS_FIND is also opened from the login screen's find-account message, so this
            // asset is reachable before sign-in.
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FRIENDS_FIND, "FindUserUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FRIENDS_EXTEND, "ExtendFriendUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_FIGHT_CHOOSE, "FightHeroUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_FIGHT_RULES, "BattleListUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.TALISMAN, "ArtifactUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.TALISMAN_INFO, "ArtifactInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.TALISMAN_EVOLVE, "ArtifactEnhanceNewUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.TALISMAN_HERO_SELECT, "ArtifactEnhanceSelectionUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ADV_NORMAL_LEVEL, "AdventureLevelInfo");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ADV_NORMAL_RESULT_REPORT, "BattleReportUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ADV_NORMAL_RESULT, "AdventureReward");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ADV_NORMAL_SWEEP_RESULT, "ReceiveRewardPanel");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ADV_NORMAL_SWEEP_REPORT, "AdventureSweepResult");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_DECO_INFO, "DecoBuildingInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ADV_LEVEL_SCENE, "ScenarioUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EVENT_ADV_HOME, "EventAdventureUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EVENT_ADV_LEVEL, "EventAdventureLevelInfo");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ELITE_ADV_LEVEL, "EliteAdventureLevelInfo");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.TALISMAN_WEAR_CHOOSE, "ArtifactWearUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.LOADING_DOWNLOAD, "BundleDownloadUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.LOADING_VERSION_UPDATE, "VersionUpdateUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.QUEST_UI, "TaskListUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SPEED_UP_BUILDING, "SpeedUpBuildingUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_MAIN, "AllianceMainUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_LIST, "AllianceListUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_ICON_CHOOSE, "AllianceIconChooseUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_INFO, "AllianceInformationUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_CREATE, "AllianceCreateUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_APPLY_LIST, "AllianceApplyListUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_BUILDING_DONATE, "AllianceDonateUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_LEADER_COCKPIT, "AllianceHostDashBoardUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_BATTLE_SUMMARY, "AllianceBattleOverViewUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_VS_DEFINE, "AllianceChoosePlayerToBattleUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_VS_RESULT_REPORT, "AllianceBattleReportUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_VS_RESULT, "AllianceBattleReportDetailUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_VS_MAP, "AllianceBattleMapUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_ADVENTURE_RANK, "AllianceAdventurePersonRank");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_ADV_RANK_MEMBER, "AllianceAdventureMemberRank");
            // ALLIANCE_GUI_COMMON_DIALOG and GUI_COMMON_DIALOG further down both use
            // "CommonDialogUI". Renaming or replacing that asset changes both screens at once.
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ALLIANCE_GUI_COMMON_DIALOG, "CommonDialogUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.COMMON_BTN_LIST, "CommonBtnList");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SHOP_ICON, "ShopUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CASTLE, "CastleUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.QUEST_FINISH_DIALOG, "TaskCompleteUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.RESULT, "BattleResultUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EXPAND_TERRAIN, "ExpandTerrainUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.AVATAR_ICON, "ChangeHeadUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.COUNTDOWN, "CountDownUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.RUN_WAITING, "NetWaitUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BUILDING_UPGRADE, "BuildingInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BISTRO_HERO, "RecruitHero");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BISTRO_HERO_SOUL, "RecruitSoul");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ENEMY_WARRIOR, "EmenyWarriorTipsUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_ON, "EquipChooseUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GEM_ON, "GemChooseUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_HOME, "EquipUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GEM_HOME, "GemUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BISTRO_BUILDING, "BistroLotteryUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_SELECT, "EquipSelectUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_DESTROY2, "EquipDecompose2UI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GEM_DESTROY, "GemDecomposeUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GEM_SELECT, "GemSelectUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GEM_REMOVE, "GemManUI");
            // The abyss chapter, level and chest assets are drawn by AbyssChapterFrame,
            // AbyssLevelFrame and AbyssChestFrame. Those frames activate by their own stored id,
            // so the id registered here must be the one they were built with.
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ABYSS_CHAPTER, "AbyssChapterUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ABYSS_LEVEL, "AbyssLevelUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ABYSS_CHEST, "AbyssChestUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.BISTRO_PREVIEW, "RecuritPreviewUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.PLAYER_INFO, "PlayerInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SETTING, "SettingUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.HERO_DETAIL_ATTR, "HeroDetailAttrUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EXPAND_TERRAIN_WIN, "ExpandTerrainWinUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.LOOT_LIST, "LootListUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.LOOT_UI, "LootUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FRAGMENT_UI, "ArtifactFragmentInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SHOP_COUNT, "ShopCountUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.PLAYER_UPGRADE, "PlayerUpgradeUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_EVOLVE, "EquipUpgradeUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_INLAY, "EquipInlayUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ITEM_INTERACTION_UI, "ItemInteractionUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MYSTERIOUS_SHOP, "MysteryShopUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ARENA_SHOP, "ArenaShopUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.LOGIN_USER_LIST, "LoginedAccountListUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CREATE_NAME, "CreateNameDialogUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FORMATION, "FormationUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SET_FORMATION_NAME, "FormationSetNameUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.DIAMOND_INFO, "BuyDiamondUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.VIP, "VIPInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ARTIFACT_SYNTHESIS, "ArtifactSynthesisUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FIRST_DIAMOND, "FirstDiamondUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ARTIFACT_ADVENTURE_LIST, "ArtifactAdventureListUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.PVPARENA, "AirWarUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.PVPARENA_RANKLIST, "AirWarGoFightUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.PVPARENA_CHALLENGE, "AirWarChallengeUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.PVPARENA_CHALLENGE_REWARD, "AirWarRewardUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.PVPARENA_RESULT, "AirWarResultUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.PVPARENA_EVALUATION, "AirWarWarriorReturnUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.PVPARENA_FRIEND, "AirWarSuggestFriendUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ACTIVITY_REWARD, "ActivityRewardUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.NEWFEATURE, "Newfeatureframe");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SERVER_NOTICE, "ServerNoticeUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SCROLL_SHOW_INFO, "ScrollShowInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.RECHARGE_CODE, "DuihuanmaUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.INPUT_ACTIVATION_CODE, "JiHuoMaUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MONTH_CARD_INFO, "MonthCardInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FUND_FRAME, "FundFrameUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ADD_FRIEND_INFO, "FindFriendUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.REQUEST_LIST, "RequestListUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ARTIFACT_MATERIAL, "ArtifactMaterialUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EVENT_ADV_DIFFICULTY, "EventAdventureDifficultyUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ARTIFACT_MATERIAL_INFO, "ArtifactMaterialInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SPEAKER_TEST, "SpeakerTest");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GEM_GET, "GemAcquireStackUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GEM_INLAY_CONFIRM, "GemInlayConfirmUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.EQUIP_EVOLVE_CONFIRM, "EquipEvolveConfirmUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ELITE_COMBAT, "EliteInstanceInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FRIEND_WAR_REPORT, "FriendToWarUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GOLDFINGER_DETAIL_INFO, "GoldfingerInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.USE_COUNT, "UseCountUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.TIP_UI, "TipUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.TALK_UI, "TalkUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ACTIVITY_MAIN_UI, "ActivityUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SIGN_REWARD_UI, "SignRewardUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GUI_COMMON_DIALOG, "CommonDialogUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_ADV_REWARD, "AllianceAdventureReward");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_ADV_REWARD_TO_PLAYER, "AllianceAdventureRewardToPlayer");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_ADV_ALLOC_MEMBERLIST, "AllianceAdvAllocMemberList");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_ADV_HOME, "AllianceAdventureUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_ADV_LEVEL, "AllianceAdventureLevelInfo");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ARTIFACT_ALLOW, "ArtifactSingleList");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.RUNE, "RuneUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.RUNE_INFO, "RuneInformationUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.RUNE_CHOOSE, "RuneChooseUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.RUNES_ACTIVED, "RunesActiveUI");
            RegisterCommonFrame((int) GUIFrameManager.GUIFrame.HERO_BREAK_OUT, "HeroBreakOutUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FIGHT_HERO_PREPARE_UI, "FightHeroPrepareUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ADV_AUTO_POP_REWARD, "AdventureAutoPopRewardUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MASTER_DETAIL, "MasterDetailUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ADV_CHAPTER_REWARD, "AdventureChapterRewardUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ADV_MAP, "AdventureMapUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CYCAL_ACTIVITY, "CycleActivity");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.FADING_UI, "FadingUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CITY_DEFENSE, "CityDefenseUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MY_DISPATCH, "MyDispatchUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ATTACK_CITY, "AttackCityUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.START_CHICKEN_UI, "ChickenRunStartUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CHICKEN_MAP_UI, "ChickenRunMapUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CHICKEN_FIREND_UI, "ChickenRunInviteFriendUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CHICKEN_INFO_UI, "ChickenInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CHICKEN_LOOT_UI, "ChickenLootEventUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CHICKEN_LOOT_CHOOSE_UI, "ChickenLootChooseUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_REPORT, "AllianceReportUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.UNION_ADV_ALLOC_LOG, "AllianceAdventureAllocLog");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CAGE_UI, "CageInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SHARE_UI, "ShareUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.DAILY_SHARE, "DailyShareUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MULTILANGUAGE_LIST, "LanguageSelectionUI");
            // AbyssFrame.ShowFrame activates ABYSS_UI by this enum value directly, so this entry
            // must stay registered under ABYSS_UI.
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ABYSS_UI, "AbyssUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MUL_SERVER_PVP, "MulServerPvp");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MUL_SERVER_PVP_DETAIL, "MulServerPvpDetail");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SPECIAL_BUILDING_MENU, "SpecialBuildingMenu");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.RANDOM_EVENT, "RandomEventUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CROSS_ARENA_HERO, "CrossArenaHerosUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.CROSS_ARENA_RANKLIST, "RanklistUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SERVER_LIST, "ServerListUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.ROUND_UI, "RoundUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.GO_TO_EVALUATE, "GoToEvaluate");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.SERVER_PARTY, "ServerPartyUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.INTEGRAL_INFO, "IntegralInfoUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.INTEGRAL_SHOP, "IntegralShopUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.RUN_WAITING_PROGRESS, "NetWaitProgressUI");
            // The account mail and retrieve-password screens are registered last. Their position
            // in the list carries no meaning that the shown code relies on.
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.MAIL_CONSOLE, "AccountMailUI");
            RegisterCommonFrame((int)GUIFrameManager.GUIFrame.RETRIEVE_PASSWORD, "AccountRetrievePasswordUI");
        }

        /// <summary>
        /// Registers one id-to-asset pair with the frame manager's builder. The caller supplies the
        /// int cast of a GUIFrame value.
        /// </summary>
        private static void RegisterCommonFrame(int id, string assetName)
        {
            // The builder is fetched fresh on every call, so App.Game.GUIFrameMgr must already
            // exist before RegisterGuiFrameCommonAssetes runs, or this line throws.
            GUIFrameBuilder guiFrameBuilder = App.Game.GUIFrameMgr.GUIFrameBuilder;
            guiFrameBuilder.RegisterGuiAsset(id, assetName);
        }
    }
}
