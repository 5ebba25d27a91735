/*
 * Handles replies for shop exchanges and refreshes, payment order creation, and activity, VIP,
 * charge and on-sale rewards. The reward handlers run CommonResponseHandle.Handle first, then
 * update their frames. When a reply carries rewards, they load them into the ReceiveRewardFrame
 * before activating it. Mystery, gem and crusade shops all redraw through the same
 * MysteryShopFrame. Failures either just log or go to the common network error display.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgHandle;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Network.Http;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using System.Collections.Generic;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.HttpMsgHandler
{
    public class HttpShopHandler
    {
        public HttpShopHandler()
        {
        }

        public static void HandleMysteryShopExchangeResponse(PBBaseMessage msg)
        {
            PBMysteryExchangeMessage pb = msg.mysteryExchange;

            // Success shows a localized confirmation box and refreshes only the exchanged item
            // rather than the whole shop; failure just logs.
            if (pb.commonResponse.success)
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_669"));
                MysteryShopFrame.Instance.RefreshSingleItemStatus();
            }
            else
            {
                Logger.Log("PBMysteryExchangeMessage Error");
            }
        }

        public static void HandleGemShopExchangeResponse(PBBaseMessage msg)
        {
            PBGemShopExchangeMessage pb = msg.gemShopExchange;

            // Gem exchanges update the same mystery shop frame, in the same way as mystery
            // exchanges.
            if (pb.commonResponse.success)
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_669"));
                MysteryShopFrame.Instance.RefreshSingleItemStatus();
            }
            else
            {
                Logger.Log("HandleGemShopExchangeResponse Error");
            }
        }

        public static void HandleMysteryShopAutoRefereshResponse(PBBaseMessage msg)
        {
            PBMysteryAutoRefreshMessage pb = msg.mysteryAutoRefresh;

            if (pb.commonResponse.success)
            {
                // An automatic refresh calls a separate frame method from the manual refresh
                // below, which redraws through ShowMysteryShopFrame.
                MysteryShopFrame.Instance.AutoRefreshMysteryShopFrame();
            }
            else
            {
                Logger.Log("PBMysteryAutoRefreshMessage Error: " + pb.commonResponse.error);
            }
        }

        public static void HandleMysteryShopRefereshResponse(PBBaseMessage msg)
        {
            PBMysteryRefreshMessage pb = msg.mysteryRefresh;

            if (pb.commonResponse.success)
            {
                // A manual refresh redraws the whole mystery shop frame.
                MysteryShopFrame.Instance.ShowMysteryShopFrame();
            }
            else
            {
                Logger.Log("PBMysteryRefreshMessage Error");
            }
        }

        public static void HandleGemShopRefereshResponse(PBBaseMessage msg)
        {
            PBGemShopRefreshMessage pb = msg.gemShopRefresh;

            if (pb.commonResponse.success)
            {
                // The gem shop redraws through the mystery shop frame, and the crusade shop
                // refresh below does the same.
                MysteryShopFrame.Instance.ShowMysteryShopFrame();
            }
        }

        public static void HandleCrusadeShopRefereshResponse(PBBaseMessage msg)
        {
            PBCrusadeShopRefreshMessage pb = msg.crusadeShopRefresh;

            if (pb.commonResponse.success)
            {
                MysteryShopFrame.Instance.ShowMysteryShopFrame();
            }
        }

        public static void HandleShopIndicatorResponse(PBBaseMessage msg)
        {

        }

        public static void HandleMysteryShopGetOrderIdResponse(PBBaseMessage msg)
        {
            PBCreatePaymentOrderMessage pb = msg.createPaymentOrder;
            if (pb.commonResponse.success)
            {
                Debug.Log("HandleMysteryShopGetOrderIdResponse");
                // The server's order id is stored on the purchase manager before Purchase runs, so
                // the purchase uses the order created by this reply.
                ChannelDockingManager.Instance.GetPurchaseManager().CurrentOrderId = pb.response.orderId;
                ChannelDockingManager.Instance.GetPurchaseManager().Purchase();
            }
        }

        public static void HandleMysteryShopVerifyAppStoreReceiptResponse(PBBaseMessage msg)
        {
            PBPay3PartyReceiptMessage pb = msg.pay3PartyReceipt;
            if (pb.commonResponse.success)
            {
            }
        }

        public static void HandleBattleShopExhcangeResponse(PBBaseMessage msg)
        {
            PBArenaShopExchangeMessage pb = msg.arenaShopExchange;

            if (pb.commonResponse.success)
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_669"));

                // ShopType picks the refresh: 1 redraws the battle shop and 2 the alliance shop.
                // Any other value still shows the confirmation box but refreshes nothing.
                if (ArenaShopFrame.Instance.ShopType == 1)
                {
                    ArenaShopFrame.Instance.RefreshBattleShopExchange();
                }
                else if(ArenaShopFrame.Instance.ShopType == 2)
                {
                    ArenaShopFrame.Instance.RefreshAllianceShopExchange();
                }
            }
        }

        public static void HandleAllianceShopExhcangeResponse(PBBaseMessage msg)
        {
            PBAllianceShopExchangeMessage pb = msg.allianceShopExchange;

            if (pb.commonResponse.success)
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_669"));
                // Alliance exchanges always take the alliance refresh, whatever ShopType holds.
                ArenaShopFrame.Instance.RefreshAllianceShopExchange();
            }
        }

        public static void HandleCrusadeShopExhcangeResponse(PBBaseMessage msg)
        {
            PBCrusadeShopExchangeMessage pb = msg.crusadeShopExchange;

            if (pb.commonResponse.success)
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_669"));
                // After a crusade exchange the shop is redrawn and the crusade frame's coin
                // display is refreshed through its wrapper call.
                MysteryShopFrame.Instance.ShowMysteryShopFrame();
                CrusadeFrame.Instance.CallWapperFunction("RefreshCrusadeCoin", null);
            }
        }

        public static void HandleGetActivityRewardResponse(PBBaseMessage msg)
        {
            PBGetActivityRewardMessage pb = msg.getActivityReward;

            if(pb.commonResponse.success)
            {
                // Common success processing runs first, with its second argument false, before any
                // frame is updated.
                CommonResponseHandle.Handle(pb.commonResponse, false);
				
                // When the activity reward frame is open and the active newbie guide's arrow
                // targets that exact item path, the guide advances a step.
                if(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ActivityRewardFrame) 
                    && App.Game.NewbieGuideMgr.ActiveNewbieGuide!=null 
                    && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget=="huodong5/Panel/PhoneGrid/item0/get")
                {
                        App.Game.NewbieGuideMgr.NextStep();
                }
				
                if(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FundFrame))
                {
                    FundFrame.Instance.Refresh();
                }

                // An open activity frame is refreshed, and the same guide target check can advance
                // the guide from here too.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ActivityFrame))
                {
                    ActivityFrame.Instance.Refresh();
                    if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null
                    && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "huodong5/Panel/PhoneGrid/item0/get")
                    {
                        App.Game.NewbieGuideMgr.NextStep();
                    }
                }
				
				// Without a response body no reward popup opens; otherwise the reward frame
				// receives this reply's reward list.
				if (pb.response != null)
                {
                    ReceiveRewardFrame frame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                    frame.Rewards = pb.response.reward;
                    // VIP extra rewards are appended after the normal ones. Only in that case is
                    // the frame title switched to another localized text.
                    if (pb.response.vipExtraReward != null)
                    {
                        frame.Rewards.AddRange(pb.response.vipExtraReward);
                        ReceiveRewardFrame.Instance.SetTitle(MultilanguageMgr.GetMutiText("text_570"));
                    }
					App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
				}
            }
            else
            {
                // Failures go to the common error display.
                UICommon.ShowNetErrorCode(pb.commonResponse);
                Logger.Log("HandleGetActivityRewardResponse Error");
            }
        }
        public static void HandleActivityRecuiteResponse(PBBaseMessage msg)
        {
            PBActivityRecuiteMessage pb = msg.activityRecuite;

            if (pb.commonResponse.success)
            {
                CommonResponseHandle.Handle(pb.commonResponse, false);


                // The lottery reward list is replaced with this reply's rewards.
                BistroLotteryFrame.Instance.rewards.Clear();
                BistroLotteryFrame.Instance.rewards.AddRange(pb.response.rewards);

                // The first reward decides the purchased item's type and count. For example,
                // rewards starting with {type 7, count 3} give BuyItemGid 7 and BuyItemCount 3.
                BistroLotteryFrame.Instance.BuyItemGid = pb.response.rewards[0].type;
                BistroLotteryFrame.Instance.BuyItemCount = pb.response.rewards[0].count;

                // An open lottery frame re-runs its InitUI wrapper function; a closed one is
                // opened instead.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BistroLotteryFrame))
                {
                    BistroLotteryFrame.Instance.CallWapperFunction("InitUI", null);
                }
                else
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroLotteryFrame);
                   
                } 
            }
            else
            {
                // Failures show the common network error and log a fixed message.
                UICommon.ShowNetErrorCode(pb.commonResponse);
                Logger.Log("HandleGetActivityRewardResponse Error");
            }
        }

        public static void HandleBuyVipGiftResponse(PBBaseMessage msg)
        {
            PBBuyVipRewardMessage pb = msg.buyVipReward;

            if (pb.commonResponse.success)
            {
                CommonResponseHandle.Handle(pb.commonResponse, false);
                // The reward popup only appears while the VIP info frame is open. With that frame
                // closed, success runs only the common processing.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.VipInfoFrame))
                {
                    VipInfoFrame.Instance.SetCurVipInfo();
                    if (pb.response != null)
                    {
                        ReceiveRewardFrame frame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                        frame.Rewards = pb.response.reward;
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                    }
                }
            }
            else
            {
                UICommon.ShowNetErrorCode(pb.commonResponse);
                Logger.Log("PBMysteryRefreshMessage Error");
            }
        }

        public static void HandleChargeRewardResponse(PBBaseMessage msg)
        {
            PBGetActivationCodeRewardMessage pb = msg.getActivationCodeReward;

            if (pb.commonResponse.success)
            {
                CommonResponseHandle.Handle(pb.commonResponse, false);
                // The charge reward frame closes before the reward popup opens.
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChargeRewardFrame, false);

                if (pb.response != null)
                {
                    ReceiveRewardFrame frame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                    frame.Rewards = pb.response.reward;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                }
            }
            else
            {
                UICommon.ShowNetErrorCode(pb.commonResponse);
                Logger.Log("HandleChargeRewardResponse Error");
            }
        }


        public static void HandleOnSaleBuyResponse(PBBaseMessage msg)
        {
            PBOnSaleBuyMessage pb = msg.buyOnSaleItem;

            if (pb.commonResponse.success)
            {
                CommonResponseHandle.Handle(pb.commonResponse, false);
                // The activity refresh and the confirmation box only happen when the reply has a
                // body.
                if (pb.response != null)
                {
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ActivityFrame))
                    {
                        ActivityFrame.Instance.Refresh();
                    }

                    UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_820"));
                }
            }
            else
            {
                UICommon.ShowNetErrorCode(pb.commonResponse);
                Logger.Log("HandleOnSaleBuyResponse Error");
            }
        }
    }
}
