/*
 * Shows a modal panel for the gold item (GlobalType.GoldItem) and lets the player use it. Refresh
 * gathers the item's shop cost, its localized name and description, the level-based
 * goldenTouchBase and the remaining buy count from ShopFrame, and hands them to the
 * GoldfingerInfoFrameWapper on Root. Active calls Refresh, so the panel is current each time it
 * opens. A use message checks the buy count and then mojo before sending the request. SetEffect
 * later pushes GoldTotal and Times to the same wrapper.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using LBE;

namespace LittleEmpire2.GameLogic.UI
{
	class GoldfingerInfoFrame : GUIFrame
	{
        /// <summary>
        /// GoldTotal and Times are filled in by callers before SetEffect runs; this frame only
        /// forwards them to the wrapper.
        /// </summary>
        public int GoldTotal = 0;
        public int Times = 0;
        public GoldfingerInfoFrame(int id)
            : base(id)
        {
            // The static Instance is set on construction so other code can reach this frame; it
            // refers to the most recently built one.
            Instance = this;
            isModal = true;
        }

        public static GoldfingerInfoFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseGoldfingerMsg"), HandleCloseGoldfingerMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("UseGoldfingerMsg"), HandleUseGoldfingerMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseGoldfingerMsg"), HandleCloseGoldfingerMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("UseGoldfingerMsg"), HandleUseGoldfingerMsg);
        }

        public override void Active()
        {
            base.Active();
            Refresh();
        }

        /// <summary>
        /// Every lookup goes through App.Game managers and ShopFrame.Instance, so those must exist
        /// before the frame is activated. Cost and buy limit are read fresh on each call, not
        /// cached.
        /// </summary>
        public void Refresh()
        {
            int itemGid = (int)GlobalType.GoldItem;
            DataSysShop dataSysShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            int cost = dataSysShop.CalSingleShopItemMojo(itemGid);

            config.PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf(itemGid);
            string desc = MultilanguageMgr.GetMutiText(itemConf.descId);
            string name = MultilanguageMgr.GetMutiText(itemConf.nameId);

            view.PBViewUserBuyRecord record = dataSysShop.GetBuyRecord(itemGid);

            //获取玩家等级
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            config.PBUserLevelConf levelConf = App.Game.ConfigureMgr.GetUserLevelConf(dataSysUser.ViewUser.level);
            Root.GetComponent<GoldfingerInfoFrameWapper>().SetGoldfingerInfo(name, desc, cost, levelConf.goldenTouchBase,
                                                                            ShopFrame.Instance.GetMaxBuyNumber(itemGid));
        }

        public void SetEffect()
        {
            Root.GetComponent<GoldfingerInfoFrameWapper>().SetEffect(GoldTotal, Times);
        }

        private void HandleCloseGoldfingerMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GoldfingerInfoFrame, false);
        }

        private void HandleUseGoldfingerMsg(GUIMsg msg)
        {
            int itemGid = (int)GlobalType.GoldItem;
            DataSysShop dataSysShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            int cost = dataSysShop.CalSingleShopItemMojo(itemGid);

            // 判断有无购买次数限制
            int buyTimes = ShopFrame.Instance.GetMaxBuyNumber(itemGid);
            // A count above zero means uses remain, and the request is then sent only if
            // HasEnoughMojo passes for the same cost that Refresh shows. Zero or less shows the
            // text_577 message instead and sends nothing.
            if (buyTimes > 0)
            {
                if (ShopFrame.Instance.HasEnoughMojo(cost))
                {
                    HttpMsgSender.HttpItemSender.GoldFingerRequset();
                }
            }
            else
            {
                UI.UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_577"));
            }
        }
    }
}
