/*
 * Sends the game's shop, purchase and activity-reward requests to the server over HTTP. Each
 * public method follows one path: HttpMessageBuilder.Instance.BuildCommonMessage creates the typed
 * request, and the method copies its arguments into that request's inner request object. It then
 * wraps the request in a PBBaseMessage whose action and payload field name the same operation,
 * queues it with HttpMgr.Instance.Request and writes a log line. The crusade, glyph and
 * black-market shops share one refresh message type and one exchange message type, told apart by a
 * numeric type field and sent through two private helpers. No method returns a result or takes a
 * callback; they only send.
 */
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.DataSystem;
using System;
using rpc;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Holds no state and every member is static, so calls can come in any order and each one
    /// builds a fresh message.
    /// </summary>
    public class HttpShopSender
    {
        #region 商店相关

        /// <summary>
        /// 神秘商店兑换请求
        /// </summary>
        /// <param name="gid">道具Id</param>
        public static void MysteryShopExchangeRequest(int gid)
        {
            // The code writes into request.request straight away, so it relies on
            // BuildCommonMessage to return the message with its inner request object already
            // created.
            PBMysteryExchangeMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBMysteryExchangeMessage>();
            request.request.gid = gid;

            PBBaseMessage message = new PBBaseMessage();
            // The action value and the mysteryExchange payload are set as a pair: the
            // PBBaseMessage carries one operation, named by action and held in the payload field
            // of the same kind.
            message.action = PBBaseMessage.Action.MysteryExchange;
            message.mysteryExchange = request;

            // The call only hands the message to HttpMgr and does not wait for or read any reply.
            // When this method returns, the item in gid is not yet known to be exchanged.
            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("SendMysteryShopExchangeRequest");
        }

        /// <summary>
        /// 遗忘殿堂兑换请求
        /// </summary>
        /// <param name="gid">道具Id</param>
        public static void GemShopExchangeRequest(int gid)
        {
            PBGemShopExchangeMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBGemShopExchangeMessage>();
            request.request.gid = gid;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.GemShopExchange;
            message.gemShopExchange = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("GemShopExchangeRequest");
        }

        /// <summary>
        /// 商店刷新按钮红点请求
        /// </summary>
        /// <param name="Type"></param>
        public static void ShopIndicatorRequest(int Type)
        {
            PBClickRefreshIconMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBClickRefreshIconMessage>();
            // The parameter Type is passed as iconType unchanged, with no range check here, so
            // whatever icon type the caller gives goes to the server.
            request.request.iconType = Type;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.ClickRefreshIcon;
            message.clickRefreshIcon = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("ShopIndicatorRequest");
        }

        /// <summary>
        /// 设置神秘岛自动刷新请求
        /// </summary>
        public static void MysterShopAutoRefreshRequest()
        {
            // GetDataSys(DataSysID.DS_USER) is cast with "as". If it returns any other type, dataSysUser is null
            // and the next access throws NullReferenceException.
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            PBMysteryAutoRefreshMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBMysteryAutoRefreshMessage>();
            // The uid sent is not a parameter. It is the id of the user held in the DS_USER data
            // system's ViewUser, so it reflects whatever user that data system holds at call time.
            request.request.uid = dataSysUser.ViewUser.userInfo.id;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.MysteryAutoRefresh;
            message.mysteryAutoRefresh = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("SendMysteryShopAutoRefreshRequest: \t\t" +
                "uid: " + request.request.uid);
        }

        /// <summary>
        /// 神秘商店手动刷新请求
        /// </summary>
        public static void MysteryShopRefreshRequest()
        {
            PBMysteryRefreshMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBMysteryRefreshMessage>();
            request.request.useMojo = true; // 用钻石刷新

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.MysteryRefresh;
            message.mysteryRefresh = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("SendMysteryShopRefreshRequest");
        }

        /// <summary>
        /// 遗忘殿堂刷新
        /// </summary>
        public static void GemShopRefreshRequest()
        {
            // Unlike the mystery-shop refresh, no field is set on the gem-shop request. It goes
            // out with only what BuildCommonMessage put in.
            PBGemShopRefreshMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBGemShopRefreshMessage>();

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.GemShopRefresh;
            message.gemShopRefresh = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("GemShopRefreshRequest");
        }

        /// <summary>
        /// Shared tail for the glyph and black-market refreshes. It wraps an already-filled
        /// PBCrusadeShopRefreshMessage under the CrusadeShopRefresh action, sends it and logs, so
        /// those callers differ only in the rereshType they set.
        /// </summary>
        static void SendCrusadeShopRefreshRequest(PBCrusadeShopRefreshMessage message)
        {
            PBBaseMessage baseMsg = new PBBaseMessage();
            baseMsg.action = PBBaseMessage.Action.CrusadeShopRefresh;
            baseMsg.crusadeShopRefresh = message;

            HttpMgr.Instance.Request(new HttpMsg(baseMsg, false));

            Logger.Log("CrusadeShopRefreshRequest");
        }

        /// <summary>
        /// 圣战商店刷新
        /// </summary>
        public static void CrusadeShopRefreshRequest()
        {
            // Builds the same CrusadeShopRefresh message as the helper above, but inline, and
            // leaves rereshType as BuildCommonMessage returned it. That unset value is what
            // separates this refresh from the glyph (1) and black-market (2) ones.
            PBCrusadeShopRefreshMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrusadeShopRefreshMessage>();

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.CrusadeShopRefresh;
            message.crusadeShopRefresh = request;
            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("CrusadeShopRefreshRequest");
        }

        /// <summary>
        /// 符文商店刷新
        /// </summary>
        public static void GlyphShopRefreshRequest()
        {
            PBCrusadeShopRefreshMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrusadeShopRefreshMessage>();
            // Setting rereshType to 1 is the only thing that makes this a glyph-shop refresh
            // rather than a crusade-shop one; the message type and action are the same.
            request.request.rereshType = 1;

            SendCrusadeShopRefreshRequest(request);
        }

        /// <summary>
        /// 黑市刷新
        /// </summary>
        public static void BlackShopRefreshRequest()
        {
            PBCrusadeShopRefreshMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrusadeShopRefreshMessage>();
            // Setting rereshType to 2 marks the black-market refresh; apart from that, this method
            // matches GlyphShopRefreshRequest line for line.
            request.request.rereshType = 2;

            SendCrusadeShopRefreshRequest(request);
        }

        public static void BuyDiamondItem(userconfigs.PBMojoPriceConf conf)
        {
            // The whole price configuration is stored on the purchase manager before the order is
            // requested, because MysteryShopGetOrderId passes on only conf.gid and the channel.
            // Any later purchase step that needs the rest of conf has to read it from
            // CurrentItemConf.
            ChannelDockingManager.Instance.GetPurchaseManager().CurrentItemConf = conf;

            // A null conf is stored without complaint on the line above and then throws
            // NullReferenceException here when conf.gid is read.
            MysteryShopGetOrderId(conf.gid, ChannelDockingManager.Instance.GetCurrentChannel());
        }

        /// <summary>
        /// 神秘商店购买获取订单Id
        /// </summary>
        /// <param name="gid">购买道具唯一表示Id</param>
        /// <param name="channel">渠道编号</param>
        static void MysteryShopGetOrderId(int gid, string channel)
        {
            // Asks the server to create a payment order for item gid on the given channel string.
            // Within this class it is reached only through BuyDiamondItem, which supplies the
            // channel from ChannelDockingManager.
            PBCreatePaymentOrderMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBCreatePaymentOrderMessage>();
            request.request.gid = gid;
            request.request.channel = channel;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.CreatePaymentOrder;
            message.createPaymentOrder = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("MysteryShopGetOrderId");
        }

        #region 针对商店购买钻石的SDK调用

        public static void VerifyAppStoreReceipt(string receipt)
        {
            // Fixes the receipt source to the string "appstore" and otherwise behaves exactly like
            // VerifyPurchaseReceipt.
            VerifyPurchaseReceipt("appstore", receipt);
        }

        public static void VerifyPurchaseReceipt(string type, string receipt)
        {
            PBPay3PartyReceiptMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBPay3PartyReceiptMessage>();
            request.request.source = type;
            request.request.receipt = receipt;
            // The currency comes from ProductInfoManager's PriceLocale at send time, not from the
            // receipt, so it is whatever locale that manager holds when this runs.
            request.request.currency = ProductInfoManager.Instance.PriceLocale;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.Pay3PartyReceipt;
            message.pay3PartyReceipt = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            // The full receipt string is written into the log line, not just a marker.
            Logger.Log("VerifyPurchaseReceipt: " + receipt);
        }

        #endregion

        #endregion

        /// <summary>
        /// 竞技场点数兑换物品请求
        /// </summary>
        /// <param name="gid">购买道具唯一表示Id</param>
        public static void BattleShopExchangeRequest(int gid)
        {
            PBArenaShopExchangeMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBArenaShopExchangeMessage>();
            request.request.gid = gid;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.ArenaShopExchange;
            message.arenaShopExchange = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("SendBattleShopExchangeRequest");
        }

        /// <summary>
        /// 同盟贡献兑换物品请求
        /// </summary>
        /// <param name="gid">购买道具唯一表示Id</param>
        public static void AllianceShopExchangeRequest(int gid)
        {
            PBAllianceShopExchangeMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBAllianceShopExchangeMessage>();
            request.request.gid = gid;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.AllianceShopExchange;
            message.allianceShopExchange = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("AllianceShopExchangeRequest");
        }

        /// <summary>
        /// Shared tail for the three exchange requests below. It wraps the filled
        /// PBCrusadeShopExchangeMessage under the CrusadeShopExchange action and sends it.
        /// </summary>
        static void SendCrusadeShopExchangeRequest(PBCrusadeShopExchangeMessage message)
        {
            PBBaseMessage baseMsg = new PBBaseMessage();
            baseMsg.action = PBBaseMessage.Action.CrusadeShopExchange;
            baseMsg.crusadeShopExchange = message;

            HttpMgr.Instance.Request(new HttpMsg(baseMsg, false));

            Logger.Log("CrusadeShopExchangeRequest");
        }
        
        /// <summary>
        /// 圣战商店兑换
        /// </summary>
        /// <param name="gid"></param>
        public static void CrusadeShopExchangeRequest(int gid)
        {
            PBCrusadeShopExchangeMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrusadeShopExchangeMessage>();
            request.request.gid = gid;

            SendCrusadeShopExchangeRequest(request);
        }

        /// <summary>
        /// 符文商店兑换
        /// </summary>
        /// <param name="gid"></param>
        public static void GlyphShopExchangeRequest(int gid)
        {
            PBCrusadeShopExchangeMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrusadeShopExchangeMessage>();
            request.request.gid = gid;
            // Setting type to 1 selects the glyph shop inside the shared crusade exchange message.
            // CrusadeShopExchangeRequest leaves type unset, and BlackShopExchangeRequest sets it
            // to 2.
            request.request.type = 1;

            SendCrusadeShopExchangeRequest(request);
        }

        /// <summary>
        /// 黑市兑换
        /// </summary>
        /// <param name="gid"></param>
        public static void BlackShopExchangeRequest(int gid)
        {
            PBCrusadeShopExchangeMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBCrusadeShopExchangeMessage>();
            request.request.gid = gid;
            // Setting type to 2 selects the black market; gid is set the same way as in the other
            // two exchange methods.
            request.request.type = 2;

            SendCrusadeShopExchangeRequest(request);
        }

        /// <summary>
        /// 积分抽奖活动获取奖励请求
        /// </summary>
        /// <param name="activityId">活动Id</param>
        /// <param name="isTenSummon">是否十连抽</param>
        public static void GetScoreLotteryActivityRewardRequest(int activityId, bool isTenSummon, bool isUseMojo)
        {
            PBActivityRecuiteMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBActivityRecuiteMessage>();
            request.request.activityId = activityId;
            request.request.isTen = isTenSummon;
            // isUseMojo is copied to useMojo with no check against isTenSummon, so all four
            // combinations of the two flags can be sent.
            request.request.useMojo = isUseMojo;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.ActivityRecuite;
            message.activityRecuite = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("GetScoreLotteryActivityRewardRequest");
        }

        /// <summary>
        /// 通用活动积分换领资源
        /// </summary>
        /// <param name="activityId">活动Id。</param>
        public static void GetActivityRewardRequest(int activityId, int Value)
        {
            PBGetActivityRewardMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetActivityRewardMessage>();
            request.request.activityId = activityId;
            // Value goes to valueInt as is; this method attaches no meaning to it and checks no
            // range.
            request.request.valueInt = Value;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.getActivityReward;
            message.getActivityReward = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("GetActivityRewardRequest");
        }
        /// <summary>
        /// 购买VIP奖励请求
        /// </summary>
        /// <param name="Level">VIP等级</param>
        public static void BuyVipRequest(int Level)
        {
            PBBuyVipRewardMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBBuyVipRewardMessage>();
            // Level is sent as vipLevel without being compared to the user's current VIP level.
            request.request.vipLevel = Level;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.BuyVipReward;
            message.buyVipReward = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("BuyVipRequest");
        }

        /// <summary>
        /// 兑换礼物兑换请求
        /// </summary>
        /// <param name="code">礼包兑换码</param>
        public static void ChargeRewardRequest(string code)
        {
            PBGetActivationCodeRewardMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetActivationCodeRewardMessage>();
            // The code is sent exactly as passed, with no trimming or validation in this method.
            request.request.actCode = code;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.GetActivationCodeReward;
            message.getActivationCodeReward = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("ChargeRewardRequest");
        }

        /// <summary>
        /// On Sale 活动购买奖励请求
        /// </summary>
        /// <param name="activityId">活动Id</param>
        /// <param name="ruleId">购买活动Id</param>
        public static void OnSaleBuyRequest(int activityId, long ruleId)
        {
            PBOnSaleBuyMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBOnSaleBuyMessage>();
            request.request.activityId = activityId;
            // ruleId arrives as a long, but the request field takes an int. In the default
            // unchecked context the cast keeps only the low 32 bits, so 2147483648 is sent as
            // -2147483648, while any id within int range passes through unchanged.
            request.request.ruleId = (int)ruleId;

            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.BuyOnSaleItem;
            message.buyOnSaleItem = request;

            HttpMgr.Instance.Request(new HttpMsg(message, false));

            Logger.Log("OnSaleBuyRequest");
        }
    }
}
