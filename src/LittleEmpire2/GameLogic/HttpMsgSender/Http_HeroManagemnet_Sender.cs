/*
 * Sends hero-management requests. These cover viewing another user's army, recruiting and mystery
 * summons, promoting, resetting, sacrificing, evolving and breaking out heroes, equipment, skills,
 * soldier upgrades, and glyph operations. Each sender builds a typed message, fills its request
 * fields and wraps it in a PBBaseMessage with a matching action and payload. It then sends it
 * either through HttpMgr.Instance.Request with no callback, or through App.HttpManager.SendMessage
 * with the caller's success callback. The two recruit senders share the static
 * IsSendingRecruitMessage flag and check the player's gold or mojo against configured costs before
 * sending. All glyph operations share one message type and go out through a private helper.
 */
using rpc;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.HttpMsgHandler;


namespace LittleEmpire2.GameLogic.HttpMsgSender 
{
    internal class Http_HeroManagemnet_Sender
    {
        /// <summary>
        /// Raised once a recruit or mystery summon request has been handed to HttpMgr, and checked
        /// at the start of both senders. Nothing in this class lowers it, so another recruit can go
        /// out only after other code sets it back to false.
        /// </summary>
        public static bool IsSendingRecruitMessage = false;

        /// <summary>
        /// Requests the army layout of the user with UserId. No callback is passed, so nothing in
        /// this method handles the reply.
        /// </summary>
        public static void VisitArmyLayout(long UserId)
        {
            PBVisitArmyLayoutMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBVisitArmyLayoutMessage>();
            message.request.userId = UserId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.VisitArmyLayout;
            baseMessage.visitArmyLayout = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));

        }
        /// <summary>
        /// Like VisitArmyLayout, but the request also carries heroGid alongside the user id.
        /// </summary>
        public static void VisitArmyDetail(long UserId, int heroGid)
        {
            PBVisitArmyDetailMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBVisitArmyDetailMessage>();

            message.request.userId = UserId;
            message.request.heroGid = heroGid;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.VisitArmyDetail;
            baseMessage.visitArmyDetail = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
        }

        /// <summary>
        /// Sends a recruit based on BistroFrame's current settings: RecruitType, whether the
        /// recruit is paid (IsRecruitByCost), and whether it is a ten-recruit.
        /// </summary>
        public static void SendHeroRecruitRequest()
        {
            // While the flag is raised, the call returns at once, with no cost check and no
            // message.
            if (IsSendingRecruitMessage)
            {
                return;
            }
            // Costs are checked only for a paid recruit. The tavern config for RecruitType
            // supplies the ten-recruit cost when IsTenRecruit is set, and the single cost
            // otherwise. For example, RecruitType 0 with IsTenRecruit true and a tenCost count of
            // 10 checks HasEnoughGold(10).
            if (BistroFrame.IsRecruitByCost)
            {
                int useCost = 0;
                var tavernConf = App.Game.ConfigureMgr.GetTavernConf(BistroFrame.RecruitType);
                useCost = BistroFrame.IsTenRecruit ? tavernConf.tenCost.count : tavernConf.cost.count;
                if (BistroFrame.RecruitType == 0)
                {
                    // When the player cannot pay, the shop frame's shortfall handler runs and the
                    // method returns without sending. IsSendingRecruitMessage stays false.
                    if (!ShopFrame.Instance.HasEnoughGold(useCost))
                    {
                        ShopFrame.Instance.DealInsufficientGold();
                        return;
                    }
                }
                else
                {
                    // Every RecruitType other than 0 is paid in mojo rather than gold.
                    if (!ShopFrame.Instance.HasEnoughMojo(useCost))
                    {
                        ShopFrame.Instance.DealInsufficientMojo();
                        return;
                    }
                }
            }
            // This request is built directly rather than through HttpMessageBuilder. Its common
            // part carries only the user token and the loaded config version.
            var recruitMessageRequest = new PBRecruitHeroMessage.PBRequest();
            recruitMessageRequest.type = BistroFrame.RecruitType;
            // The request's mojo field receives IsRecruitByCost, whatever the RecruitType is.
            recruitMessageRequest.mojo = BistroFrame.IsRecruitByCost;
            recruitMessageRequest.isTenRecruite = BistroFrame.IsTenRecruit;
            var dataSysLocalAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            PBCommonRequest commonRequest = new PBCommonRequest { token = DataSysUser.Token, confVersion = App.Game.ConfigureMgr.Cfg.version };
            PBRecruitHeroMessage message = new PBRecruitHeroMessage { request = recruitMessageRequest, commonRequest = commonRequest };
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.RecruitHero;
            baseMessage.recruitHero = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            // The flag is raised only after Request returns. If the method returned earlier
            // because of cost, the flag is never touched.
            IsSendingRecruitMessage = true;
            Logger.Log("SendHeroRecruitRequest -- type:" + BistroFrame.RecruitType + "  moju:" + BistroFrame.IsRecruitByCost);
        }
        public static void SendMysteryRecruitRequest()
        {
            if (IsSendingRecruitMessage)
            {
                return;
            }
            // A mystery summon always costs mojo, in the amount set by
            // globalConf.mysterySummonMojo. A shortfall is handled as in SendHeroRecruitRequest:
            // the shop frame handles it and nothing is sent.
            int useCost = App.Game.ConfigureMgr.Cfg.globalConf.mysterySummonMojo;
            if (!ShopFrame.Instance.HasEnoughMojo(useCost))
            {
                ShopFrame.Instance.DealInsufficientMojo();
                return;
            }
            PBMysterySummonMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBMysterySummonMessage>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.MysterySummon;
            baseMessage.mysterySummon = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            IsSendingRecruitMessage = true;
            Logger.Log("SendMysteryRecruitRequest");
        }

        /// <summary>
        /// 请求发送武将升品消息
        /// </summary>
        /// <param name="heroID"></param>
        /// <param name="inheritID"></param>
        public static void SendHeroPromoteRequest(long heroID,long inheritID)
        {

            PBPromoteHeroMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBPromoteHeroMessage>();
            // heroID is sent as the target and inheritID as the source.
            message.request.target = heroID;
            message.request.source = inheritID;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.PromoteHero;
            baseMessage.promoteHero = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendHeroInheritRequest -- heroID:" + heroID + "  inheritID:" + inheritID);
        }

        /// <summary>
        /// 请求发送武将重置消息
        /// </summary>
        /// <param name="heroId"></param>
        public static void SendHeroResetRequest(long heroId)
        {
            PBHeroResetMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBHeroResetMessage>();
            // The hero id goes into the request's hero field; no callback is passed.
            message.request.hero = heroId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.HeroReset;
            baseMessage.heroReset = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendHeroResetRequest, and heroId: " + heroId);
        }


        /// <summary>
        /// Sends the chosen heroes, and each chosen soul fragment gid with its count.
        /// </summary>
        public static void SendHeroSacrificeRequest(List<long> heroList,Dictionary<int,int> imprintList)
        {
            // Each dictionary entry becomes one PBViewSoulFragment, with the key as gid and the
            // value as count. For example, {1001: 3} sends a single fragment with gid 1001 and
            // count 3. Dictionary keys are unique, so no gid repeats.
            PBHeroSacrificeMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBHeroSacrificeMessage>();
            message.request.heroes.AddRange(heroList);
            foreach (KeyValuePair<int, int> imprint in imprintList)
            {
                message.request.soulFragments.Add(new view.PBViewSoulFragment { gid = imprint.Key, count = imprint.Value });
            }
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ACT_HERO_SACRIFICE;
            baseMessage.ACT_HERO_SACRIFICE = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            // The log records only how many heroes and fragment kinds were sent, not their ids.
            Logger.Log("SendHeroSacrificeRequest -- heroes:" + heroList.Count + "  souls:" + imprintList.Count);
        }

        public static void SendHeroEvolveRequest( int HeroGid,int nextUpgrade)
        {
            PBEvolveHeroMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBEvolveHeroMessage>();
            // nextUpgrade is sent as the request's nextStar, alongside the hero gid.
            message.request.heroGid = HeroGid;
            message.request.nextStar = nextUpgrade;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EvolveHero;
            baseMessage.evolveHero = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendHeroEvolveRequest -- soulID:" + HeroGid);
        }

        public static void SendHeroImproveRequest(long HeroId, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            // Sends a HeroBreakOut request for HeroId and hands successCallback to
            // App.HttpManager.SendMessage.
            rpc.PBHeroBreakOutMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBHeroBreakOutMessage>();
            message.request.heroId = HeroId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.HeroBreakOut;
            baseMessage.heroBreakOut = message;
            App.HttpManager.SendMessage(baseMessage, successCallback);
            Logger.Log("SendHeroImproveRequest");
        }

        public static void SendHeroMasterRequest(long HeroId, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            // Builds the same HeroBreakOut request as SendHeroImproveRequest; only the callback
            // the caller passes can differ.
            rpc.PBHeroBreakOutMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBHeroBreakOutMessage>();
            message.request.heroId = HeroId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.HeroBreakOut;
            baseMessage.heroBreakOut = message;
            App.HttpManager.SendMessage(baseMessage, successCallback);
            Logger.Log("SendHeroImproveRequest");
        }

        public static void SendPBHeroCanFightMessage(long heroID,int Pos)
        {
            rpc.PBHeroCanFightMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBHeroCanFightMessage>();
            // heroID and Pos are sent as the request's hero and pos; only heroID is logged.
            message.request.hero = heroID;
            var user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            message.request.pos = Pos;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.HeroCanFight;
            baseMessage.heroCanFight = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBHeroCanFightMessage -- heroID:" + heroID);
        }


        //圣炉熔炼碎片成魂魄
        public static void SendPBConvertSoulToHeroMessage(int soulGID)
        {
            PBConvertSoulToHeroMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBConvertSoulToHeroMessage>();
            // The soul gid is the only request field set.
            message.request.soulGid = soulGID;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ConvertSoulToHero;
            baseMessage.convertSoulToHero = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBConvertSoulToHeroMessage -- soulID:" + soulGID);
        }

        //武将装备
        [System.Obsolete("Heros have equips by default, Can't equip manually!")]
        public static void SendPBEquipHeroMessage(long equipID, int pos, long heroid)
        {
            // Only heroid is written to the request; equipID and pos appear only in the log line.
            PBEquipHeroMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBEquipHeroMessage>();
            message.request.heroId = heroid;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EquipHero;
            baseMessage.equipHero = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBEquipHeroMessage -- :" + equipID + "  " + pos + " " + heroid);
        }

        //武将卸下装备
        [System.Obsolete("Heros have equips by default, Can't unequip it!")]
        public static void SendPBUnEquipHeroMessage(int pos, long heroid)
        {
            PBUnEquipHeroMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBUnEquipHeroMessage>();
            // The position and hero id are both sent, with no callback.
            message.request.equipPos = pos;
            message.request.heroId = heroid;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.UnEquipHero;
            baseMessage.unEquipHero = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBUnEquipHeroMessage -- :" + pos + " " + heroid);
        }


        //武将装备器灵
        public static void SendPBHeroWearArtifactMessage(int artGid, long heroid, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            // Reuses the EquipHero message and action, setting artGid and heroId. It sends with
            // the caller's callback through App.HttpManager rather than through HttpMgr, and
            // writes no log line.
            PBEquipHeroMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBEquipHeroMessage>();
            message.request.artGid = artGid;
            message.request.heroId = heroid;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EquipHero;
            baseMessage.equipHero = message;
            App.HttpManager.SendMessage(baseMessage,successCallback);
        }

        //武将技能强化
        public static void SendPBEnhanceHeroSkillMessage(long heroid, int pos)
        {
            PBEnhanceHeroSkillMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBEnhanceHeroSkillMessage>();
            // pos and heroid are copied as given, with no range check here.
            message.request.pos = pos;
            message.request.heroId = heroid;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EnhanceHeroSkill;
            baseMessage.enhanceHeroSkill = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBEnhanceHeroSkillMessage -- :" + pos + " " + heroid);
        }

        //武将装备强化
        public static void SendPBEnhanceHeroAllEquipMessage(long heroid)
        {
            var message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBEnhanceHeroAllEquipMessage>();
            // Only the hero id is sent; the request names no single piece of equipment.
            message.request.heroId = heroid;
            var baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.EnhanceHeroAllEquip;
            baseMessage.enhanceHeroAllEquip = message;
            HttpMgr.Instance.Request(new HttpMsg(baseMessage));
            Logger.Log("SendPBEnhanceHeroAllEquipMessage heroid :" + heroid);
        }
        
        /// <summary>
        /// 武将兵魂升级
        /// </summary>
        /// <param name="heroID"></param>
        /// <param name="levelInc"></param>
        public static void SendPBHeroSoldierUpgradeMessage(long heroID, int levelInc, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            // The log line is written before the message is built.
            Logger.Log("Sending soldier upgrade message for hero: " + heroID + ", level increasement: " + levelInc);
            rpc.PBHeroSoldierUpgradeMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBHeroSoldierUpgradeMessage>();
            message.request.hero = heroID;
            // levelInc is sent as addLevel, together with the hero id.
            message.request.addLevel = levelInc;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.HeroSoldierUpgrade;
            baseMessage.heroSoldierUpgrade = message;
            App.HttpManager.SendMessage(baseMessage, successCallback);
        }

        public static void SendPBHeroSkillResetMessage(long heroID, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBHeroSkillResetMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBHeroSkillResetMessage>();
            // Only the hero id is sent, with the caller's callback; no log line is written.
            message.request.heroId = heroID;

            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.HeroSkillReset;
            baseMessage.heroSkillReset = message;
            App.HttpManager.SendMessage(baseMessage, successCallback);
        }


        #region Glyph


        /// <summary>
        /// 符纹操作
        /// </summary>
        /// <param name="message"></param>
        /// <param name="successCallback"></param>
        private static void SendHeroGlyphRequest(PBGlyphOperationMessage message, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            // Shared by every glyph sender below. It wraps an already filled
            // PBGlyphOperationMessage in a GlyphOperation base message and sends it with the
            // caller's callback. All glyph requests share this one action; the request's operation
            // field is what tells them apart.
            var baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.GlyphOperation;
            baseMessage.glyphOperation = message;
            App.HttpManager.SendMessage(baseMessage,successCallback);
        }
        /// <summary>
        /// 开启槽位
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="slot"></param>
        public static void SendHeroGlyphOpenSlotRequest(long heroId, int slot, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {

            PBGlyphOperationMessage glyphOperationMessage = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGlyphOperationMessage>();

            // Each glyph sender sets operation plus only the fields that operation uses; opening a
            // slot needs heroId and slot.
            glyphOperationMessage.request.operation = PBGlyphOperationMessage.Operation.PB_OPEN_SLOT;
            glyphOperationMessage.request.heroId = heroId;
            glyphOperationMessage.request.slot = slot;

            SendHeroGlyphRequest(glyphOperationMessage, successCallback);
            Logger.Log("SendHeroGlyphOpenSlotRequest -- heroId:" + heroId + " slot:" + slot);
        }
        /// <summary>
        /// 装备符纹
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="slot"></param>
        /// <param name="glyphId"></param>
        public static void SendHeroGlyphEquipRequest(long heroId, int slot, long glyphId, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBGlyphOperationMessage glyphOperationMessage = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGlyphOperationMessage>();
            // Equipping needs the hero, the slot and the glyph id together.
            glyphOperationMessage.request.operation = PBGlyphOperationMessage.Operation.PB_EQUIP;
            glyphOperationMessage.request.heroId = heroId;
            glyphOperationMessage.request.slot = slot;
            glyphOperationMessage.request.glyphId = glyphId;
           
            SendHeroGlyphRequest(glyphOperationMessage, successCallback);
            Logger.Log("SendHeroGlyphEquipRequest -- heroId:" + heroId + " slot:" + slot + " glyphId:" + glyphId);
        }
        /// <summary>
        /// 脱下符纹
        /// </summary>
        /// <param name="heroId"></param>
        /// <param name="slot"></param>
        public static void SendHeroGlyphUnEquipRequest(long heroId, int slot, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBGlyphOperationMessage glyphOperationMessage = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGlyphOperationMessage>();
            // Unequipping names the hero and slot but not the glyph.
            glyphOperationMessage.request.operation = PBGlyphOperationMessage.Operation.PB_UNEQUIP;
            glyphOperationMessage.request.heroId = heroId;
            glyphOperationMessage.request.slot = slot;
            SendHeroGlyphRequest(glyphOperationMessage, successCallback);
            Logger.Log("SendHeroGlyphUnEquipRequest -- heroId:" + heroId + " slot:" + slot);
        }

        /// <summary>
        /// 世界在天秤重新锻造
        /// </summary>
        /// <param name="glyphId"></param>
        /// <param name="lockAffixIndexs"></param>
        public static void SendHeroGlyphReCastRequest(long glyphId, List<int> lockAffixIndexs, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBGlyphOperationMessage glyphOperationMessage = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGlyphOperationMessage>();
            glyphOperationMessage.request.operation = PBGlyphOperationMessage.Operation.PB_RECAST;
            glyphOperationMessage.request.glyphId = glyphId;
            // The list is cleared before the caller's indices are added, so the request holds
            // exactly lockAffixIndexs even if the builder had put entries there.
            glyphOperationMessage.request.lockAffixIndexs.Clear();
            glyphOperationMessage.request.lockAffixIndexs.AddRange(lockAffixIndexs);
            SendHeroGlyphRequest(glyphOperationMessage, successCallback);
            Logger.Log("SendHeroGlyphReCastRequest -- glyphId:" + glyphId);
        }
        /// <summary>
        /// 符纹打磨
        /// </summary>
        /// <param name="glyphId"></param>
        /// <param name="lockAffixIndexs"></param>
        public static void SendHeroGlyphPolishRequest(long glyphId, List<int> lockAffixIndexs, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBGlyphOperationMessage glyphOperationMessage = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGlyphOperationMessage>();
            glyphOperationMessage.request.operation = PBGlyphOperationMessage.Operation.PB_POLISH;
            glyphOperationMessage.request.glyphId = glyphId;
            // The list is cleared and refilled the same way as for recast; polish differs only in
            // its operation value.
            glyphOperationMessage.request.lockAffixIndexs.Clear();
            glyphOperationMessage.request.lockAffixIndexs.AddRange(lockAffixIndexs);
            SendHeroGlyphRequest(glyphOperationMessage, successCallback);
            Logger.Log("SendHeroGlyphPolishRequest -- glyphId:" + glyphId);
        }
        /// <summary>
        /// 回收符纹
        /// </summary>
        /// <param name="glyphIds"></param>
        /// <param name="glyphFragmentGids"></param>
        public static void SendHeroGlyphRecycleRequest(List<long> glyphIds, List<int> glyphFragmentGids, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBGlyphOperationMessage glyphOperationMessage = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGlyphOperationMessage>();
            glyphOperationMessage.request.operation = PBGlyphOperationMessage.Operation.PB_RECYCLE;
            // Both recycle lists are cleared and then refilled, so glyph ids and fragment gids are
            // sent exactly as passed. Either list may be empty.
            glyphOperationMessage.request.recycleGlyphIds.Clear();
            glyphOperationMessage.request.recycleGlyphIds.AddRange(glyphIds);
            glyphOperationMessage.request.recyclePieceInfo.Clear();
            glyphOperationMessage.request.recyclePieceInfo.AddRange(glyphFragmentGids);
            SendHeroGlyphRequest(glyphOperationMessage, successCallback);
            Logger.Log("SendHeroGlyphRecycleRequest");
        }
        /// <summary>
        /// 符纹合成
        /// </summary>
        /// <param name="combinedGlyphGid">使用基础组装ID（可能是完整符纹）</param>
        public static void SendHeroGlyphCombinRequest(int combinedGlyphGid, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBGlyphOperationMessage glyphOperationMessage = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGlyphOperationMessage>();
            glyphOperationMessage.request.operation = PBGlyphOperationMessage.Operation.PB_COMBINE;
            // Only the combined glyph gid is sent, with no glyph id or hero id.
            glyphOperationMessage.request.combinedGlyphGid = combinedGlyphGid;
            SendHeroGlyphRequest(glyphOperationMessage, successCallback);
            Logger.Log("SendHeroGlyphCombinRequest -- combinedGlyphGid:" + combinedGlyphGid);
        }

        /// <summary>
        /// 确认锻造符纹
        /// </summary>
        /// <param name="glyphId"></param>
        public static void SendHeroGlyphConfirmRequest(long glyphId, System.Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBGlyphOperationMessage glyphOperationMessage = HttpMessageBuilder.Instance.BuildCommonMessage<rpc.PBGlyphOperationMessage>();
            // Confirm sends just the glyph id, under operation PB_CONFIRM.
            glyphOperationMessage.request.operation = PBGlyphOperationMessage.Operation.PB_CONFIRM;
            glyphOperationMessage.request.glyphId = glyphId;
            SendHeroGlyphRequest(glyphOperationMessage, successCallback);
            Logger.Log("SendHeroGlyphConfirmRequest -- glyphId:" + glyphId);
        }

        #endregion
    }
}
