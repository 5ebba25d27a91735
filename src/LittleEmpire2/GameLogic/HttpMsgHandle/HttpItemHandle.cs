/*
 * Applies the server's replies to item requests (selling, equipment enhance, upgrade, decompose
 * and fragment synthesis, gem synthesis, inlay, un-inlay and decompose, gold finger, buying and
 * using items) to local data and to whichever UI frames are open. Each handler reads its own
 * sub-message from the shared PBBaseMessage and acts mainly when commonResponse.success is true.
 * Most handlers first call ReBuildBagList on the item data system, then update each frame that
 * GUIFrameMgr reports as active, often through CallWapperFunction with a method name. Context for
 * the pending request comes from static state that must be set before the reply arrives: the
 * one-shot callback fields, HttpItemSender.CurrentBuyItemGid and CurUseItemConf, and the static
 * equipment fields on the frames, which are re-fetched from the data system by id.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using UnityEngine;
using view;
namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    /// <summary>
    /// Holds no state apart from the three static callback fields. Every handler is static and
    /// receives the whole PBBaseMessage, but reads only its own field of it.
    /// </summary>
    internal class HttpItemHandle
    {
        /// <summary>
        /// One-shot listener for the next equipment decompose reply. It receives the success flag
        /// and the reward list, or null on failure, and is then cleared, so a caller must set it
        /// again before each request.
        /// </summary>
        public static Action<bool, List<PBViewReward>> EquipDecomposeCallback;
        /// <summary>
        /// One-shot listener for gem decompose. It is called with (true, reward) on success or
        /// (false, null) on failure, then cleared.
        /// </summary>
        public static Action<bool, PBViewReward> GemDecomposeCallback;
        /// <summary>
        /// One-shot listener for gem fragment synthesis. It receives the whole message on success
        /// or null on failure, and is cleared after either call.
        /// </summary>
        public static GemFragmentSynthesisHandler gemFragmentSynthesisCallBack;

        public static void HandleBagResortResponse(PBBaseMessage msg)
        {
        }

        public static void HandleSellBagItemResponse(PBBaseMessage msg)
        {
            var response = msg.itemSell;
            // Nothing happens on failure: no log, no refresh.
            if (response.commonResponse.success)
            {
                var itemManager = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                // The bag list is rebuilt before the refresh so that RefreshBag reads the contents
                // after the sale.
                itemManager.ReBuildBagList();
                // The frame is fetched with GetFrame and is not checked with IsActive, so
                // RefreshBag is sent whether or not the bag is showing.
                var bagFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BagFrame) as BagFrame;
                bagFrame.CallWapperFunction("RefreshBag");
                //刷新背包
            }
        }

        public static void HandleEquipFragmentSynthesisResponse(PBBaseMessage msg)
        {
            var response = msg.synthesisEquip;
            if (response.commonResponse.success)
            {
                // Only the id of the new equipment is passed on. The fragment frame handles its
                // own lookup from that id.
                EquipFragmentFrame.Instance.EquipFragmentSynthesisSuccess(response.response.id);
            }
            else
            {
                // Failure is only logged. No UI is told about it.
                Logger.Log("EquipFragmentSynthesisResponse Error");
            }
        }

        public static void HandleEquipEnhanceResponse(PBBaseMessage msg)
        {
            var response = msg.equipEnhance;
            if (response.commonResponse.success)
            {
                var itemManager = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                // The rebuild comes first so that GetEquip below returns the enhanced stats rather
                // than the earlier copy.
                itemManager.ReBuildBagList();
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipUpgradeFrame))
                {
                    // Replaces the frame's cached equipment with the fresh copy found by the old
                    // id. The choose and equip frames below receive this same refreshed object.
                    EquipUpgradeFrame.viewEquip = itemManager.GetEquip(EquipUpgradeFrame.viewEquip.id);
                    var eqf = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipUpgradeFrame) as EquipUpgradeFrame;
                    // The batch equipment is read from the frame instance, not from the reply.
                    eqf.CallWapperFunction("OnUpgradeFromServer",
                        EquipUpgradeFrame.Instance.BatchViewEquip);

                    // The choose and equip frames are checked only inside the upgrade-frame
                    // branch, so they are not updated when the enhance came from somewhere else.
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipChooseFrame))
                    {
                        var ecf = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipChooseFrame) as EquipChooseFrame;
                        ecf.CallWapperFunction("UpdateItem", EquipUpgradeFrame.viewEquip);
                    }

                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipFrame))
                    {
                        var ef = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipFrame) as EquipFrame;
                        ef.CallWapperFunction("UpdateItem", EquipUpgradeFrame.viewEquip);
                    }
                }

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
                {
                    HeroInformationFrame.Instance.Refresh();
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BagFrame))
                {
                    BagFrame.Instance.CallWapperFunction("RefreshBag");
                }
                // Runs on every successful enhance, regardless of which frames are active.
                EquipInformationFrame.Instance.CallWapperFunction("CheckWaitSendOneKeyInlay");

            }
        }

        public static void HandleEquipDecomposeResponse(PBBaseMessage msg)
        {
            var response = msg.equipDecompose;

            // With no listener set, the reply is ignored entirely, even on success.
            if (EquipDecomposeCallback != null)
            {
                // Rewards are read only on success. On failure the listener gets null, so it must
                // test the flag before using the list.
                EquipDecomposeCallback(response.commonResponse.success, response.commonResponse.success
                    ? response.response.rewards
                    : null);
                // Cleared after the call, so a repeated or late reply with no new listener does
                // nothing.
                EquipDecomposeCallback = null;
            }
        }

        public static void HandleEquipUpgradeMessageResponse(PBBaseMessage msg)
        {
            var response = msg.equipUpgrade;
            if (response.commonResponse.success)
            {
                // The new equipment is taken straight from the reply. The enhance and inlay
                // handlers instead re-fetch it from the data system, and this handler does not
                // rebuild the bag list.
                EquipInformationFrame.viewEquip = response.response.newEquip;
                EquipInformationFrame.Instance.CallWapperFunction("InitUI",
                    EquipInformationFrame.viewEquip);
                // The confirm frame opens after the information frame has been re-initialized with
                // the evolved equipment.
                App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipEvolveConfirmFrame);

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipFrame))
                {
                    EquipFrame.Instance.CallWapperFunction("RefreshTable");
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BagFrame))
                {
                    BagFrame.Instance.CallWapperFunction("RefreshBag");
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
                {
                    HeroInformationFrame.Instance.Refresh();
                }
                // Broadcast through EventMgr. The inlay and un-inlay handlers send the same named
                // event after they change equipment.
                App.Game.EventMgr.SendEvent(new NorGameEvent("UpdateHeroToBattleIndicator"));
            }
        }

        public static void HandleGemSynthesisResponse(PBBaseMessage msg)
        {
            var response = msg.gemSynthesis;
            if (response.commonResponse.success)
            {
                var itemManager = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                // The rebuild comes before any frame refresh so that gem counts shown in those
                // frames are current.
                itemManager.ReBuildBagList();
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipInformationFrame))
                {
                    // Re-initializes with the frame's existing viewEquip. It is not re-fetched
                    // here, because synthesis changes bag gems rather than the equipment.
                    EquipInformationFrame.Instance.CallWapperFunction("InitUI",
                        EquipInformationFrame.viewEquip);
                }

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.GemAcquireStatckFrame))
                {
                    GemAcquireStatckFrame.Instance.CallWapperFunction("OnSynthesisSuccess");
                }

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.GemFrame))
                {
                    // The gem frame gets both a direct SynthesisSuccess call and the wrapper's
                    // OnSynthesisSuccess, in that order.
                    GemFrame.Instance.SynthesisSuccess();
                    GemFrame.Instance.CallWapperFunction("OnSynthesisSuccess");
                }
            }
        }

        public static void HandleGemFragmentSynthesisResponse(PBBaseMessage msg)
        {
            var response = msg.gemFragmentSynthesis;
            if (response.commonResponse.success)
            {
                var itemManager = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                // The rebuild comes before every frame refresh, and the frames are all refreshed
                // before the listener runs.
                itemManager.ReBuildBagList();
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipFragmentFrame))
                {
                    EquipFragmentFrame.Instance.Refresh();

                    // The success toast is shown only when the equipment fragment frame is open.
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1049"), 0);
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.GemAcquireStatckFrame))
                {
                    GemAcquireStatckFrame.Instance.CallWapperFunction("OnSynthesisSuccess");
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipInformationFrame))
                {
                    EquipInformationFrame.Instance.CallWapperFunction("InitUI",
                        EquipInformationFrame.viewEquip);
                }

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BagFrame))
                {
                    BagFrame.Instance.CallWapperFunction("RefreshBag");
                }

                // The listener is called last, after all UI refreshes, then cleared.
                if (gemFragmentSynthesisCallBack != null)
                {
                    gemFragmentSynthesisCallBack(response);
                    gemFragmentSynthesisCallBack = null;
                }
            }
            else
            {
                if (gemFragmentSynthesisCallBack != null)
                {
                    // On failure no UI is refreshed; only the listener hears of it, through a null
                    // argument.
                    gemFragmentSynthesisCallBack(null);
                    gemFragmentSynthesisCallBack = null;
                }
            }
        }

        public static void HandleGemInlayResponse(PBBaseMessage msg)
        {
            var response = msg.gemInlay;
            if (response.commonResponse.success)
            {
                var itemManager = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                // The equipment is looked up by id before ReBuildBagList runs. The bag list is
                // rebuilt only after the information frame has been re-initialized.
                EquipInformationFrame.viewEquip = itemManager.GetEquip(EquipInformationFrame.viewEquip.id);

                // GetFrame is used without an IsActive check, so the information frame is always
                // re-initialized and plays its gem attribute tween.
                var eiff = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipInformationFrame) as EquipInformationFrame;
                eiff.CallWapperFunction("InitUI",
                    EquipInformationFrame.viewEquip);
                eiff.CallWapperFunction("PlayInlayedGemAttTween");
                itemManager.ReBuildBagList();

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipChooseFrame))
                {
                    var ef = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipChooseFrame) as EquipChooseFrame;
                    ef.CallWapperFunction("UpdateItem", EquipInformationFrame.viewEquip);
                }

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipInlayFrame))
                {
                    // The inlay frame keeps its own ViewEquip, separate from the information
                    // frame's, so it is re-fetched separately by its own id.
                    EquipInlayFrame.ViewEquip = itemManager.GetEquip(EquipInlayFrame.ViewEquip.id);
                    EquipInlayFrame.Instance.CallWapperFunction("OnInlaySuccess", EquipInlayFrame.ViewEquip);
                }

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipFrame))
                {
                    var ef = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipFrame) as EquipFrame;
                    ef.CallWapperFunction("UpdateItem", EquipInformationFrame.viewEquip);
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BagFrame))
                {
                    BagFrame.Instance.CallWapperFunction("RefreshBag");
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
                {
                    HeroInformationFrame.Instance.Refresh();
                }
                // Advances the newbie guide when the current step's arrow targets the inlay-all
                // button path.
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null
                    && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget
                    == "Camera/Anchor/Panel/ButtonRoot/InlayAll")
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
                // This check re-reads ActiveNewbieGuide after any advance above. If the first
                // NextStep leads to a step whose arrow targets "Inlay", the guide advances twice
                // in one reply.
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null
                    && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Inlay")
                {
                    App.Game.NewbieGuideMgr.NextStep();
                }
                App.Game.EventMgr.SendEvent(new NorGameEvent("UpdateHeroToBattleIndicator"));
            }
        }

        public static void HandleGemUnInlayResponse(PBBaseMessage msg)
        {
            var response = msg.gemUnInlay;
            if (response.commonResponse.success)
            {
                // The choose frame is closed first. Its static ViewEquip and SourceFrameId stay
                // readable afterwards and drive the rest of this handler.
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemChooseFrame);
                var itemManager = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                GemChooseFrame.ViewEquip = itemManager.GetEquip(GemChooseFrame.ViewEquip.id);
                // SourceFrameId records which frame opened the gem chooser. Only the inlay and
                // information frames are handled; any other id skips the switch.
                switch (GemChooseFrame.SourceFrameId)
                {
                    //宝石镶嵌
                    case (int)GameFrameID.EquipInlayFrame:
                        // The inlay frame's own equipment is refreshed, but OnUnInlaySuccess is
                        // passed GemChooseFrame.ViewEquip, which was fetched above.
                        EquipInlayFrame.ViewEquip = itemManager.GetEquip(EquipInlayFrame.ViewEquip.id);
                        var eifg = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipInlayFrame) as EquipInlayFrame;
                        eifg.CallWapperFunction("OnUnInlaySuccess",
                            GemChooseFrame.ViewEquip);
                        break;
                    case (int)GameFrameID.EquipInformationFrame:
                        // The information frame's static field is refreshed by id, while InitUI
                        // receives GemChooseFrame.ViewEquip.
                        EquipInformationFrame.viewEquip = itemManager.GetEquip(EquipInformationFrame.viewEquip.id);
                        var eiff = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipInformationFrame) as EquipInformationFrame;
                        eiff.CallWapperFunction("InitUI",
                            GemChooseFrame.ViewEquip);
                        break;
                }
                itemManager.ReBuildBagList();

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipFrame))
                {
                    var ef = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipFrame) as EquipFrame;
                    // The equipment list receives the copy held by the choose frame.
                    ef.CallWapperFunction("UpdateItem", GemChooseFrame.ViewEquip);
                }
                App.Game.EventMgr.SendEvent(new NorGameEvent("UpdateHeroToBattleIndicator"));

                itemManager.ReBuildBagList();
            }
        }

        public static void HandleGemDecomposeResponse(PBBaseMessage msg)
        {
            var response = msg.gemDecompose;
            if (response.commonResponse.success)
            {
                // Only the first reward is forwarded; this reply carries a single reward, not a
                // list.
                if (GemDecomposeCallback != null)
                {
                    GemDecomposeCallback(true, response.response.reward);
                    GemDecomposeCallback = null;
                }
            }
            else
            {
                if (GemDecomposeCallback != null)
                {
                    // Failure is reported only through the listener. With no listener set, nothing
                    // happens.
                    GemDecomposeCallback(false, null);
                    GemDecomposeCallback = null;
                }
            }
        }

        public static void HandleGoldFingerResponse(PBBaseMessage msg)
        {
            Logger.Log("HandleGoldFingerResponse");
            var response = msg.useGoldenFinger;
            if (response.commonResponse.success)
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.GoldfingerInfoFrame))
                {
                    // Refresh runs before GoldTotal and Times are set. SetEffect then runs after
                    // both, so it sees the new values.
                    GoldfingerInfoFrame.Instance.Refresh();
                    // Only the first entry of golds is read. The list must hold at least one entry
                    // whenever this frame is active, or indexing throws.
                    GoldfingerInfoFrame.Instance.GoldTotal = response.response.golds[0].gold;
                    GoldfingerInfoFrame.Instance.Times = response.response.golds[0].multiple;
                    GoldfingerInfoFrame.Instance.SetEffect();
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ShopFrame))
                {
                    // Refreshes the current shop tab and passes a fixed value as the second
                    // argument. The buy handler passes chooseShopItemIndex in that position.
                    ShopFrame.Instance.Refresh(ShopFrame.Instance.CurrentTab, 50000007);
                }
            }
        }

        public static void HandleBuyItemResponse(PBBaseMessage msg)
        {
            Logger.Log("HandleBuyItemResponse");
            var response = msg.itemBuy;
            if (response.commonResponse.success)
            {
                // Buying the beer item from a dialog opened outside the shop updates that dialog:
                // SetValue2 gets the unused count and SetValue1 the price recalculated by the shop
                // data system.
                if (!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ShopFrame)
                    && HttpItemSender.CurrentBuyItemGid == (int)GlobalType.BeerItem
                    && App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CommonDialogFrame))
                {
                    DataSysShop shops = (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP);
                    int price = shops.CalSingleShopItemMojo((int)GlobalType.BeerItem);
                    DataSysItem itemDataSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
                    CommonDialogFrame.Instance.CallWapperFunction("SetValue2", itemDataSys.GetUnUsedItemCount((int)GlobalType.BeerItem).ToString());
                    CommonDialogFrame.Instance.CallWapperFunction("SetValue1", price.ToString());
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroInformationFrame))
                {
                    // Goes through the frame's wrapper component to re-show the master panel, so
                    // updated item counts appear there.
                    HeroInformationFrame.Instance.Root.GetComponent<HeroInformationFrameWapper>().ShowMasterPanel();
                }
                // When the shop is open it handles the result itself. The return means none of the
                // steps below run.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ShopFrame))
                {
                    ShopFrame.Instance.Refresh(ShopFrame.Instance.CurrentTab, ShopFrame.Instance.chooseShopItemIndex);
                    ShopCountFrame.Instance.ShowBuyResultTips();
                    return;
                }
                // A gold-only purchase shows gold tips and returns early. The instance-reset item
                // and the stamina gid are excluded, so they fall through to the later branches
                // that show their own messages.
                if (ShopCountFrame.Instance.ViewType == ShopCountFrame.ViewTypeForOnlyGold
                    && HttpItemSender.CurrentBuyItemGid != App.Game.ConfigureMgr.Cfg.globalConf.instanceResetItemId
                    && HttpItemSender.CurrentBuyItemGid != UICommon.BuyStaminValueGid)
                {
                    ShopCountFrame.Instance.ShowBuyGoldTips();
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BistroLotteryFrame))
                    {
                        BistroLotteryFrame.Instance.CallWapperFunction("UpdateResourceUIValue");
                    }
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureMapFrame))
                    {
                        // Same dialog update as the adventure-map block further down. It is
                        // repeated here because this branch returns before reaching that block.
                        DataSysItem itemDataSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
                        CommonDialogFrame.Instance.CallWapperFunction("SetValue2", itemDataSys.GetUnUsedItemCount(HttpItemSender.CurrentBuyItemGid).ToString());
                        if (HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid)
                        {
                            DataSysShop shops = (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP);
                            int staminPrice = shops.CalSingleShopItemMojo(App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid);
                            CommonDialogFrame.Instance.CallWapperFunction("SetValue1", staminPrice.ToString());
                        }
                    }
                    return;
                }
                // From here on, each block updates the frame it checks, so several can run for one
                // reply.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ActivityFrame))
                {
                    ActivityFrame.Instance.Refresh();
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.SignRewardFrame))
                {
                    ////begin 锦囊 加上这个消耗的显示
                    DataSysItem itemDataSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
                    // The common dialog's second value shows how many of the bought item are now
                    // unused.
                    CommonDialogFrame.Instance.CallWapperFunction("SetValue2", itemDataSys.GetUnUsedItemCount(HttpItemSender.CurrentBuyItemGid).ToString());
                    ////end 锦囊 加上这个消耗的显示
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BistroFrame))
                {
                    DataSysItem itemDataSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
                    CommonDialogFrame.Instance.CallWapperFunction("SetValue2", itemDataSys.GetUnUsedItemCount(HttpItemSender.CurrentBuyItemGid).ToString());
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureMapFrame))
                {
                    DataSysItem itemDataSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
                    CommonDialogFrame.Instance.CallWapperFunction("SetValue2", itemDataSys.GetUnUsedItemCount(HttpItemSender.CurrentBuyItemGid).ToString());
                    if (HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid)
                    {
                        DataSysShop shops = (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP);
                        int staminPrice = shops.CalSingleShopItemMojo(App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid);
                        CommonDialogFrame.Instance.CallWapperFunction("SetValue1", staminPrice.ToString());
                    }
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.UseCountFrame))
                {
                    // This block always uses powerShopGid, not the item just bought. The dialog
                    // shows the count and price of that configured item.
                    int staminaItemGid = App.Game.ConfigureMgr.Cfg.globalConf.powerShopGid;
                    DataSysShop shops = (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP);
                    int staminPrice = shops.CalSingleShopItemMojo(staminaItemGid);
                    DataSysItem itemDataSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
                    CommonDialogFrame.Instance.CallWapperFunction("SetValue2", itemDataSys.GetUnUsedItemCount(staminaItemGid).ToString());
                    CommonDialogFrame.Instance.CallWapperFunction("SetValue1", staminPrice.ToString());
                }

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleResultFrame))
                {
                    // In the battle result screen the count is updated only if the dialog is open,
                    // but the stamina price update below runs either way.
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CommonDialogFrame))
                    {
                        DataSysItem itemDataSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
                        CommonDialogFrame.Instance.CallWapperFunction("SetValue2", itemDataSys.GetUnUsedItemCount(HttpItemSender.CurrentBuyItemGid).ToString());
                    }
                    if (HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid)
                    {
                        DataSysShop shops = (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP);
                        int staminPrice = shops.CalSingleShopItemMojo(App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid);
                        CommonDialogFrame.Instance.CallWapperFunction("SetValue1", staminPrice.ToString());
                    }
                }

                // Buying the SuoNa item resets the talk data system even when the talk frame is
                // closed.
                if (HttpItemSender.CurrentBuyItemGid == (int)GlobalType.SuoNa)
                {
                    var talks = (DataSysTalk)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK);
                    talks.Reset();
                }

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.TalkFrame))
                {
                    var talks = (DataSysTalk)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK);
                    // The talk data is reset again here, whether or not the SuoNa reset above also
                    // ran.
                    talks.Reset();

                    TalkFrame.Instance.Root.GetComponent<TalkFrameWrapper>().SetLabaNum();
                    // After updating the laba count, OnSend runs, then a toast is chosen from
                    // TalkFrame.IsSpeak. The return skips the generic result messages below.
                    TalkFrame.Instance.Root.GetComponent<TalkFrameWrapper>().OnSend();
                    if (TalkFrame.IsSpeak)
                    {
                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1313"), 0);
                    }
                    else
                    {
                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1312"), 0);
                    }
                    return;
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ShopFrame))
                {
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CommonDialogFrame))
                    {
                        DataSysItem itemDataSys = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
                        // With the dialog open, the instance-reset item shows toast text_971. Any
                        // other item refreshes the stamina price if it is the stamina gid and
                        // shows the count frame's result tips. The dialog count is updated in both
                        // cases.
                        if (HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.instanceResetItemId)
                        {
                            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_971"), 0);
                        }
                        else
                        {
                            if (HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid)
                            {
                                DataSysShop shops = (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP);
                                int staminPrice = shops.CalSingleShopItemMojo(App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid);
                                CommonDialogFrame.Instance.CallWapperFunction("SetValue1", staminPrice.ToString());
                            }
                            ShopCountFrame.Instance.ShopItemGid = HttpItemSender.CurrentBuyItemGid;
                            ShopCountFrame.Instance.ShowBuyResultTips();
                        }
                        CommonDialogFrame.Instance.CallWapperFunction("SetValue2", itemDataSys.GetUnUsedItemCount(HttpItemSender.CurrentBuyItemGid).ToString());
                    }
                    else
                    {
                        // With no dialog open, the message is picked by gid: text_971 for the
                        // reset item, result tips for the stamina or power gid, and text_820 as a
                        // toast for anything else.
                        if (HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.instanceResetItemId)
                        {
                            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_971"), 0);
                        }
                        else if (HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid || HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.powerShopGid)
                        {
                            ShopCountFrame.Instance.ShopItemGid = HttpItemSender.CurrentBuyItemGid;
                            ShopCountFrame.Instance.ShowBuyResultTips();
                        }
                        else
                        {
                            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_820"), 0);
                        }
                    }
                }
                else
                {
                    // Outside the shop, text_971 needs the adventure map to be open. The stamina
                    // and power gids show result tips, and every other item ends in a modal
                    // message box for text_820 rather than a toast.
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AdventureMapFrame)
                        && HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.instanceResetItemId)
                    {
                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_971"), 0);
                    }
                    else if (HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.staminaItemShopGid || HttpItemSender.CurrentBuyItemGid == App.Game.ConfigureMgr.Cfg.globalConf.powerShopGid)
                    {
                        ShopCountFrame.Instance.ShopItemGid = HttpItemSender.CurrentBuyItemGid;
                        ShopCountFrame.Instance.ShowBuyResultTips();
                    }
                    else
                    {
                        UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_820"));
                    }
                }
            }
        }

        /// <summary>
        /// Signature of gemFragmentSynthesisCallBack. The message argument is null when the
        /// synthesis failed.
        /// </summary>
        public delegate void GemFragmentSynthesisHandler(PBgemFragmentSynthesisMessage message);

        public static void UseRecruitCard(BistroFrame.ActionType actionType)
        {
            //检查酒馆指标状态,并在此阶段关闭指标
            var bistro = App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.HeroTavern);
            var indicator = bistro.Go.transform.GetComponentInChildren<IndicatorButton>();
            if (indicator != null)
            {
                indicator.gameObject.SetActive(false);
            }

            // The action is set before Active so it is already in place when the bistro frame
            // opens.
            BistroFrame.Instance.CameraMoveDoneAction = actionType;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroFrame);
        }
        /////////////////////////////////////////////////
        /// 道具使用效果
        public static void HandlePBItemUseMessage(PBBaseMessage msg)
        {
            // Reward and recruit handling runs only while the bag or shop frame is open. Otherwise
            // only the success text is toasted, and the later UseCountFrame, SignRewardFrame and
            // TalkFrame steps still run.
            var response = msg.itemUse;
            if (response.commonResponse.success)
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BagFrame) || App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ShopFrame))
                {
                    var itemManager = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                    // The bag is rebuilt first so RefreshBag and the reward handling below see the
                    // item as already used.
                    itemManager.ReBuildBagList();
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BagFrame))
                    {
                        var bagFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BagFrame) as BagFrame;
                        bagFrame.CallWapperFunction("RefreshBag");
                    }
                    // CurUseItemConf is the configuration of the item being used, as recorded by
                    // the sender. Only the x1 and x10 lottery card types divert into the recruit
                    // flow.
                    if (HttpItemSender.CurUseItemConf != null) //用消耗品则先出现获得物品选征招材卡的招募方式再出现获得物品
                    {
                        bool isUseRecruitCard = false;
                        if (HttpItemSender.CurUseItemConf.type == (int)ItemType.lotteryCardx1)
                        {
                            isUseRecruitCard = true;
                        }
                        else if (HttpItemSender.CurUseItemConf.type == (int)ItemType.lotteryCardx10)
                        {
                            isUseRecruitCard = true;
                        }
                        if (isUseRecruitCard)
                        {
                            // Clears the lottery frame's reward list, then fills it with copies of
                            // each generated reward holding its type, level and count.
                            BistroLotteryFrame.Instance.rewards.Clear();////传递参数
                            var rewards = new List<PBViewUserReward>();
                            foreach (var item in response.response.generateRewards)
                            {
                                var reward = new PBViewUserReward();
                                reward.type = item.type;
                                reward.level = item.level;
                                reward.count = item.count;
                                rewards.Add(reward);
                            }
                            BistroLotteryFrame.Instance.rewards.AddRange(rewards);
                            // The displayed gid and count come from the first generated reward, so
                            // this path needs at least one reward in the reply.
                            BistroLotteryFrame.Instance.BuyItemGid = response.response.generateRewards[0].type;
                            BistroLotteryFrame.Instance.BuyItemCount = response.response.generateRewards[0].count;
                            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BagFrame); // 角色背包
                            BistroFrame.ActionType actionType = BistroFrame.ActionType.None;
                            // The action is picked from the card type and from whether the
                            // adventure list is open. For example, an x10 card used from the bag
                            // with no adventure list open gives TenRecruitByItemCard. An x1 card
                            // used with the adventure list open closes that list and gives
                            // AdventureOneRecruitByItemCard.
                            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactAdventureListFrame))
                            {
                                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ArtifactAdventureListFrame);
                                if (HttpItemSender.CurUseItemConf.type == (int)ItemType.lotteryCardx1)
                                {
                                    actionType = BistroFrame.ActionType.AdventureOneRecruitByItemCard;
                                }
                                else if (HttpItemSender.CurUseItemConf.type == (int)ItemType.lotteryCardx10)
                                {
                                    actionType = BistroFrame.ActionType.AdventureTenRecruitByItemCard;
                                }
                            }
                            else
                            {
                                if (HttpItemSender.CurUseItemConf.type == (int)ItemType.lotteryCardx1)
                                {
                                    actionType = BistroFrame.ActionType.OneRecruitByItemCard;
                                }
                                else if (HttpItemSender.CurUseItemConf.type == (int)ItemType.lotteryCardx10)
                                {
                                    actionType = BistroFrame.ActionType.TenRecruitByItemCard;
                                }
                            }
                            UseRecruitCard(actionType);
                            // This return skips everything after it, so UseItemSuccessText is not
                            // cleared on the recruit path and the UseCountFrame, SignRewardFrame
                            // and TalkFrame steps do not run.
                            return;
                        }
                    }
                    // The text is set by the bag frame before the request. If the reply has
                    // rewards, the reward frame opens instead of a toast. If not,
                    // PreventSuccessToast suppresses a single toast and is reset to false here.
                    if (!string.IsNullOrEmpty(BagFrame.UseItemSuccessText))
                    {
                        if (response.response.generateRewards.Count > 0)
                        {
                            var rrf = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                            rrf.Rewards = response.response.generateRewards;
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                        }
                        else
                        {
                            if (BagFrame.PreventSuccessToast)
                            {
                                BagFrame.PreventSuccessToast = false;
                            }
                            else
                            {
                                UICommon.ShowToast(BagFrame.UseItemSuccessText, 0);
                            }
                        }
                    }
                    // Cleared so that a later use without new text shows no toast. The bag is then
                    // rebuilt and refreshed a second time, after any reward frame has opened.
                    BagFrame.UseItemSuccessText = string.Empty;
                    itemManager = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                    itemManager.ReBuildBagList();
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BagFrame))
                    {
                        var bagFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BagFrame) as BagFrame;
                        bagFrame.CallWapperFunction("RefreshBag");
                    }
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.HeroListFrame))
                    {
                        // Only the two hero reset modes react. Any generated rewards are shown,
                        // then the hero list closes whether or not there were rewards.
                        if (HeroListFrame.eOpenModel == HeroListFrameOpenModel.eHeroReset
                            || HeroListFrame.eOpenModel == HeroListFrameOpenModel.eHeroMasterLevelReset)
                        {
                            if (response.response.generateRewards.Count > 0)
                            {
                                var rrf = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                                rrf.Rewards = response.response.generateRewards;
                                App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                            }
                            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroListFrame);
                        }
                    }
                }
                else if (!string.IsNullOrEmpty(BagFrame.UseItemSuccessText))
                {
                    UICommon.ShowToast(BagFrame.UseItemSuccessText, 0);
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.UseCountFrame))
                {
                    int staminaItemGid = App.Game.ConfigureMgr.Cfg.globalConf.powerShopGid;
                    // The toast shows the power value from the configuration of the powerShopGid
                    // item, not of the item that was used.
                    config.PBItemConf conf = App.Game.ConfigureMgr.GetItemConf(staminaItemGid);
                    UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_528"), conf.power), 0);
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.SignRewardFrame))
                {
                    // The check is on SignRewardFrame, but the stamina refresh goes to the
                    // LootFrame instance.
                    LootFrame.Instance.CallWapperFunction("RefreshStamina");
                }

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.TalkFrame))
                {
                    var talks = (DataSysTalk)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK);
                    // Resets the talk data before the wrapper updates the laba count and calls
                    // OnSend, matching the buy handler's talk-frame steps but without its toast.
                    talks.Reset();

                    TalkFrame.Instance.Root.GetComponent<TalkFrameWrapper>().SetLabaNum();
                    TalkFrame.Instance.Root.GetComponent<TalkFrameWrapper>().OnSend();
                }
            }
        }
    }
}
