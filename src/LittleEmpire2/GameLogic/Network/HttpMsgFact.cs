/*
 * Builds the table that maps each server action code to the client method that handles the HTTP
 * reply for that action. Build takes an HttpMsgMgr and calls FactCenter once per action.
 * FactCenter registers the pair with the manager and also stores it in the shared static
 * HandlerMap. The same action-to-handler pairs therefore end up in two places: the manager passed
 * in, and a process-wide dictionary that any code can read after Build has run. Build has to run
 * before replies for these actions arrive, or the manager has no handler for them.
 */
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using rpc;
using System;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.NetWork
{
    /// <summary>
    /// Has only static members and no instance state, so the class acts as a one-shot registration
    /// routine plus a global lookup table.
    /// </summary>
    class HttpMsgFact
    {
        /// <summary>
        /// Static and public, so it is one table for the whole process, no matter how many managers
        /// Build is called with. It starts empty and is filled only by FactCenter. If Build runs a
        /// second time, entries are overwritten with the same delegates rather than duplicated.
        /// Code that reads it before Build has run finds nothing.
        /// </summary>
        public static Dictionary<PBBaseMessage.Action, HttpMsgMgr.MsgHandler> HandlerMap = new Dictionary<PBBaseMessage.Action, HttpMsgMgr.MsgHandler>();

        /// <summary>
        /// Registers every supported action with mgr, one FactCenter call per action. The order of
        /// the calls does not change dispatch, because lookups go by action key. Order matters only
        /// if a registration throws: Build then stops, and every action listed after that point
        /// stays unregistered. To support a new reply type, add one FactCenter line anywhere in
        /// this method. The handler's method signature must match HttpMsgMgr.MsgHandler, or the
        /// method-group conversion fails to compile.
        /// </summary>
        public static void Build(HttpMsgMgr mgr)
        {
            // Account and session replies are split across handlers. Login, version check,
            // registration, server list, password and naming go to Http_Login_Handle. Sync is the
            // one entry here that goes to HttpGeneralHandler.
            FactCenter(PBBaseMessage.Action.Login, Http_Login_Handle.HandleLoginResponse, mgr);
            FactCenter(PBBaseMessage.Action.CheckVersion, Http_Login_Handle.HandlePBCheckVersionMessage, mgr);
            FactCenter(PBBaseMessage.Action.Register, Http_Login_Handle.HandleCompleteRegisterResponse, mgr);
            FactCenter(PBBaseMessage.Action.Sync, HttpGeneralHandler.HandleSyncRequest, mgr);
            // Building replies from here through SpeedUpBuilding all go to Http_Building_Handler.
            // Each construction, harvest and upgrade stage has its own action, so each needs its
            // own line.
            FactCenter(PBBaseMessage.Action.CreateBuilding, Http_Building_Handler.HandleCreateBuildResponse, mgr);
            FactCenter(PBBaseMessage.Action.MoveBuilding, Http_Building_Handler.HandleBuildingTransformChangeResponse, mgr);
            FactCenter(PBBaseMessage.Action.BuildingSell, Http_Building_Handler.HandleSellBuildResponse, mgr);
            FactCenter(PBBaseMessage.Action.BuildingHarvest, Http_Building_Handler.HandleBuildHarvestResponse, mgr);
            FactCenter(PBBaseMessage.Action.BuildingHarvestConstruct, Http_Building_Handler.HandleBuildConstructHarvestResponse, mgr);
            FactCenter(PBBaseMessage.Action.BuildingHarvestUpgrade, Http_Building_Handler.HandleBuildUpgradeHarvestResponse, mgr);
            FactCenter(PBBaseMessage.Action.BuildingUpgrade, Http_Building_Handler.HandleUpgradeBuildResponse, mgr);
            FactCenter(PBBaseMessage.Action.BuildingProduce, Http_Building_Handler.HandleBuildProduceResponse, mgr);
            FactCenter(PBBaseMessage.Action.SpeedUpBuilding, Http_Building_Handler.HandleBuildSpeedUpResponse, mgr);
            // Task and daily-task reward replies are also routed to Http_Building_Handler, not to
            // a task-specific handler.
            FactCenter(PBBaseMessage.Action.GetTaskReward, Http_Building_Handler.HandleCompleteTaskResponse, mgr);
            FactCenter(PBBaseMessage.Action.GetDailyTaskReward, Http_Building_Handler.HandleCompleteDailyTaskResponse, mgr);
            FactCenter(PBBaseMessage.Action.GetServerList, Http_Login_Handle.HandleGetServerListRequest, mgr);
            FactCenter(PBBaseMessage.Action.ChangePassword, Http_Login_Handle.HandleChangePasswordRequest, mgr);

            FactCenter(PBBaseMessage.Action.SetName, Http_Login_Handle.HandleSetNameRequest, mgr);
            // Renaming with mojo is its own action, distinct from SetName, and needs its own
            // line.
            FactCenter(PBBaseMessage.Action.SetNameUseMojo, Http_Login_Handle.HandleSetNameUseMojoRequest, mgr);

            // Hero choice, account recovery and the iOS note registration are handled by
            // Http_Login_Handle, alongside the other account-level actions.
            FactCenter(PBBaseMessage.Action.ACT_CHOOSEHERO, Http_Login_Handle.HandleChooseHeroRequest, mgr);
            FactCenter(PBBaseMessage.Action.recoverAccount, Http_Login_Handle.HandleRecoverAccountRequest, mgr);
            FactCenter(PBBaseMessage.Action.RegisterIOSNote, Http_Login_Handle.HandleRegisterIOSNoteRequest, mgr);

            // hero
            FactCenter(PBBaseMessage.Action.RecruitHero, Http_HeroManagemnet_Handle.HandleHeroRecuritResponse, mgr);
            // Every hero action in this block, including the army visit views, goes to
            // Http_HeroManagemnet_Handle. The class name is spelled that way in the code and must
            // be referenced exactly like this.
            FactCenter(PBBaseMessage.Action.PromoteHero, Http_HeroManagemnet_Handle.HandleHeroPromoteResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_HERO_SACRIFICE, Http_HeroManagemnet_Handle.HandleHeroSacrificeResponse, mgr);
            FactCenter(PBBaseMessage.Action.HeroReset, Http_HeroManagemnet_Handle.HandleHeroResetResponse, mgr);
            FactCenter(PBBaseMessage.Action.EvolveHero, Http_HeroManagemnet_Handle.HandleHeroEvolveResponse, mgr);
            FactCenter(PBBaseMessage.Action.HeroCanFight, Http_HeroManagemnet_Handle.HandlePBHeroCanFightMessage, mgr);
            FactCenter(PBBaseMessage.Action.ConvertSoulToHero, Http_HeroManagemnet_Handle.HandlePBConvertSoulToHeroMessage, mgr);
            FactCenter(PBBaseMessage.Action.EquipHero, Http_HeroManagemnet_Handle.HandlePBEquipHeroMessage, mgr);
            FactCenter(PBBaseMessage.Action.UnEquipHero, Http_HeroManagemnet_Handle.HandlePBUnEquipHeroMessage, mgr);
            FactCenter(PBBaseMessage.Action.VisitArmyLayout, Http_HeroManagemnet_Handle.HandleVisitArmyLayeroutResponse, mgr);
            FactCenter(PBBaseMessage.Action.VisitArmyDetail, Http_HeroManagemnet_Handle.HandleVisitArmyDetailResponse, mgr);
            FactCenter(PBBaseMessage.Action.EnhanceHeroSkill, Http_HeroManagemnet_Handle.HandlePBEnhanceHeroSkillMessage, mgr);
            // MysterySummon is handled by the hero handler. The shop variant,
            // ActivityRecuite, is registered separately further down.
            FactCenter(PBBaseMessage.Action.MysterySummon, Http_HeroManagemnet_Handle.HandleMysteryRecuritResponse, mgr);
            FactCenter(PBBaseMessage.Action.EnhanceHeroAllEquip, Http_HeroManagemnet_Handle.HandlePBEnhanceHeroAllEquipMessage, mgr);

            // item
            FactCenter(PBBaseMessage.Action.ACT_RESORT_BAG, HttpItemHandle.HandleBagResortResponse, mgr);
            // Bag item replies go to HttpItemHandle.
            FactCenter(PBBaseMessage.Action.itemSell, HttpItemHandle.HandleSellBagItemResponse, mgr);
            FactCenter(PBBaseMessage.Action.itemBuy, HttpItemHandle.HandleBuyItemResponse, mgr);
            FactCenter(PBBaseMessage.Action.itemUse, HttpItemHandle.HandlePBItemUseMessage, mgr);

            // useGoldenFinger is also routed to HttpItemHandle, even though it sits apart from the
            // bag actions.
            FactCenter(PBBaseMessage.Action.useGoldenFinger, HttpItemHandle.HandleGoldFingerResponse, mgr);

            //item composite

            FactCenter(PBBaseMessage.Action.equipEnhance, HttpItemHandle.HandleEquipEnhanceResponse, mgr);
            // Equipment enhance, decompose, fragment synthesis and upgrade replies all go to
            // HttpItemHandle, like the bag actions above them.
            FactCenter(PBBaseMessage.Action.equipDecompose, HttpItemHandle.HandleEquipDecomposeResponse, mgr);
            FactCenter(PBBaseMessage.Action.synthesisEquip, HttpItemHandle.HandleEquipFragmentSynthesisResponse, mgr);
            FactCenter(PBBaseMessage.Action.equipUpgrade, HttpItemHandle.HandleEquipUpgradeMessageResponse, mgr);

            // Artifact enhancement has its own handler class. Artifact synthesis, further down, is
            // routed to HttpLootlistHandler instead.
            FactCenter(PBBaseMessage.Action.ArtifactEnhance, HttpArtifactHandler.HandleArtifactEnhanceResponse, mgr);

            // These three instance actions go to HttpInstanceMsgHandler, even though they sit
            // among the item entries. The fights for instances are registered later, with
            // HttpBattleHandle.
            FactCenter(PBBaseMessage.Action.StarChestOpen, HttpInstanceMsgHandler.HandleStarChestOpenRequest, mgr);
            FactCenter(PBBaseMessage.Action.InstanceReset, HttpInstanceMsgHandler.HandleChallengeResetRequest, mgr);
            FactCenter(PBBaseMessage.Action.InstanceSweep, HttpInstanceMsgHandler.HandleSweepRequest, mgr);

            // All five gem actions (synthesis, inlay, un-inlay, fragment synthesis and decompose)
            // are handled by HttpItemHandle.
            FactCenter(PBBaseMessage.Action.gemSynthesis, HttpItemHandle.HandleGemSynthesisResponse, mgr);
            FactCenter(PBBaseMessage.Action.gemInlay, HttpItemHandle.HandleGemInlayResponse, mgr);
            FactCenter(PBBaseMessage.Action.gemUnInlay, HttpItemHandle.HandleGemUnInlayResponse, mgr);
            FactCenter(PBBaseMessage.Action.gemFragmentSynthesis, HttpItemHandle.HandleGemFragmentSynthesisResponse, mgr);
            FactCenter(PBBaseMessage.Action.gemDecompose, HttpItemHandle.HandleGemDecomposeResponse, mgr);

            // friend
            FactCenter(PBBaseMessage.Action.GetRandomUser, HttpSocialHandle.HandleGetAroundPlayerListResponse, mgr);
            // Each friend action in this block goes to HttpSocialHandle. This includes
            // HelpBuildingSpeed, which lives here rather than in the building handler.
            FactCenter(PBBaseMessage.Action.InviteFriend, HttpSocialHandle.HandleAddFriendResponse, mgr);
            FactCenter(PBBaseMessage.Action.DeleteFriend, HttpSocialHandle.HandleDeleteFriendResponse, mgr);
            FactCenter(PBBaseMessage.Action.FriendAddBlack, HttpSocialHandle.HandleAddBlackListResponse, mgr);
            FactCenter(PBBaseMessage.Action.FriendRemBlack, HttpSocialHandle.HandleRemoveFromBlackListResponse, mgr);
            FactCenter(PBBaseMessage.Action.GetFriendGift, HttpSocialHandle.HandleGetFriendGiftListResponse, mgr);
            FactCenter(PBBaseMessage.Action.VisitUser, HttpSocialHandle.HandleVisitUserResponse, mgr);
            FactCenter(PBBaseMessage.Action.AgreeInvite, HttpSocialHandle.HandleAgreeInviteResponse, mgr);
            FactCenter(PBBaseMessage.Action.RejectInvite, HttpSocialHandle.HandleRejectInviteResponse, mgr);
            FactCenter(PBBaseMessage.Action.FriendOptGift, HttpSocialHandle.HandleOptFriendGiftResponse, mgr);
            FactCenter(PBBaseMessage.Action.HelpBuildingSpeed, HttpSocialHandle.HandleHelpSpeedUpResponse, mgr);
            FactCenter(PBBaseMessage.Action.FindUser, HttpSocialHandle.HandleFindUserResponse, mgr);
            FactCenter(PBBaseMessage.Action.EnlargeFriend, HttpSocialHandle.HandleExtendFriendResponse, mgr);

            // City enlargement goes to Http_Building_Handler. Its prepare and fight steps are
            // separate actions, registered further down with the same handler class.
            FactCenter(PBBaseMessage.Action.EnlargeCity, Http_Building_Handler.HandleExpandTerrainResponse, mgr);

            // pvp
            FactCenter(PBBaseMessage.Action.ACT_PVP_REGION_RANK, HttpPvpHandle.HandleGetPVPRegionRankResponse, mgr);
            // PVP ranking, opponent search and hero info go to HttpPvpHandle. ACT_SPECIAL_INFO
            // maps to the spy handler.
            FactCenter(PBBaseMessage.Action.GetPVPTopRank, HttpPvpHandle.HandleGetPVPTopRankResponse, mgr);
            FactCenter(PBBaseMessage.Action.FindPVPOpponent, HttpPvpHandle.HandleFindPVPOpponentResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SPECIAL_INFO, HttpPvpHandle.HandleSpyUserHeroResponse, mgr);

            // alliance
            FactCenter(PBBaseMessage.Action.AllianceCreate, HttpAllianceHandle.HandleAllianceCreateResponse, mgr);
            // Alliance membership, rank, role, resource, signature, mail and icon replies all go
            // to HttpAllianceHandle.
            FactCenter(PBBaseMessage.Action.AllianceSearchName, HttpAllianceHandle.HandleAllianceSearchNameResponse, mgr);
            FactCenter(PBBaseMessage.Action.AllianceGetRank, HttpAllianceHandle.HandleGetAllianceListByRankResponse, mgr);
            FactCenter(PBBaseMessage.Action.AllianceRefresh, HttpAllianceHandle.HandleGetAllianceListByRandomResponse, mgr);
            FactCenter(PBBaseMessage.Action.AllianceRequestJoin, HttpAllianceHandle.HandlePBAllianceRequestJoinMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceCancelRequestJoin, HttpAllianceHandle.HandlePBAllianceCancelRequestJoinMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceGetApplicants, HttpAllianceHandle.HandlePBAllianceGetApplicantsMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceDenyRequest, HttpAllianceHandle.HandlePBAllianceDenyRequestMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceAllowRequest, HttpAllianceHandle.HandlePBAllianceAllowRequestMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceDismiss, HttpAllianceHandle.HandlePBAllianceDismissMemberMessage, mgr);
            FactCenter(PBBaseMessage.Action.AlliancePromotion, HttpAllianceHandle.HandlePBAlliancePromotionMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceDemotion, HttpAllianceHandle.HandlePBAllianceDemotionMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceChangeAllianceChief, HttpAllianceHandle.HandlePBAllianceChangeAllianceChiefMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceContributeResource, HttpAllianceHandle.HandleAllianceContributeResourceMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceUpdateSignature, HttpAllianceHandle.HandlePBAllianceUpdateSignatureMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceGetMails, HttpAllianceHandle.HandlePBAllianceGetMailsMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceChangeIcon, HttpAllianceHandle.HandlePBAllianceChangeIconMessageMessage, mgr);
            // The alliance war entries, from fight through player selection, also go to
            // HttpAllianceHandle. Each war screen or action has its own action code.
            FactCenter(PBBaseMessage.Action.AllianceWarFight, HttpAllianceHandle.HandlePBAllianceWarFightMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceWarLayout, HttpAllianceHandle.HandlePBAllianceWarLayoutMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceWarMap, HttpAllianceHandle.HandlePBAllianceWarMapMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceWarMemberList, HttpAllianceHandle.HandlePBAllianceWarMemberListMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceWarReplay, HttpAllianceHandle.HandlePBAllianceWarReplayMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceWarReportDetail, HttpAllianceHandle.HandlePBAllianceWarReportDetailMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceWarReportList, HttpAllianceHandle.HandlePBAllianceWarReportListMessage, mgr);
            FactCenter(PBBaseMessage.Action.AllianceWarSelectPlayer,HttpAllianceHandle.HandlePBAllianceWarSelectPlayerMessage,mgr);

            // mail
            FactCenter(PBBaseMessage.Action.MailOperation, HttpMailHandler.HandleMailOperationResponse, mgr);
            // Alliance mail sending uses HttpMailHandler, not HttpAllianceHandle, even though it
            // is alliance-related.
            FactCenter(PBBaseMessage.Action.SendAllianceMail, HttpMailHandler.HandleAllianceMailSendResponse, mgr);

            // Army layout, arena fights, instance prepare/fight and alliance instance fights all
            // go to HttpBattleHandle. Prepare and fight are separate actions, each with its own
            // handler method.
            FactCenter(PBBaseMessage.Action.LayoutArmy, HttpBattleHandle.HandleLayoutArmyMessageResponse, mgr);
            FactCenter(PBBaseMessage.Action.ArenaPVPFight, HttpBattleHandle.HandleArenaPVPFightMessageResponse, mgr);
            FactCenter(PBBaseMessage.Action.InstancePrepare, HttpBattleHandle.HandlePBInstancePrepareMessageResponse, mgr);
            FactCenter(PBBaseMessage.Action.InstanceFight, HttpBattleHandle.HandlePBInstanceFightMessageResponse, mgr);
            // AllianceInstanceFight is handled by HttpBattleHandle rather than HttpAllianceHandle.
            FactCenter(PBBaseMessage.Action.AllianceInstanceFight, HttpBattleHandle.HandlePBAllianceInstanceFightMessageResponse, mgr);

            // raid fight
            FactCenter(PBBaseMessage.Action.RaidInstancePrepare, HttpBattleHandle.HandlePBRaidInstancePrepareMessage, mgr);
            // Raid and elite instances follow the same two-step pattern. ACT_ELITE_PREPARE pairs
            // with ACT_ELITE_CONFIRM, which maps to the elite fight handler.
            FactCenter(PBBaseMessage.Action.RaidInstanceFight, HttpBattleHandle.HandlePBRaidInstanceFightMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ELITE_PREPARE, HttpBattleHandle.HandlePBEliteInstancePrepareMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ELITE_CONFIRM, HttpBattleHandle.HandlePBEliteInstanceFightMessage, mgr);

            // These two complete the city enlargement flow started by EnlargeCity, and use the
            // same Http_Building_Handler class.
            FactCenter(PBBaseMessage.Action.EnlargeCityPrepare, Http_Building_Handler.HandleExpandTerrainPrepareResponse, mgr);
            FactCenter(PBBaseMessage.Action.EnlargeCityFight, Http_Building_Handler.HandleExpandTerrainFightResponse, mgr);
            // Player head icon and signature changes go to HttpSocialHandle. They are distinct
            // from AllianceChangeIcon, which belongs to HttpAllianceHandle.
            FactCenter(PBBaseMessage.Action.ChangeIcon, HttpSocialHandle.HandleChangeHeadIconResponse, mgr);
            FactCenter(PBBaseMessage.Action.ChangeSign, HttpSocialHandle.HandleChangeSignResponse, mgr);
            // Arena grab opponent search and fight replies both go to HttpLootlistHandler.
            FactCenter(PBBaseMessage.Action.ArenaGrabFindOpps, HttpLootlistHandler.HandleLootListResponse, mgr);
            FactCenter(PBBaseMessage.Action.ArenaGrabFight, HttpLootlistHandler.HandlePBArenaGrabFightMessageResponse, mgr);

            // Artifact synthesis shares the loot-list handler class rather than
            // HttpArtifactHandler.
            FactCenter(PBBaseMessage.Action.SynthesisArtifact, HttpLootlistHandler.HandlePBSynthesisArtifactMessage, mgr);

            // Shop exchange, refresh and indicator replies for the mystery, gem, crusade, arena
            // and alliance shops all go to HttpShopHandler.
            FactCenter(PBBaseMessage.Action.MysteryExchange, HttpShopHandler.HandleMysteryShopExchangeResponse, mgr);
            FactCenter(PBBaseMessage.Action.GemShopExchange, HttpShopHandler.HandleGemShopExchangeResponse, mgr);
            FactCenter(PBBaseMessage.Action.MysteryRefresh, HttpShopHandler.HandleMysteryShopRefereshResponse, mgr);
            FactCenter(PBBaseMessage.Action.GemShopRefresh, HttpShopHandler.HandleGemShopRefereshResponse, mgr);
            FactCenter(PBBaseMessage.Action.CrusadeShopRefresh, HttpShopHandler.HandleCrusadeShopRefereshResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SHOP_INDICATOR, HttpShopHandler.HandleShopIndicatorResponse, mgr);
            // Payment order creation and receipt verification are handled by HttpShopHandler
            // through its mystery-shop methods, so purchase replies pass through the shop handler.
            FactCenter(PBBaseMessage.Action.CreatePaymentOrder, HttpShopHandler.HandleMysteryShopGetOrderIdResponse, mgr);
            FactCenter(PBBaseMessage.Action.Pay3PartyReceipt, HttpShopHandler.HandleMysteryShopVerifyAppStoreReceiptResponse, mgr);
            FactCenter(PBBaseMessage.Action.MysteryAutoRefresh, HttpShopHandler.HandleMysteryShopAutoRefereshResponse, mgr);
            FactCenter(PBBaseMessage.Action.ArenaShopExchange, HttpShopHandler.HandleBattleShopExhcangeResponse, mgr);
            FactCenter(PBBaseMessage.Action.AllianceShopExchange, HttpShopHandler.HandleAllianceShopExhcangeResponse, mgr);

            // Crusade status, opponent choice, fight and friend replies go to HttpCrusadeHandler.
            // Crusade shop refresh and exchange are routed to HttpShopHandler instead.
            FactCenter(PBBaseMessage.Action.CrusadeChangeStatus, HttpCrusadeHandler.HandlePBCrusadeChangeStatusMessage, mgr);
            FactCenter(PBBaseMessage.Action.CrusadeChooseOpponent, HttpCrusadeHandler.HandlePBCrusadeChooseOpponentMessage, mgr);
            FactCenter(PBBaseMessage.Action.CrusadeFight, HttpCrusadeHandler.HandlePBCrusadeFightMessage, mgr);
            FactCenter(PBBaseMessage.Action.CrusadeFriend, HttpCrusadeHandler.HandlePBCrusadeFriendMessage, mgr);

            FactCenter(PBBaseMessage.Action.CrusadeShopExchange, HttpShopHandler.HandleCrusadeShopExhcangeResponse, mgr);

            // The activity reward, VIP gift, activation code, on-sale purchase and activity
            // recruit replies are all HttpShopHandler methods. GetActivationCodeReward maps to the
            // charge reward handler.
            FactCenter(PBBaseMessage.Action.getActivityReward, HttpShopHandler.HandleGetActivityRewardResponse, mgr);
            FactCenter(PBBaseMessage.Action.BuyVipReward, HttpShopHandler.HandleBuyVipGiftResponse, mgr);
            FactCenter(PBBaseMessage.Action.GetActivationCodeReward, HttpShopHandler.HandleChargeRewardResponse, mgr);
            FactCenter(PBBaseMessage.Action.BuyOnSaleItem, HttpShopHandler.HandleOnSaleBuyResponse, mgr);
            FactCenter(PBBaseMessage.Action.ActivityRecuite, HttpShopHandler.HandleActivityRecuiteResponse, mgr);
            //system
            FactCenter(PBBaseMessage.Action.SendClientError, HttpErrorReportHandler.HandleExceptionMessage, mgr);

        }

        /// <summary>
        /// Puts one action-handler pair into both places that need it. mgr.RegisterHandler is
        /// called first, and only then is HandlerMap updated. If the manager throws, the global map
        /// therefore never holds an action the manager lacks. HandlerMap is written through its
        /// indexer, not Add, so a repeated action replaces the stored delegate instead of throwing.
        /// How the manager treats a repeat depends on its RegisterHandler.
        /// </summary>
        private static void FactCenter(PBBaseMessage.Action action, HttpMsgMgr.MsgHandler handler, HttpMsgMgr mgr)
        {
            mgr.RegisterHandler(action, handler);
            // Indexer assignment makes the map last-writer-wins. If the same action were passed
            // twice, the later handler is the one kept here.
            HandlerMap[action] = handler;
        }
    }
}
