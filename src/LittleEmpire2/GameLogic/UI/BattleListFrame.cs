/*
 * Runs the modal arena list screen. It has three tabs held in CurTab: 0 is opponents, 1 is the top
 * ranking and 2 is the battle shop. The static viewMulServerPvpHeros flag picks the normal arena
 * or the cross-arena, which decides which data, senders and wrapper functions are used. Button
 * messages, registered by hashed name, switch tab and redraw, send HTTP requests, or open other
 * frames. Refresh always runs the wrapper's InitUI first and then redraws the current tab from
 * DataSysBattleList. On tab 0 the redraw compares the player's rank with the OriRank baseline and
 * shows at most one result toast, then clears NeedShowBattleRet.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using config;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class BattleListFrame : GUIFrame
    {
		/// <summary>
		/// The constructor sets this, so the most recently built frame can be reached statically;
		/// the cross-arena top-rank reply callback redraws through it.
		/// </summary>
		public static BattleListFrame Instance = null;
		public BattleListFrame(int id):base(id)
		{
			Instance = this;
			isModal = true;
			needResBarType = ENeedResBarType.eNeed;
		}

        /// <summary>
        /// Each message name is hashed with StringToHash and bound to its handler.
        /// UnRegisterHandlers must remove the same eight name and handler pairs so nothing
        /// registered here stays bound.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("CloseBattleListMsg"), HandleCloseBattleListMsg);
            mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("PvpMsg"), HandlePvpMsg);
            mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("TopListMsg"), HandleTopListMsg);
			mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("ShopMsg"), HandleShopMsg);
			mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("PvpWithOtherMsg"), HandlePvpWithOtherMsg);
            mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("ViewHerosMsg"), HandleViewHerosMsg);
            mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("BattleListInfoMsg"), HandleBattleListInfoMsg);
            mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("RefreshBattleListMsg"), HandleRefreshBattleListMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("CloseBattleListMsg"), HandleCloseBattleListMsg);
            mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("PvpMsg"), HandlePvpMsg);
            mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("TopListMsg"), HandleTopListMsg);
			mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("ShopMsg"), HandleShopMsg);
			mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("PvpWithOtherMsg"), HandlePvpWithOtherMsg);
            mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("ViewHerosMsg"), HandleViewHerosMsg);
            mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("BattleListInfoMsg"), HandleBattleListInfoMsg);
            mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("RefreshBattleListMsg"), HandleRefreshBattleListMsg);
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="msg"></param>
        private void HandleRefreshBattleListMsg(GUIMsg msg)
        {
            // The player can refresh only if mojo is at least arenaRefreshMojo, because the check
            // blocks only when mojo is strictly less. With a cost of 10 and mojo 10, the
            // find-opponent request is still sent.
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int mojoToRefreshPvp = App.Game.ConfigureMgr.Cfg.globalConf.arenaRefreshMojo;
            if (dataSysUser.ViewUser.mojo < mojoToRefreshPvp)
            {
                ShopFrame.Instance.DealInsufficientMojo();
                return;
            }
            
            HttpPvpSender.SendFindPVPOpponentRequset();
        }

        /// <summary>
        /// 此次对战英雄信息
        /// </summary>
        /// <param name="msg"></param>
        private void HandleBattleListInfoMsg(GUIMsg msg)
        {
            // The description key depends on the arena mode, and both modes share the same title
            // key; literal "\n" sequences in the text become real line breaks.
            if (!viewMulServerPvpHeros)
            {
                string description = MultilanguageMgr.GetMutiText("text_756").Replace("\\n", "\n");
                string title = MultilanguageMgr.GetMutiText("text_863");
                DescriptionDialogFrame.Instance.ShowDescriptionDialog(description, title);
            }
            else
            {
                string description = MultilanguageMgr.GetMutiText("text_1878").Replace("\\n", "\n");
                string title = MultilanguageMgr.GetMutiText("text_863");
                DescriptionDialogFrame.Instance.ShowDescriptionDialog(description, title);
            }
        }

        /// <summary>
        /// 去挑战对方
        /// </summary>
        /// <param name="msg"></param>
        private void HandlePvpWithOtherMsg(GUIMsg msg)
        {
            // In the normal arena, entering a fight needs power of at least pvpStamina, otherwise
            // a stamina dialog opens instead of GoFight. The cross-arena skips the stamina check
            // and opens CrossArenaHerosFrame with the message's item.
            if (!viewMulServerPvpHeros)
            {
                DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

                int powerItemId = App.Game.ConfigureMgr.Cfg.globalConf.powerShopGid; 

                if (dataSysUser.ViewUser.power < App.Game.ConfigureMgr.Cfg.globalConf.pvpStamina)
                {
                    // In this version only the buy-stamina dialog is shown, and it returns before
                    // the common dialog is built.
                    if (UICommon.IsNoStaminaItemVersion())
                    {
                        UICommon.ShowBuyStaminaDlg(powerItemId);
                        return;
                    }

                    PBItemConf conf = App.Game.ConfigureMgr.GetItemConf(powerItemId);

                    string Content = MultilanguageMgr.GetMutiText("text_516");
                    // The {0} placeholder is filled with the power value of the configured power
                    // shop item.
                    Content = Content.Replace("{0}", conf.power.ToString());

                    DataSysItem dsItem = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
                    DataSysShop dsShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
                    int tmp = dsShop.CalSingleShopItemMojo(powerItemId);
                    string OK = MultilanguageMgr.GetMutiText("text_452");
                    string Cancel = MultilanguageMgr.GetMutiText("text_453");
                    // The dialog shows the item's single-purchase mojo price and the player's
                    // owned count of that item, and it gets BuyStamina and UserItem as its two
                    // callbacks.
                    UICommon.ShowCommonDlg(Content, false, "icon_mojo", conf.icon, tmp.ToString(), dsItem.GetItemCount(powerItemId).ToString(), OK, Cancel, string.Empty, null, BuyStamina, UserItem);
                }
                else
                {
					GoFight(msg);
                }
            }
            else
            {
                PvpWithOtherMsg msg_pvp = msg as PvpWithOtherMsg;
                CrossArenaHerosFrame.Instance.Info = msg_pvp.Item;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.CrossArenaHerosFrame);
            }
        }

		/// <summary>
		/// All the work is deferred into a delegate handed to FightHeroPrepareFrame, so nothing
		/// changes until that frame invokes it. The message is captured, and its opponent is read
		/// only when the delegate runs.
		/// </summary>
		void GoFight(GUIMsg msg)
		{
			FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(delegate()
	        {
	            // The frame stack is stored before the scene changes. The opponent goes into the
	            // static CurrentOpponentInfo, and the mail id is set to -1. FlyToArena runs only
	            // when the active game state is a BuildingState; in any other state nothing is
	            // flown to.
	            App.Game.GUIFrameMgr.PushStoreFrame();

				PvpWithOtherMsg msg_pvp = msg as PvpWithOtherMsg;
	            DataSysBattleList.CurrentOpponentInfo = msg_pvp.Item.Opponent; 
	            Battle3DState.PVPArenaMailId = -1;
	            BuildingState currentState = App.Game.GameStateMgr.ActiveState as BuildingState;
	            if (currentState != null)
	            {
	                currentState.FlyToArena(EBattle3DType.eArena);
	            }
	        });
		}

        /// <summary> 购买体力 </summary>
        public void BuyStamina()
        {
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            DataSysShop ds_shop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            // The price is that of one BeerItem. Mojo must exceed it strictly: with a price of 20
            // and mojo 20, the purchase is refused as insufficient mojo.
            int mojo = ds_shop.CalSingleShopItemMojo((int)GlobalType.BeerItem);

            if (dataSysUser.ViewUser.mojo <= mojo)
            {
                ShopFrame.Instance.DealInsufficientMojo();
                return;
            }
            
            // Even with enough mojo, the purchase stops with a toast when the shop reports no
            // remaining buy count for the item.
            if (ShopFrame.Instance.GetMaxBuyNumber((int)GlobalType.BeerItem) <= 0)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1474"), 0);
                return;
            }
            
            HttpItemSender.SendBuyItemRequset((int)GlobalType.BeerItem, 0, 1, 0);
        }

        /// <summary> 使用体力 </summary>
        public void UserItem()
        {
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            // The owned BeerItem entry is looked up on the user. A missing entry or a count of
            // zero shows a toast; otherwise a use request is sent for that item's id and
            // ReceiveRewardFrame is closed.
            PBViewItem item = dataSysUser.GetItem((int)GlobalType.BeerItem);
            if (item == null || item.count <= 0)
            {
                //No specific item
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_655"), 0);
                return;
            }
            HttpItemSender.SendPBItemUseMessage(item.id, 1, 0);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ReceiveRewardFrame, false);
        }

        /// <summary>
        /// 查看阵容
        /// </summary>
        /// <param name="msg"></param>
        private void HandleViewHerosMsg(GUIMsg msg)
        {
            ViewHerosMsg msg_pvp = msg as ViewHerosMsg;

            // The normal arena asks for the layout by the top item's id. The cross-arena requests
            // it by the rank item's userId and handles the reply in a callback.
            if (!viewMulServerPvpHeros)
            {
                Http_HeroManagemnet_Sender.VisitArmyLayout(msg_pvp.Item.TopItem.id); 
            }else
            {
                HttpMulServerPvpSender.SendCrossArenaVisitArmyLayoutRequest(msg_pvp.Item.crossArenaTopItem.userId, (req,msgVisit) => {
                    // A null reply or an unsuccessful commonResponse does nothing. On success the
                    // hero frame gets the army data and version, and ViewOthersHeros is set before
                    // the frame is activated.
                    if (msgVisit != null)
                    {
                        rpc.PBCrossArenaVisitArmyLayoutMessage payload = msgVisit.crossArenaVisitArmyLayout;
                        if (payload.commonResponse.success)
                        {
                            HeroToBattleFrame.Instance.InitOtherDatasWithArmyData(payload.response.armyData, payload.response.version);
                            HeroToBattleFrame.Instance.ViewOthersHeros = true;
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroToBattleFrame);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 刷新已挑战列表
        /// </summary>
        private void HandlePvpMsg(GUIMsg msg)
        {
            // Pressing the opponents tab while it is already shown does nothing, so the list is
            // not rebuilt needlessly.
            if (CurTab == 0)
                return;

            CurTab = 0;

            CallWapperFunction("ShowRefreshBtn", true);
            Refresh();
        }

        /// <summary>
        /// 前往商店
        /// </summary>
        /// <param name="msg"></param>
        private void HandleShopMsg(GUIMsg msg)
        {
            // Unlike the other two tab handlers, this one redraws even when the shop tab is
            // already current.
            CurTab = 2;
            Refresh();
        }

        /// <summary>
        /// The current tab: 0 for opponents, 1 for the top ranking, 2 for the shop. Active resets
        /// it to 0.
        /// </summary>
        public int CurTab = 0;
        /// <summary>
        /// 刷新排行列表
        /// </summary>
        /// <param name="Msg"></param>
        private void HandleTopListMsg(GUIMsg Msg)
        {
            // Staying on tab 1 sends no repeat rank request.
            if (CurTab == 1)
                return;

            CurTab = 1;
            // The normal arena requests the top rank with argument 0 and hides the refresh button;
            // this handler does not redraw in that branch.
            if (!viewMulServerPvpHeros)
            {
                HttpPvpSender.SendGetPVPTopRankRequset(0);
                CallWapperFunction("ShowRefreshBtn", false);
            }
            else
            {
                // The cross-arena reply replaces TopListInfos with one entry per rank item, keyed
                // by userId, and then redraws. A null or unsuccessful reply leaves the list and
                // the screen as they were.
                HttpMulServerPvpSender.SendCrossArenaGetTopRankRequest((req, msg) => {
                    if (msg != null)
                    {
                        rpc.PBCrossArenaGetTopRankMessage payload = msg.crossArenaGetTopRank;
                        if (payload.commonResponse.success)
                        {
                            DataSysBattleList dsBattleList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
                            // The list is rebuilt from each reply, as the normal arena's is.
                            dsBattleList.TopListInfos.Clear();
                            foreach(PBViewCrossPVPRankItem item in payload.response.topRankItems)
                            {
                                TopListItemInfo info = new TopListItemInfo();
                                info.crossArenaTopItem = item;
                                dsBattleList.TopListInfos.Add(info.crossArenaTopItem.userId, info);
                            }
                            Instance.Refresh();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 关闭竞技场界面
        /// </summary>
        /// <param name="msg"></param>
        private void HandleCloseBattleListMsg(GUIMsg msg)
        {
            // Closing only deactivates this frame and plays the bubble sound; DeActive then clears
            // the cross-arena flag.
            Logger.Log("HandleCloseBattleListMsg");
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleListFrame, false);
            App.SoundMgr.Play(Base.Sound.AudioResources.bubble, false, false);
        }

        public override void Active()
        {
            // Each opening starts on the opponents tab and redraws it in full.
            base.Active();
            CurTab = 0;
            Refresh();
        }

        public override void DeActive()
        {
            base.DeActive();
            // Clearing the static flag makes the next opening use the normal arena unless the flag
            // is set again before Active.
            viewMulServerPvpHeros = false;
        }


        #region 对战

        /// <summary>
        /// This value is passed as the second argument of every result toast shown by the two
        /// refresh methods.
        /// </summary>
        private float toastDelay = 1.0f;
        /// <summary>
        /// Static, so it is shared by every instance. It is read by each handler and refresh to
        /// choose between the normal arena and the cross-arena.
        /// </summary>
        public static bool viewMulServerPvpHeros = false;
        /// <summary>
        /// Only the value 8 changes the scroll position in the tab-0 refresh; any other value
        /// scrolls to the top.
        /// </summary>
        public int MyIndex = 0;

        public string OppName = "";                                                     //对手名字
        public bool Win = true;                                                         //是否胜利
        public bool NeedShowBattleRet = false;                                          //是否在刷新总排名的时候显示战报
        public long RewardScore = 0;                                                    //奖励的积分
        public int OriRank = -1;                                                        //原始的排名
        public int BattleShopItemId = -1;

        /// <summary>
        /// 刷新战斗商店兑换界面
        /// </summary>
        public void RefreshBattleShopExchange()
        {
            CallWapperFunction("RefreshBuyBattleShopItem", null);
        }

        private void RefreshNormal()
        {
            // Tab 0 rebuilds the opponent list in three steps: clear, add each entry, reset. Each
            // entry's Index is written back into the data in enumeration order, so the first entry
            // gets 0, the next 1, and so on.
            DataSysBattleList dsBattleList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
            if (CurTab == 0)
            {
                DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                int myTopRank = 0;
                if (dataSysUser.ViewUser.arena != null)
                    myTopRank = dataSysUser.ViewUser.arena.rank;

                CallWapperFunction("ClearBattleList", null);
                int index = 0;
                foreach (long OppId in dsBattleList.BattleItemInfos.Keys)
                {
                    dsBattleList.BattleItemInfos[OppId].Index = index;
                    CallWapperFunction("AddBattleItem", dsBattleList.BattleItemInfos[OppId]);
                    index++;
                }
                CallWapperFunction("ResetBattleItem", null);

                // With no root object, the method returns after the list is rebuilt, so the scroll
                // and the result toasts are skipped.
                if (root == null)
                    return;
                Transform tfScroll = root.transform.FindChild("Panel/Contents/PvpBoard");
                int firstRow = 0;
                // When MyIndex is 8, firstRow becomes 6, and the board springs to y = 6 * 130 =
                // 780 with strength 10; in every other case it springs to 0.
                if (MyIndex == 8) firstRow = MyIndex - 2;
                if (firstRow < 0) firstRow = 0;
                SpringPanel.Begin(tfScroll.gameObject, new Vector3(0, firstRow * 130, 0), 10);

                // A value of -1 marks an empty baseline. The first refresh adopts the current
                // rank, so it cannot show a rank-change toast.
                if (OriRank == -1) OriRank = myTopRank;

                // A smaller rank value than the baseline shows the rank-change toast. For example,
                // a baseline of 5 and a rank of 3 shows {0} = 4 (one-based) and {1} = RewardScore.
                // The baseline is then moved and the pending result dropped, so no second toast
                // follows.
                if (myTopRank < OriRank)
                {
                    string str = MultilanguageMgr.GetMutiText("text_443");
                    str = str.Replace("{0}", (myTopRank+1).ToString());
                    str = str.Replace("{1}", RewardScore.ToString());
                    UICommon.ShowToast(str, toastDelay);
                    OriRank = myTopRank;
                    NeedShowBattleRet = false;
                }
                else
                {
                    // Without a rank change, a pending result shows the win toast with
                    // RewardScore, or the loss toast. Resetting the flag and the baseline
                    // afterwards makes each result show only once.
                    if (NeedShowBattleRet)
                    {
                        if (Win)
                        {
                            string str = MultilanguageMgr.GetMutiText("text_611");
                            str = str.Replace("{0}", RewardScore.ToString());
                            UICommon.ShowToast(str, toastDelay);
                        }
                        else
                        {
                            string str = MultilanguageMgr.GetMutiText("text_438");
                            UICommon.ShowToast(str, toastDelay);
                        }
                        OriRank = myTopRank;
                        NeedShowBattleRet = false;
                    }
                }
            }
            else if (CurTab == 1)
            {
                // Tab 1 adds one row per TopListInfos entry in the collection's key order, between
                // ClearTopList and ResetTopItem.
                CallWapperFunction("ClearTopList", null);
                foreach (long rank in dsBattleList.TopListInfos.Keys)
                {
                    CallWapperFunction("AddTopItem", dsBattleList.TopListInfos[rank]);
                }
                CallWapperFunction("ResetTopItem", null);
            }
            else if (CurTab == 2)
            {
				// The shop tab is built entirely by the wrapper's InitShopItemList.
				CallWapperFunction("InitShopItemList", null);
            }
        }

        /// <summary>
        /// Same flow as RefreshNormal, but it reads crossArenaOpps and calls the cross-arena add
        /// functions. The rank baseline still comes from ViewUser.arena, and OriRank, Win,
        /// RewardScore and NeedShowBattleRet are shared with the normal mode.
        /// </summary>
        private void RefreshCrossArena()
        {
            DataSysBattleList dsBattleList = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
            if (CurTab == 0)
            {
                DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                int myTopRank = 0;
                if (dataSysUser.ViewUser.arena != null)
                    myTopRank = dataSysUser.ViewUser.arena.rank;

                CallWapperFunction("ClearBattleList", null);
                int index = 0;
                foreach (long OppId in dsBattleList.crossArenaOpps.Keys)
                {
                    dsBattleList.crossArenaOpps[OppId].Index = index;
                    CallWapperFunction("AddCrossArenaItem", dsBattleList.crossArenaOpps[OppId]);
                    index++;
                }
                CallWapperFunction("ResetBattleItem", null);

                if (root == null)
                    return;
                Transform tfScroll = root.transform.FindChild("Panel/Contents/PvpBoard");
                int firstRow = 0;
                if (MyIndex == 8) firstRow = MyIndex - 2;
                if (firstRow < 0) firstRow = 0;
                SpringPanel.Begin(tfScroll.gameObject, new Vector3(0, firstRow * 130, 0), 10);

                if (OriRank == -1) OriRank = myTopRank;

                if (myTopRank < OriRank)
                {
                    string str = MultilanguageMgr.GetMutiText("text_443");
                    str = str.Replace("{0}", (myTopRank+1).ToString());
                    str = str.Replace("{1}", RewardScore.ToString());
                    UICommon.ShowToast(str, toastDelay);
                    OriRank = myTopRank;
                    NeedShowBattleRet = false;
                }
                else
                {
                    if (NeedShowBattleRet)
                    {
                        if (Win)
                        {
                            string str = MultilanguageMgr.GetMutiText("text_611");
                            str = str.Replace("{0}", RewardScore.ToString());
                            UICommon.ShowToast(str, toastDelay);
                        }
                        else
                        {
                            string str = MultilanguageMgr.GetMutiText("text_438");
                            UICommon.ShowToast(str, toastDelay);
                        }
                        OriRank = myTopRank;
                        NeedShowBattleRet = false;
                    }
                }
            }
            else if (CurTab == 1)
            {
                CallWapperFunction("ClearTopList", null);
                foreach (long rank in dsBattleList.TopListInfos.Keys)
                {
                    CallWapperFunction("AddCrossArenaTopItem", dsBattleList.TopListInfos[rank]);
                }
                CallWapperFunction("ResetTopItem", null);
            }
            else if (CurTab == 2)
            {
                CallWapperFunction("InitShopItemList", null);
            }
        }

        /// <summary>
        /// 刷新竞技场界面所有的信息
        /// </summary>
        public void Refresh()
        {
            // InitUI runs on every refresh before the tab content, whichever mode and tab are
            // active.
            CallWapperFunction("InitUI", null);
            if (!viewMulServerPvpHeros) RefreshNormal();
            else RefreshCrossArena();
        }
        #endregion
    }
}
