/*
 * Maps GameFrameID values to named UI assets by passing each pair to the GUIFrameBuilder held by
 * the frame manager. RegisterGuiFrameCommonAssetes is a flat list of calls, and
 * RegisterCommonFrame fetches the builder from App.Game on each call. The frame manager and its
 * builder must therefore exist before the list runs. Many asset names follow the frame name with a
 * "UI" suffix, but many do not, so the string cannot be derived from the id.
 */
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
            // Each line casts a GameFrameID to int and pairs it with an asset name. An id left out
            // of this list gets no asset name from here.
            RegisterCommonFrame((int)GameFrameID.MessageBoxFrame, "MessageBoxUI");
            // LevelLoadScreen is paired with "loadingGo", which has no "UI" suffix.
            RegisterCommonFrame((int)GameFrameID.LevelLoadScreen, "loadingGo");
            // QuickLoginFrame, which AccountLoginFrame returns to when its close message arrives,
            // is backed by "AccountQuickLoginUI".
            RegisterCommonFrame((int)GameFrameID.QuickLoginFrame, "AccountQuickLoginUI");
            RegisterCommonFrame((int)GameFrameID.CityMainUIFrame, "CityMainUI");
            RegisterCommonFrame((int)GameFrameID.MainUIFrame, "MainUI");
            RegisterCommonFrame((int)GameFrameID.BuildingMenuCreateFrame, "BuildingMenuCreate");
            RegisterCommonFrame((int)GameFrameID.BuildingMenuSelectFrame, "BuildingMenuSelect");
            RegisterCommonFrame((int)GameFrameID.HarvestMenuFrame, "HarvestMenu");
            RegisterCommonFrame((int)GameFrameID.BuildingListFrame, "BuildingList");
            RegisterCommonFrame((int)GameFrameID.SoldierRecruitmentFrame, "SoldierRecruitment");
            // Asset names are passed exactly as written, e.g. "SoldierInfomation" and
            // "SoldierUpgradeInfo" for the two soldier information ids.
            RegisterCommonFrame((int)GameFrameID.SoldierInformationFrame, "SoldierInfomation");
            RegisterCommonFrame((int)GameFrameID.SoldierUpgradeInformationFrame, "SoldierUpgradeInfo");
            RegisterCommonFrame((int)GameFrameID.SoldierUpgradeFrame, "SoldierUpgrade");
            // HeroScienceInformationFrame is paired with "ScienceUpgrade", and
            // HeroScienceUpgradeFrame with "HeroScienceUpgrade".
            RegisterCommonFrame((int)GameFrameID.HeroScienceInformationFrame, "ScienceUpgrade");
            RegisterCommonFrame((int)GameFrameID.HeroScienceUpgradeFrame, "HeroScienceUpgrade");
            RegisterCommonFrame((int)GameFrameID.BuildingUpgradeInfoFrame, "BuildingUpgradeInfoUI");
            RegisterCommonFrame((int)GameFrameID.BuildingSellInfoFrame, "BuildingSellInfoUI");
            RegisterCommonFrame((int)GameFrameID.FriendsFrame, "FriendsUI");
            // The mail ids use assets with different stems: MailUIFrame uses "Mail2UI",
            // PlayerMailContentFrame uses "MailContentAttachUI" and MailComposeFrame uses
            // "MailCompose2UI".
            RegisterCommonFrame((int)GameFrameID.MailUIFrame, "Mail2UI");
            RegisterCommonFrame((int)GameFrameID.PlayerMailContentFrame, "MailContentAttachUI");
            RegisterCommonFrame((int)GameFrameID.SysMailContentFrame, "MailContentUI");
            RegisterCommonFrame((int)GameFrameID.MailComposeFrame, "MailCompose2UI");
            RegisterCommonFrame((int)GameFrameID.SocialDialogFrame, "SocialDialogUI");
            // These are the login, registration and change-password frames whose handlers appear
            // in the account frame classes. The logged-in list, find-user and retrieve-password
            // frames are registered further down.
            RegisterCommonFrame((int)GameFrameID.AccountLoginFrame, "AccountLoginUI");
            RegisterCommonFrame((int)GameFrameID.AccountRegisterFrame, "AccountRegisterUI");
            RegisterCommonFrame((int)GameFrameID.AccountChangePasswordFrame, "AccountChangePasswordUI");
            RegisterCommonFrame((int)GameFrameID.BattleFrame, "BattleMainUI");
            RegisterCommonFrame((int)GameFrameID.ServerSelectFrame, "ServerSelectUI");
            RegisterCommonFrame((int)GameFrameID.BistroFrame, "BistroUI");
            RegisterCommonFrame((int)GameFrameID.HeroInformationFrame, "HeroInformationUI");
            RegisterCommonFrame((int)GameFrameID.HeroListFrame, "HeroListUI");
            RegisterCommonFrame((int)GameFrameID.HeroSoulListFrame, "HeroSoulList");
            RegisterCommonFrame((int)GameFrameID.InfoFrame, "InfoUI");
            RegisterCommonFrame((int)GameFrameID.HeroInheritFrame, "HeroInheritUI");
            RegisterCommonFrame((int)GameFrameID.HeroEvolveConformFrame, "HeroEvolveConformUI");
            RegisterCommonFrame((int)GameFrameID.HeroToBattleFrame, "HeroToBattleUI");
            RegisterCommonFrame((int)GameFrameID.HeroChooseFrame, "HeroChooseUI");
            RegisterCommonFrame((int)GameFrameID.SkillLevelUpFrame, "SkillLevelUpUI");
            RegisterCommonFrame((int)GameFrameID.EquipInformationFrame, "EquipInfomationUI");
            RegisterCommonFrame((int)GameFrameID.HeroAltarFrame, "HeroAltarUI");
            RegisterCommonFrame((int)GameFrameID.HeroAltarChooseFrame, "HeroAltarChooseUI");
            RegisterCommonFrame((int)GameFrameID.DescriptionDialogFrame, "DescriptionDialogUI");
            RegisterCommonFrame((int)GameFrameID.EquipFragmentFrame, "EquipFragmentUI");
            RegisterCommonFrame((int)GameFrameID.EquipStrengthenFrame, "EquipStrengthenUI");
            RegisterCommonFrame((int)GameFrameID.EquipDecomposeFrame, "EquipDecomposeUI");
            RegisterCommonFrame((int)GameFrameID.GemSynthesisFrame, "GemSynthesisUI");
            RegisterCommonFrame((int)GameFrameID.GemInlayFrame, "GemInlayUI");
            // The glyph ids do not match their asset names one to one: GlyphComposeFrame uses
            // "GlyphChooseUI", GlyphUpgradeFrame uses "GlyphPolishUI", GlyphSingleListList uses
            // "GlyphFragmentUI" and GlyphSingleList uses "GlyphSmallInfoUI".
            RegisterCommonFrame((int)GameFrameID.GlyphComposeFrame, "GlyphChooseUI");
            RegisterCommonFrame((int)GameFrameID.HeroGlyphInfoFrame, "GlyphInformationUI");
            RegisterCommonFrame((int)GameFrameID.GlyphUpgradeFrame, "GlyphPolishUI");
            RegisterCommonFrame((int)GameFrameID.HeroGlyphFrame, "GlyphUI");
            RegisterCommonFrame((int)GameFrameID.GlyphSingleListList, "GlyphFragmentUI");
            RegisterCommonFrame((int)GameFrameID.GlyphDecomposeFrame, "GlyphDecomposeUI");
            RegisterCommonFrame((int)GameFrameID.GlyphSelectFrame, "GlyphSelectUI");
            RegisterCommonFrame((int)GameFrameID.GlyphSingleList, "GlyphSmallInfoUI");
            RegisterCommonFrame((int)GameFrameID.BagFrame, "BagUI");
            RegisterCommonFrame((int)GameFrameID.ItemConfirmFrame, "ItemConfirmUI");
            RegisterCommonFrame((int)GameFrameID.VisitUserMainGUIFrame, "VisitUserMainUI");
            RegisterCommonFrame((int)GameFrameID.HelpSpeedUpFrame, "HelpSpeedUpUI");
            RegisterCommonFrame((int)GameFrameID.PlayerInteractionFrame, "PlayerInteractionUI");
            // FindUserFrame, opened by AccountLoginFrame's "FindAccountMsg" handler, is backed by
            // "FindUserUI".
            RegisterCommonFrame((int)GameFrameID.FindUserFrame, "FindUserUI");
            RegisterCommonFrame((int)GameFrameID.ExtendFriendFrame, "ExtendFriendUI");
            RegisterCommonFrame((int)GameFrameID.FightHeroFrame, "FightHeroUI");
            RegisterCommonFrame((int)GameFrameID.BattleListFrame, "BattleListUI");
            RegisterCommonFrame((int)GameFrameID.ArtifactFrame, "ArtifactUI");
            RegisterCommonFrame((int)GameFrameID.ArtifactInfoFrame, "ArtifactInfoUI");
            // ArtifactEnhanceFrame is paired with "ArtifactEnhanceNewUI", not a name built from
            // the id.
            RegisterCommonFrame((int)GameFrameID.ArtifactEnhanceFrame, "ArtifactEnhanceNewUI");
            RegisterCommonFrame((int)GameFrameID.ArtifactEnhanceSelectionFrame, "ArtifactEnhanceSelectionUI");
            // Several adventure assets have no "UI" suffix, e.g. "AdventureLevelInfo",
            // "AdventureReward" and "AdventureSweepResult".
            RegisterCommonFrame((int)GameFrameID.AdventureLevelInfoFrame, "AdventureLevelInfo");
            RegisterCommonFrame((int)GameFrameID.BattleReportFrame, "BattleReportUI");
            RegisterCommonFrame((int)GameFrameID.AdventureRewardFrame, "AdventureReward");
            // ReceiveRewardFrame is paired with "ReceiveRewardPanel".
            RegisterCommonFrame((int)GameFrameID.ReceiveRewardFrame, "ReceiveRewardPanel");
            RegisterCommonFrame((int)GameFrameID.AdventureSweepResultFrame, "AdventureSweepResult");
            RegisterCommonFrame((int)GameFrameID.DecoBuildingInfoFrame, "DecoBuildingInfoUI");
            RegisterCommonFrame((int)GameFrameID.ScenarioFrame, "ScenarioUI");
            RegisterCommonFrame((int)GameFrameID.EventAdventureFrame, "EventAdventureUI");
            RegisterCommonFrame((int)GameFrameID.EventAdventureLevelInfoFrame, "EventAdventureLevelInfo");
            RegisterCommonFrame((int)GameFrameID.EliteAdventureLevelInfoFrame, "EliteAdventureLevelInfo");
            RegisterCommonFrame((int)GameFrameID.ArtifactWearFrame, "ArtifactWearUI");
            RegisterCommonFrame((int)GameFrameID.BundleDownloadFrame, "BundleDownloadUI");
            RegisterCommonFrame((int)GameFrameID.VersionUpdateFrame, "VersionUpdateUI");
            RegisterCommonFrame((int)GameFrameID.TaskListFrame, "TaskListUI");
            RegisterCommonFrame((int)GameFrameID.SpeedUpBuildingFrame, "SpeedUpBuildingUI");
            // The alliance block mostly follows the frame name plus "UI". The two adventure rank
            // frames below it use names without the suffix.
            RegisterCommonFrame((int)GameFrameID.AllianceMainFrame, "AllianceMainUI");
            RegisterCommonFrame((int)GameFrameID.AllianceListFrame, "AllianceListUI");
            RegisterCommonFrame((int)GameFrameID.AllianceIconChooseFrame, "AllianceIconChooseUI");
            RegisterCommonFrame((int)GameFrameID.AllianceInformationFrame, "AllianceInformationUI");
            RegisterCommonFrame((int)GameFrameID.AllianceCreateFrame, "AllianceCreateUI");
            RegisterCommonFrame((int)GameFrameID.AllianceApplyListFrame, "AllianceApplyListUI");
            RegisterCommonFrame((int)GameFrameID.AllianceDonateFrame, "AllianceDonateUI");
            RegisterCommonFrame((int)GameFrameID.AllianceHostDashBoardFrame, "AllianceHostDashBoardUI");
            RegisterCommonFrame((int)GameFrameID.AllianceBattleOverViewFrame, "AllianceBattleOverViewUI");
            RegisterCommonFrame((int)GameFrameID.AllianceChoosePlayerToBattleFrame, "AllianceChoosePlayerToBattleUI");
            RegisterCommonFrame((int)GameFrameID.AllianceBattleReportFrame, "AllianceBattleReportUI");
            RegisterCommonFrame((int)GameFrameID.AllianceBattleReportDetailFrame, "AllianceBattleReportDetailUI");
            RegisterCommonFrame((int)GameFrameID.AllianceBattleMapFrame, "AllianceBattleMapUI");
            RegisterCommonFrame((int)GameFrameID.AllianceAdventurePersonRankFrame, "AllianceAdventurePersonRank");
            RegisterCommonFrame((int)GameFrameID.AllianceAdventureMemberRankFrame, "AllianceAdventureMemberRank");
            // "CommonDialogUI" is also given to NetErrorDialogFrame further down, so two ids carry
            // the same asset name.
            RegisterCommonFrame((int)GameFrameID.CommonDialogFrame, "CommonDialogUI");
            RegisterCommonFrame((int)GameFrameID.CommonBtnListFrame, "CommonBtnList");
            RegisterCommonFrame((int)GameFrameID.ShopFrame, "ShopUI");
            RegisterCommonFrame((int)GameFrameID.CastleFrame, "CastleUI");
            RegisterCommonFrame((int)GameFrameID.TaskCompleteFrame, "TaskCompleteUI");
            RegisterCommonFrame((int)GameFrameID.BattleResultFrame, "BattleResultUI");
            RegisterCommonFrame((int)GameFrameID.ExpandTerrainFrame, "ExpandTerrainUI");
            RegisterCommonFrame((int)GameFrameID.ChangeHeadFrame, "ChangeHeadUI");
            // HeroCombinFrame is paired with "CountDownUI", and ArmyInformationFrame below with
            // "BuildingInfoUI".
            RegisterCommonFrame((int)GameFrameID.HeroCombinFrame, "CountDownUI");
            RegisterCommonFrame((int)GameFrameID.NetWaitFrame, "NetWaitUI");
            RegisterCommonFrame((int)GameFrameID.ArmyInformationFrame, "BuildingInfoUI");
            RegisterCommonFrame((int)GameFrameID.RecruitHeroFrame, "RecruitHero");
            RegisterCommonFrame((int)GameFrameID.RecruitSoulFrame, "RecruitSoul");
            // The asset name is passed as written, "EmenyWarriorTipsUI", for
            // EnemyWarriorTipsFrame.
            RegisterCommonFrame((int)GameFrameID.EnemyWarriorTipsFrame, "EmenyWarriorTipsUI");
            RegisterCommonFrame((int)GameFrameID.EquipChooseFrame, "EquipChooseUI");
            RegisterCommonFrame((int)GameFrameID.GemChooseFrame, "GemChooseUI");
            RegisterCommonFrame((int)GameFrameID.EquipFrame, "EquipUI");
            RegisterCommonFrame((int)GameFrameID.GemFrame, "GemUI");
            RegisterCommonFrame((int)GameFrameID.BistroLotteryFrame, "BistroLotteryUI");
            RegisterCommonFrame((int)GameFrameID.EquipSelectFrame, "EquipSelectUI");
            RegisterCommonFrame((int)GameFrameID.EquipDecompose2Frame, "EquipDecompose2UI");
            RegisterCommonFrame((int)GameFrameID.GemDecomposeFrame, "GemDecomposeUI");
            RegisterCommonFrame((int)GameFrameID.GemSelectFrame, "GemSelectUI");
            RegisterCommonFrame((int)GameFrameID.GemManFrame, "GemManUI");
            // The three abyss popups driven by AbyssChapterFrame, AbyssLevelFrame and
            // AbyssChestFrame are registered together. AbyssFrame itself is registered later as
            // "AbyssUI".
            RegisterCommonFrame((int)GameFrameID.AbyssChapterFrame, "AbyssChapterUI");
            RegisterCommonFrame((int)GameFrameID.AbyssLevelFrame, "AbyssLevelUI");
            RegisterCommonFrame((int)GameFrameID.AbyssChestFrame, "AbyssChestUI");
            RegisterCommonFrame((int)GameFrameID.RecuritPreviewFrame, "RecuritPreviewUI");
            RegisterCommonFrame((int)GameFrameID.PlayerInfoFrame, "PlayerInfoUI");
            RegisterCommonFrame((int)GameFrameID.SettingFrame, "SettingUI");
            RegisterCommonFrame((int)GameFrameID.HeroAttrDetailFrame, "HeroDetailAttrUI");
            RegisterCommonFrame((int)GameFrameID.ExpandTerrainWinFrame, "ExpandTerrainWinUI");
            RegisterCommonFrame((int)GameFrameID.LootListFrame, "LootListUI");
            RegisterCommonFrame((int)GameFrameID.LootFrame, "LootUI");
            RegisterCommonFrame((int)GameFrameID.ArtifactFragmentInfoFrame, "ArtifactFragmentInfoUI");
            RegisterCommonFrame((int)GameFrameID.ShopCountFrame, "ShopCountUI");
            RegisterCommonFrame((int)GameFrameID.PlayerUpgradeFrame, "PlayerUpgradeUI");
            RegisterCommonFrame((int)GameFrameID.EquipUpgradeFrame, "EquipUpgradeUI");
            RegisterCommonFrame((int)GameFrameID.EquipInlayFrame, "EquipInlayUI");
            RegisterCommonFrame((int)GameFrameID.ItemInteractionFrame, "ItemInteractionUI");
            RegisterCommonFrame((int)GameFrameID.MysteryShopFrame, "MysteryShopUI");
            RegisterCommonFrame((int)GameFrameID.ArenaShopFrame, "ArenaShopUI");
            // AccountLoginedListFrame, which AccountLoginFrame's "MoreAccounts" handler opens, is
            // backed by "LoginedAccountListUI".
            RegisterCommonFrame((int)GameFrameID.AccountLoginedListFrame, "LoginedAccountListUI");
            // CreateNameFrame uses "CreateNameDialogUI", and the VIP and first-purchase ids below
            // use "VIPInfoUI" and "FirstDiamondUI".
            RegisterCommonFrame((int)GameFrameID.CreateNameFrame, "CreateNameDialogUI");
            RegisterCommonFrame((int)GameFrameID.FormationFrame, "FormationUI");
            RegisterCommonFrame((int)GameFrameID.FormationSetNameFrame, "FormationSetNameUI");
            RegisterCommonFrame((int)GameFrameID.BuyDiamondFrame, "BuyDiamondUI");
            RegisterCommonFrame((int)GameFrameID.VipInfoFrame, "VIPInfoUI");
            RegisterCommonFrame((int)GameFrameID.ArtifactSynthesisFrame, "ArtifactSynthesisUI");
            RegisterCommonFrame((int)GameFrameID.FirstBuyDiamondFrame, "FirstDiamondUI");
            RegisterCommonFrame((int)GameFrameID.ArtifactAdventureListFrame, "ArtifactAdventureListUI");
            // Every Crusade id in this run is paired with an asset whose name starts with
            // "AirWar".
            RegisterCommonFrame((int)GameFrameID.CrusadeFrame, "AirWarUI");
            RegisterCommonFrame((int)GameFrameID.CrusadeConfirmFrame, "AirWarGoFightUI");
            RegisterCommonFrame((int)GameFrameID.CrusadeChallengeFrame, "AirWarChallengeUI");
            RegisterCommonFrame((int)GameFrameID.CrusadeRewardFrame, "AirWarRewardUI");
            RegisterCommonFrame((int)GameFrameID.CrusadeResultFrame, "AirWarResultUI");
            RegisterCommonFrame((int)GameFrameID.CrusadeWarriorReturnFrame, "AirWarWarriorReturnUI");
            RegisterCommonFrame((int)GameFrameID.CrusadeSuggestFriendFrame, "AirWarSuggestFriendUI");
            RegisterCommonFrame((int)GameFrameID.ActivityRewardFrame, "ActivityRewardUI");
            // "Newfeatureframe" is passed in this exact casing.
            RegisterCommonFrame((int)GameFrameID.NewFeatureFrame, "Newfeatureframe");
            // ServerNoticeFrame, whose Instance AccountRegisterFrame uses to show the agreement
            // pages, is backed by "ServerNoticeUI".
            RegisterCommonFrame((int)GameFrameID.ServerNoticeFrame, "ServerNoticeUI");
            RegisterCommonFrame((int)GameFrameID.ScrollShowInfoFrame, "ScrollShowInfoUI");
            // ChargeRewardFrame and ActivationCodeFrame are paired with asset names that do not
            // follow their frame names. MonthCardFrame uses "MonthCardInfoUI".
            RegisterCommonFrame((int)GameFrameID.ChargeRewardFrame, "DuihuanmaUI");
            RegisterCommonFrame((int)GameFrameID.ActivationCodeFrame, "JiHuoMaUI");
            RegisterCommonFrame((int)GameFrameID.MonthCardFrame, "MonthCardInfoUI");
            RegisterCommonFrame((int)GameFrameID.FundFrame, "FundFrameUI");
            RegisterCommonFrame((int)GameFrameID.FindFriendFrame, "FindFriendUI");
            RegisterCommonFrame((int)GameFrameID.RequestListFrame, "RequestListUI");
            RegisterCommonFrame((int)GameFrameID.ArtifactMaterialFrame, "ArtifactMaterialUI");
            RegisterCommonFrame((int)GameFrameID.EventAdventureDifficultyFrame, "EventAdventureDifficultyUI");
            RegisterCommonFrame((int)GameFrameID.ArtifactMaterialInfoFrame, "ArtifactMaterialInfoUI");
            RegisterCommonFrame((int)GameFrameID.SpeakerTestFrame, "SpeakerTest");
            // GemAcquireStatckFrame is paired with "GemAcquireStackUI", so the id and asset
            // spellings differ.
            RegisterCommonFrame((int)GameFrameID.GemAcquireStatckFrame, "GemAcquireStackUI");
            RegisterCommonFrame((int)GameFrameID.GemInlayConfirmFrame, "GemInlayConfirmUI");
            RegisterCommonFrame((int)GameFrameID.EquipEvolveConfirmFrame, "EquipEvolveConfirmUI");
            RegisterCommonFrame((int)GameFrameID.EliteInstanceInfoFrame, "EliteInstanceInfoUI");
            RegisterCommonFrame((int)GameFrameID.FriendToWarFrame, "FriendToWarUI");
            RegisterCommonFrame((int)GameFrameID.GoldfingerInfoFrame, "GoldfingerInfoUI");
            RegisterCommonFrame((int)GameFrameID.UseCountFrame, "UseCountUI");
            RegisterCommonFrame((int)GameFrameID.TipFrame, "TipUI");
            RegisterCommonFrame((int)GameFrameID.TalkFrame, "TalkUI");
            RegisterCommonFrame((int)GameFrameID.ActivityFrame, "ActivityUI");
            RegisterCommonFrame((int)GameFrameID.SignRewardFrame, "SignRewardUI");
            // This is the second id given "CommonDialogUI", after CommonDialogFrame.
            RegisterCommonFrame((int)GameFrameID.NetErrorDialogFrame, "CommonDialogUI");
            // The alliance instance reward ids use assets named "AllianceAdventure..." with no
            // "UI" suffix.
            RegisterCommonFrame((int)GameFrameID.AllianceInstanceRewardFrame, "AllianceAdventureReward");
            RegisterCommonFrame((int)GameFrameID.AllianceInstanceRewardApplyFrame, "AllianceAdventureRewardToPlayer");
            RegisterCommonFrame((int)GameFrameID.AllianceAdvAllocMemberListFrame, "AllianceAdvAllocMemberList");
            RegisterCommonFrame((int)GameFrameID.AllianceAdventureFrame, "AllianceAdventureUI");
            RegisterCommonFrame((int)GameFrameID.AllianceAdvLevelInfoFrame, "AllianceAdventureLevelInfo");
            RegisterCommonFrame((int)GameFrameID.ArtifactSingleList, "ArtifactSingleList");
            RegisterCommonFrame((int)GameFrameID.RuneFrame, "RuneUI");
            RegisterCommonFrame((int)GameFrameID.RuneInformationFrame, "RuneInformationUI");
            RegisterCommonFrame((int)GameFrameID.RuneChooseFrame, "RuneChooseUI");
            // RuneActiveFrame is paired with "RunesActiveUI".
            RegisterCommonFrame((int)GameFrameID.RuneActiveFrame, "RunesActiveUI");
            RegisterCommonFrame((int)GameFrameID.HeroBreakOutFrame, "HeroBreakOutUI");
            RegisterCommonFrame((int)GameFrameID.FightHeroPrepare, "FightHeroPrepareUI");
            RegisterCommonFrame((int)GameFrameID.AdventureAutoPopReward, "AdventureAutoPopRewardUI");
            RegisterCommonFrame((int)GameFrameID.MasterDetailFrame, "MasterDetailUI");
            RegisterCommonFrame((int)GameFrameID.AdventurechapterRewardFrame, "AdventureChapterRewardUI");
            RegisterCommonFrame((int)GameFrameID.AdventureMapFrame, "AdventureMapUI");
            // CircleActivityFrame is paired with "CycleActivity".
            RegisterCommonFrame((int)GameFrameID.CircleActivityFrame, "CycleActivity");
            RegisterCommonFrame((int)GameFrameID.FadingFrame, "FadingUI");
            RegisterCommonFrame((int)GameFrameID.CityDefenseFrame, "CityDefenseUI");
            // DispatchTroopsFrame uses "MyDispatchUI", and ResourceRobFrame uses "AttackCityUI".
            RegisterCommonFrame((int)GameFrameID.DispatchTroopsFrame, "MyDispatchUI");
            RegisterCommonFrame((int)GameFrameID.ResourceRobFrame, "AttackCityUI");
            RegisterCommonFrame((int)GameFrameID.ChickenRunStartFrame, "ChickenRunStartUI");
            RegisterCommonFrame((int)GameFrameID.ChickenRunMapFrame, "ChickenRunMapUI");
            // The id is spelled ChickRunInviteFriendFrame, while its asset is
            // "ChickenRunInviteFriendUI".
            RegisterCommonFrame((int)GameFrameID.ChickRunInviteFriendFrame, "ChickenRunInviteFriendUI");
            RegisterCommonFrame((int)GameFrameID.ChickenInfoFrame, "ChickenInfoUI");
            RegisterCommonFrame((int)GameFrameID.ChickenLootEventFrame, "ChickenLootEventUI");
            RegisterCommonFrame((int)GameFrameID.ChickenLootChooseFrame, "ChickenLootChooseUI");
            RegisterCommonFrame((int)GameFrameID.AllianceReportFrame, "AllianceReportUI");
            RegisterCommonFrame((int)GameFrameID.AllianceAdventureAllocLogFrame, "AllianceAdventureAllocLog");
            RegisterCommonFrame((int)GameFrameID.CageInfoFrame, "CageInfoUI");
            // RussiaShareFrame is paired with "ShareUI", and RussiaShareInfoFrame with
            // "DailyShareUI".
            RegisterCommonFrame((int)GameFrameID.RussiaShareFrame, "ShareUI");
            RegisterCommonFrame((int)GameFrameID.RussiaShareInfoFrame, "DailyShareUI");
            RegisterCommonFrame((int)GameFrameID.LanguageSelectionFrame, "LanguageSelectionUI");
            // AbyssFrame activates itself through GameFrameID.AbyssFrame, which is registered here
            // with "AbyssUI".
            RegisterCommonFrame((int)GameFrameID.AbyssFrame, "AbyssUI");
            RegisterCommonFrame((int)GameFrameID.MulServerPvpFrame, "MulServerPvp");
            RegisterCommonFrame((int)GameFrameID.MulServerPvpDetailFrame, "MulServerPvpDetail");
            RegisterCommonFrame((int)GameFrameID.SpecialBuildingMenuFrame, "SpecialBuildingMenu");
            RegisterCommonFrame((int)GameFrameID.RandomEventFrame, "RandomEventUI");
            RegisterCommonFrame((int)GameFrameID.CrossArenaHerosFrame, "CrossArenaHerosUI");
            RegisterCommonFrame((int)GameFrameID.RankListFrame, "RanklistUI");
            // GlobalServerSelectFrame uses "ServerListUI", separate from ServerSelectFrame's
            // "ServerSelectUI".
            RegisterCommonFrame((int)GameFrameID.GlobalServerSelectFrame, "ServerListUI");
            // FightRoundFrame is paired with "RoundUI", and GoToEvaluateGUIFrame with
            // "GoToEvaluate".
            RegisterCommonFrame((int)GameFrameID.FightRoundFrame, "RoundUI");
            RegisterCommonFrame((int)GameFrameID.GoToEvaluateGUIFrame, "GoToEvaluate");
            RegisterCommonFrame((int)GameFrameID.ServerPartyFrame, "ServerPartyUI");
            RegisterCommonFrame((int)GameFrameID.IntegralInfoUIFrame, "IntegralInfoUI");
            RegisterCommonFrame((int)GameFrameID.IntegralShopUIFrame, "IntegralShopUI");
            RegisterCommonFrame((int)GameFrameID.NetWaitProgressGUIFrame, "NetWaitProgressUI");
            // EmailBindingFrame is paired with "AccountMailUI".
            RegisterCommonFrame((int)GameFrameID.EmailBindingFrame, "AccountMailUI");
            // AccountRetrievePasswordFrame, whose class only defers to the base frame, is backed
            // by "AccountRetrievePasswordUI". A new frame is added as one more line in this
            // method.
            RegisterCommonFrame((int)GameFrameID.AccountRetrievePasswordFrame, "AccountRetrievePasswordUI");
        }

        /// <summary>
        /// Does no checks of its own. Repeated ids or shared asset names go straight to the
        /// builder, which decides what happens with them.
        /// </summary>
        private static void RegisterCommonFrame(int id, string assetName)
        {
            GUIFrameBuilder guiFrameBuilder = App.Game.GUIFrameMgr.GUIFrameBuilder;
            guiFrameBuilder.RegisterGuiAsset(id, assetName);
        }
    }
}
