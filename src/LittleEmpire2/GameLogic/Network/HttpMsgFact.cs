using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using rpc;
using System;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.NetWork
{
    class HttpMsgFact
    {
        /// <summary>
        /// This is a static table shared by every caller. It is filled only through FactCenter and
        /// never cleared here, so entries live for the whole process. Dictionary is not
        /// synchronized, so concurrent reads during Build are not covered by this class. The key is
        /// the protobuf action enum, and each action maps to at most one handler.
        /// </summary>
        public static Dictionary<PBBaseMessage.Action, HttpMsgMgr.MsgHandler> HandlerMap = new Dictionary<PBBaseMessage.Action, HttpMsgMgr.MsgHandler>();

        /// <summary>
        /// Registers one handler per server action with the given manager and mirrors each pair
        /// into HandlerMap. Replies for an action are routed only after its line here has run, so
        /// Build must finish before the matching requests go out. mgr is used on every line, so it
        /// must be non-null. Order does not matter to the map except when an action repeats, and
        /// then the last line wins.
        /// </summary>
        public static void Build(HttpMsgMgr mgr)
        {
            // Each handler is a static method group converted to HttpMsgMgr.MsgHandler, so its
            // signature must match that delegate or this line fails to compile.
            FactCenter(PBBaseMessage.Action.ACT_LOGIN, Http_Login_Handle.HandleLoginResponse, mgr);
            // The version check is wired up next to login, so its reply has a handler from the
            // same single Build call.
            FactCenter(PBBaseMessage.Action.ACT_GET_APP_VERSION, Http_Login_Handle.HandlePBCheckVersionMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_REGISTE, Http_Login_Handle.HandleCompleteRegisterResponse, mgr);
            // Sync replies go to the general handler, not the login handler, even though they
            // arrive in the same flow.
            FactCenter(PBBaseMessage.Action.ACT_SYNC, HttpGeneralHandler.HandleSyncRequest, mgr);
            FactCenter(PBBaseMessage.Action.ACT_CREATE_BUILD, Http_Building_Handler.HandleCreateBuildResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_TRANSFORM_BUILD, Http_Building_Handler.HandleBuildingTransformChangeResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SELL_BUILD, Http_Building_Handler.HandleSellBuildResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_HARVEST_BUILD, Http_Building_Handler.HandleBuildHarvestResponse, mgr);
            // Construction harvest, upgrade harvest and plain harvest are separate actions with
            // separate handlers. Keep all three lines when touching any one of them.
            FactCenter(PBBaseMessage.Action.ACT_HARVEST_CONSTRUCT, Http_Building_Handler.HandleBuildConstructHarvestResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_HARVEST_UPGRADE, Http_Building_Handler.HandleBuildUpgradeHarvestResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_UPGRADE_BUILD, Http_Building_Handler.HandleUpgradeBuildResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_PRODUCE, Http_Building_Handler.HandleBuildProduceResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_BUILDING_SPEED_UP, Http_Building_Handler.HandleBuildSpeedUpResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_COMPLETE_TASK, Http_Building_Handler.HandleCompleteTaskResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_COMPLETE_DAILY_TASK, Http_Building_Handler.HandleCompleteDailyTaskResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_GET_SERVERLIST, Http_Login_Handle.HandleGetServerListRequest, mgr);
            FactCenter(PBBaseMessage.Action.ACT_CHANGE_PASSWORD, Http_Login_Handle.HandleChangePasswordRequest, mgr);

            FactCenter(PBBaseMessage.Action.ACT_SETNAME, Http_Login_Handle.HandleSetNameRequest, mgr);
            // Renaming with mojo is its own action, distinct from ACT_SETNAME, and needs its own
            // line.
            FactCenter(PBBaseMessage.Action.ACT_SETNAME_USEMOJO, Http_Login_Handle.HandleSetNameUseMojoRequest, mgr);

            FactCenter(PBBaseMessage.Action.ACT_CHOOSEHERO, Http_Login_Handle.HandleChooseHeroRequest, mgr);
            FactCenter(PBBaseMessage.Action.ACT_RECOVER_ACCOUNT, Http_Login_Handle.HandleRecoverAccountRequest, mgr);
            FactCenter(PBBaseMessage.Action.ACT_IOSNOTERECORD, Http_Login_Handle.HandleRegisterIOSNoteRequest, mgr);

            // hero
            FactCenter(PBBaseMessage.Action.ACT_HERO_RECRUIT, Http_HeroManagemnet_Handle.HandleHeroRecuritResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_HERO_PROMOTE, Http_HeroManagemnet_Handle.HandleHeroPromoteResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_HERO_SACRIFICE, Http_HeroManagemnet_Handle.HandleHeroSacrificeResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_HERO_RESET, Http_HeroManagemnet_Handle.HandleHeroResetResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_HERO_EVOLVE, Http_HeroManagemnet_Handle.HandleHeroEvolveResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_HERO_LEAD_CONTROL, Http_HeroManagemnet_Handle.HandlePBHeroCanFightMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_CONVERT_SOUL_TO_HERO, Http_HeroManagemnet_Handle.HandlePBConvertSoulToHeroMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_EQUIP_HERO, Http_HeroManagemnet_Handle.HandlePBEquipHeroMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_UNEQUIP_HERO, Http_HeroManagemnet_Handle.HandlePBUnEquipHeroMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_VISIT_ARMY_LAYEROUT, Http_HeroManagemnet_Handle.HandleVisitArmyLayeroutResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_VISIT_ARMY_DETAIL, Http_HeroManagemnet_Handle.HandleVisitArmyDetailResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ENHANCE_HERO_SKILL, Http_HeroManagemnet_Handle.HandlePBEnhanceHeroSkillMessage, mgr);
            // ACT_RECRUIT_NIGHT_MAN is handled by the hero handler. The shop variant,
            // ACT_SHOP_RECRUIT_NIGHT_EXCHANGE, is registered separately further down.
            FactCenter(PBBaseMessage.Action.ACT_RECRUIT_NIGHT_MAN, Http_HeroManagemnet_Handle.HandleMysteryRecuritResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ENHANCE_HERO_TO_LEVEL, Http_HeroManagemnet_Handle.HandlePBEnhanceHeroAllEquipMessage, mgr);

            // item
            FactCenter(PBBaseMessage.Action.ACT_RESORT_BAG, HttpItemHandle.HandleBagResortResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SELL_ITEM, HttpItemHandle.HandleSellBagItemResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_BUY_ITEM, HttpItemHandle.HandleBuyItemResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_USER_ITEM, HttpItemHandle.HandlePBItemUseMessage, mgr);

            FactCenter(PBBaseMessage.Action.ACT_GOLDFINGER, HttpItemHandle.HandleGoldFingerResponse, mgr);

            //item composite

            FactCenter(PBBaseMessage.Action.ACT_ENHANCE_WEAPON, HttpItemHandle.HandleEquipEnhanceResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_DECOMPOSE_WEAPON, HttpItemHandle.HandleEquipDecomposeResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SYNTHESIS_WEAPON_FRAGMENT, HttpItemHandle.HandleEquipFragmentSynthesisResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_WEAPON_UPGRADE, HttpItemHandle.HandleEquipUpgradeMessageResponse, mgr);

            // Artifact enhance uses its own handler class. Artifact synthesis is routed through
            // HttpLootlistHandler below.
            FactCenter(PBBaseMessage.Action.ACT_ARTIFACT_ENHANCE, HttpArtifactHandler.HandleArtifactEnhanceResponse, mgr);

            // Star chests, challenge resets and sweeps share the instance handler, not the battle
            // handler.
            FactCenter(PBBaseMessage.Action.ACT_OPEN_STARCHEST, HttpInstanceMsgHandler.HandleStarChestOpenRequest, mgr);
            FactCenter(PBBaseMessage.Action.ACT_CHALLENGE_RESET, HttpInstanceMsgHandler.HandleChallengeResetRequest, mgr);
            FactCenter(PBBaseMessage.Action.ACT_DO_SWEEP, HttpInstanceMsgHandler.HandleSweepRequest, mgr);

            FactCenter(PBBaseMessage.Action.ACT_SYNTHESIS_GEM, HttpItemHandle.HandleGemSynthesisResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_INLAY_GEM, HttpItemHandle.HandleGemInlayResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_UN_INLAY_GEM, HttpItemHandle.HandleGemUnInlayResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SYNTHESIS_GEM_FRAGMENT, HttpItemHandle.HandleGemFragmentSynthesisResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_DECOMPOSE_GEM, HttpItemHandle.HandleGemDecomposeResponse, mgr);

            // friend
            FactCenter(PBBaseMessage.Action.ACT_AROUND_FRIEND, HttpSocialHandle.HandleGetAroundPlayerListResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ADD_FRIEND, HttpSocialHandle.HandleAddFriendResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_DELETE_FRIEND, HttpSocialHandle.HandleDeleteFriendResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ADD_BLACKLIST, HttpSocialHandle.HandleAddBlackListResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_REMOVE_BLACKLIST, HttpSocialHandle.HandleRemoveFromBlackListResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_FRIEND_GIFT_LIST, HttpSocialHandle.HandleGetFriendGiftListResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_VISIT_USER, HttpSocialHandle.HandleVisitUserResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_AGREE_INVITE, HttpSocialHandle.HandleAgreeInviteResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_REJECT_INVITE, HttpSocialHandle.HandleRejectInviteResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_OPT_FRIEND_GIFT, HttpSocialHandle.HandleOptFriendGiftResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_HELP_SPEEDUP, HttpSocialHandle.HandleHelpSpeedUpResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_FIND_FRIEND, HttpSocialHandle.HandleFindUserResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_EXTEND_FRIEND, HttpSocialHandle.HandleExtendFriendResponse, mgr);

            // Territory expansion uses the building handler, as do its prepare and fight steps
            // registered later in this method.
            FactCenter(PBBaseMessage.Action.ACT_UPGRADE_TERRITORY, Http_Building_Handler.HandleExpandTerrainResponse, mgr);

            // pvp
            FactCenter(PBBaseMessage.Action.ACT_PVP_REGION_RANK, HttpPvpHandle.HandleGetPVPRegionRankResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_PVP_TOP_RANK, HttpPvpHandle.HandleGetPVPTopRankResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_FIND_PVP_OPPONENT, HttpPvpHandle.HandleFindPVPOpponentResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SPECIAL_INFO, HttpPvpHandle.HandleSpyUserHeroResponse, mgr);

            // alliance
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_CREATE, HttpAllianceHandle.HandleAllianceCreateResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_SEARCH_BY_NAME, HttpAllianceHandle.HandleAllianceSearchNameResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_RANK, HttpAllianceHandle.HandleGetAllianceListByRankResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_RANDOM, HttpAllianceHandle.HandleGetAllianceListByRandomResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_REQUEST_JOIN, HttpAllianceHandle.HandlePBAllianceRequestJoinMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_CANCEL_REQUEST_JOIN, HttpAllianceHandle.HandlePBAllianceCancelRequestJoinMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_GET_APPLICANTS, HttpAllianceHandle.HandlePBAllianceGetApplicantsMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_DENY_REQUST, HttpAllianceHandle.HandlePBAllianceDenyRequestMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_ALLOW_REQUEST, HttpAllianceHandle.HandlePBAllianceAllowRequestMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_DISMISS_MEMBER, HttpAllianceHandle.HandlePBAllianceDismissMemberMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_PROMOTION, HttpAllianceHandle.HandlePBAlliancePromotionMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_DEMOTION, HttpAllianceHandle.HandlePBAllianceDemotionMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_CHANGE_CHIEF, HttpAllianceHandle.HandlePBAllianceChangeAllianceChiefMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_CONTIRBUTION, HttpAllianceHandle.HandleAllianceContributeResourceMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_UPDATE_SIGNATURE, HttpAllianceHandle.HandlePBAllianceUpdateSignatureMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_GET_MAILS, HttpAllianceHandle.HandlePBAllianceGetMailsMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_CHANGE_ICON, HttpAllianceHandle.HandlePBAllianceChangeIconMessageMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_WAR_FIGHT, HttpAllianceHandle.HandlePBAllianceWarFightMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_WAR_LAYOUT, HttpAllianceHandle.HandlePBAllianceWarLayoutMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_WAR_MAP, HttpAllianceHandle.HandlePBAllianceWarMapMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_WAR_MEMBER_LIST, HttpAllianceHandle.HandlePBAllianceWarMemberListMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_WAR_REPLAY, HttpAllianceHandle.HandlePBAllianceWarReplayMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_WAR_REPORT_DETAIL, HttpAllianceHandle.HandlePBAllianceWarReportDetailMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_WAR_REPORT_LIST, HttpAllianceHandle.HandlePBAllianceWarReportListMessage, mgr);
            // This is the last alliance war action. Alliance mail sending is registered under
            // mail, and alliance instance fights are registered under battles.
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_WAR_SELECT_PLAYER,HttpAllianceHandle.HandlePBAllianceWarSelectPlayerMessage,mgr);

            // mail
            FactCenter(PBBaseMessage.Action.ACT_MAIL_OPERATION, HttpMailHandler.HandleMailOperationResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_MAIL, HttpMailHandler.HandleAllianceMailSendResponse, mgr);

            // Battle replies for layout, arena PvP, and normal and alliance instances all go to
            // HttpBattleHandle.
            FactCenter(PBBaseMessage.Action.ACT_LAYOUT_BATTLE_ARMY, HttpBattleHandle.HandleLayoutArmyMessageResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_PVP_FIGHT, HttpBattleHandle.HandleArenaPVPFightMessageResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_INSTANCE_PREPARE, HttpBattleHandle.HandlePBInstancePrepareMessageResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_INSTANCE_FIGHT, HttpBattleHandle.HandlePBInstanceFightMessageResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ALLIANCE_INSTANCE_FIGHT, HttpBattleHandle.HandlePBAllianceInstanceFightMessageResponse, mgr);

            // raid fight
            FactCenter(PBBaseMessage.Action.ACT_START_RAID, HttpBattleHandle.HandlePBRaidInstancePrepareMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_RAID_CONFIRM, HttpBattleHandle.HandlePBRaidInstanceFightMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ELITE_PREPARE, HttpBattleHandle.HandlePBEliteInstancePrepareMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_ELITE_CONFIRM, HttpBattleHandle.HandlePBEliteInstanceFightMessage, mgr);

            FactCenter(PBBaseMessage.Action.ACT_PREPARE_TERRITORY, Http_Building_Handler.HandleExpandTerrainPrepareResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_FIGHT_TERRITORY, Http_Building_Handler.HandleExpandTerrainFightResponse, mgr);
            // Head icon and signature updates go to the social handler, apart from the alliance
            // signature registered above.
            FactCenter(PBBaseMessage.Action.ACT_SET_HEADICON, HttpSocialHandle.HandleChangeHeadIconResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SET_SIGNATURE, HttpSocialHandle.HandleChangeSignResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_LIST_CHEST, HttpLootlistHandler.HandleLootListResponse, mgr);
            // Grab fights are routed through the loot list handler, not the battle handler.
            FactCenter(PBBaseMessage.Action.ACT_PVP_GRAB_FIGHT, HttpLootlistHandler.HandlePBArenaGrabFightMessageResponse, mgr);

            FactCenter(PBBaseMessage.Action.ACT_ARTIFACT_SYNTHESIS, HttpLootlistHandler.HandlePBSynthesisArtifactMessage, mgr);

            FactCenter(PBBaseMessage.Action.ACT_SHOP_MYSTRERY_EXCHANGE, HttpShopHandler.HandleMysteryShopExchangeResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SHOP_GEM_EXCHANGE, HttpShopHandler.HandleGemShopExchangeResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SHOP_MYSTERY_REFRESH, HttpShopHandler.HandleMysteryShopRefereshResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SHOP_GEM_REFRESH, HttpShopHandler.HandleGemShopRefereshResponse, mgr);
            // The social shop refresh action is handled by the crusade shop handler, and the
            // social shop exchange below is too.
            FactCenter(PBBaseMessage.Action.ACT_SHOP_SOCIAL_REFRESH, HttpShopHandler.HandleCrusadeShopRefereshResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SHOP_INDICATOR, HttpShopHandler.HandleShopIndicatorResponse, mgr);
            // Getting an order id and checking the receipt are two separate actions for one
            // purchase. Both must be registered, or the second reply has no handler.
            FactCenter(PBBaseMessage.Action.ACT_MOJO_ORDER_ID, HttpShopHandler.HandleMysteryShopGetOrderIdResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_MOJO_CHECK_RECEIP, HttpShopHandler.HandleMysteryShopVerifyAppStoreReceiptResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SHOP_MYSTERY_AUTO_REFRESH, HttpShopHandler.HandleMysteryShopAutoRefereshResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SHOP_BATTLE_EXCHANGE, HttpShopHandler.HandleBattleShopExhcangeResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SHOP_ALLIANCE_EXCHANGE, HttpShopHandler.HandleAllianceShopExhcangeResponse, mgr);

            // The four crusade actions all use HttpCrusadeHandler.
            FactCenter(PBBaseMessage.Action.ACT_CRUSADE_CHRNGE_STATUS, HttpCrusadeHandler.HandlePBCrusadeChangeStatusMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_CRUSADE_CHOOSE_OPPONENT, HttpCrusadeHandler.HandlePBCrusadeChooseOpponentMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_CRUSADE_FIGHT, HttpCrusadeHandler.HandlePBCrusadeFightMessage, mgr);
            FactCenter(PBBaseMessage.Action.ACT_CRUSADE_FRIEND, HttpCrusadeHandler.HandlePBCrusadeFriendMessage, mgr);

            FactCenter(PBBaseMessage.Action.ACT_SHOP_SOCIAL_EXCHANGE, HttpShopHandler.HandleCrusadeShopExhcangeResponse, mgr);

            // Activity rewards, VIP gifts, charge rewards and sale purchases are routed through
            // the shop handler.
            FactCenter(PBBaseMessage.Action.ACT_ACTIVITY_REWARD, HttpShopHandler.HandleGetActivityRewardResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_BUY_VIP_GIFT, HttpShopHandler.HandleBuyVipGiftResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_CHARGE_REWARD, HttpShopHandler.HandleChargeRewardResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SHOP_ONSALE, HttpShopHandler.HandleOnSaleBuyResponse, mgr);
            FactCenter(PBBaseMessage.Action.ACT_SHOP_RECRUIT_NIGHT_EXCHANGE, HttpShopHandler.HandleActivityRecuiteResponse, mgr);
            //system
            FactCenter(PBBaseMessage.Action.ACT_EXCEPTION, HttpErrorReportHandler.HandleExceptionMessage, mgr);

        }

        /// <summary>
        /// Every action goes through this one helper, so the manager and HandlerMap stay in step.
        /// Register new actions here rather than calling mgr.RegisterHandler directly, or the
        /// lookup table will miss them.
        /// </summary>
        private static void FactCenter(PBBaseMessage.Action action, HttpMsgMgr.MsgHandler handler, HttpMsgMgr mgr)
        {
            // The manager registration comes first. If RegisterHandler throws, the next line never
            // runs, so HandlerMap holds only actions the manager accepted before the failure.
            mgr.RegisterHandler(action, handler);
            // The indexer overwrites instead of throwing on a repeated key. If an action is passed
            // twice, the later handler silently replaces the earlier one in the map. What the
            // manager does with a repeated action depends on RegisterHandler. Calling Build a
            // second time therefore leaves the map with one entry per action, not two.
            HandlerMap[action] = handler;
        }
    }
}
