/*
 * Adds a scaffold model under the building as a child, sized so its world extent is Width by 6 by
 * Height whatever the parent's scale.
 */
namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    using Assets.Scripts.GameLogic.LogicObjs;
    using System;
    using UnityEngine;

    public class SampleBuildingHelperComp : ChildLogicObjComp
    {
        public override int ID
        {
            get
            {
                return LogicObjCompID.COMPID_BUILDHELPER;
            }
        }

        protected override GameObject LoadChildGo(GameObject parentGo)
        {
            GameObject scaffold = UnityEngine.Object.Instantiate(App.ResourceMgr.LoadRes("scaffold")) as GameObject;
            SampleBuildingDataComp comp = base.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            scaffold.transform.parent = base.Owner.Go.transform;
            scaffold.transform.localPosition = Vector3.zero;
            Vector3 localScale = base.Owner.Go.transform.localScale;
            // Dividing by the parent's local scale cancels it: with a parent scale of 2 and Width
            // 4, local x is 2, which gives 4 in the world.
            scaffold.transform.localScale = new Vector3(comp.Width / localScale.x, 6f / localScale.y, comp.Height / localScale.z);
            return scaffold;
        }
    }
}
