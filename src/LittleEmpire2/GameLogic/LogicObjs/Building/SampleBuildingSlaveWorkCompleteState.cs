/*
 * State for a building whose slave worker has finished. Enter disables the building's logic
 * object, enables the slave-work-complete component, shows the slave in its idle state and shows a
 * floating indicator above the building. Exit re-enables the building, disables that component and
 * hides the indicator, leaving the slave as it is. The indicator object is created lazily once per
 * state instance and then reused.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingSlaveWorkCompleteState : LogicObjState
    {

        private GameObject indicatorObj;

        public SampleBuildingSlaveWorkCompleteState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {
        }

        public override void Enter()
        {
            Mgr.Owner.enabled = false;
            Debug.Log("Enter SlaveWorkComplete State");
            SampleBuildingDataComp comp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if (comp.BuildingData.timeLeft <= 0)
            {
            }
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_SLAVEWORKCOMPLETE, true);
            SampleBuildingDataComp dataComp = Mgr.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            dataComp.Slave.Go.SetActive(true);
            dataComp.Slave.LogicObjStateMgr.ChangeToState(LogicObjStateID.AST_SLAVEIDLE);
            EnableIndicator(true);
        }

        public override void Exit()
        {
            Mgr.Owner.enabled = true;
            Mgr.Owner.EnableComp(LogicObjCompID.COMPID_SLAVEWORKCOMPLETE, false);
            EnableIndicator(false);
        }

        private void EnsureIndicator()
        {
            // Created only once, and only when the owner has a GameObject; later calls reuse it.
            if (indicatorObj == null && Mgr != null && Mgr.Owner.Go != null)
            {
                indicatorObj = Object.Instantiate(App.ResourceMgr.LoadRes("BuildingIndicator")) as GameObject;
                indicatorObj.transform.parent = Mgr.Owner.Go.transform;
            }
        }

        public void EnableIndicator(bool enabled)
        {
            EnsureIndicator();
            if (indicatorObj != null)
            {
                if (enabled)
                {
                    var col = Mgr.Owner.Go.GetComponent<BoxCollider>();
                    var myScaleY = Mgr.Owner.Go.transform.localScale.y;
                    // Placed 3 units above the top of the box collider, whose world height is its
                    // size times the owner's y scale.
                    indicatorObj.transform.position = Mgr.Owner.Go.transform.position + new Vector3(0, col.size.y * myScaleY + 3, 0);
                    // Dividing by the owner's y scale offsets the parent's scale; with a scale of
                    // 0.5 the local x and y scale becomes 0.06.
                    indicatorObj.transform.localScale = new Vector3(0.03f / myScaleY, 0.03f / myScaleY, 1);
                    // The orientation is set only here, at the moment the indicator is shown.
                    indicatorObj.transform.forward = App.Game.LogicSceneMgr.Camera.UnityCamera.transform.forward;
                    NGUITools.SetActive(indicatorObj, true);
                }
                else
                {
                    NGUITools.SetActive(indicatorObj, false);
                }
            }
        }
    }
}
