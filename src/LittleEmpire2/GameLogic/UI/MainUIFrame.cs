/*
 * Runs the main in-game HUD. It maps hashed GUI message names to handlers that open other frames;
 * most handlers first refuse while the camera is surrounding or changing view, and some also check
 * player level or a config flag. The layout methods show or hide fixed child paths under the root
 * to switch between the normal, expanded, create and select-building layouts, and UIExpand records
 * whether the expanded one is showing. Active picks the starting layout from the newbie guide and
 * subscribes to user data changes, and DeActive removes that subscription, so each activation must
 * be paired with a deactivation. Server notifications are flattened into '#'-joined strings and
 * kept in PlayerPrefs per account and server, then read and removed one at a time from the front.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using Object = System.Object;

namespace LittleEmpire2.GameLogic.UI
{
    class MainUIFrame : GUIFrame
    {
        /// <summary>
        /// Cleared when the bag is opened; HandleButtonInventroyMsg then fires a user-data change
        /// so that listeners redraw without the new-item state.
        /// </summary>
        public static Boolean haveNewItemInBag = false;
        /// <summary>
        /// Holds the most recently constructed frame, which Active and the layout calls reach
        /// through this static.
        /// </summary>
        public static MainUIFrame Instance = null;

        /// <summary>
        /// True only while the expanded layout is shown. ExpandState sets it, NormalState and
        /// SelectBuildingState clear it, and HandleExpandFrmMsg reads it to decide which way to
        /// toggle.
        /// </summary>
        public Boolean UIExpand = false;

        /// <summary>
        /// Stores itself as the static Instance and marks the HUD as non-modal, with no scene blur
        /// and no show animation.
        /// </summary>
        public MainUIFrame(int id) : base(id)
        {
            Instance = this;
            isModal = false;
            needBlurScene = false;
            haveShowAnimation = false;
        }

        /// <summary>
        /// Binds each message name, hashed with SysUtil.StringToHash, to its handler.
        /// UnRegisterHandlers must remove the same name and handler pairs, or a handler would stay
        /// bound after the frame is torn down.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CreateBuildingFrameMsg"), HandleCreateBuildingFrameMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("ButtonInventroyMsg"), HandleButtonInventroyMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ButtonHeroMsg"), HandleButtonHeroMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ButtonFriendsMsg"), HandleButtonFriendsMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("MailFrmMsg"), HandleMailFrmMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenTaskListMsg"), HandleOpenTaskListMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenDailyTaskListMsg"), HandleOpenDailyTaskListMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenShopMsg"), HandleOpenShopMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ButtonAllianceMsg"), HandleOpenAllianceMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenBattleMsg"), HandleOpenBattleMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeView"), HandleChangeView);
            mgr.RegisterHandler(SysUtil.StringToHash("ExpandFrmMsg"), HandleExpandFrmMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenCastleFrameMsg"), HandleOpenCastleFrameMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenChatMsg"), HandleOpenChatMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenLootUI"), HandleOpenLootMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OpenInstanceMsg"), HandleOpenInstanceMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("AddMojoMsg"), HandleAddMojoMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FirstBuyMsg"), HandleFirstBuyMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FirstLoginMsg"), HandleFirstLoginMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FirstLevelUpMsg"), HandleFirstLevelUpMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SignInMsg"), HandleSignInMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("GiftMenuMsg"), HandleGiftMenuMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ActivityMsg"), HandleActivityMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("VipInfoMsg"), HandleVipInfoMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SignActivityMsg"), HandleSignActivityMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("AddGoldMsg"), HandleAddGoldMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("CircleActivityMsg"), HandleCircleActivityMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("RankListMsg"), HandleRankListMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ServerPartyMsg"), HandleServerPartyMsg);
        }

        /// <summary>
        /// Removes each of the 29 pairs added in RegisterHandlers, listed in a slightly different
        /// order; a message added there needs a matching line here.
        /// </summary>
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CreateBuildingFrameMsg"), HandleCreateBuildingFrameMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonInventroyMsg"), HandleButtonInventroyMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonHeroMsg"), HandleButtonHeroMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonFriendsMsg"), HandleButtonFriendsMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("MailFrmMsg"), HandleMailFrmMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenTaskListMsg"), HandleOpenTaskListMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenShopMsg"), HandleOpenShopMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonAllianceMsg"), HandleOpenAllianceMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenBattleMsg"), HandleOpenBattleMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeView"), HandleChangeView);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ExpandFrmMsg"), HandleExpandFrmMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenCastleFrameMsg"), HandleOpenCastleFrameMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenChatMsg"), HandleOpenChatMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenLootUI"), HandleOpenLootMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenDailyTaskListMsg"), HandleOpenDailyTaskListMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OpenInstanceMsg"), HandleOpenInstanceMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AddMojoMsg"), HandleAddMojoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FirstBuyMsg"), HandleFirstBuyMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FirstLoginMsg"), HandleFirstLoginMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FirstLevelUpMsg"), HandleFirstLevelUpMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SignInMsg"), HandleSignInMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GiftMenuMsg"), HandleGiftMenuMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ActivityMsg"), HandleActivityMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("VipInfoMsg"), HandleVipInfoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SignActivityMsg"), HandleSignActivityMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AddGoldMsg"), HandleAddGoldMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CircleActivityMsg"), HandleCircleActivityMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("RankListMsg"), HandleRankListMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ServerPartyMsg"), HandleServerPartyMsg);
        }

        /// <summary>
        /// Opens the server party frame with no camera check, unlike most handlers here.
        /// </summary>
        private void HandleServerPartyMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ServerPartyFrame);
        }

        /// <summary>
        /// Opens the circle activity frame only when the global config flag loopActivity is on;
        /// otherwise it shows the text_1523 toast instead.
        /// </summary>
        private void HandleCircleActivityMsg(GUIMsg msg)
        {
            
            if (App.Game.ConfigureMgr.Cfg.globalConf.loopActivity)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.CircleActivityFrame);
                // While this button's indicator is visible, a shop indicator request with argument
                // 1 is sent and the indicator is hidden. The request therefore goes out once per
                // appearance of the indicator, not on every open.
                if (Root.GetComponent<MainUIFrameWapper>().IndicatorCycleAct.activeSelf == true)
                {
                    HttpShopSender.ShopIndicatorRequest(1);
                    Root.GetComponent<MainUIFrameWapper>().IndicatorCycleAct.SetActive(false);
                }
            }
            else
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1523"), 0f);
            }
            
        }

        private void HandleRankListMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.RankListFrame);
        }

        private void HandleAddGoldMsg(GUIMsg msg)
        {
            // Passes insufficient-gold handling to the shop frame's singleton; this HUD shows
            // nothing itself.
            ShopFrame.Instance.DealInsufficientGold();
        }

        private void HandleSignActivityMsg(GUIMsg msg)
        {
            // ActivityRewardFrame serves both the sign activity and the gift menu, so this mode
            // flag is set on its instance before the frame is activated.
            ActivityRewardFrame.Instance.IsSignActivity = true;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ActivityRewardFrame);
        }

        private void HandleVipInfoMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.VipInfoFrame);
        }

        private void HandleActivityMsg(GUIMsg Msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ActivityFrame);
            // The HUD values are refreshed after the activity frame opens; UpdateMainUIValue drops
            // the call if the root is hidden.
            UpdateMainUIValue();
        }

        private void HandleGiftMenuMsg(GUIMsg Msg)
        {
            // Clears the flag that HandleSignActivityMsg sets on the same instance, so a gift-menu
            // open after a sign-activity open does not inherit it.
            ActivityRewardFrame.Instance.IsSignActivity = false;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ActivityRewardFrame);
        }

        private void HandleSignInMsg(GUIMsg Msg)
        {
            // Like most handlers here, this one does nothing while CamSourounding reports camera
            // surround or a view change in progress.
            if (CamSourounding())
            {
                return;
            }
            // Chooses which activity the shared reward frame shows before activating it;
            // HandleFirstLevelUpMsg and HandleFirstLoginMsg do the same with NEW_LEVEL and LOGIN.
            ActivityRewardFrame.Instance.ActivityType = (int)userconfigs.PBActivityConf.PBActivityType.SIGN_ACCUMULATED;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ActivityRewardFrame);
        }

        private void HandleFirstLevelUpMsg(GUIMsg Msg)
        {
            if (CamSourounding())
            {
                return;
            }
            ActivityRewardFrame.Instance.ActivityType = (int)userconfigs.PBActivityConf.PBActivityType.NEW_LEVEL;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ActivityRewardFrame);
        }

        private void HandleFirstBuyMsg(GUIMsg Msg)
        {
            if (CamSourounding())
            {
                return;
            }

            // The first-purchase frame opens only while DataSysUser.CanBuyDiamond holds; otherwise
            // the text_1113 toast is shown.
            if (DataSysUser.CanBuyDiamond)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.FirstBuyDiamondFrame);
            }
            else
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1113"), 0f);
            }
            
        }

        private void HandleFirstLoginMsg(GUIMsg Msg)
        {
            if (CamSourounding())
            {
                return;
            }
            ActivityRewardFrame.Instance.ActivityType = (int)userconfigs.PBActivityConf.PBActivityType.LOGIN;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ActivityRewardFrame);
        }

        private void HandleAddMojoMsg(GUIMsg Msg)
        {
            if (CamSourounding())
            {
                return;
            }
            
            // After the camera check, opening the diamond purchase frame is left to UIUtils.
            UIUtils.ShowBuyDiamondFrame();
        }

        /// <summary>
        /// Picks the starting layout. While a newbie guide is active and its current list id is 10
        /// or 13, the expanded layout is shown; in every other case the normal one is shown.
        /// </summary>
        public override void Active()
        {
            base.Active();
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
            {
                if (App.Game.NewbieGuideMgr.CurNbListGid == 10 ||
                    App.Game.NewbieGuideMgr.CurNbListGid == 13)
                {
                    // Goes through the static Instance, which the constructor pointed at this
                    // frame.
                    Instance.ExpandState();
                }
                else
                {
                    NormalState(); 
                }
            }
            else
            {
                NormalState();  
            }
            UpdateMainUIValue();
            var userDataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            // Subscribes after the layout is set so that OnUserDataChange refreshes the HUD later.
            // DeActive removes this handler, and activating twice without a DeActive would add it
            // twice.
            userDataSys.Change += OnUserDataChange;
        }

        public override void DeActive()
        {
            base.DeActive();
            var userDataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            userDataSys.Change -= OnUserDataChange;   
            // Sends the building transform change request every time the HUD is deactivated, as
            // HandleCreateBuildingFrameMessage also does before it opens the building list.
            Http_Building_Sender.SendBuildingTransformChangeRequest();
        }

        /// <summary>
        /// Returns true only when the camera AI is a NormalCamAI and either its surround state is
        /// something other than NotSurrounding or Pause, or a view change has begun. Any other
        /// camera AI, or none, gives false, so the handlers go ahead. Example: Pause with
        /// ChangeViewBegin false gives false; NotSurrounding with ChangeViewBegin true gives true.
        /// </summary>
        private bool CamSourounding()
        {
            var normalCamAi = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            return normalCamAi != null &&
                   ((normalCamAi.CameraSurroundState != NormalCamAI.SurroundState.NotSurrounding &&
                     normalCamAi.CameraSurroundState != NormalCamAI.SurroundState.Pause) ||
                    normalCamAi.ChangeViewBegin);
        }

        public void TestAllianceView()
        {           
            // Requests the alliance war map with 0 and no extra data; the reply is not handled
            // here.
            HttpAllianceSender.SendPBAllianceWarMapMessage(0, null);
        }

        public void EnterAllianceView(rpc.PBAllianceWarMap allianceWarMap)
        {
            // Enters the war map when its frame is not up or BuildingState.needGoToWarMap is set.
            // The switch happens only if the active game state is a BuildingState; otherwise
            // nothing happens on this branch.
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceBattleMapFrame) == false || BuildingState.needGoToWarMap)
            {
                var buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
                if (buildingState != null)
                {
                    // The war map frame is given its data first, then this HUD is hidden, and then
                    // the building state moves to the clan map with a fresh war status.
                    AllianceBattleMapFrame.Instance.Show(allianceWarMap);
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MainUIFrame, false);
                    buildingState.ToClanMap(new ClanMapInfo(new view.PBAllianceWarStatus()));
                }
            }
            else // 如果主世界就是这个状态,直接刷数据
            {
                AllianceBattleMapFrame.Instance.RefreshData(allianceWarMap);
            }
        }

        private void HandleOpenInstanceMsg(GUIMsg Msg)
        {
            if (CamSourounding())
            {
                return;
            }

            var normalCamAi = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            if (normalCamAi == null || normalCamAi.ChangeViewBegin == false)
            {
                // The chapter reset and map show run as the callback handed to FadingFrame.Show,
                // not straight away.
                FadingFrame.Instance.Show(() =>
                {
                    // 从任意城市点击 默认都显示第一章
                    AdventureMapFrame.ResetDefaultChapter();
                    AdventureMapFrame.Show();
                });
            }
            
        }

        private void HandleOpenLootMsg(GUIMsg Msg)
        {
            if (CamSourounding())
            {
                return;
            }

            // The user data system supplies the current level for the gate below.
            var userDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            int OpenLevel = App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel;

            // Loot opens when the player level is at least grabOpenLevel. Otherwise {0} in the
            // text_724 template is replaced by OpenLevel + 1; with grabOpenLevel 10 and level 9
            // the toast shows 11.
            if (userDS.ViewUser.level >= OpenLevel)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.LootFrame);
            }
            else
            {
                string tip_1 = MultilanguageMgr.GetMutiText("text_724");
                tip_1 = tip_1.Replace("{0}", (OpenLevel + 1).ToString());
                UICommon.ShowToast(tip_1, 0.0f);
            }
        }

        private void HandleOpenCastleFrameMsg(GUIMsg Msg)
        {
            if (CamSourounding())
            {
                return;
            }

            App.Game.GUIFrameMgr.Active((int)GameFrameID.PlayerInfoFrame);
        }

        private void HandleOpenChatMsg(GUIMsg Msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.TalkFrame);
        }

        private void HandleExpandFrmMsg(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

            // Toggles between the expanded and normal layouts based on UIExpand. Both layout
            // methods return early when the root is missing or hidden, and UIExpand then keeps its
            // old value.
            if (!UIExpand)
            {
                ExpandState();
            }
            else
            {
                NormalState();
            }
            // After the toggle, any selected building is deselected and the wrapper is asked to
            // update the exp indicator, which neither NormalState nor ExpandState sets.
            BuildingOperationMgr.Unselect();
            CallWapperFunction("UpdateExpIndicator", null);
        }

        /// <summary>
        /// Forwards by name to the wrapper's SetResBarTop; SetResBarNormal below does the same for
        /// the normal position.
        /// </summary>
        public void SetResBarTop()
        {
            CallWapperFunction("SetResBarTop", null);
        }

        public void SetResBarNormal()
        {
            CallWapperFunction("SetResBarNormal", null);
        }

        private void HandleMailFrmMsg(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

            App.Game.GUIFrameMgr.Active((int)GameFrameID.MailUIFrame);
        }

        private void HandleOpenShopMsg(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

            App.Game.GUIFrameMgr.Active((int)GameFrameID.ShopFrame);
        }

        private void HandleCreateBuildingFrameMessage(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }


            // Forbidden buildings are reset and pending transform changes sent before the building
            // list opens; CreateState then hides the HUD buttons.
            App.Game.LogicSceneMgr.ResetForbiddenBuilding();
            Http_Building_Sender.SendBuildingTransformChangeRequest();
            App.Game.GUIFrameMgr.Active((int)GameFrameID.BuildingListFrame);
            BuildingListFrame buildingList = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BuildingListFrame) as BuildingListFrame;
            CreateState();
        }

        private void HandleButtonInventroyMsg(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

            // The flag is cleared before the change event fires, so listeners that read it see the
            // bag as viewed; OnUserDataChange here is one of them when the HUD is active.
            haveNewItemInBag = false;
            App.Game.DataSysMgr.DataSysUser.TriggerChangeEvent();
            App.Game.GUIFrameMgr.Active((int)GameFrameID.BagFrame);
        }

        private void HandleButtonHeroMsg(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroListFrame);
        }

        private void HandleButtonFriendsMsg(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

            App.Game.GUIFrameMgr.Active((int)GameFrameID.FriendsFrame);
        }

        private void HandleOpenAllianceMsg(GUIMsg msg)
        {
            // Uses NormalCamAI's static IsSourounding check rather than CamSourounding, then
            // activates the account register frame.
            if(NormalCamAI.IsSourounding())
            {
                return;
            }
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AccountRegisterFrame);
        }

        /// <summary>
        /// Handler for the user data Change event added in Active; it refreshes only while this
        /// frame is active and its root is shown.
        /// </summary>
        private void OnUserDataChange(DataSysUser obj)
        {
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MainUIFrame) && root != null && root.activeSelf == true)
            {
                UpdateMainUIValue();
            }
        }

        public void UpdateGold()
        {
            // Calls the wrapper's UpdateGoldValue by name, without the visibility check that
            // UpdateMainUIValue makes.
            CallWapperFunction("UpdateGoldValue", null);
        }


        /// <summary>
        /// Forwards to the wrapper's method of the same name only when the root exists and is
        /// active, so calls made while the HUD is hidden are dropped.
        /// </summary>
        public void UpdateMainUIValue()
        {
            if (root != null && root.activeSelf == true)
            {
                CallWapperFunction("UpdateMainUIValue", null);
            }
        }

        private void HandleOpenTaskListMsg(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

            // Category is set before activation; HandleOpenDailyTaskListMsg sets 2 on the same
            // frame, so each open sets it afresh.
            TaskListFrame.Instance.Category = 1;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.TaskListFrame);
        }

        private void HandleOpenDailyTaskListMsg(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

            var userDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            int OpenLevel = App.Game.ConfigureMgr.Cfg.globalConf.dailyTaskOpenLevel;

            // Same level gate and toast as loot, using dailyTaskOpenLevel; the daily list opens at
            // a level of dailyTaskOpenLevel or higher.
            if (userDS.ViewUser.level >= OpenLevel)
            {
                TaskListFrame.Instance.Category = 2;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.TaskListFrame);
            }
            else
            {
                string tip_1 = MultilanguageMgr.GetMutiText("text_724");
                tip_1 = tip_1.Replace("{0}", (OpenLevel + 1).ToString());
                UICommon.ShowToast(tip_1, 0.0f);
            }
        }

        private void HandleOpenBattleMsg(GUIMsg msg)
        {
            if (CamSourounding())
            {
                return;
            }

            var userDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            int OpenLevel = App.Game.ConfigureMgr.Cfg.globalConf.pvpLevel;

            // Same gate again with pvpLevel; below it the toast shows pvpLevel + 1.
            if (userDS.ViewUser.level >= OpenLevel)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.BattleListFrame);
            }
            else
            {
                string tip_1 = MultilanguageMgr.GetMutiText("text_724");
                tip_1 = tip_1.Replace("{0}", (OpenLevel + 1).ToString());
                UICommon.ShowToast(tip_1, 0.0f);
            }
        }

        private void HandleChangeView(GUIMsg msg)
        {
            // Switches view through the camera's NormalCamAI; unlike most handlers, it does not
            // check CamSourounding first.
            NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            normalCamAI.ChangeView();
        }

        /// <summary>
        /// Logs the press, asks in a common dialog whether to change account, and runs the change
        /// only on confirm. It returns true at once, before the player answers.
        /// </summary>
        public override bool OnAndroidBackButton()
        {
            Logger.Log("MainUI: OnAndroidBackButton invoked.");

            // 弹出确认框：确认是否重新登录游戏
            UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1995"), confirm =>
			{
				if (confirm)
				{
					GameLogicUtil.PerformChangeAccountAction();
				}
			}, true);

            return true;
        }

        /// <summary>
        /// Build-mode layout that hides every bottom button, the exp indicator and the chat root.
        /// It leaves UIExpand unchanged, unlike the other layouts.
        /// </summary>
        public void CreateState()
        {
            if (root == null || !root.activeSelf)
            {
                return;
            }

            // Each path must exist under the root, because Transform.Find returns null for a
            // missing path and the gameObject access that follows would then throw.
            Transform temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonCreate");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonFriends");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonHero");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonInventroy");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonMail");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonShop");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonChat");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonExpand");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ExpIndicator");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomLeft/ButtonInstance");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonTask");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonTaskday");
            temptransform.gameObject.SetActive(false);

            CallWapperFunction("ShowChatRoot", false);
            UpdateMainUIValue();
        }

        /// <summary>
        /// Normal layout that keeps the hero, instance, task, daily task and expand buttons, hides
        /// the rest, shows the chat root and clears UIExpand. ExpIndicator is left as it was.
        /// </summary>
        public void NormalState()
        {
            if (root == null || !root.activeSelf)
            {
                return;
            }
            Transform temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonCreate");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonFriends");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonHero");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonInventroy");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonMail");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonShop");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonChat");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomLeft/ButtonInstance");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonTask");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonTaskday");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonExpand");
            temptransform.gameObject.SetActive(true);

            CallWapperFunction("ShowChatRoot", true);
            UpdateMainUIValue();

            UIExpand = false;
        }

        /// <summary>
        /// Layout used while a building is selected. It hides all bottom buttons, the exp indicator
        /// and the chat root, and unlike the other layouts it does not refresh the HUD values.
        /// </summary>
        public void SelectBuildingState()
        {
            if (root == null || !root.activeSelf)
            {
                return;
            }

            Transform temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonCreate");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonFriends");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonHero");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonInventroy");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonMail");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonShop");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonChat");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomLeft/ButtonInstance");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonTask");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonTaskday");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonExpand");
            temptransform.gameObject.SetActive(false);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ExpIndicator");
            temptransform.gameObject.SetActive(false);

            CallWapperFunction("ShowChatRoot", false);
            UIExpand = false;
        }

        /// <summary>
        /// Expanded layout that shows every bottom button, hides the chat root and sets UIExpand;
        /// ExpIndicator is left as it was.
        /// </summary>
        public void ExpandState()
        {
            if (root == null || !root.activeSelf)
            {
                return;
            }

            Transform temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonCreate");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonFriends");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonHero");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonInventroy");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonMail");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonShop");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonChat");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonExpand");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomLeft/ButtonInstance");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonTask");
            temptransform.gameObject.SetActive(true);
            temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonTaskday");
            temptransform.gameObject.SetActive(true);

            CallWapperFunction("ShowChatRoot", false);
            UpdateMainUIValue();
            UIExpand = true;
        }

        /// <summary>
        /// Shows or hides six entries together: firstlogin, firstLevelUp, firstbuy, ButtonActivity,
        /// qiandao and buydiamond.
        /// </summary>
        public void ShowBusinessUI(Boolean Show)
        {
            if (root == null || !root.activeSelf)
            {
                return;
            }


            if (Show)
            {
                Transform temptransform = root.transform.Find("Camera/Panel/TopLeft/firstlogin");
                temptransform.gameObject.SetActive(true);
                temptransform = root.transform.Find("Camera/Panel/TopLeft/firstLevelUp");
                temptransform.gameObject.SetActive(true);
                temptransform = root.transform.Find("Camera/Panel/BottomRight/firstbuy");
                temptransform.gameObject.SetActive(true);
                temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonActivity");
                temptransform.gameObject.SetActive(true);
                temptransform = root.transform.Find("Camera/Panel/BottomRight/qiandao");
                temptransform.gameObject.SetActive(true);
                temptransform = root.transform.Find("Camera/Panel/BottomRight/buydiamond");
                temptransform.gameObject.SetActive(true);
            }
            else
            {
                Transform temptransform = root.transform.Find("Camera/Panel/TopLeft/firstlogin");
                temptransform.gameObject.SetActive(false);
                temptransform = root.transform.Find("Camera/Panel/TopLeft/firstLevelUp");
                temptransform.gameObject.SetActive(false);
                temptransform = root.transform.Find("Camera/Panel/BottomRight/firstbuy");
                temptransform.gameObject.SetActive(false);
                temptransform = root.transform.Find("Camera/Panel/BottomRight/ButtonActivity");
                temptransform.gameObject.SetActive(false);
                temptransform = root.transform.Find("Camera/Panel/BottomRight/qiandao");
                temptransform.gameObject.SetActive(false);
                temptransform = root.transform.Find("Camera/Panel/BottomRight/buydiamond");
                temptransform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Builds the PlayerPrefs key from the last logged-in account and server; for example,
        /// account 123 on server 4 gives "123@4:ServerNotify.data". Without the local account data
        /// system, both parts stay 0.
        /// </summary>
        private string GetServerNotifyStorageKeyForCurrentUser()
        {
            Int64 accountID = 0;
            Int32 serverID = 0;

            var sys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;

            if (sys != null)
            {
                accountID = sys.GetLastLoginedAccountID();
                serverID = sys.GetLastLoginServerID();
            }

            return string.Format("{0}@{1}:{2}.data", accountID, serverID, "ServerNotify");
        }

        /// <summary>
        /// Appends a batch of notifications to this user's stored queue as '#'-separated formatted
        /// strings. The comparer b - a turns priorities 1, 5, 3 into 5, 3, 1, and earlier batches
        /// stay ahead of this one.
        /// </summary>
        public void SaveServerNotify(List<view.PBViewGlobalNotification> notifys)
        {
            notifys.Sort((a, b) => b.priority - a.priority);        // 排好序，优先级最高的popup会放到最前面，自然最先显示

            string msgcontent = String.Empty;

            foreach (view.PBViewGlobalNotification iter in notifys)
            {
                String messageContent;

                if (iter.content != null)
                {
                    // Takes the text whose l10nKey matches the current language index and
                    // otherwise falls back to the first entry, so a non-null content needs at
                    // least one msg.
                    var content = iter.content.msg.Find(extraMsg => extraMsg.l10nKey == MultilanguageMgr.CurrentLanguageIndex);
                    if (content != null)
                    {
                        messageContent = content.value;
                    }
                    else
                    {
                        messageContent = iter.content.msg[0].value;
                    }
                }
                else
                {
                    // When there is no inline content, the text comes from the language table by
                    // contentId.
                    messageContent = MultilanguageMgr.GetMutiText(iter.contentId);
                }


                var msgList = new List<String>();

                // Parameters before contentSeperateIndex are text keys translated through the
                // language table; the rest are used as given. For params ["a","b","42"] and index
                // 2, "a" and "b" are looked up and "42" fills {2} unchanged.
                for (int i = 0; i < iter.contentParams.Count; i++)
                {
                    if (i < iter.contentSeperateIndex)
                    {
                        msgList.Add(MultilanguageMgr.GetMutiText(iter.contentParams[i]));
                    }
                    else
                    {
                        msgList.Add(iter.contentParams[i]);
                    }
                }

              
                // Each formatted message ends with '#', and the last one is trimmed after the
                // loop; that trim needs the list to hold at least one notification.
                msgcontent +=
                    String.Format(messageContent, msgList.ToArray()) + '#';
              
                
            }

            msgcontent = msgcontent.Substring(0, msgcontent.Length - 1);

            // 存储取回的数据
            string storageKey = GetServerNotifyStorageKeyForCurrentUser();

            string retrieve = PlayerPrefs.GetString(storageKey);
            // New messages are appended after what is already stored, joined by '#'; when nothing
            // is stored, the batch is used as it is.
            if (retrieve.Length > 0)
            {
                retrieve += "#";
                retrieve += msgcontent;
            }
            else
                retrieve = msgcontent;

            PlayerPrefs.SetString(GetServerNotifyStorageKeyForCurrentUser(), retrieve);
        }

        /// <summary>
        /// Returns the front message of the queue without removing it, or an empty string when
        /// nothing is stored; for "A#B#C" it returns "A".
        /// </summary>
        public string GetServerNotify()
        {
            string temp = PlayerPrefs.GetString(GetServerNotifyStorageKeyForCurrentUser());
            if (temp.Length > 0)
            {
                string[] msgs = temp.Split('#');
                return msgs[0];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Drops the front message, so "A#B#C" becomes "B#C" and a single "A" becomes empty. An
        /// empty stored value splits into one empty part and is written back empty.
        /// </summary>
        public void RemoveServerNotify()
        {
            string storageKey = GetServerNotifyStorageKeyForCurrentUser();
            string temp = PlayerPrefs.GetString(storageKey);

            string[] msgs = temp.Split('#');
            string newTemp = string.Empty;

            if (msgs.Length > 0)
            {
                // The loop starts at 1 to skip the front element; the trailing '#' added after
                // each kept part is trimmed below.
                for (int index = 1; index < msgs.Length; index++)
                {
                    newTemp += msgs[index] + '#';
                }

                if (newTemp != string.Empty)
                    newTemp = newTemp.Substring(0, newTemp.Length - 1);
                
            }

            PlayerPrefs.SetString(storageKey, newTemp);
        }
    }
}
