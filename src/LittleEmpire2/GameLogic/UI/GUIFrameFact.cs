
/*
 * Creates and tears down the game's UI frames, each keyed by an int id taken from a GameFrameID
 * value. BuildFrame hands an id and a frame class to the builder held by App.Game.GUIFrameMgr.
 * DestroyFrame looks the id up in that same manager, unregisters the frame and then releases it.
 * The grouped methods are fixed lists of these calls: BuildUndeadGUI, BuildGlobalUI and
 * BuildBundleGUI create frames, and DestroyGlobalUI releases its own list before ending with
 * DestroyBundleGUI. This class keeps no state of its own; every frame lives in the manager, so the
 * build and destroy lists only line up where they use the same enum values.
 */
namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Static helper with no fields. Any caller can build or destroy frames by id at any time, and
    /// every change lands in App.Game.GUIFrameMgr.
    /// </summary>
    internal static class GUIFrameFact
    {
        #region Frame 公用

        /// <summary>
        /// Generic entry point. T picks the frame class the builder creates, and the constraint
        /// lets only GUIFrame or its subclasses through. The id is the key DestroyFrame later uses
        /// to find the same frame.
        /// </summary>
        public static void BuildFrame<T>(int id) where T : GUIFrame
        {
            // Reaches the builder through App.Game on every call rather than caching it. Each
            // build therefore goes to whatever manager App.Game holds at that moment.
            App.Game.GUIFrameMgr.GUIFrameBuilder.BuildGuiFrame<T>(id);
        }


        /// <summary>
        /// Non-generic overload for ids that need no special behaviour. It builds a plain GUIFrame
        /// instead of a subclass.
        /// </summary>
        public static void BuildFrame(int id)
        {
            // Same builder call as the generic overload, with the type argument fixed to the base
            // GUIFrame class.
            App.Game.GUIFrameMgr.GUIFrameBuilder.BuildGuiFrame<GUIFrame>(id);
        }

        /// <summary>
        /// Removes one frame by id. When the manager has no frame for that id, it returns without
        /// doing anything. That lets the destroy lists below name ids that the build lists in this
        /// class never created.
        /// </summary>
        public static void DestroyFrame(int id)
        {
            // Holds the manager in a local, so the lookup and the unregister go to the same
            // manager instance.
            GUIFrameMgr gm = App.Game.GUIFrameMgr;
            // The lookup result decides the whole method. A null here means no frame is registered
            // under this id, and the rest of the body is skipped.
            GUIFrame frame = gm.GetFrame(id);
            // Guards both following calls. Without it, a missing id would dereference null on
            // frame.ID.
            if (frame != null)
            {
                // Unregisters by the frame's own ID property rather than the id argument. The
                // entry is removed before Release runs, so the manager no longer maps that id to a
                // frame while the frame is being released.
                gm.UnRegister(frame.ID);
                // Release is called only after the frame has been unregistered. This file never
                // touches the frame again after this call.
                frame.Release();
            }
        }

        #endregion

        /// <summary>
        /// Builds the loading-screen frame on its own. Its id, LevelLoadScreen, is not among those
        /// DestroyGlobalUI or DestroyBundleGUI release.
        /// </summary>
        public static void BuildUndeadGUI()
        {

            // The loading frame is registered under the LevelLoadScreen id. Its class name and its
            // id name are chosen independently here.
            BuildFrame<LoadingFrame>((int)GameFrameID.LevelLoadScreen);

        }

        /// <summary>
        /// Builds the main set of game frames, one BuildFrame call each, in the order listed. No
        /// call passes anything to the next. Whether the builder cares about the order is not
        /// decided in this class.
        /// </summary>
        public static void BuildGlobalUI()
        {
            // The cast turns the enum member into the int key the manager stores. For example,
            // destroying later with (int)GameFrameID.QuickLoginFrame finds this frame because the
            // same enum member is used.
            BuildFrame<QuickLoginFrame>((int)GameFrameID.QuickLoginFrame);
            BuildFrame<MainUIFrame>((int)GameFrameID.MainUIFrame);
            // CityMainUIFrame is built here, but its id does not appear in DestroyGlobalUI's list.
            BuildFrame<CityMainUIFrame>((int)GameFrameID.CityMainUIFrame);
            BuildFrame<BuildingMenuCreateFrame>((int)GameFrameID.BuildingMenuCreateFrame);
            BuildFrame<BuildingMenuSelectFrame>((int)GameFrameID.BuildingMenuSelectFrame);
            BuildFrame<HarvestMenuFrame>((int)GameFrameID.HarvestMenuFrame);
            BuildFrame<BuildingListFrame>((int)GameFrameID.BuildingListFrame);
            BuildFrame<SoldierRecruitmentFrame>((int)GameFrameID.SoldierRecruitmentFrame);
            BuildFrame<SoldierInformationFrame>((int)GameFrameID.SoldierInformationFrame);
            BuildFrame<SoldierUpgradeFrame>((int)GameFrameID.SoldierUpgradeFrame);
            BuildFrame<SoldierUpgradeInformationFrame>((int)GameFrameID.SoldierUpgradeInformationFrame);
            BuildFrame<HeroScienceUpgradeFrame>((int)GameFrameID.HeroScienceUpgradeFrame);
            BuildFrame<BuildingUpgradeInfoFrame>((int)GameFrameID.BuildingUpgradeInfoFrame);
            BuildFrame<BuildingSellInfoFrame>((int)GameFrameID.BuildingSellInfoFrame);
            BuildFrame<FriendsFrame>((int)GameFrameID.FriendsFrame);

            // Several frame classes are named through the LogicFrame qualifier. That only picks
            // which class T refers to, and the id still comes from GameFrameID.
            BuildFrame<LogicFrame.MailUIFrame>((int)GameFrameID.MailUIFrame);
            BuildFrame<LogicFrame.SysMailContentFrame>((int)GameFrameID.SysMailContentFrame);
            BuildFrame<LogicFrame.PlayerMailContentFrame>((int)GameFrameID.PlayerMailContentFrame);
            BuildFrame<LogicFrame.MailComposeFrame>((int)GameFrameID.MailComposeFrame);
            BuildFrame<LogicFrame.SocialDialogFrame>((int)GameFrameID.SocialDialogFrame);

            BuildFrame<AccountLoginFrame>((int)GameFrameID.AccountLoginFrame);
            BuildFrame<AccountRegisterFrame>((int)GameFrameID.AccountRegisterFrame);
            BuildFrame<AccountChangePasswordFrame>((int)GameFrameID.AccountChangePasswordFrame);

            // Class and id names differ here: BattleMainFrame is registered under the BattleFrame
            // id. Later lookups must use GameFrameID.BattleFrame, not a name derived from the
            // class.
            BuildFrame<BattleMainFrame>((int)GameFrameID.BattleFrame);
            BuildFrame<ServerSelectFrame>((int)GameFrameID.ServerSelectFrame);

            BuildFrame<BistroFrame>((int)GameFrameID.BistroFrame);
            BuildFrame<HeroInformationFrame>((int)GameFrameID.HeroInformationFrame);
            BuildFrame<HeroListFrame>((int)GameFrameID.HeroListFrame);

            BuildFrame<HeroInheritFrame>((int)GameFrameID.HeroInheritFrame);
            BuildFrame<HeroEvolveConformFrame>((int)GameFrameID.HeroEvolveConformFrame);
            BuildFrame<HeroToBattleFrame>((int)GameFrameID.HeroToBattleFrame);
            BuildFrame<HeroChooseFrame>((int)GameFrameID.HeroChooseFrame);
            // The same HeroGlyphFrame class is built under several separate glyph ids, one
            // BuildFrame call per id. Each id reaches the builder in its own call.
            BuildFrame<HeroGlyphFrame>((int)GameFrameID.HeroGlyphFrame);
            BuildFrame<HeroGlyphFrame>((int)GameFrameID.HeroGlyphInfoFrame);
            BuildFrame<HeroGlyphFrame>((int)GameFrameID.GlyphSingleList);
            BuildFrame<HeroGlyphFrame>((int)GameFrameID.GlyphSingleListList);
            BuildFrame<HeroGlyphFrame>((int)GameFrameID.GlyphComposeFrame);
            BuildFrame<HeroGlyphFrame>((int)GameFrameID.GlyphDecomposeFrame);
            // GlyphSelectFrame uses its own LogicFrame class, while the glyph ids around it reuse
            // HeroGlyphFrame.
            BuildFrame<LogicFrame.GlyphSelectFrame>((int)GameFrameID.GlyphSelectFrame);
            // GlyphUpgradeFrame also reuses HeroGlyphFrame. None of the glyph ids built in this
            // run appear in DestroyGlobalUI.
            BuildFrame<HeroGlyphFrame>((int)GameFrameID.GlyphUpgradeFrame);
            BuildFrame<SkillLevelUpFrame>((int)GameFrameID.SkillLevelUpFrame);
            BuildFrame<EquipInformationFrame>((int)GameFrameID.EquipInformationFrame);
            BuildFrame<HeroAltarFrame>((int)GameFrameID.HeroAltarFrame);
            BuildFrame<HeroAltarChooseFrame>((int)GameFrameID.HeroAltarChooseFrame);
            BuildFrame<DescriptionDialogFrame>((int)GameFrameID.DescriptionDialogFrame);
            BuildFrame<EquipFragmentFrame>((int)GameFrameID.EquipFragmentFrame);

            BuildFrame<EquipStrengthenFrame>((int)GameFrameID.EquipStrengthenFrame);
            BuildFrame<EquipDecomposeFrame>((int)GameFrameID.EquipDecomposeFrame);
            BuildFrame<GemSynthesisFrame>((int)GameFrameID.GemSynthesisFrame);
            BuildFrame<GemInlayFrame>((int)GameFrameID.GemInlayFrame);
            BuildFrame<BagFrame>((int)GameFrameID.BagFrame);
            BuildFrame<ItemConfirmFrame>((int)GameFrameID.ItemConfirmFrame);

            // VisitUserMainFrame is registered under the VisitUserMainGUIFrame id. DestroyGlobalUI
            // uses that same enum member to release it.
            BuildFrame<VisitUserMainFrame>((int)GameFrameID.VisitUserMainGUIFrame);
            BuildFrame<HelpSpeedUpFrame>((int)GameFrameID.HelpSpeedUpFrame);
            BuildFrame<PlayerInteractionFrame>((int)GameFrameID.PlayerInteractionFrame);
            BuildFrame<FindUserFrame>((int)GameFrameID.FindUserFrame);
            BuildFrame<ExtendFriendFrame>((int)GameFrameID.ExtendFriendFrame);
            BuildFrame<FightHeroFrame>((int) GameFrameID.FightHeroFrame);
            BuildFrame<BattleListFrame>((int) GameFrameID.BattleListFrame);
            BuildFrame<TaskListFrame>((int) GameFrameID.TaskListFrame);
            BuildFrame<SpeedUpBuildingFrame>((int)GameFrameID.SpeedUpBuildingFrame);
            BuildFrame<CastleFrame>((int)GameFrameID.CastleFrame);
            BuildFrame<ShopFrame>((int)GameFrameID.ShopFrame);
            BuildFrame<LogicFrame.ArtifactFrame>((int)GameFrameID.ArtifactFrame);
            BuildFrame<LogicFrame.ArtifactInfoFrame>((int)GameFrameID.ArtifactInfoFrame);
            BuildFrame<LogicFrame.ArtifactEnhanceFrame>((int)GameFrameID.ArtifactEnhanceFrame);
            BuildFrame<LogicFrame.ArtifactEnhanceSelectionFrame>((int)GameFrameID.ArtifactEnhanceSelectionFrame);

            BuildFrame<LogicFrame.AdventureLevelInfoFrame>((int)GameFrameID.AdventureLevelInfoFrame);
            BuildFrame<LogicFrame.BattleReportFrame>((int)GameFrameID.BattleReportFrame);
            BuildFrame<LogicFrame.AdventureRewardFrame>((int)GameFrameID.AdventureRewardFrame);
            BuildFrame<LogicFrame.ReceiveRewardFrame>((int)GameFrameID.ReceiveRewardFrame);
            BuildFrame<LogicFrame.AdventureSweepResultFrame>((int)GameFrameID.AdventureSweepResultFrame);
            BuildFrame<LogicFrame.DecoBuildingInfoFrame>((int)GameFrameID.DecoBuildingInfoFrame);
            BuildFrame<LogicFrame.ScenarioFrame>((int)GameFrameID.ScenarioFrame);
            BuildFrame<LogicFrame.EventAdventureFrame>((int)GameFrameID.EventAdventureFrame);
            BuildFrame<LogicFrame.EventAdventureLevelInfoFrame>((int)GameFrameID.EventAdventureLevelInfoFrame);
            BuildFrame<LogicFrame.EliteAdventureLevelInfoFrame>((int)GameFrameID.EliteAdventureLevelInfoFrame);

            BuildFrame<LogicFrame.ArtifactWearFrame>((int)GameFrameID.ArtifactWearFrame);

            BuildFrame<AllianceMainFrame>((int)GameFrameID.AllianceMainFrame);
            BuildFrame<AllianceListFrame>((int)GameFrameID.AllianceListFrame);
            BuildFrame<AllianceIconChooseFrame>((int)GameFrameID.AllianceIconChooseFrame);
            BuildFrame<AllianceInformationFrame>((int)GameFrameID.AllianceInformationFrame);
            BuildFrame<AllianceMemberInfoFrame>((int)GameFrameID.AllianceMemberInfoFrame);
            BuildFrame<AllianceCreateFrame>((int)GameFrameID.AllianceCreateFrame);
            BuildFrame<AllianceApplyListFrame>((int)GameFrameID.AllianceApplyListFrame);
            BuildFrame<AllianceDonateFrame>((int)GameFrameID.AllianceDonateFrame);
            BuildFrame<AllianceHostDashBoardFrame>((int)GameFrameID.AllianceHostDashBoardFrame);

            BuildFrame<TaskCompleteFrame>((int)GameFrameID.TaskCompleteFrame);
            BuildFrame<BattleResultFrame>((int) GameFrameID.BattleResultFrame);
            BuildFrame<ExpandTerrainFrame>((int)GameFrameID.ExpandTerrainFrame);
            BuildFrame<ChangeHeadFrame>((int)GameFrameID.ChangeHeadFrame);
            // NetWaitUIFrame is keyed by the NetWaitFrame id. DestroyGlobalUI refers to it only
            // through that id.
            BuildFrame<NetWaitUIFrame>((int)GameFrameID.NetWaitFrame);
            BuildFrame<RecruitHeroFrame>((int)GameFrameID.RecruitHeroFrame);
            BuildFrame<RecruitSoulFrame>((int)GameFrameID.RecruitSoulFrame);
            BuildFrame<EnemyWarriorTipsFrame>((int)GameFrameID.EnemyWarriorTipsFrame);

            BuildFrame<EquipFrame>((int)GameFrameID.EquipFrame);
            BuildFrame<GemFrame>((int)GameFrameID.GemFrame);
            BuildFrame<EquipChooseFrame>((int)GameFrameID.EquipChooseFrame);
            BuildFrame<LogicFrame.EquipSelectFrame>((int)GameFrameID.EquipSelectFrame);
            BuildFrame<LogicFrame.EquipDecompose2Frame>((int)GameFrameID.EquipDecompose2Frame);
            BuildFrame<GemChooseFrame>((int)GameFrameID.GemChooseFrame);
            BuildFrame<LogicFrame.GemDecomposeFrame>((int)GameFrameID.GemDecomposeFrame);
            BuildFrame<LogicFrame.GemSelectFrame>((int)GameFrameID.GemSelectFrame);
            BuildFrame<GemManFrame>((int)GameFrameID.GemManFrame);
            BuildFrame<AbyssChapterFrame>((int)GameFrameID.AbyssChapterFrame);
            BuildFrame<AbyssLevelFrame>((int)GameFrameID.AbyssLevelFrame);
            BuildFrame<AbyssChestFrame>((int)GameFrameID.AbyssChestFrame);
            
            BuildFrame<BistroLotteryFrame>((int)GameFrameID.BistroLotteryFrame);
            BuildFrame<RecuritPreviewFrame>((int)GameFrameID.RecuritPreviewFrame);


            BuildFrame<PlayerInfoFrame>((int)GameFrameID.PlayerInfoFrame);
            BuildFrame<SettingFrame>((int)GameFrameID.SettingFrame);
            BuildFrame<HeroAttrDetailFrame>((int)GameFrameID.HeroAttrDetailFrame);
            BuildFrame<ExpandTerrainWinFrame>((int)GameFrameID.ExpandTerrainWinFrame);
            BuildFrame<LootListFrame>((int)GameFrameID.LootListFrame);
            BuildFrame<LootFrame>((int)GameFrameID.LootFrame);
            BuildFrame<ArtifactFragmentInfoFrame>((int)GameFrameID.ArtifactFragmentInfoFrame);
            BuildFrame<ShopCountFrame>((int)GameFrameID.ShopCountFrame);
            BuildFrame<PlayerUpgradeFrame>((int)GameFrameID.PlayerUpgradeFrame);
            BuildFrame<EquipUpgradeFrame>((int)GameFrameID.EquipUpgradeFrame);
            BuildFrame<EquipInlayFrame>((int)GameFrameID.EquipInlayFrame);
            BuildFrame<ItemInteractionUIFrame>((int)GameFrameID.ItemInteractionFrame);

            BuildFrame<HeroSoulListFrame>((int)GameFrameID.HeroSoulListFrame);

            BuildFrame<InfoFrame>((int)GameFrameID.InfoFrame);
            BuildFrame<MysteryShopFrame>((int)GameFrameID.MysteryShopFrame);
            BuildFrame<ArenaShopFrame>((int)GameFrameID.ArenaShopFrame);
            // LoginedAccountListFrame is registered under AccountLoginedListFrame, with the words
            // in a different order from the class name. DestroyGlobalUI uses the enum member, not
            // the class name.
            BuildFrame<LoginedAccountListFrame>((int)GameFrameID.AccountLoginedListFrame);
            BuildFrame<CreateNameFrame>((int)GameFrameID.CreateNameFrame);
            BuildFrame<FormationFrame>((int)GameFrameID.FormationFrame);
            BuildFrame<FormationSetNameFrame>((int)GameFrameID.FormationSetNameFrame);
            BuildFrame<BuyDiamondFrame>((int)GameFrameID.BuyDiamondFrame);
            BuildFrame<VipInfoFrame>((int)GameFrameID.VipInfoFrame);

            BuildFrame<ArtifactSynthesisFrame>((int)GameFrameID.ArtifactSynthesisFrame);
            BuildFrame<FirstBuyDiamondFrame>((int)GameFrameID.FirstBuyDiamondFrame);
            BuildFrame<LogicFrame.ArtifactAdventureListFrame>((int)GameFrameID.ArtifactAdventureListFrame);

            BuildFrame<CrusadeFrame>((int)GameFrameID.CrusadeFrame);
            BuildFrame<CrusadeConfirmFrame>((int)GameFrameID.CrusadeConfirmFrame);
            BuildFrame<CrusadeChallengeFrame>((int)GameFrameID.CrusadeChallengeFrame);
            BuildFrame<CrusadeRewardFrame>((int)GameFrameID.CrusadeRewardFrame);
            BuildFrame<CrusadeResultFrame>((int)GameFrameID.CrusadeResultFrame);
            BuildFrame<CrusadeSuggestFriendFrame>((int)GameFrameID.CrusadeSuggestFriendFrame);

            BuildFrame<ChickenRunStartFrame>((int)GameFrameID.ChickenRunStartFrame);
            BuildFrame<ActivityRewardFrame>((int)GameFrameID.ActivityRewardFrame);
            BuildFrame<NewFeatureFrame>((int)GameFrameID.NewFeatureFrame);
            // Every entry in this run follows the same one-call-per-id pattern, so adding a frame
            // means adding a line here and, if it should be released, a matching DestroyFrame line
            // below.
            BuildFrame<ScrollShowInfoFrame>((int)GameFrameID.ScrollShowInfoFrame); //信息滚动显示框，在获取奖励的时候用到。
            BuildFrame<ChargeRewardFrame>((int)GameFrameID.ChargeRewardFrame);
            BuildFrame<ActivationCodeFrame>((int)GameFrameID.ActivationCodeFrame);
            BuildFrame<MonthCardFrame>((int)GameFrameID.MonthCardFrame);
            BuildFrame<FundFrame>((int)GameFrameID.FundFrame);
            BuildFrame<FindFriendFrame>((int)GameFrameID.FindFriendFrame);
            BuildFrame<RequestListFrame>((int)GameFrameID.RequestListFrame);
            BuildFrame<ArtifactMaterialFrame>((int)GameFrameID.ArtifactMaterialFrame);
            BuildFrame<EventAdventureDifficultyFrame>((int) GameFrameID.EventAdventureDifficultyFrame);
            BuildFrame<LogicFrame.ArtifactMaterialInfoFrame>((int)GameFrameID.ArtifactMaterialInfoFrame);
            BuildFrame<GemInlayConfirmFrame>((int)GameFrameID.GemInlayConfirmFrame);
            BuildFrame<GemAcquireStatckFrame>((int)GameFrameID.GemAcquireStatckFrame);
            BuildFrame<EquipEvolveConfirmFrame>((int)GameFrameID.EquipEvolveConfirmFrame);
            BuildFrame<EliteInstanceInfoFrame>((int)GameFrameID.EliteInstanceInfoFrame);
            BuildFrame<FriendToWarFrame>((int)GameFrameID.FriendToWarFrame);
            BuildFrame<LogicFrame.SpeakerTestFrame>((int)GameFrameID.SpeakerTestFrame);
            BuildFrame<GoldfingerInfoFrame>((int)GameFrameID.GoldfingerInfoFrame);
            BuildFrame<UseCountFrame>((int)GameFrameID.UseCountFrame);
            BuildFrame<CrusadeWarriorReturnFrame>((int)GameFrameID.CrusadeWarriorReturnFrame);

            BuildFrame<LogicFrame.TipFrame>((int)GameFrameID.TipFrame);
            BuildFrame<TalkFrame>((int)GameFrameID.TalkFrame);
            BuildFrame<ActivityFrame>((int)GameFrameID.ActivityFrame);
            BuildFrame<SignRewardFrame>((int)GameFrameID.SignRewardFrame);
            
            BuildFrame<AllianceBattleOverViewFrame>((int) GameFrameID.AllianceBattleOverViewFrame);
            BuildFrame<AllianceChoosePlayerToBattleFrame>((int) GameFrameID.AllianceChoosePlayerToBattleFrame);

            BuildFrame<AllianceBattleReportFrame>((int) GameFrameID.AllianceBattleReportFrame);
            BuildFrame<AllianceBattleReportDetailFrame>((int) GameFrameID.AllianceBattleReportDetailFrame);

            BuildFrame<AllianceBattleMapFrame>((int) GameFrameID.AllianceBattleMapFrame);

            BuildFrame<AllianceAdventurePersonRankFrame>((int) GameFrameID.AllianceAdventurePersonRankFrame);
            BuildFrame<AllianceAdventureMemberRankFrame>((int) GameFrameID.AllianceAdventureMemberRankFrame);
            BuildFrame<AllianceInstanceRewardFrame>((int) GameFrameID.AllianceInstanceRewardFrame);
            // The class name ends in ApplyListFrame, but the id is
            // AllianceInstanceRewardApplyFrame. The destroy list must use the id's spelling.
            BuildFrame<AllianceInstanceRewardApplyListFrame>((int) GameFrameID.AllianceInstanceRewardApplyFrame);

            BuildFrame<AllianceAdvAllocMemberListFrame>((int) GameFrameID.AllianceAdvAllocMemberListFrame);

            BuildFrame<AllianceAdventureFrame>((int) GameFrameID.AllianceAdventureFrame);
            BuildFrame<AllianceAdvLevelInfoFrame>((int) GameFrameID.AllianceAdvLevelInfoFrame);
            BuildFrame<AllianceAdventureAllocLogFrame>((int) GameFrameID.AllianceAdventureAllocLogFrame);
            // ArtifactSingleList is an id with no Frame suffix. It is built and destroyed under
            // that exact enum member.
            BuildFrame<ArtifactSingleList>((int)GameFrameID.ArtifactSingleList);


            BuildFrame<RuneFrame>((int)GameFrameID.RuneFrame);
            BuildFrame<RuneInfomationFrame>((int)GameFrameID.RuneInformationFrame);
            BuildFrame<RuneChooseFrame>((int)GameFrameID.RuneChooseFrame);
            BuildFrame<RuneActiveFrame>((int)GameFrameID.RuneActiveFrame);

            BuildFrame<HeroBreakOutFrame>((int)GameFrameID.HeroBreakOutFrame);

            BuildFrame<FightHeroPrepareFrame>((int)GameFrameID.FightHeroPrepare);    //英雄准备
            BuildFrame<AdventureAutoPopRewardFrame>((int)GameFrameID.AdventureAutoPopReward);
            BuildFrame<MasterDetailFrame>((int)GameFrameID.MasterDetailFrame);
            BuildFrame<CircleActivityFrame>((int)GameFrameID.CircleActivityFrame);
            // FadingFrame is built with the other global frames, and DestroyGlobalUI also names
            // it.
            BuildFrame<FadingFrame>((int)GameFrameID.FadingFrame);
            BuildFrame<CommonBtnListFrame>((int) GameFrameID.CommonBtnListFrame);
            BuildFrame<CityDefenseFrame>((int)GameFrameID.CityDefenseFrame);
            BuildFrame<DispatchTroopsFrame>((int)GameFrameID.DispatchTroopsFrame);
            BuildFrame<ResourceRobFrame>((int)GameFrameID.ResourceRobFrame);

            BuildFrame<AdventurechapterRewardFrame>((int)GameFrameID.AdventurechapterRewardFrame);
            BuildFrame<AdventureMapFrame>((int)GameFrameID.AdventureMapFrame);
            BuildFrame<ChickenRunMapFrame>((int)GameFrameID.ChickenRunMapFrame);
            BuildFrame<ChickRunInviteFriendFrame>((int)GameFrameID.ChickRunInviteFriendFrame);
            BuildFrame<ChickenInfoFrame>((int)GameFrameID.ChickenInfoFrame);
            BuildFrame<AllianceReportFrame>((int)GameFrameID.AllianceReportFrame);
            BuildFrame<ChickenLootEventFrame>((int)GameFrameID.ChickenLootEventFrame);
            BuildFrame<ChickenLootChooseFrame>((int)GameFrameID.ChickenLootChooseFrame);
            BuildFrame<CageInfoFrame>((int)GameFrameID.CageInfoFrame);

            BuildFrame<RussiaShareFrame>((int) GameFrameID.RussiaShareFrame);
            BuildFrame<RussiaShareInfoFrame>((int) GameFrameID.RussiaShareInfoFrame);
            BuildFrame<LanguageSelectionFrame>((int)GameFrameID.LanguageSelectionFrame);

            BuildFrame<AbyssFrame>((int)GameFrameID.AbyssFrame);
            BuildFrame<MulServerPvpFrame>((int)GameFrameID.MulServerPvpFrame);
            BuildFrame<MulServerPvpDetailFrame>((int)GameFrameID.MulServerPvpDetailFrame);

            BuildFrame<SpecialBuildingMenuFrame>((int)GameFrameID.SpecialBuildingMenuFrame);
            BuildFrame<RandomEventFrame>((int)GameFrameID.RandomEventFrame);
            BuildFrame<CrossArenaHerosFrame>((int)GameFrameID.CrossArenaHerosFrame);
            BuildFrame<RankListFrame>((int)GameFrameID.RankListFrame);

            // 跨区服服务器选择
            BuildFrame<GlobalServerSelectFrame>((int)GameFrameID.GlobalServerSelectFrame);
            // FightRoundFrame is built right after the cross-server selection frame. Each is a
            // separate id with no dependency between them here.
            BuildFrame<FightRoundFrame>((int)GameFrameID.FightRoundFrame);    

            BuildFrame<GoToEvaluateGUIFrame>((int)GameFrameID.GoToEvaluateGUIFrame);      //去评价
            BuildFrame<ServerPartyFrame>((int)GameFrameID.ServerPartyFrame);

            // 积分商店
            BuildFrame<IntegralShopUIFrame>((int)GameFrameID.IntegralShopUIFrame);
            BuildFrame<IntegralInfoUIFrame>((int)GameFrameID.IntegralInfoUIFrame);
            // NetWaitProgressGUIFrame is a different id from the NetWaitFrame built earlier, so
            // both frames can be registered at once.
            BuildFrame<NetWaitProgressGUIFrame>((int)GameFrameID.NetWaitProgressGUIFrame);
            
            BuildFrame<EmailBindingFrame>((int) GameFrameID.EmailBindingFrame); //邮箱绑定
            // This is the last global build. The corresponding destroy entries also sit at the end
            // of DestroyGlobalUI.
            BuildFrame<AccountRetrievePasswordFrame>((int) GameFrameID.AccountRetrievePasswordFrame); //账户邮箱找回

        }

        /// <summary>
        /// Builds frames kept in a separate group from BuildGlobalUI. Most of them are released by
        /// DestroyGlobalUI rather than DestroyBundleGUI; of this group, only BundleDownloadFrame is
        /// destroyed by DestroyBundleGUI.
        /// </summary>
        public static void BuildBundleGUI()
        {
            // BundleDownloadFrame is the only id that DestroyBundleGUI releases.
            BuildFrame<BundleDownloadFrame>((int)GameFrameID.BundleDownloadFrame);
            BuildFrame<VersionUpdateFrame>((int)GameFrameID.VersionUpdateFrame);
            // MessageBoxFrame is built here but destroyed as the first entry of DestroyGlobalUI.
            // Calling DestroyGlobalUI therefore also removes this bundle frame.
            BuildFrame<MessageBoxFrame>((int)GameFrameID.MessageBoxFrame);
            BuildFrame<CommonDialogFrame>((int)GameFrameID.CommonDialogFrame);
            // NetErrorDialogFrame is the one frame in this group that neither DestroyGlobalUI nor
            // DestroyBundleGUI names.
            BuildFrame<NetErrorDialogFrame>((int)GameFrameID.NetErrorDialogFrame);
            // ServerNoticeFrame, like VersionUpdateFrame and CommonDialogFrame, is released by
            // DestroyGlobalUI.
            BuildFrame<ServerNoticeFrame>((int)GameFrameID.ServerNoticeFrame);
        }

        /// <summary>
        /// Empty body, so calling it builds nothing.
        /// </summary>
        public static void BuildBuildingUI()
        {
        }

        /// <summary>
        /// Releases frames by id through DestroyFrame, so an id with no registered frame is skipped
        /// silently. The list includes bundle frames and some ids the build methods in this class
        /// do not create. It leaves out some ids they do create, such as LevelLoadScreen and
        /// CityMainUIFrame.
        /// </summary>
        public static void DestroyGlobalUI()
        {
            // Destroying MessageBoxFrame first means no message box registered under that id stays
            // available for the rest of this teardown.
            DestroyFrame((int)GameFrameID.MessageBoxFrame);
            DestroyFrame((int)GameFrameID.QuickLoginFrame);
            DestroyFrame((int)GameFrameID.MainUIFrame);
            DestroyFrame((int)GameFrameID.BuildingMenuCreateFrame);
            DestroyFrame((int)GameFrameID.BuildingMenuSelectFrame);
            DestroyFrame((int)GameFrameID.BuildingListFrame);
            DestroyFrame((int)GameFrameID.SoldierRecruitmentFrame);
            DestroyFrame((int)GameFrameID.SoldierInformationFrame);
            DestroyFrame((int)GameFrameID.SoldierUpgradeFrame);
            DestroyFrame((int)GameFrameID.SoldierUpgradeInformationFrame);
            // HeroScienceInformationFrame is not built by any method in this class. If the manager
            // has no frame for it, DestroyFrame's null check turns this into a no-op.
            DestroyFrame((int)GameFrameID.HeroScienceInformationFrame);
            DestroyFrame((int)GameFrameID.HeroEvolveConformFrame);
            DestroyFrame((int)GameFrameID.HeroScienceUpgradeFrame);
            // ArmyInformationFrame has no build call in this class either. It relies on the same
            // null check when no frame is registered.
            DestroyFrame((int)GameFrameID.ArmyInformationFrame);
            DestroyFrame((int)GameFrameID.MailUIFrame);
            DestroyFrame((int)GameFrameID.SysMailContentFrame);
            DestroyFrame((int)GameFrameID.PlayerMailContentFrame);
            DestroyFrame((int)GameFrameID.MailComposeFrame);
            DestroyFrame((int)GameFrameID.SocialDialogFrame);
            DestroyFrame((int)GameFrameID.BuildingUpgradeInfoFrame);
            DestroyFrame((int)GameFrameID.BuildingSellInfoFrame);
            DestroyFrame((int)GameFrameID.FriendsFrame);
            DestroyFrame((int)GameFrameID.HarvestMenuFrame);
            DestroyFrame((int)GameFrameID.AccountLoginFrame);
            DestroyFrame((int) GameFrameID.AccountRegisterFrame);
            DestroyFrame((int)GameFrameID.AccountChangePasswordFrame);
            DestroyFrame((int)GameFrameID.BattleFrame);
            DestroyFrame((int)GameFrameID.ServerSelectFrame);
            DestroyFrame((int)GameFrameID.BistroFrame);
            DestroyFrame((int)GameFrameID.HeroInformationFrame);
            DestroyFrame((int)GameFrameID.HeroListFrame);
            DestroyFrame((int)GameFrameID.HeroInheritFrame);
            DestroyFrame((int)GameFrameID.HeroToBattleFrame);
            DestroyFrame((int)GameFrameID.HeroChooseFrame);
            DestroyFrame((int)GameFrameID.SkillLevelUpFrame);
            // HeroCombinFrame follows the same pattern: it is named for destruction but not built
            // here, so it only has an effect if something else registered it.
            DestroyFrame((int)GameFrameID.HeroCombinFrame);
            DestroyFrame((int)GameFrameID.EquipInformationFrame);
            DestroyFrame((int)GameFrameID.HeroAltarFrame);
            DestroyFrame((int)GameFrameID.HeroAltarChooseFrame);
            DestroyFrame((int)GameFrameID.DescriptionDialogFrame);
            DestroyFrame((int)GameFrameID.EquipFragmentFrame);
            DestroyFrame((int)GameFrameID.EquipStrengthenFrame);
            DestroyFrame((int)GameFrameID.BagFrame);
            DestroyFrame((int)GameFrameID.ItemConfirmFrame);
            DestroyFrame((int)GameFrameID.EquipDecomposeFrame);
            DestroyFrame((int)GameFrameID.GemSynthesisFrame);
            DestroyFrame((int)GameFrameID.GemInlayFrame);
            DestroyFrame((int)GameFrameID.VisitUserMainGUIFrame);
            DestroyFrame((int)GameFrameID.HelpSpeedUpFrame);
            DestroyFrame((int)GameFrameID.PlayerInteractionFrame);
            DestroyFrame((int)GameFrameID.FindUserFrame);
            DestroyFrame((int)GameFrameID.ExtendFriendFrame);
            DestroyFrame((int)GameFrameID.FightHeroFrame);
            DestroyFrame((int)GameFrameID.BattleListFrame);
            DestroyFrame((int)GameFrameID.TaskListFrame);
            DestroyFrame((int)GameFrameID.ArtifactFrame);
            DestroyFrame((int)GameFrameID.ArtifactInfoFrame);
            DestroyFrame((int)GameFrameID.ArtifactEnhanceFrame);
            DestroyFrame((int)GameFrameID.ArtifactEnhanceSelectionFrame);

            DestroyFrame((int)GameFrameID.AdventureLevelInfoFrame);
            DestroyFrame((int)GameFrameID.BattleReportFrame);
            DestroyFrame((int)GameFrameID.AdventureRewardFrame);
            DestroyFrame((int)GameFrameID.ReceiveRewardFrame);
            DestroyFrame((int)GameFrameID.AdventureSweepResultFrame);
            DestroyFrame((int)GameFrameID.DecoBuildingInfoFrame);
            DestroyFrame((int)GameFrameID.ScenarioFrame);
            DestroyFrame((int)GameFrameID.EventAdventureFrame);
            DestroyFrame((int)GameFrameID.EventAdventureLevelInfoFrame);
            DestroyFrame((int)GameFrameID.EliteAdventureLevelInfoFrame);

            DestroyFrame((int)GameFrameID.ArtifactWearFrame);

            DestroyFrame((int)GameFrameID.AllianceMainFrame);
            DestroyFrame((int)GameFrameID.AllianceListFrame);
            DestroyFrame((int)GameFrameID.AllianceIconChooseFrame);
            DestroyFrame((int)GameFrameID.AllianceInformationFrame);
            DestroyFrame((int)GameFrameID.AllianceMemberInfoFrame);
            DestroyFrame((int)GameFrameID.AllianceCreateFrame);
            DestroyFrame((int)GameFrameID.AllianceApplyListFrame);
            DestroyFrame((int)GameFrameID.AllianceDonateFrame);
            DestroyFrame((int)GameFrameID.AllianceHostDashBoardFrame);

            DestroyFrame((int)GameFrameID.CastleFrame);
            DestroyFrame((int)GameFrameID.ShopFrame);
            DestroyFrame((int)GameFrameID.TaskCompleteFrame);
            // CommonDialogFrame comes from BuildBundleGUI but is released here, inside the global
            // teardown.
            DestroyFrame((int)GameFrameID.CommonDialogFrame);
            // CommonBtnListFrame is built near the end of BuildGlobalUI but released here, which
            // shows the destroy order does not mirror the build order.
            DestroyFrame((int)GameFrameID.CommonBtnListFrame);
            DestroyFrame((int)GameFrameID.BattleResultFrame);
            DestroyFrame((int)GameFrameID.ExpandTerrainFrame);
            DestroyFrame((int)GameFrameID.ChangeHeadFrame);
            DestroyFrame((int)GameFrameID.NetWaitFrame);
            DestroyFrame((int)GameFrameID.RecruitHeroFrame);
            DestroyFrame((int)GameFrameID.RecruitSoulFrame);
            DestroyFrame((int)GameFrameID.EnemyWarriorTipsFrame);
            DestroyFrame((int)GameFrameID.EquipFrame);
            DestroyFrame((int)GameFrameID.GemFrame);
            DestroyFrame((int)GameFrameID.EquipChooseFrame);      //装备选择界面
            DestroyFrame((int)GameFrameID.EquipSelectFrame);
            DestroyFrame((int)GameFrameID.EquipDecompose2Frame);
            DestroyFrame((int)GameFrameID.GemChooseFrame);
            DestroyFrame((int)GameFrameID.GemDecomposeFrame);
            DestroyFrame((int)GameFrameID.AbyssChapterFrame);
            DestroyFrame((int)GameFrameID.AbyssLevelFrame);
            DestroyFrame((int)GameFrameID.AbyssChestFrame);
            
            DestroyFrame((int)GameFrameID.GemManFrame);
            DestroyFrame((int)GameFrameID.GemSelectFrame);
            DestroyFrame((int)GameFrameID.BistroLotteryFrame);
            DestroyFrame((int)GameFrameID.RecuritPreviewFrame);

            DestroyFrame((int)GameFrameID.PlayerInfoFrame);
            DestroyFrame((int)GameFrameID.SettingFrame);
            DestroyFrame((int)GameFrameID.HeroAttrDetailFrame);
            DestroyFrame((int)GameFrameID.ExpandTerrainWinFrame);
            DestroyFrame((int)GameFrameID.LootListFrame);
            DestroyFrame((int)GameFrameID.LootFrame);
            DestroyFrame((int) GameFrameID.ArtifactFragmentInfoFrame);
            DestroyFrame((int)GameFrameID.ShopCountFrame);
            DestroyFrame((int)GameFrameID.PlayerUpgradeFrame);
            // ItemInteractionFrame is the id for the ItemInteractionUIFrame class built earlier.
            // The destroy side only ever sees ids, not classes.
            DestroyFrame((int)GameFrameID.ItemInteractionFrame);
            DestroyFrame((int)GameFrameID.EquipUpgradeFrame);
            DestroyFrame((int)GameFrameID.EquipInlayFrame);

            DestroyFrame((int)GameFrameID.InfoFrame);
            DestroyFrame((int)GameFrameID.HeroSoulListFrame);

            DestroyFrame((int)GameFrameID.MysteryShopFrame);
            DestroyFrame((int)GameFrameID.ArenaShopFrame);
            DestroyFrame((int)GameFrameID.AccountLoginedListFrame);
            DestroyFrame((int)GameFrameID.CreateNameFrame);
            DestroyFrame((int)GameFrameID.FormationFrame);
            DestroyFrame((int)GameFrameID.FormationSetNameFrame);
            DestroyFrame((int)GameFrameID.BuyDiamondFrame);
            DestroyFrame((int)GameFrameID.VipInfoFrame);
            DestroyFrame((int)GameFrameID.ArtifactSynthesisFrame);
            DestroyFrame((int)GameFrameID.FirstBuyDiamondFrame);

            DestroyFrame((int)GameFrameID.ArtifactAdventureListFrame);
            DestroyFrame((int)GameFrameID.CrusadeFrame);
            DestroyFrame((int)GameFrameID.CrusadeChallengeFrame);
            DestroyFrame((int)GameFrameID.CrusadeConfirmFrame);
            DestroyFrame((int)GameFrameID.CrusadeRewardFrame);
            DestroyFrame((int)GameFrameID.CrusadeResultFrame);
            DestroyFrame((int)GameFrameID.CrusadeSuggestFriendFrame);
            DestroyFrame((int)GameFrameID.ActivityRewardFrame);
            DestroyFrame((int)GameFrameID.NewFeatureFrame);
            // VersionUpdateFrame is another bundle frame released by the global teardown instead
            // of DestroyBundleGUI.
            DestroyFrame((int)GameFrameID.VersionUpdateFrame);
            // ServerNoticeFrame is likewise built by BuildBundleGUI and released here.
            DestroyFrame((int)GameFrameID.ServerNoticeFrame);
            DestroyFrame((int)GameFrameID.ScrollShowInfoFrame);
            DestroyFrame((int)GameFrameID.ChargeRewardFrame);
            DestroyFrame((int)GameFrameID.ActivationCodeFrame);
            DestroyFrame((int) GameFrameID.MonthCardFrame);
            DestroyFrame((int)GameFrameID.FundFrame);
            DestroyFrame((int)GameFrameID.FindFriendFrame);
            DestroyFrame((int)GameFrameID.RequestListFrame);
            DestroyFrame((int)GameFrameID.ArtifactMaterialFrame);
            DestroyFrame((int)GameFrameID.GemInlayConfirmFrame);
            DestroyFrame((int)GameFrameID.GemAcquireStatckFrame);
            DestroyFrame((int)GameFrameID.EquipUpgradeFrame);
            DestroyFrame((int)GameFrameID.EliteInstanceInfoFrame);
            DestroyFrame((int)GameFrameID.EventAdventureDifficultyFrame);
            DestroyFrame((int)GameFrameID.ArtifactMaterialInfoFrame);
            DestroyFrame((int)GameFrameID.SpeakerTestFrame);
            DestroyFrame((int)GameFrameID.GoldfingerInfoFrame);
            DestroyFrame((int)GameFrameID.UseCountFrame);
            DestroyFrame((int)GameFrameID.TipFrame);
            DestroyFrame((int)GameFrameID.CrusadeWarriorReturnFrame);
            DestroyFrame((int)GameFrameID.TalkFrame);
            DestroyFrame((int)GameFrameID.ActivityFrame);
            DestroyFrame((int)GameFrameID.SignRewardFrame);
            DestroyFrame((int)GameFrameID.AllianceBattleOverViewFrame);
            DestroyFrame((int)GameFrameID.AllianceChoosePlayerToBattleFrame);
            DestroyFrame((int) GameFrameID.AllianceBattleReportFrame);
            DestroyFrame((int) GameFrameID.AllianceBattleReportDetailFrame);


            DestroyFrame((int) GameFrameID.AllianceBattleMapFrame);
            
            
            DestroyFrame((int) GameFrameID.AllianceAdventurePersonRankFrame);
            DestroyFrame((int) GameFrameID.AllianceAdventureMemberRankFrame);
            DestroyFrame((int) GameFrameID.AllianceInstanceRewardFrame);
            DestroyFrame((int) GameFrameID.AllianceInstanceRewardApplyFrame);

            DestroyFrame((int)GameFrameID.AllianceAdvAllocMemberListFrame);
            DestroyFrame((int)GameFrameID.AllianceAdventureFrame);
            DestroyFrame((int)GameFrameID.AllianceAdvLevelInfoFrame);
            // ArtifactSingleList is released by its id with no Frame suffix, the same enum member
            // BuildGlobalUI used.
            DestroyFrame((int)GameFrameID.ArtifactSingleList);
            DestroyFrame((int)GameFrameID.RuneFrame);
            DestroyFrame((int)GameFrameID.RuneInformationFrame);
            DestroyFrame((int)GameFrameID.RuneChooseFrame);
            DestroyFrame((int)GameFrameID.RuneActiveFrame);

            DestroyFrame((int)GameFrameID.HeroBreakOutFrame);

            DestroyFrame((int)GameFrameID.FightHeroPrepare);    //英雄准备
            DestroyFrame((int)GameFrameID.AdventureAutoPopReward);
            DestroyFrame((int)GameFrameID.MasterDetailFrame);
            DestroyFrame((int)GameFrameID.CircleActivityFrame);
            // FadingFrame is released in the middle of this list. Nothing in this method waits for
            // one release before starting the next.
            DestroyFrame((int)GameFrameID.FadingFrame);
            DestroyFrame((int)GameFrameID.CityDefenseFrame);
            DestroyFrame((int)GameFrameID.DispatchTroopsFrame);
            DestroyFrame((int)GameFrameID.ResourceRobFrame);
            DestroyFrame((int)GameFrameID.ChickenRunStartFrame);
            DestroyFrame((int)GameFrameID.AdventurechapterRewardFrame);
            DestroyFrame((int)GameFrameID.AdventureMapFrame);
            DestroyFrame((int)GameFrameID.ChickenInfoFrame);
            DestroyFrame((int)GameFrameID.ChickenRunMapFrame);
            DestroyFrame((int)GameFrameID.ChickRunInviteFriendFrame);
            DestroyFrame((int)GameFrameID.AllianceReportFrame);
            DestroyFrame((int)GameFrameID.ChickenLootEventFrame);
            DestroyFrame((int)GameFrameID.ChickenLootChooseFrame);
            DestroyFrame((int)GameFrameID.CageInfoFrame);
            DestroyFrame((int)GameFrameID.RussiaShareFrame);
            DestroyFrame((int)GameFrameID.RussiaShareInfoFrame);
            DestroyFrame((int)GameFrameID.LanguageSelectionFrame);
            DestroyFrame((int)GameFrameID.AbyssFrame);
            DestroyFrame((int)GameFrameID.MulServerPvpFrame);
            DestroyFrame((int)GameFrameID.MulServerPvpDetailFrame);
            
            DestroyFrame((int)GameFrameID.SpecialBuildingMenuFrame);     //特殊建筑菜单界面
            DestroyFrame((int)GameFrameID.RandomEventFrame);
            DestroyFrame((int)GameFrameID.CrossArenaHerosFrame);
            DestroyFrame((int)GameFrameID.RankListFrame);

            //跨区服网络
            DestroyFrame((int)GameFrameID.GlobalServerSelectFrame);
            DestroyFrame((int)GameFrameID.GlobalServerSelectFrame);

            // FightRoundFrame is released after the cross-server selection ids, matching the order
            // they were built in.
            DestroyFrame((int)GameFrameID.FightRoundFrame);    //战斗回合数显示
            DestroyFrame((int)GameFrameID.GoToEvaluateGUIFrame);
            DestroyFrame((int)GameFrameID.ServerPartyFrame);

            //积分商店
            DestroyFrame((int)GameFrameID.IntegralInfoUIFrame);
            // Inside the points-shop pair, the info frame is released before the shop frame. That
            // is the reverse of their build order, which is the only pair in this method released
            // that way.
            DestroyFrame((int)GameFrameID.IntegralShopUIFrame);
            DestroyFrame((int)GameFrameID.NetWaitProgressGUIFrame);
            DestroyFrame((int) GameFrameID.EmailBindingFrame); //邮箱绑定
            DestroyFrame((int) GameFrameID.AccountRetrievePasswordFrame); //账户邮箱找回
            // Ends the global teardown by releasing the download frame. One call to
            // DestroyGlobalUI therefore removes every bundle frame except NetErrorDialogFrame.
            DestroyBundleGUI();
        }

        /// <summary>
        /// Can also be called on its own to drop only the download frame while leaving the other
        /// bundle frames registered.
        /// </summary>
        public static void DestroyBundleGUI()
        {
            // Uses the same null-checked DestroyFrame path, so calling it again after the frame is
            // gone does nothing further in this class.
            DestroyFrame((int)GameFrameID.BundleDownloadFrame);
        }

        /// <summary>
        /// Empty body, matching BuildBuildingUI. Calling it releases nothing.
        /// </summary>
        public static void DestroyBuildingUI()
        {
        }
    }
}
