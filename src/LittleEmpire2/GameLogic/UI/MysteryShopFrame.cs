/*
 * Modal shop frame shared by four shops, mystery, crusade, glyph and black, which are selected by
 * flags set on the frame before it is shown. ShowMysteryShopFrame sends an auto-refresh request
 * for the selected shop when the shop data system reports one is due. It then either rebuilds the
 * open frame through the wrapper's InitMysteryShop or activates the frame. The refresh button
 * shows a cost dialog and sends a paid refresh on confirm, while the info button shows a
 * description for the selected shop.
 */
using System;
using config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.GameEvent;

using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    internal class MysteryShopFrame : GUIFrame
    {
        public MysteryShopFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
        }

        public static MysteryShopFrame Instance = null;

        public int MysteryShopItemId;

        public int GemItemId;

        /// <summary>
        /// Shop selection flags. The handlers test them in a fixed order, so if more than one is
        /// set the first matching branch wins. Call ClearDataMask before setting one so that only
        /// one flag is true.
        /// </summary>
        public bool IsMysteryShop;
        public bool IsCrusadeShop;
        public bool IsGlyphShop;
        public bool IsBlackShop;
        public void ClearDataMask()
        {
            IsMysteryShop = false;
            IsCrusadeShop = false;
            IsGlyphShop = false;
            IsBlackShop = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("MysterShopClose"), HandleMysteryCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("MysterShopRefresh"), HandleClickRefreshMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OnShopCoinAboutMsg"), HandleOnShopCoinAboutMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("MysterShopClose"), HandleMysteryCloseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("MysterShopRefresh"), HandleClickRefreshMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnShopCoinAboutMsg"), HandleOnShopCoinAboutMsg);
        }

        void HandleOnShopCoinAboutMsg(GUIMsg msg)
        {
            // The checks run in the order crusade, glyph, black; the mystery shop and the case
            // with no flag set show no dialog.
            if (IsCrusadeShop)
            {
                // The localized text stores line breaks as a backslash followed by n, and these
                // are turned into real newlines here.
                var desc = MultilanguageMgr.GetMutiText("text_1494").Replace("\\n", "\n");
                DescriptionDialogFrame.Instance.ShowDescriptionDialog(desc, string.Empty);
            }
            else if (IsGlyphShop)
            {
                var desc = MultilanguageMgr.GetMutiText("glyph shop info").Replace("\\n", "\n");
                DescriptionDialogFrame.Instance.ShowDescriptionDialog(desc, string.Empty);
            }
            else if (IsBlackShop)
            {
                var desc = MultilanguageMgr.GetMutiText("black shop info").Replace("\\n", "\n");
                DescriptionDialogFrame.Instance.ShowDescriptionDialog(desc, string.Empty);
            }
            else
            {
            }
        }

        /// <summary>
        /// Rebuilds the list only when the frame is open, so it can be called after data updates
        /// without opening the frame.
        /// </summary>
        public void AutoRefreshMysteryShopFrame()
        {
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MysteryShopFrame))
            {
                CallWapperFunction("InitMysteryShop", null);
            }
        }

        public void ShowMysteryShopFrame()
        {
            var dataSysShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
          
            // These checks read the flags through the static Instance rather than this. Each flag
            // is tested on its own, so several set flags would send several refresh requests.
            if (Instance.IsMysteryShop && dataSysShop.NeedRefresh)
            {
                HttpShopSender.MysterShopAutoRefreshRequest();
            }
            if (Instance.IsCrusadeShop && dataSysShop.GemShopNeedRefresh)
            {
                HttpShopSender.CrusadeShopRefreshRequest();
            }
            if (Instance.IsGlyphShop && dataSysShop.GlyphShopNeedRefresh)
            {
                HttpShopSender.GlyphShopRefreshRequest();
            }
            if (Instance.IsBlackShop && dataSysShop.BlackShopNeedRefresh)
            {
                HttpShopSender.BlackShopRefreshRequest();
            }
            // An open frame is rebuilt in place. Otherwise activation runs Active, which builds
            // the list itself.
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MysteryShopFrame))
            {
                CallWapperFunction("InitMysteryShop", null);
            }
            else
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.MysteryShopFrame);
            }
        }

        private void HandleMysteryCloseMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MysteryShopFrame);
            App.SoundMgr.Play(AudioResources.bubble, false, false, 1);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitMysteryShop", null);


            // Only the mystery shop clears its building indicator and sends the indicator request
            // with argument 1 when opened.
            if (IsMysteryShop)
            {
                App.Game.EventMgr.SendEvent(new ShowBuildingIndicatorByTypeEvent((int)GlobalType.MysteryLand,false));
                HttpShopSender.ShopIndicatorRequest(1);
            }
        }

        private void HandleClickRefreshMsg(GUIMsg msg)
        {
            var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            var dataSysShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
  
            if (IsMysteryShop)
            {
                // The cost rises in steps every 5 refreshes. For example, with a base of 10, an
                // add of 5 and 12 refreshes today, 12 / 5 is 2 by integer division, so the cost is
                // 10 + 2 * 5 = 20. Each shop uses the same formula with its own config values.
                var costMojo = (App.Game.ConfigureMgr.Cfg.globalConf.mysteryMojoCount + (dataSysShop.MysteryDailyRefreshCount /  5) * App.Game.ConfigureMgr.Cfg.globalConf.mysteryMojoAddCount);

                // {0} is replaced with the cost and {1} with today's refresh count.
                var tips = MultilanguageMgr.GetMutiText("text_659").Replace("{0}", costMojo.ToString());
                tips = tips.Replace("{1}", dataSysShop.MysteryDailyRefreshCount.ToString());
                // The balance is checked only after the player confirms, against the costMojo
                // computed when the dialog opened.
                UICommon.ShowCommonDlg(tips, (confirm) => {
                    if (confirm)
                    {
                        if (ShopFrame.Instance.HasEnoughMojo(costMojo))
                        {
                            HttpShopSender.MysteryShopRefreshRequest();
                        }
                        else
                        {
                            // If the player lacks mojo, ShopFrame handles the shortfall and no
                            // refresh request is sent.
                            ShopFrame.Instance.DealInsufficientMojo();
                        }
                    }

                });
            }
            else if (IsBlackShop)
            {
                var costMojo = (App.Game.ConfigureMgr.Cfg.globalConf.blackshopCost + (dataSysShop.BlackDailyRefreshCount / 5) * App.Game.ConfigureMgr.Cfg.globalConf.blackshopAddCost);

                var tips = MultilanguageMgr.GetMutiText("text_659").Replace("{0}", costMojo.ToString());
                tips = tips.Replace("{1}", dataSysShop.BlackDailyRefreshCount.ToString());
                UICommon.ShowCommonDlg(tips, (confirm) => {
                    if (confirm)
                    {
                        if (ShopFrame.Instance.HasEnoughMojo(costMojo))
                        {
                            HttpShopSender.BlackShopRefreshRequest();
                        }
                        else
                        {
                            ShopFrame.Instance.DealInsufficientMojo();
                        }
                    }

                });
            }
            else if (IsGlyphShop)
            {
                // The glyph shop uses its own text and checks the cost against glyph stones rather
                // than mojo. If there are too few stones, nothing happens after confirm.
                var costMojo = (App.Game.ConfigureMgr.Cfg.globalConf.glyphMojoCost + (dataSysShop.GlyphDailyRefreshCount / 5) * App.Game.ConfigureMgr.Cfg.globalConf.glyphAddCost);
                var tips = MultilanguageMgr.GetMutiText("text_1905").Replace("{0}", costMojo.ToString());
                tips = tips.Replace("{1}", dataSysShop.GlyphDailyRefreshCount.ToString());
                UICommon.ShowCommonDlg(tips, (confirm) =>
                {
                    if (confirm)
                    {
                        if (ShopFrame.Instance.HasEnoughGlyphStone(costMojo))
                        {
                            HttpShopSender.GlyphShopRefreshRequest();
                        }
                    }
                });
            }
            else
            {
                // Reached whenever IsMysteryShop, IsBlackShop and IsGlyphShop are all false, even
                // if IsCrusadeShop is false too, so the crusade cost and request are the default.
                var costMojo = (App.Game.ConfigureMgr.Cfg.globalConf.crusadeCost + (dataSysShop.CrusadeDailyRefreshCount / 5) * App.Game.ConfigureMgr.Cfg.globalConf.crusadeAddCost);

                var tips = MultilanguageMgr.GetMutiText("text_659").Replace("{0}", costMojo.ToString());
                tips = tips.Replace("{1}", dataSysShop.CrusadeDailyRefreshCount.ToString());
                UICommon.ShowCommonDlg(tips, (confirm) => {
                    if (confirm)
                    {
                        if (ShopFrame.Instance.HasEnoughMojo(costMojo))
                        {
                            HttpShopSender.CrusadeShopRefreshRequest();
                        }
                        else
                        {
                            ShopFrame.Instance.DealInsufficientMojo();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Rebuilds the whole list through the same wrapper call as activation, without checking
        /// whether the frame is open.
        /// </summary>
        public void RefreshSingleItemStatus()
        {
            CallWapperFunction("InitMysteryShop", null);
        }
    }
}
