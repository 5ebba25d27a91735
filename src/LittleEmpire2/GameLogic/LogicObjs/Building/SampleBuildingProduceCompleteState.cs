/*
 * Produce-complete state: it shows a harvest menu above the building, stops the building's
 * animation, snaps the building back from a forbidden spot and, for cages, shows the worker idle.
 * The menu is built once, on the first Enter or Update after the owner has loaded. It is shown on
 * each Enter and hidden on Exit, and Release destroys it so the next entry builds a new one.
 * Update keeps the menu facing the camera.
 */
namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    using LittleEmpire2.GameLogic;
    using LittleEmpire2.GameLogic.DataSystem;
    using LittleEmpire2.GameLogic.HttpMsgSender;
    using LittleEmpire2.GameLogic.LogicObjs;
    using System;
    using UnityEngine;

    public class SampleBuildingProduceCompleteState : LogicObjState
    {
        private GameObject menuGo;
        private bool initiated;
        private Transform cameraTransform;
        private SampleBuildingDataComp dataComp;

        public SampleBuildingProduceCompleteState(int id, LogicObjStateMgr mgr) : base(id, mgr)
        {
        }

        public override void Enter()
        {
            if (base.Mgr.Owner.Go != null)
            {
                this.Initiate();
                this.dataComp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                this.dataComp.PlayAnimation(false);
                // Stopped directly on the GameObject as well, because PlayAnimation(false) acts
                // only after OnResLoaded has stored the clip.
                if ((base.Mgr.Owner.Go.GetComponent<Animation>() != null) && (base.Mgr.Owner.Go.GetComponent<Animation>()["Take 001"] != null))
                {
                    base.Mgr.Owner.Go.GetComponent<Animation>().Stop("Take 001");
                }
            }
            // This is skipped while Go is null or dataComp is not yet set.
            if ((base.Mgr.Owner.Go != null) && (this.dataComp != null) && ((base.Mgr.Owner.Go.transform.position != this.dataComp.LastValidPos) && App.Game.LogicSceneMgr.IsForbidenBuild(base.Mgr.Owner.Go.transform.position, base.Mgr.Owner)) && (this.dataComp.LastValidPos != Vector3.zero))
            {
                base.Mgr.Owner.Go.transform.position = this.dataComp.LastValidPos;
                DataSysBuildings dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
                dataSys.TransformBuilding(base.Mgr.Owner);
            }
            this.cameraTransform = App.Game.LogicSceneMgr.Camera.UnityCamera.transform;
            SampleBuildingDataComp comp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            // For cages this relies on Slave, which LoadShadow creates.
            if (comp.BuildingData.type == (int)GlobalType.Cage)
            {
                SampleBuildingDataComp cageComp = base.Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                cageComp.Slave.Go.SetActive(true);
                cageComp.Slave.LogicObjStateMgr.ChangeToState(LogicObjStateID.AST_SLAVEIDLE);
            }
        }

        /// <summary>
        /// Waits for IsLoaded because placement reads the model's BoxCollider and scale; the menu
        /// goes 2 units above the collider top, scaled by 0.03/y as the indicator is.
        /// </summary>
        private void Initiate()
        {
            if (!this.initiated && base.Mgr.Owner.IsLoaded)
            {
                this.menuGo = UnityEngine.Object.Instantiate(App.ResourceMgr.LoadRes("HarvestMenu")) as UnityEngine.GameObject;
                this.menuGo.transform.parent = base.Mgr.Owner.Go.transform;
                BoxCollider collider = base.Mgr.Owner.Go.GetComponent<BoxCollider>();
                float y = base.Mgr.Owner.Go.transform.localScale.y;
                this.menuGo.transform.position = base.Mgr.Owner.Go.transform.position + new Vector3(0f, ((collider.size.y * y) + 2f), 0f);
                this.menuGo.transform.localScale = new Vector3(0.03f / y, 0.03f / y, 1f);
                this.menuGo.transform.forward = App.Game.LogicSceneMgr.Camera.UnityCamera.transform.forward;
                // Gives the click handler the building, so a harvest click acts on this one.
                this.menuGo.gameObject.GetComponent<HarvestBtnClk>().Building = base.Mgr.Owner;
                this.initiated = true;
            }
            if (this.initiated)
            {
                NGUITools.SetActive(this.menuGo, true);
            }
        }

        public override void Exit()
        {
            if (this.menuGo != null)
            {
                NGUITools.SetActive(this.menuGo, false);
            }
        }

        public override void Update()
        {
            // Until the owner loads, every frame retries building the menu; after that the frame
            // only turns it toward the camera.
            if (!this.initiated)
            {
                this.Initiate();
            }
            else
            {
                this.menuGo.transform.forward = this.cameraTransform.forward;
            }
        }

        public override void Release()
        {
            // Clearing initiated here lets Initiate build a fresh menu the next time the state is
            // entered.
            if (this.menuGo != null)
            {
                UnityEngine.Object.Destroy(this.menuGo);
                this.menuGo = null;
                this.initiated = false;
            }
        }
    }
}
