/*
 * Builds item, bag, equipment and gem requests and sends them to the server. Each sender method
 * gets a typed message from HttpMessageBuilder and fills its request fields. It then wraps the
 * message in a PBBaseMessage, setting the action and the matching payload field together, and
 * hands it to HttpMgr.Instance.Request or App.HttpManager.SendMessage. No method returns a result.
 * Some methods instead store a callback in a static field of HttpItemHandle, or record state in
 * this class's static fields or in UI frames. Each of those slots holds one value, so a second
 * call before the reply replaces what the first stored.
 */
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.UI;
using rpc;
using System;
using System.Collections.Generic;
using System.Linq;
using config;
using view;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Only static members, so the two fields below are process-wide state shared by every caller.
    /// </summary>
    class HttpItemSender
    {
        /// <summary>
        /// 记录购买道具的gid
        /// </summary>
        public static int CurrentBuyItemGid;
        /// <summary>
        /// 记录玩家使用道具的表格数据
        /// </summary>
        public static PBItemConf CurUseItemConf;

        /// <summary>
        /// 响应背包中的整理
        /// </summary>
        /// <param name="type">0、按物品类型  1、按物品品质</param>
        public static void SendBagResortRequset(int type)
        {
            // In every sender here the action value and the payload field are assigned as a
            // matching pair.
            PBResortBagMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBResortBagMessage>();
            request.request.type = type;
            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.ACT_RESORT_BAG;
            msg.ACT_RESORT_BAG = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            Logger.Log("SendBagResortRequset type:" + type);
        }

        /// <summary>
        ///背包道具售卖
        /// </summary>
        public static void SendSellBagItemRequset(long id,int gid, int num)
        {
            // Same message kind as SendPBItemSellMessage, but sent through HttpMgr with no caller
            // callback.
            PBItemSellMessage request=HttpMessageBuilder.Instance.BuildCommonMessage<PBItemSellMessage>();
            request.request.userItemId = id;
            request.request.gid = gid;
            request.request.count = num;
            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.itemSell;
            msg.itemSell = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));

            Logger.Log("SendSellBagItemRequset id:" + id + " gid:" + gid + " num:" + num);
        }

        /// <summary>
        /// 装备碎片合成
        /// </summary>
        public static void SendEquipFragmentSynthesisRequset(int gid)
        {
            PBSynthesisEquipMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBSynthesisEquipMessage>();
            request.request.gid = gid;
            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.synthesisEquip;
            msg.synthesisEquip = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            Logger.Log("SendEquipFragmentSynthesisRequset: \t\t\tgid = " + gid);
        }

        /// <summary>
        /// 提升装备等级
        /// </summary>
        public static void SendEquipEnhanceRequset(long id, int level, int addLevel = 0)
        {
            // The equipment id goes into key, and addLevel goes into count, which is 0 when the
            // caller omits it.
            PBEquipEnhanceMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBEquipEnhanceMessage>();
            request.request.key = id;
            request.request.level = level;
            // Sends addLevel as the count field.
            request.request.count = addLevel;
            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.equipEnhance;
            msg.equipEnhance = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            Logger.Log("SendEquipEnhanceRequset id: " + id + "\tlevel: " + level + "\tcount: " + addLevel);
        }

        /// <summary>
        /// 装备分解
        /// </summary>
        public static void SendEquipDecomposeRequset(List<long> IDs, Action<bool, List<PBViewReward>> callback)
        {
            // The callback is stored in a single static slot before sending. A second decompose
            // call before the reply replaces it.
            HttpItemHandle.EquipDecomposeCallback = callback;
            var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBEquipDecomposeMessage>();
            request.request.idList.AddRange(IDs);
            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.equipDecompose;
            msg.equipDecompose = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            // The ids are joined with spaces, so an empty list logs nothing after the prefix.
            Logger.Log("SendEquipDecomposeRequset w/ IDs: " + string.Join(" ", IDs.Select(e => e.ToString()).ToArray()));
        }

        /// <summary>
        /// 装备升级
        /// </summary>
        public static void SendEquipUpgradeMessageRequset(long id)
        {
            PBEquipUpgradeMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBEquipUpgradeMessage>();
            request.request.key = id;
            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.equipUpgrade;
            msg.equipUpgrade = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            Logger.Log("SendEquipUpgradeMessageRequset w/ ID: " + id);
        }

        /// <summary>
        /// 宝石合成
        /// </summary>
        public static void SendGemSynthesisRequset(int gid)
        {
            var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBGemSynthesisMessage>();
            request.request.gid = gid;
            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.gemSynthesis;
            msg.gemSynthesis = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            Logger.Log("SendGemSynthesisRequset gid:" + gid);
        }

        /// <summary>
        /// 宝石碎片合成
        /// </summary>
        public static void SendGemFragmentSynthesisRequset(int gid, HttpItemHandle.GemFragmentSynthesisHandler callBack = null)
        {
            // The default null is assigned too, which clears any callback left from an earlier
            // call.
            HttpItemHandle.gemFragmentSynthesisCallBack = callBack;
            var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBgemFragmentSynthesisMessage>();
            request.request.gid = gid;
            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.gemFragmentSynthesis;
            msg.gemFragmentSynthesis = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            Logger.Log("SendGemFragmentSynthesisRequset gid:" + gid);
        }

        /// <summary>
        /// 宝石镶嵌
        /// </summary>
        public static void SendGemInlayRequset(long equipID, List<long> gems, List<int> slots)
        {
            // The slots are copied into the equipment frame's list before the request goes out,
            // replacing whatever was there. This needs EquipInformationFrame.Instance to exist.
            EquipInformationFrame.Instance.ShowEffectSlots.Clear();
            EquipInformationFrame.Instance.ShowEffectSlots.AddRange(slots);

            var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBGemInlayMessage>();
            request.request.equipId = equipID;
            // gems and slots are sent as parallel lists, position by position, with no length
            // check here.
            request.request.gemId.AddRange(gems);
            request.request.slot.AddRange(slots);
            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.gemInlay;
            msg.gemInlay = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            Logger.Log("SendGemInlayRequset equipID:" + equipID);
        }

        /// <summary>
        /// 宝石镶嵌单个
        /// </summary>
        public static void SendGemInlayRequset(long equipID, long gem, int slot)
        {
            // Wraps the single gem and slot into one-element lists, so they take the same path as
            // the list overload, including the ShowEffectSlots reset.
            List<long> gems = new List<long>();
            gems.Add(gem);
            List<int> slots = new List<int>();
            slots.Add(slot);
            SendGemInlayRequset(equipID, gems, slots);
        }

        /// <summary>
        /// 宝石卸下
        /// </summary>
        public static void SendGemUnInlayRequset(long equipID, int slot)
        {
            var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBGemUnInlayMessage>();
            request.request.equipId = equipID;
            // The slot field is a list; this adds one slot only.
            request.request.slot.Add(slot);
            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.gemUnInlay;
            msg.gemUnInlay = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            Logger.Log("SendGemUnloadRequset :" + equipID + "  slot:" + slot);
        }

        /// <summary>
        /// 宝石分解
        /// </summary>
        public static void SendGemDecomposeRequest(List<int> gemIDs, List<int> gemCounts, Action<bool, PBViewReward> callback = null)
        {
            // Passing no callback stores null, which clears any earlier decompose callback.
            HttpItemHandle.GemDecomposeCallback = callback;
            var request = HttpMessageBuilder.Instance.BuildCommonMessage<PBGemDecomposeMessage>();
            // gid and gemCount are parallel lists, so entry i of gemCounts goes with entry i of
            // gemIDs.
            request.request.gid.AddRange(gemIDs);
            request.request.gemCount.AddRange(gemCounts);
            var msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.gemDecompose;
            msg.gemDecompose = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            // Aggregate without a seed throws on an empty sequence, so both lists must be
            // non-empty. By this point the request has already been handed to HttpMgr.
            Logger.Log("SendGemDecomposeRequest w/ IDs: " + gemIDs.Select(e => e.ToString()).Aggregate((a, b) => a + ", " + b) + ", Counts: " + gemCounts.Select(e => e.ToString()).Aggregate((a, b) => a + ", " + b));
        }

        #region 道具购买+道具使用

        /// <summary>
        /// 金手指显示
        /// </summary>
        public static void GoldFingerRequset()
        {
            PBUseGoldenFingerMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBUseGoldenFingerMessage>();
            // Always requests a count of 1.
            request.request.count = 1;
            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.useGoldenFinger;
            msg.useGoldenFinger = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            Logger.Log("GoldFingerRequset");
        }

        /// <summary>
        /// 道具购买
        /// </summary>
        public static void SendBuyItemRequset(int id, int level, int count, long targetId = 0)
        {
            // Recorded before sending, so it is already set when the reply arrives.
            CurrentBuyItemGid = id;
            PBItemBuyMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBItemBuyMessage>();
            request.request.gid = id;
            request.request.buyCount = count;
            request.request.level = level;
            // A targetId of 0 means no target. The Specified flag is set to false so targetId is
            // marked as not present; this also means a real id of 0 cannot be sent as a target.
            if (targetId != 0)
            {
                request.request.targetIdSpecified = true;
                request.request.targetId = targetId;
            }
            else
            {
                request.request.targetIdSpecified = false;
            }



            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.itemBuy;
            msg.itemBuy = request;
            HttpMgr.Instance.Request(new HttpMsg(msg));
            Logger.Log("SendBuyItemRequset");
        }

        /// <summary>
        /// 使用主公技能书
        /// </summary>
        public static void SendPBMasterItemUseMessage(long HeroId, Action<PBBaseMessage, PBBaseMessage> successCallback = null)
        {
            PBUseMasteryItemMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBUseMasteryItemMessage>();
            // Clears the gid and count lists before they are rebuilt from MasterItemInfos as
            // parallel lists. An empty MasterItemInfos sends both lists empty.
            request.request.gid.Clear();
            request.request.count.Clear();

            foreach (MasterItemInfo item in HeroInformationFrameWapper.MasterItemInfos)
            {
                request.request.gid.Add(item.Gid);
                request.request.count.Add(item.Count);
            }
            request.request.heroId = HeroId;
            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.useMasteryItem;
            msg.useMasteryItem = request;
            // Goes through App.HttpManager with the caller's success callback, not through
            // HttpMgr.
            App.HttpManager.SendMessage(msg, successCallback);

            Logger.Log("SendPBMasterItemUseMessage");
        }

        /// <summary>
        /// 使用道具
        /// </summary>
        public static void SendPBItemUseMessage(long Id, int Count, long targetId = 0)
        {
            CurUseItemConf = null;
            // Finds the owned item by its user item id, then loads its table row by gid. The loop
            // stops at the first match.
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            foreach (PBViewItem item in dataUser.ViewUser.items)
            {
                if (item.id ==   Id)
                {
                    CurUseItemConf = App.Game.ConfigureMgr.GetItemConf(item.gid);
                    break;
                }
            }
            // An unknown id returns quietly, with no toast and no request.
            if (CurUseItemConf == null) { return; }
            bool PreventSuccessToast = false;
            // The branches set the text BagFrame shows after use. For types 1 to 4 the per-unit
            // amount is multiplied by Count; for example, sp 20 with Count 3 formats 60 into
            // text_527.
            if (CurUseItemConf.type ==  1)//体力药水 加体力
            {
                BagFrame.UseItemSuccessText = string.Format(MultilanguageMgr.GetMutiText("text_527"), CurUseItemConf.sp * Count);
            }
            else if (CurUseItemConf.type ==  2)//精力药水，加精力
            {
                BagFrame.UseItemSuccessText = string.Format(MultilanguageMgr.GetMutiText("text_528"), CurUseItemConf.power * Count);
            }
            else if (CurUseItemConf.type ==  3)//金币包
            {
                BagFrame.UseItemSuccessText = string.Format(MultilanguageMgr.GetMutiText("text_529"), CurUseItemConf.gold * Count);
            }
            else if (CurUseItemConf.type ==  4)//魔力包
            {
                BagFrame.UseItemSuccessText = string.Format(MultilanguageMgr.GetMutiText("text_530"), CurUseItemConf.mojo * Count);
            }
            else if (CurUseItemConf.type ==  5)//宝箱 需要钥匙
            {
                // A type 5 item needs the item whose gid is in boxGid to be owned. If it is
                // missing, a toast names that item and the method returns before any request is
                // built.
                DataSysUser data = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                if (data.GetItem(CurUseItemConf.boxGid) == null)
                {
                    PBItemConf key = App.Game.ConfigureMgr.GetItemConf(CurUseItemConf.boxGid);   //配表道具信息
                    UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_531"), MultilanguageMgr.GetMutiText(key.nameId)));
                    return;                                         //没钥匙不给用 给提示
                }
                else
                {
                    BagFrame.UseItemSuccessText = MultilanguageMgr.GetMutiText("use_item_get_new_item");
                }
            }
            else if (CurUseItemConf.type ==  6)//钥匙
            {
                DataSysUser data = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                // A type 6 item checks for the item in boxKey. If it is missing, a toast names it
                // and the method returns before sending.
                if (data.GetItem(CurUseItemConf.boxKey) == null)       //背包中没有对应宝箱无法使用钥匙
                {
                    PBItemConf key = App.Game.ConfigureMgr.GetItemConf(CurUseItemConf.boxKey);   //配表道具信息
                    UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_532"), MultilanguageMgr.GetMutiText(key.nameId)));
                    return;                                         //没宝箱不给用 给提示
                }
                else
                {
                    BagFrame.UseItemSuccessText = MultilanguageMgr.GetMutiText("use_item_get_new_item");
                }
            }
            else if (CurUseItemConf.type == 8)//VIP经验上升
            {
                BagFrame.UseItemSuccessText = MultilanguageMgr.GetMutiText("text_674");
            }
            else if (CurUseItemConf.type == 14)//等级礼包  需要显示自定义内容屏蔽
            {
                // This branch leaves UseItemSuccessText unchanged, so the text from an earlier use
                // remains. The local flag drives the BackgroundMsgs step below.
                PreventSuccessToast = true;
                BagFrame.PreventSuccessToast = true;
            }
            else if( CurUseItemConf.type == 20 ) //进阶精华
            {
                BagFrame.UseItemSuccessText = MultilanguageMgr.GetMutiText("text_715");
            }
            else
            {
                BagFrame.UseItemSuccessText = MultilanguageMgr.GetMutiText("item_use_success");
            }

            PBItemUseMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBItemUseMessage>();
            request.request.userItemId =  Id;
            request.request.count =   Count;
            // Unlike the buy request, targetId is always assigned here, with no Specified flag.
            request.request.targetId =  targetId;   //使用不包含战宠的兑换类道具时，此字段传0
            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.itemUse;
            msg.itemUse = request;
            
            // Only type 14 items set the flag. For them the message is added to
            // NetWaitUIFrame.BackgroundMsgs before the request is made.
            if (PreventSuccessToast)        //会弹奖励界面
            {
                NetWaitUIFrame.BackgroundMsgs.Add(msg);
            }

            HttpMgr.Instance.Request(new HttpMsg(msg));

            Logger.Log("SendPBItemUseMessage\t\tId = " + Id + "\tCount = " + Count + "\ttargetId = " + targetId);
        }


        /// <summary>
        /// 道具出售
        /// </summary>
        public static void SendPBItemSellMessage(long itemId, int count, int gid, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            // Sends no log line and relies on App.HttpManager to call successCallback.
            PBItemSellMessage request = HttpMessageBuilder.Instance.BuildCommonMessage<PBItemSellMessage>();
            request.request.count =   count;
            request.request.userItemId =  itemId;
            request.request.gid =   gid;
            PBBaseMessage msg = new PBBaseMessage();
            msg.action = PBBaseMessage.Action.itemSell;
            msg.itemSell = request;
            App.HttpManager.SendMessage(msg, successCallback);
        }

        #endregion
    }
}
