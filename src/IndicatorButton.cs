/*
 * Clicking selects the building this indicator hangs under. When the scene's operation manager is
 * a BuildingOperationMgr, every building logic object is scanned, and any whose Go is this
 * object's parent is passed to SelectBuilding.
 */
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base;
using System.Collections.Generic;
using userconfigs;
using rpc;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using view;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Operation;

public class IndicatorButton : MonoBehaviour
{
    void OnClick()
    {
        BuildingOperationMgr OperationMgr = LittleEmpire2.App.Game.LogicSceneMgr.OperationMgr as BuildingOperationMgr;
        if (OperationMgr != null)
        {
            List<LogicObj> buildingObjs = LittleEmpire2.App.Game.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
            foreach (var buildingObj in buildingObjs)
            {
                if (buildingObj != null && buildingObj.Go == this.transform.parent.gameObject)
                {
                    // Selection is skipped while a newbie guide is active, so clicks then have no
                    // effect.
                    if (App.Game.NewbieGuideMgr.ActiveNewbieGuide == null)
                    {
                        OperationMgr.SelectBuilding(buildingObj);
                    }
                }
            }
        }
    }
}
