/*
 * Drives the modal bag frame and the use and sell flows for bag items. Active resets the wrapper's
 * paging start to 0, refreshes the bag and clears the main UI's new-item flag. DeActive puts the
 * filter back to eItem. Message handlers close the bag, open the sell confirm or the shop, or send
 * a resort request. The static BagSellItem and BagUseItem first store the chosen item in viewItem
 * and then either send a request straight away or hand off to another frame. BagUseItem also
 * prepares UseItemSuccessText before it sends the use request.
 */
using UnityEngine;

using NGUI = LittleEmpire2.GameLogic.UI.LogicFrame;

namespace LittleEmpire2.GameLogic.UI
{
    class BagFrame : GUIFrame
    {
        /// <summary>
        /// The item most recently passed to BagSellItem or BagUseItem. It is static, so any frame
        /// that later confirms or reports on that action can read it.
        /// </summary>
        public static view.PBViewItem viewItem;
        /// <summary>
        /// Set by BagUseItem before the use request is sent; it is left unchanged when the method
        /// returns early.
        /// </summary>
        public static string UseItemSuccessText;
        public static bool PreventSuccessToast;
        /// <summary>
        /// Reset to eItem on every DeActive, so the bag always reopens on the item tab.
        /// </summary>
        public static EBagFilterType currentFilter;
        public static BagFrame Instance = null;
        /// <summary>
        /// Values run from 0 (eItem) to 6 (eArtifactFragment) in declaration order.
        /// </summary>
        public enum EBagFilterType
        {
            eItem=0,
            eSoul,
            eGem,
            eGemFragment,
            eArtifact,
            eArtifactMaterial,
            eArtifactFragment,
        }
        public BagFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            needResBarType = ENeedResBarType.eNotNeed;
        }
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("CloseBag"), this.HandleCloseBag);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("SellBagItem"), this.HandleSellBagItem);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("SortBag"), this.HandleSortBag);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("BagToShop"), this.HandleBagToShop);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("CloseBag"), this.HandleCloseBag);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("SellBagItem"), this.HandleSellBagItem);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("SortBag"), this.HandleSortBag);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("BagToShop"), this.HandleBagToShop);
        }

        public override void Active()
        {
            base.Active();
            // Starts the refresh from the first entry again rather than from wherever the last
            // paging stopped.
            BagFrameWrapper.NextRefreshStartIndex = 0;
            CallWapperFunction("RefreshBag", null);
            // Opening the bag counts as seeing its new items, so the main UI's flag is cleared
            // here.
            MainUIFrame.haveNewItemInBag = false;
        }

        public override void DeActive()
        {
            base.DeActive();
            currentFilter = EBagFilterType.eItem;
        }
        void HandleCloseBag(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BagFrame);
            // Passing null hides any tooltip left open by the bag.
            UITooltip.ShowText(null);
        }

        void HandleSellBagItem(GUIMsg msg)
        {
            // Set before activation so the confirm frame opens in sell mode.
            ItemConfirmFrame.confirmType = EItemConfirmType.ESellItem;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ItemConfirmFrame);
            UITooltip.ShowText(null);
        }

        void HandleSortBag(GUIMsg msg)
        {
            QuickParamMsg _msg = msg as QuickParamMsg;
            // The integer carried by the message is passed through unchanged as the resort
            // request's parameter.
            int quantityIndex = _msg._int;

            HttpMsgSender.HttpItemSender.SendBagResortRequset(quantityIndex);
        }

        public static void BagSellItem(view.PBViewItem item)
        {
            // Stored statically, as BagUseItem does, so the item confirm shows and sells it.
            viewItem = item;
            // A single item is sold at once with count 1. For a stack, for example count 5, the
            // count picker opens with the full count instead. Items with a count of 0 or less do
            // nothing.
            if (1 == item.count)
            {
                HttpMsgSender.HttpItemSender.SendPBItemSellMessage(item.id, 1, item.gid, 
                    delegate(rpc.PBBaseMessage req, rpc.PBBaseMessage msg) { 
                        if(msg != null)
                        {
                            rpc.PBItemSellMessage respond = msg.itemSell;
                            if (respond.commonResponse.success)
                            {
                            }
                        }
                    });
            }
            else if (item.count>1)
            {
                // Set before ShowUseCountFrame so the count frame treats the chosen count as a
                // sale rather than a use.
                UseCountFrame.SellItem = true;
                UseCountFrame.Instance.ShowUseCountFrame(item.id,item.gid,item.count);
            }
        }


        public static void BagUseItem(view.PBViewItem item)
        {
            viewItem = item;
            // The item's behaviour is looked up by its gid in the item configuration, not by its
            // instance id.
            config.PBItemConf confitem = App.Game.ConfigureMgr.GetItemConf(viewItem.gid);
            // Energy, reset and master-level items are applied to a hero, so they open the
            // matching hero list and return without sending a use request.
            if (confitem.type == (int)config.ItemDef.ITEM_TYPE.ITEM_TYPE_ENERGE)
            {
                HeroListFrame.Instance.ShowExpForHeros(confitem.gid);
                return;
            }

            if ((int)config.ItemDef.ITEM_TYPE.ITEM_TYPE_RESET == confitem.type)
            {
                HeroListFrame.Instance.ShowResetHeros(confitem.gid);
                return;
            }

            if((int)config.ItemDef.ITEM_TYPE.ITEM_TYPE_MASTER_LEVEL == confitem.type)
            {
                HeroListFrame.Instance.ShowMasterLevelHeros(confitem.gid);
                return;
            }


            // Only one branch of this chain runs. It picks the success text, formatting in the
            // configured amount for sp, power, gold and mojo items.
            if (confitem.type == (int)config.ItemDef.ITEM_TYPE.ITEM_TYPE_SP)
            {
                UseItemSuccessText = string.Format(MultilanguageMgr.GetMutiText("text_527"), confitem.sp);
            }
            else if (confitem.type == (int)config.ItemDef.ITEM_TYPE.ITEM_TYPE_POWER)
            {
                UseItemSuccessText = string.Format(MultilanguageMgr.GetMutiText("text_528"), confitem.power);
            }
            else if (confitem.type == (int)config.ItemDef.ITEM_TYPE.ITEM_TYPE_GOLD)
            {
                UseItemSuccessText = string.Format(MultilanguageMgr.GetMutiText("text_529"), confitem.gold);
            }
            else if (confitem.type == (int)config.ItemDef.ITEM_TYPE.ITEM_TYPE_MOJO)
            {
                UseItemSuccessText = string.Format(MultilanguageMgr.GetMutiText("text_530"), confitem.mojo);
            }
            else if (confitem.type == (int)config.ItemDef.ITEM_TYPE.ITEM_TYPE_KEY)
            {
                LittleEmpire2.GameLogic.DataSystem.DataSysUser user = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER);
                // A key needs its box in the bag. If the box is missing, a toast names it and no
                // request is sent.
                if (null == user.GetItem(confitem.boxGid))
                {
                    config.PBItemConf tgtItemConf = App.Game.ConfigureMgr.GetItemConf(confitem.boxGid);
                    UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_531"), MultilanguageMgr.GetMutiText(tgtItemConf.nameId)), 0f);
                    return;
                }
                UseItemSuccessText = MultilanguageMgr.GetMutiText("use_item_get_new_item");
            }
            else if (confitem.type == (int)config.ItemDef.ITEM_TYPE.ITEM_TYPE_BOX)
            {
                LittleEmpire2.GameLogic.DataSystem.DataSysUser user = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER);
                // The same check in reverse: a box needs its key, and the toast names the key.
                if (null == user.GetItem(confitem.boxKey))
                {
                    config.PBItemConf tgtItemConf = App.Game.ConfigureMgr.GetItemConf(confitem.boxKey);
                    UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_532"), MultilanguageMgr.GetMutiText(tgtItemConf.nameId)), 0f);
                    return;
                }
                UseItemSuccessText = MultilanguageMgr.GetMutiText("use_item_get_new_item");
            }
			else if (confitem.type == (int)config.ItemDef.ITEM_TYPE.ITEM_TYPE_EXPERIENCECARD)
			{
				UseItemSuccessText = MultilanguageMgr.GetMutiText("text_674");
			}
			else
            {
                UseItemSuccessText = MultilanguageMgr.GetMutiText("item_use_success");
            }
            
            // Sends the use request for one unit of the item, addressed by its instance id.
            LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendPBItemUseMessage(viewItem.id, 1,0l);
        }

        void HandleBagToShop(GUIMsg msg)
        {
            // show the shop UI.
            UITooltip.ShowText(null);
            // Hides the tooltip and then opens the shop; the bag is not closed here.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ShopFrame);
        }

        private static void ItemUseDialogConfirm(bool confirm)
        {
            if((confirm) && (null != viewItem))
            {
                LittleEmpire2.GameLogic.HttpMsgSender.HttpItemSender.SendPBItemUseMessage(viewItem.id, 1,0l);
            }
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
        }

    }
}
