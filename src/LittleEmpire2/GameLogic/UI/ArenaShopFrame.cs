/*
 * One shop window serves three shops, chosen by ShopType. Refresh runs on every activation: it
 * rebuilds the needed-item lists, then calls the wrapper initializer for the arena, alliance or
 * war list. The coin-info message shows a description dialog whose text depends on the same
 * ShopType. The Refresh...Exchange methods pass purchase refreshes on to the wrapper. ShopType
 * must be set before Active, since nothing in this class changes it.
 */
using config;
using LittleEmpire2;
using rpc;
using System;
using UnityEngine;

using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Sound;
using UnityEngine.UI;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.HttpMsgSender;



namespace LittleEmpire2.GameLogic.UI
{
    class ArenaShopFrame : GUIFrame
    {
        public ArenaShopFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
        }

        public static ArenaShopFrame Instance = null;

        public int BattleShopItemId = -1;

        /// <summary>
        /// Holds one of the constants below (1 arena, 2 alliance, 3 war). Any other value makes
        /// both Refresh and the coin-info handler take no branch.
        /// </summary>
        public int ShopType = 1; //1 表示Arena, 2 表示 Alliance

        public const int ArenaShop = 1;
        public const int AllianceShop = 2;
        public const int WarShop = 3;

        #region Message
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("CloseArenaShopMsg"), HandleCloseArenaShopMsg);       
            mgr.RegisterHandler(SysUtil.StringToHash("OnCoinAboutMsg"), HandleOnCoinAboutMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseArenaShopMsg"), HandleCloseArenaShopMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnCoinAboutMsg"), HandleOnCoinAboutMsg);
        }

        private void HandleCloseArenaShopMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ArenaShopFrame);
            // The sound plays after the frame has been deactivated.
            App.SoundMgr.Play(AudioResources.bubble);
        }

        private void HandleOnCoinAboutMsg(GUIMsg msg)
        {
            if (ShopType == ArenaShop)
            {
                string descText = GameLogicUtil.GetDescTimeReplaceString("text_1495");
                // Localized texts store a backslash followed by n; replacing that pair with a real
                // newline breaks the dialog text, so "A\nB" becomes two lines.
                descText = descText.Replace("\\n", "\n");
                DescriptionDialogFrame.Instance.ShowDescriptionDialog(descText);
            }
            else if (ShopType == AllianceShop)
            {
                string strOut = MultilanguageMgr.GetMutiText("text_1496").Replace("\\n", "\n");
                DescriptionDialogFrame.Instance.ShowDescriptionDialog(strOut);
            }
            else if (ShopType == WarShop)
            {
                //据大战时商店中无任何提示按钮
            }
        }

        public override void Active()
        {
            base.Active();

            Refresh();
        }

        public void RefreshBattleShopExchange()
        {
            CallWapperFunction("RefreshBuyBattleShopItem");
        }

        public void RefreshAllianceShopExchange()
        {
            CallWapperFunction("RefreshBuyAllianceShopItem");
        }

        public void RefreshCrusadeShopExchange()
        {
            CallWapperFunction("RefreshBuyCrusadeShopItem");
        }

        public void Refresh()
        {
            // The needed-item lists are rebuilt before any list initializer is called, whichever
            // shop type is chosen.
            GameLogicUtil.BuildNeedItemLists();

            // ShopType is read through the static Instance rather than this object; the two agree
            // while this frame is the latest constructed one.
            if (Instance.ShopType == ArenaShop)
            {
                CallWapperFunction("InitShopItemList");
            }
            else if (Instance.ShopType == AllianceShop)
            {
                CallWapperFunction("InitAllianceShopItemList");
            }
            else if (Instance.ShopType == WarShop)
            {
                CallWapperFunction("InitWarShopItemList");
            }
        }
        #endregion
    }
}
