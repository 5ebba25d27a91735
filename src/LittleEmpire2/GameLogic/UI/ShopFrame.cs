/*
 * Runs the shop window and its purchase flow. Tab messages call Refresh, which stores CurrentTab
 * and has ShopFrameWrapper redraw. A buy message asks GetMaxBuyNumber for the remaining allowance
 * (daily quantity, past purchases and VIP bonus) and, if positive, opens ShopCountFrame through
 * ShowCountFrame. The picker's callbacks are OnBuyNumberChange, which shows the mojo cost, and
 * OnConfirmBuy, which checks mojo and sends the buy request. The HasEnough helpers check a user
 * balance and, on shortage, start the matching top-up path.
 */
namespace LittleEmpire2.GameLogic.UI
{
    using LittleEmpire2.Base.Sound;
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic.DataSystem;
    using LittleEmpire2.GameLogic.HttpMsgSender;
    using System;

    internal class ShopFrame : GUIFrame
    {
        /// <summary>
        /// Reset to 0 by Refresh and set by ShowCountFrame, which receives -1 when no list position
        /// applies.
        /// </summary>
        public int chooseShopItemIndex;
        /// <summary>
        /// The item the open picker refers to. OnBuyNumberChange and OnConfirmBuy both read it, so
        /// it must be set before the picker can call back.
        /// </summary>
        private int chooseShopItemGid;
        public int CurrentTab;
        /// <summary>
        /// Item offset passed to the wrapper when Active redraws the current tab.
        /// </summary>
        public int ItemOffsetIndex;
        public static ShopFrame Instance = null;

        public ShopFrame(int id) : base(id)
        {
            Instance = this;
            base.isModal = true;
            base.needResBarType = ENeedResBarType.eNeed;
        }

        public override void Active()
        {
            base.Active();
            // Reopening restores the last tab and offset instead of starting at tab 0.
            this.Refresh(this.CurrentTab, this.ItemOffsetIndex);
        }

        public void DealInsufficientGold()
        {
            int shopItemGid = (int)GlobalType.GoldItem;
            // Uses the same allowance rules as any shop item, including the VIP golden touch
            // bonus.
            int maxBuyNumber = this.GetMaxBuyNumber(shopItemGid);
            if (maxBuyNumber > 0)
            {
                // ShowShopCountFrame redirects the gold item to GoldfingerInfoFrame, so this path
                // ends there rather than in the count picker. ViewType and the callbacks are still
                // assigned on ShopCountFrame.Instance.
                this.ShowCountFrame(ShopCountFrame.ViewTypeForOnlyGold, shopItemGid, -1, maxBuyNumber);
            }
            else
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1561"), 0f);
            }
        }

        public void DealInsufficientMojo()
        {
            UICommon.ToBuyDiamond();
        }

        public int GetMaxBuyNumber(int shopItemGid)
        {
            DataSysShop dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            config.PBStoreConf shopItemById = dataSys.GetShopItemById(shopItemGid);
            // Without a store entry the allowance is 0, and callers show a message or toast when
            // the result is not positive.
            if (shopItemById == null)
            {
                return 0;
            }
            view.PBViewUserBuyRecord buyRecord = dataSys.GetBuyRecord(shopItemGid);
            // With a daily quantity of 0, the global shopMaxBuyCount is returned and no VIP bonus
            // is added.
            if (shopItemById.dailyQuantity == 0)
            {
                return App.Game.ConfigureMgr.Cfg.globalConf.shopMaxBuyCount;
            }
            if (buyRecord == null)
            {
                return (shopItemById.dailyQuantity + this.GetVipAddBuyNum(shopItemGid));
            }
            // Example: a daily quantity of 5, 2 already counted for the day and a VIP bonus of 3
            // give 5 - 2 + 3 = 6. The result can fall to zero or below, which callers treat as
            // nothing left.
            return (shopItemById.dailyQuantity - buyRecord.dailyCount + this.GetVipAddBuyNum(shopItemGid));
        }

        public int GetVipAddBuyNum(int shopItemGid)
        {
            int noBonus = 0;
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            config.PBVipConf vipConf = App.Game.ConfigureMgr.GetVipConf(dataSys.ViewUser.vip.vipLevel);
            // No VIP entry for the user's level gives no bonus.
            if (vipConf == null)
            {
                return noBonus;
            }
            // Each listed item maps to one VIP count field, and some fields serve two items. Any
            // unlisted item gets 0.
            switch (shopItemGid)
            {
                case (int)GlobalType.GoldItem:
                    return vipConf.goldenTouchCount;

                case (int)GlobalType.BeerItem:
                    return vipConf.rumCount;

                case (int)GlobalType.StaminaItem:
                    return vipConf.drumstickCount;

                case 50000021:
                    return vipConf.goldBoxCount;

                case 50000011:
                    return vipConf.copperBoxCount;

                case 50000018:
                    return vipConf.xpCheeseCount;

                case 50000053:
                    return vipConf.masteryItemCount;

                case 50000099:
                    return vipConf.drumstickCount;

                case 50000100:
                    return vipConf.rumCount;
            }
            return 0;
        }

        public bool HasEnoughGlyphStone(int glyphStoneCost)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (dataSys.ViewUser.glyphStone >= glyphStoneCost)
            {
                return true;
            }
            // A shortage shows a toast only; unlike gold and mojo, no purchase screen is opened.
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1864"), 0f);
            return false;
        }

        public bool HasEnoughGold(int goldCost, string showTips = null)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (dataSys.ViewUser.gold >= goldCost)
            {
                return true;
            }
            // On shortage the gold buying flow is started before false is returned, so callers
            // need only stop their action.
            this.DealInsufficientGold();
            return false;
        }

        public bool HasEnoughMojo(int mojoCost, string showTips = null)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (dataSys.ViewUser.mojo >= mojoCost)
            {
                return true;
            }
            // A mojo shortage hands off to UICommon.ToBuyDiamond before false is returned.
            this.DealInsufficientMojo();
            return false;
        }

        private void HandleCloseShopMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ShopFrame, false);
            App.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
        }

        private void HandleShopBuyMsg(GUIMsg msg)
        {
            // Id is the shop item and Index is its list position; both go to ShowCountFrame.
            BuyShopItemMsg buyMsg = msg as BuyShopItemMsg;
            int maxBuyNumber = this.GetMaxBuyNumber(buyMsg.Id);
            if (maxBuyNumber > 0)
            {
                this.ShowCountFrame(ShopCountFrame.ViewTypeForShopGoods, buyMsg.Id, buyMsg.Index, maxBuyNumber);
            }
            else
            {
                // A zero or negative allowance shows a message box instead of the picker.
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_577"));
            }
        }

        private void HandleShopChargeMsg(GUIMsg msg)
        {
            // Clicking the tab already shown does nothing, so the list keeps its position.
            // Switching tabs starts at offset 0.
            if (this.CurrentTab != 2)
            {
                this.Refresh(2, 0);
                Logger.Log("HandleShopChargeMsg");
            }
        }

        private void HandleShopGiftMsg(GUIMsg msg)
        {
            if (this.CurrentTab != 1)
            {
                this.Refresh(1, 0);
                Logger.Log("HandleShopGiftMsg");
            }
        }

        private void HandleShopItemMsg(GUIMsg msg)
        {
            if (this.CurrentTab != 0)
            {
                this.Refresh(0, 0);
                Logger.Log("HandleShopItemMsg");
            }
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseShopMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseShopMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("ShopChargeMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopChargeMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("ShopGiftMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopGiftMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("ShopItemMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopItemMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("BuyShopItemMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopBuyMsg));
        }

        private void OnBuyNumberChange(int wantBuyNumber)
        {
            DataSysShop dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            // The cost comes from the shop data system for the chosen item and count, and is
            // pushed to the picker through SetTotalCost.
            int totalCost = dataSys.CalMultiShopItemMojo(this.chooseShopItemGid, wantBuyNumber);
            ShopCountFrame.Instance.SetTotalCost(totalCost);
            App.SoundMgr.Play(AudioResources.clickbutton, false, false, 1f);
        }

        private void OnConfirmBuy(int amount, int totalCost)
        {
            // totalCost is the figure passed by the picker. The request is sent only when mojo
            // covers it; otherwise the mojo top-up path runs.
            if (this.HasEnoughMojo(totalCost, null))
            {
                HttpItemSender.SendBuyItemRequset(this.chooseShopItemGid, 0, amount, 0L);
            }
        }

        public void Refresh(int Category, int Idx = 0)
        {
            this.CurrentTab = Category;
            base.root.GetComponent<ShopFrameWrapper>().RefreshCategory(Category, Idx);
            // The selection resets on every redraw, including the one from Active.
            this.chooseShopItemIndex = 0;
        }

        public void ShowBuyInfoFrame(int type, int shopItemGid)
        {
            // Same allowance check as a shop buy message, but the caller chooses the view type and
            // no list index is kept.
            int maxBuyNumber = this.GetMaxBuyNumber(shopItemGid);
            if (maxBuyNumber > 0)
            {
                this.ShowCountFrame(type, shopItemGid, -1, maxBuyNumber);
            }
            else
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_577"));
            }
        }

        private void ShowCountFrame(int type, int shopItemGid, int index, int maxBuyNumber)
        {
            // The callbacks are assigned on every opening because ShopCountFrame.DeActive clears
            // them.
            ShopCountFrame.Instance.ViewType = type;
            ShopCountFrame.Instance.CallbackClickConfirm = new ShopCountFrame.CallbackTwoInt(this.OnConfirmBuy);
            ShopCountFrame.Instance.CallbackNumberChange = new ShopCountFrame.CallbackOneInt(this.OnBuyNumberChange);
            // Stored before ShowShopCountFrame activates the picker, so the callbacks see this
            // item.
            this.chooseShopItemGid = shopItemGid;
            this.chooseShopItemIndex = index;
            ShopCountFrame.Instance.ShowShopCountFrame(shopItemGid, maxBuyNumber);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseShopMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseShopMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("ShopChargeMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopChargeMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("ShopGiftMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopGiftMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("ShopItemMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopItemMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("BuyShopItemMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleShopBuyMsg));
        }
    }
}
