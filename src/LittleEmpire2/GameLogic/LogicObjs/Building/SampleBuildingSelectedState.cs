/*
 * State a building is in while the player has it selected. Enter points the selection menu at the
 * owner and shows the menu buttons for the building's status. It turns on the selection effect and
 * indicator, plus the optional pop animation and dust effect with sound. It then advances the
 * newbie guide when the guide targets one of certain buildings, and removes any BuildingIndicator
 * component. Exit hides the menu, returns the main UI to its expanded or normal layout, and
 * disables the selection components. ToTranslateOperation switches the scene into move mode for
 * this building.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    /// <summary>
    /// 已经可以被选中的状态类。
    /// </summary>
    public class SampleBuildingSelectedState : LogicObjState
    {
        private SampleBuildingDataComp dataComp;

        public SampleBuildingSelectedState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {
        }

        /// <summary>
        /// Spawns two dust effects at the building's base, one halfSize along -x and one halfSize
        /// along +z; Enter passes half the building width.
        /// </summary>
        public static void PlayDustEffect(Transform transform, float halfSize)
        {
            var pos = transform.position;

            var dust = App.ResourceMgr.LoadRes("fxs008");
            GameObject go = Object.Instantiate(dust) as GameObject;
            go.transform.position = pos + new Vector3(-halfSize, 0, 0);
            go = Object.Instantiate(dust) as GameObject;
            go.transform.position = pos + new Vector3(0, 0, halfSize);
        }

        public void DoNewbieguide()
        {
            // These are seven independent checks in a row, and each one re-reads the active guide.
            // If NextStep makes the next guide target another listed building, the same call
            // advances again.
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "b_006_tavern_1(Clone)"))
            {
                App.Game.NewbieGuideMgr.NextStep();
            }

            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "b_005_smithy_1(Clone)"))
            {
                App.Game.NewbieGuideMgr.NextStep();
            }

            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "b_018_campingground_1(Clone)"))
            {
                App.Game.NewbieGuideMgr.NextStep();
            }

            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "b_017_treasurebox_1(Clone)"))
            {
                App.Game.NewbieGuideMgr.NextStep();
            }

            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "b_019_warbase_1(Clone)"))
            {
                App.Game.NewbieGuideMgr.NextStep();
            }

            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "b_020_herobar_1(Clone)"))
            {
                App.Game.NewbieGuideMgr.NextStep();
            }

            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "b_010_elfhouse_1(Clone)"))
            {
                App.Game.NewbieGuideMgr.NextStep();
            }
        }

        public override void Enter()
        {
            // Cached here because ShowCurrentMenu, called just below, reads it.
            dataComp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;

            var selectMenu = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BuildingMenuSelectFrame) as BuildingMenuSelectFrame;
            selectMenu.SelectObj = Mgr.Owner;
            ShowCurrentMenu();

            // The selection effect and indicator are enabled for every building, while the
            // SelectAnim and SelectEffect flags gate the pop animation and the dust-and-sound
            // effect.
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDSELEFFECT, true);
            if (dataComp.SelectAnim)
            {
                Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDSELANIM, true);
            }

            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDINDICATOR, true);
            if (dataComp.SelectEffect)
            {
                PlayDustEffect(Mgr.Owner.Go.transform, dataComp.Width / 2);
                App.SoundMgr.Play(AudioResources.build_fall, false, false);
            }

            DoNewbieguide();

            if (Mgr.Owner.Go.GetComponent<BuildingIndicator>() != null)
            {
                Radical.RemoveComponent(Mgr.Owner.Go, typeof(BuildingIndicator));
            }
        }

        public override void Exit()
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingMenuSelectFrame);
            var mainUI = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MainUIFrame) as MainUIFrame;
            // The main UI goes back to its expanded or normal layout, chosen by its UIExpand flag,
            // which undoes the SelectBuildingState switch made in ShowCurrentMenu.
            if (mainUI.UIExpand)
            {
                mainUI.ExpandState();
            }
            else
            {
                mainUI.NormalState();
            }
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDSELEFFECT, false);
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDSELANIM, false);
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_BUILDINDICATOR, false);
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_SLAVEWORKCOMPLETE, false);
        }

        private void ShowCurrentMenu()
        {
            // The frame activation and UI switches happen even when the building has no data; only
            // the status-specific buttons need that data.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.BuildingMenuSelectFrame);
            var mainUi = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MainUIFrame) as MainUIFrame;
            if (mainUi != null)
            {
                mainUi.SelectBuildingState();
            }
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CityMainUIFrame);

            var selectMenu = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BuildingMenuSelectFrame) as BuildingMenuSelectFrame;
            if (selectMenu == null || dataComp == null || dataComp.BuildingData == null)
            {
                return;
            }
            // Statuses other than these four leave the menu as activated, without calling any Show
            // method.
            switch (dataComp.BuildingData.status)
            {
                case LittleEmpire2.Core.SConstants.BuildingStatus.Normal:
                    selectMenu.ShowNormalSelect();
                    break;
                case LittleEmpire2.Core.SConstants.BuildingStatus.Construct:
                    selectMenu.ShowConstructSelect();
                    break;
                case LittleEmpire2.Core.SConstants.BuildingStatus.Produce:
                    selectMenu.ShowProduceSelect();
                    break;
                case LittleEmpire2.Core.SConstants.BuildingStatus.Upgrade:
                    selectMenu.ShowUpgradeSelect();
                    break;
            }

        }

        /// <summary>
        /// Sets the active BuildingState to translate mode, stores all building positions and shows
        /// all building grounds. Only then does it install a TranslateBuildingOperation for this
        /// building as the scene's current operation and move the building to the transforming
        /// state.
        /// </summary>
        public void ToTranslateOperation()
        {
            var buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
            buildingState.mode = BuildingState.BuildingMode.translate;

            buildingState.StoreAllBuildingPos();
            buildingState.ShowAllBuildingsGrounds();

            var op = new TranslateBuildingOperation(Mgr.Owner);
            App.Game.LogicSceneMgr.OperationMgr = op;

            Mgr.Owner.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_TRANSFORMING);
        }
    }
}
