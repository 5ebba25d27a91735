/*
 * Drives the quantity picker used for shop purchases. An opener sets ViewType and the two
 * callbacks, then calls ShowShopCountFrame, which records the item and limit and activates the
 * frame. Active then has the wrapper reposition and initialize for ShopItemGid. Totals come back
 * through SetTotalCost, and ShowBuyResultTips picks a toast by the bought item. DeActive drops
 * both callbacks, so every opening must set them again.
 */
namespace LittleEmpire2.GameLogic.UI
{
    using LittleEmpire2.Base.Sound;
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic.DataSystem;

    public class ShopCountFrame : GUIFrame
    {
        public CallbackTwoInt CallbackClickConfirm;
        public CallbackOneInt CallbackNumberChange;
        public static ShopCountFrame Instance;
        public static readonly int FrameID = (int)GameFrameID.ShopCountFrame;
        /// <summary>
        /// Upper bound on the count; it is int.MaxValue when the opener passes none.
        /// </summary>
        public int MaxValue;
        public int ShopBuyNumber;
        public int ShopItemGid;
        public int SynthesisGemLevel;
        /// <summary>
        /// Defaults to the shop goods layout. The three constants below give the values 1 to 3.
        /// </summary>
        public int ViewType = ViewTypeForShopGoods;
        public static readonly int ViewTypeForGemBatch = 3;
        public static readonly int ViewTypeForOnlyGold = 2;
        public static readonly int ViewTypeForShopGoods = 1;

        public ShopCountFrame(int id) : base(id)
        {
            Instance = this;
            base.isModal = true;
            base.needBlurScene = false;
            base.needResBarType = ENeedResBarType.eIgnore;
        }

        public override void Active()
        {
            base.Active();
            base.CallWapperFunction("RevisePosition", null);
            // ShopItemGid must already be set, which ShowShopCountFrame does before activating.
            base.CallWapperFunction("InitShopItemCount", this.ShopItemGid);
        }

        public override void DeActive()
        {
            base.DeActive();
            // Clearing the callbacks keeps a closed picker from calling back into the frame that
            // opened it. ShopFrame.ShowCountFrame assigns fresh ones on each opening.
            this.CallbackClickConfirm = null;
            this.CallbackNumberChange = null;
        }

        public void HandleCloseShopCountMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ShopCountFrame, false);
            App.SoundMgr.Play(AudioResources.bubble, false, false, 1f);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseShopCountMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseShopCountMsg));
        }

        public void SetTotalCost(int cost)
        {
            base.CallWapperFunction("SetTotalCost", cost);
        }

        public void ShowBuyGoldTips()
        {
            config.PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf((int)GlobalType.GoldItem);
            // The total is the per-item gold times the count. For example, 100 gold each and a
            // ShopBuyNumber of 3 give 300 in the toast.
            int totalGold = itemConf.gold * this.ShopBuyNumber;
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_738"), totalGold.ToString()), 0f);
            // Resets the layout, so the next opening starts from shop goods unless the opener sets
            // ViewType again.
            this.ViewType = ViewTypeForShopGoods;
        }

        public void ShowBuyResultTips()
        {
            DataSysShop dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            // A missing shop data system or an unknown ShopItemGid shows no toast at all.
            if (dataSys != null)
            {
                config.PBStoreConf shopItemById = dataSys.GetShopItemById(this.ShopItemGid);
                if (shopItemById != null)
                {
                    if (shopItemById.itemGid == (int)GlobalType.GoldItem)
                    {
                        this.ShowBuyGoldTips();
                    }
                    else if (shopItemById.itemGid == UICommon.BuyStaminValueGid)
                    {
                        UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_527"), this.ShopBuyNumber.ToString()), 0f);
                    }
                    else if (shopItemById.itemGid == UICommon.BuyPowerValueGid)
                    {
                        UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_528"), this.ShopBuyNumber.ToString()), 0f);
                    }
                    else
                    {
                        // Any other item is named through its GlobalType, and the count and name
                        // are filled into the text.
                        string name = ((GlobalType) shopItemById.itemGid).GetName(0);
                        UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_576"), this.ShopBuyNumber.ToString(), name), 0f);
                    }
                }
            }
        }

        /// <summary>
        /// The default maxValue is int.MaxValue, meaning no limit. Item 50000007 never opens this
        /// picker and opens GoldfingerInfoFrame instead, leaving ShopItemGid unchanged.
        /// </summary>
        public void ShowShopCountFrame(int shopItemGid, int maxValue = int.MaxValue)
        {
            // MaxValue is likewise left as it was when GoldfingerInfoFrame opens instead.
            if (shopItemGid != (int)GlobalType.GoldItem)
            {
                this.ShopItemGid = shopItemGid;
                this.MaxValue = maxValue;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ShopCountFrame);
            }
            else
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.GoldfingerInfoFrame);
            }
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseShopCountMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseShopCountMsg));
        }

        public delegate void CallbackOneInt(int intValue);

        public delegate void CallbackTwoInt(int intValue, int intValue2);
    }
}
