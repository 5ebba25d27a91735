/*
 * Handles three cases where the player runs short: instance challenge count, stamina and army
 * power. Each handler either shows a toast or opens the shared common dialog. The dialog's left
 * and right callbacks check the user's mojo, purchase limits or item count before sending a buy or
 * use request through HttpItemSender. The challenge-count and power handlers read user, shop and
 * item state from the data-system manager, and read item ids from the global config.
 */
using System;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic
{
    static class GameResourceUtil
    {
        public static void OnInsufficientChallengeCount(Conf.InstanceLevelConfig config, int difficulty)
        {
            GameLogic.DataSystem.DataSysAdventure dataSys = (GameLogic.DataSystem.DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_ADVENTURE);
            // This value is the level's reset count so far. It is compared against the allowed
            // total and also used in pricing the next reset.
            int leftCount = dataSys.GetLevelResetCount(config.LevelID);
            int additionCount = 0;  //增加的挑战次数（VIP导致）仅精英副本有
            if (!config.IsNormalLevel)
            {
                GameLogic.DataSystem.DataSysUser user = (GameLogic.DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
                config.PBVipConf vipConf = App.Game.ConfigureMgr.GetVipConf(user.ViewUser.vip.vipLevel);
                additionCount = vipConf.elitInstanceCount;
            }

            int maxCount = config.RefreshCount + additionCount;  //允许刷新的总次数 = 基本次数 + vip增加
            // Once the used count reaches the total, only a toast is shown and no purchase is
            // offered. For example, a RefreshCount of 2 plus a VIP bonus of 1 gives 3, so a count
            // of 3 stops here.
            if (leftCount >= maxCount)
            {
                UICommon.ShowToast(

                       MultilanguageMgr.GetMutiText("text_519")
                       , 0.0f);
                return;
            }

            int resetItemId = App.Game.ConfigureMgr.Cfg.globalConf.instanceResetItemId;  //挑战副本次数重置道具
            int resetEliteItemId = App.Game.ConfigureMgr.Cfg.globalConf.instanceElitResetItem;  //挑战精英副本次数重置道具

            int targetItemGID = config.IsNormalLevel ? resetItemId : resetEliteItemId;

            GameLogic.DataSystem.DataSysUser userData = (GameLogic.DataSystem.DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER);
            GameLogic.DataSystem.DataSysShop storeData = (GameLogic.DataSystem.DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_SHOP);

            config.PBStoreConf storeConf = App.Game.ConfigureMgr.GetStoreItemConf(targetItemGID, 0);
            // The price comes from the shop data, with the current reset count passed as the
            // second argument.
            int cost = storeData.CalSingleShopItemMojo(targetItemGID, leftCount);

            // hit the left button
            DialogFeature1EventHandler leftSecondChance = delegate
            {
                Logger.Log("Left button hit.");

                view.PBViewUserBuyRecord rec = storeData.GetBuyRecord(targetItemGID);
                // The daily limit applies only when dailyQuantity is specified and positive. For
                // example, a limit of 2 with a dailyCount of 2 blocks the purchase. A missing buy
                // record never blocks it.
                if (storeConf.dailyQuantitySpecified && rec != null && storeConf.dailyQuantity <= rec.dailyCount && storeConf.dailyQuantity > 0)  //配了>0的限购数但已经买过了
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_520"), 0.0f);
                    return;
                }

                if (userData.ViewUser.mojo < cost)
                {
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);  //先把本弹框关掉，不然还弹本弹框
                    ShopFrame.Instance.DealInsufficientMojo();
                    return;
                }

                Logger.Log("Buying ResetItem w/ GID: " + targetItemGID);
                // The level id is sent with the purchase request. The dialog is closed right after
                // sending, without waiting for any response.
                GameLogic.HttpMsgSender.HttpItemSender.SendBuyItemRequset(targetItemGID, 0, 1, config.LevelID);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);  //买玩了，销毁pop up
            };

            // hit the right button
            DialogFeature2EventHandler rightSecondChance = delegate
            {
                Logger.Log("Right button hit.");
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
            };

            // confirm handler
            DialogEventHandler confirmOp = delegate(bool confirm) { };

            // The format arguments are the allowed total, then the current reset count, which is
            // fetched again at this point.
            string leftCountDescription = string.Format(MultilanguageMgr.GetMutiText("text_466"), maxCount, dataSys.GetLevelResetCount(config.LevelID));

            UICommon.ShowCommonDlg(
                leftCountDescription,
                false,
                "icon_mojo",
                string.Empty,
                cost.ToString(),
                string.Empty,
                MultilanguageMgr.GetMutiText("text_452"),
                MultilanguageMgr.GetMutiText("text_98"),
                string.Empty,
                confirmOp,
                leftSecondChance,
                rightSecondChance
                );
        }

        //体力不足
        public static void OnInsufficientStanima()
        {
            // Stamina purchases go through the dedicated buy-stamina dialog, using the stamina
            // goods id from UICommon.
            UICommon.ShowBuyStaminaDlg(UICommon.BuyStaminValueGid);
        }

        //军队战力不足
        public static void OnUserPowerNotEnough()
        {
            // The potion's item config supplies the icon and the power value shown in the message.
            int beerGid = App.Game.ConfigureMgr.Cfg.globalConf.powerShopGid;  //勇气药水
            config.PBItemConf conf = App.Game.ConfigureMgr.GetItemConf(beerGid);

            string mempty = MultilanguageMgr.GetMutiText("text_516");
            // The "{0}" placeholder is replaced by plain text substitution rather than
            // string.Format, so any other braces in the text are left untouched.
            mempty = mempty.Replace("{0}", conf.power.ToString());

            GameLogic.DataSystem.DataSysItem itemData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_ITEM) as GameLogic.DataSystem.DataSysItem;
            GameLogic.DataSystem.DataSysShop storeData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_SHOP) as GameLogic.DataSystem.DataSysShop;
            GameLogic.DataSystem.DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_USER) as GameLogic.DataSystem.DataSysUser;

            // This price call passes only the item id, unlike the reset-item pricing above.
            int mojo = storeData.CalSingleShopItemMojo(beerGid);

            string leftCount = MultilanguageMgr.GetMutiText("text_452");
            string rightCount = MultilanguageMgr.GetMutiText("text_453");

            // The dialog shows the mojo price and the number of potions owned. The left button
            // buys one potion and the right button uses one.
            UICommon.ShowCommonDlg(mempty, false, "icon_mojo", conf.icon, mojo.ToString(), itemData.GetItemCount(beerGid).ToString(),
                leftCount, rightCount, string.Empty, null,
                delegate
                {
                    //hit the left button
                    if (dataUser.ViewUser.mojo < mojo)
                    {
                        ShopFrame.Instance.DealInsufficientMojo();
                    }
                    else
                    {
                        // If GetMaxBuyNumber reports that no more can be bought, a toast is shown
                        // and no request is sent. On this left path the dialog stays open.
                        if (ShopFrame.Instance.GetMaxBuyNumber(beerGid) <= 0)
                        {
                            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1474"), 0.0f);
                            return;
                        }
                        else
                        {
                            HttpMsgSender.HttpItemSender.SendBuyItemRequset(beerGid, 0, 1, 0);
                        }
                    }
                }, delegate
                {
                    //hit the right button
                    view.PBViewItem pbItem = dataUser.GetItem(beerGid);
                    // A missing item entry and a zero count are treated the same way. The dialog
                    // is closed only after a use request has been sent.
                    if (pbItem == null || pbItem.count <= 0)
                    {
                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_655"), 0.0f);
                    }
                    else
                    {
                        HttpMsgSender.HttpItemSender.SendPBItemUseMessage(pbItem.id, 1, 0);
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
                    }
                });
        }
    }
}
