/*
 * A non-modal building catalogue. Active rebuilds the create info from DataSysBuildingCreate,
 * fills the list with every entry and shows the luxury tab; tab messages then show or hide items
 * by category. A create message runs a chain of checks: locked cost, per-level count limit,
 * level-0 upgrade config, user level and free placement. Only if all pass does it store the choice
 * as CurCreateInfo, close the list and hand off to BuildingState for placement. Clked blocks a
 * second create until the next Active.
 */
using System;
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using config;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class BuildingListFrame : GUIFrame
    {
        public static BuildingListFrame Instance = null;
        /// <summary>
        /// The category whose items are visible; the tab handlers return early when asked for this
        /// same category.
        /// </summary>
        int CurrentTab = (int)eBuildingCreateType.BuildingType_Luxury;
        /// <summary>
        /// Set once a create passes every check, so repeated taps before the frame closes cannot
        /// start a second placement; reset only in Active.
        /// </summary>
        private bool Clked = false;

        public BuildingListFrame(int id)
            : base(id)
        {
            Instance = this;
            this.needBlurScene = false;
            this.haveShowAnimation = false;
            this.isModal = false;
        }

        internal override void RegisterHandlers( GUIMsgMgr mgr )
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("BuildingType1Msg"), HandleBuildingType1Msg);
            mgr.RegisterHandler(SysUtil.StringToHash("BuildingType2Msg"), HandleBuildingType2Msg);
            mgr.RegisterHandler(SysUtil.StringToHash("BuildingType3Msg"), HandleBuildingType3Msg);
            mgr.RegisterHandler(SysUtil.StringToHash("ToTransformMsg"), HandleToTransformMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("BuildingListCloseMsg"), HandleBuildingListCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("CreateBuildingMsg"), HandleCreateBuildingMsg);
        }

        internal override void UnRegisterHandlers( GUIMsgMgr mgr )
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BuildingType1Msg"), HandleBuildingType1Msg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BuildingType2Msg"), HandleBuildingType2Msg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BuildingType3Msg"), HandleBuildingType3Msg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ToTransformMsg"), HandleToTransformMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BuildingListCloseMsg"), HandleBuildingListCloseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CreateBuildingMsg"), HandleCreateBuildingMsg);
        }

        public override void Active()
        {
            // Cleared before base.Active so the reopened list accepts a create again.
            Clked = false;
            base.Active();
			DataSysBuildingCreate dataBuild = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGCREATE) as DataSysBuildingCreate;
			// The create info is rebuilt on every open, before Refresh reads BuildingCreateInfos.
			dataBuild.InitBuildingCreateInfo();
            dataBuild.SetBuildingShowIndicator(false);
            //初始化为第一个标签页
            Refresh((int)eBuildingCreateType.BuildingType_Luxury);
            CallWapperFunction("BuildingListTab1Show");
        }

        public override void DeActive()
        {
            base.DeActive();
            // Plays the sound, clears indicators and updates the main UI on every close, whichever
            // handler closed the list.
            App.SoundMgr.Play(AudioResources.bubble);
            DataSysBuildingCreate dataBuild = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGCREATE) as DataSysBuildingCreate;
            dataBuild.SetBuildingShowIndicator(false);

			MainUIFrame.Instance.UpdateMainUIValue();
        }

        public void Refresh(int Category)
        {
            // The list is rebuilt with every entry, not just this category; UpdateBuildingItem
            // then hides the rest.
            CallWapperFunction("BuildingListClear");
            DataSysBuildingCreate dataBuild = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGCREATE) as DataSysBuildingCreate;
            foreach (BuildingCreateInfo info in dataBuild.BuildingCreateInfos)
            {
                CallWapperFunction("AddBuildingItem", info);
            }
            CurrentTab = Category;
            UpdateBuildingItem(CurrentTab);
        }

        public void UpdateBuildingItem(int Category)
        {
			DataSysBuildingCreate dataBuild = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGCREATE) as DataSysBuildingCreate;
            foreach (BuildingCreateInfo info in dataBuild.BuildingCreateInfos)
            {
                // Each entry is shown only on an exact category match. For example, on the
                // resource tab, luxury and ornament entries are hidden.
                if (info.Category == Category)
                {
                    CallWapperFunction("ShowBuildingItem", info);
                }
                else
                {
                    CallWapperFunction("HideBuildingItem", info);
                }
            }
            CurrentTab = Category;
            // Repositions after all show and hide calls, so the layout reflects the final set.
            CallWapperFunction("RepositionNow");
        }

        private void HandleCreateBuildingMsg(GUIMsg msg)
        {
            if(Clked)
                return;

            App.Game.LogicSceneMgr.ResetForbiddenBuilding();
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataSysBuildingCreate dataBuild = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGCREATE) as DataSysBuildingCreate;
            // The message must be a CreateBuildingMsg; its Info is used without a null check.
            CreateBuildingMsg cm = msg as CreateBuildingMsg;

            BuildingCreateInfo info = cm.Info;
            // A locked reward means the cost can't be paid. Gold and mojo shortfalls hand off to
            // the shop and close the list; any other type only shows a toast and leaves the list
            // open.
            if (info.Reward != null && info.IsRewardLock)
            {
                if (info.Reward.type == (int)GlobalType.Gold) //铜币不足
                {
                    ShopFrame.Instance.DealInsufficientGold();
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingListFrame);
                    MainUIFrame.Instance.NormalState();
                    return;
                }
                else if (info.Reward.type == (int)GlobalType.Mojo) //魔力不足
                {
                    ShopFrame.Instance.DealInsufficientMojo();
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingListFrame);
                    MainUIFrame.Instance.NormalState();
                    return;
                }
                else
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_881"));
                    return;
                }
            }

            // The limit is looked up by building type and user level, so the cap can differ from
            // level to level; a missing entry blocks the create.
            PBBuildingCountConf countConf = App.Game.ConfigureMgr.GetBuildingCountConf(info.Type, dataUser.ViewUser.level);
            if (countConf == null)
            {
                UICommon.ShowToast("CountConf is null");
                return;
            }

            //根据类型得到数量判断是否满足
            if (App.Game.LogicSceneMgr.GetBuildingCount(info.Type) >= countConf.count)
            {
                UICommon.ShowMessageBox("can not build more this building!!!");
                return;
            }

            // Upgrade level 0 supplies the minimum user level needed to build this type.
            PBBuildingUpgradeConf upgradeConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(info.Type, 0);
            if (upgradeConf == null)
            {
                UICommon.ShowMessageBox("UpgradeConf is null");
                return;
            }

            if (dataUser.ViewUser.level < upgradeConf.userLevel)
            {
                UICommon.ShowMessageBox("low user level!!!");
                return;
            }

            // The last check: the scene must have room for a new building of this type.
            if (!App.Game.LogicSceneMgr.CanPlaceNewBuilding(info.Type))
            {
                string toast = MultilanguageMgr.GetMutiText("text_193");
                UICommon.ShowToast(toast);
                return;
            }

            // Committed only after every check passes; CurCreateInfo records the entry for the
            // placement step.
            Clked = true;
            dataBuild.CurCreateInfo = info;

            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingListFrame);

            // The active game state must be a BuildingState here, since the cast result is used
            // without a null check.
            BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
            buildingState.ShowAllBuildingsGrounds();
            buildingState.ToCreateBuildingOperation(cm.Info.Type);
            NormalCamAI cameraAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            // The view changes only when rotateFlag is 1, whereas the transform message below
            // changes it unconditionally.
            if (cameraAI.rotateFlag == 1) cameraAI.ChangeView();
        }

        private void HandleBuildingType1Msg(GUIMsg msg)
        {
            // The early return skips reapplying visibility for the tab already shown.
            if (CurrentTab == (int)eBuildingCreateType.BuildingType_Luxury) return;

            CallWapperFunction("BuildingListTab1Show");
            UpdateBuildingItem((int)eBuildingCreateType.BuildingType_Luxury);
        }

        private void HandleBuildingType2Msg(GUIMsg msg)
        {
            if (CurrentTab == (int)eBuildingCreateType.BuildingType_Resource) return;

            CallWapperFunction("BuildingListTab2Show");
            UpdateBuildingItem((int)eBuildingCreateType.BuildingType_Resource);
        }

		private void HandleBuildingType3Msg(GUIMsg msg)
		{
            if (CurrentTab == (int)eBuildingCreateType.BuildingType_Ornament) return;

            CallWapperFunction("BuildingListTab3Show");
            UpdateBuildingItem((int)eBuildingCreateType.BuildingType_Ornament);
		}

        /// <summary>
        /// Starts a move operation with no preselected building and always toggles the camera view.
        /// </summary>
        private void HandleToTransformMsg(GUIMsg msg)
        {
            (App.Game.GameStateMgr.ActiveState as BuildingState).ToTranslateOperation(null);

            NormalCamAI cameraAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            cameraAI.ChangeView();
        }

        private void HandleBuildingListCloseMsg(GUIMsg msg)
        {
            // Also closes the upgrade info frame, then returns the main UI to its normal state.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingListFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingUpgradeInfoFrame);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);

            MainUIFrame mainUIFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MainUIFrame) as MainUIFrame;
            mainUIFrame.NormalState();
        }
    }
}
