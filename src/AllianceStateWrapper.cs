/*
 * A clickable state icon attached under a building's object. A click selects the building whose
 * game object is this icon's parent. This happens only when the scene's operation manager is a
 * BuildingOperationMgr and no newbie guide is active. Awake takes the icon reference from a
 * sibling XData component.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;
using System.Collections.Generic;

public class AllianceStateWrapper : MonoBehaviour {
    public UISprite Icon;

	void Start () {
	}
	
	void Update () {
	}

    public void SetIcon(string Name)
    {
        Icon.spriteName = Name;
    }

    void OnClick()
    {
        BuildingOperationMgr opMgr = App.Game.LogicSceneMgr.OperationMgr as BuildingOperationMgr;
        if (opMgr != null)
        {
            List<LogicObj> list = App.Game.LogicSceneMgr.GetLogicObjsByType(LittleEmpire2.GameLogic.LogicObjs.LogicObjTypeID.OT_BUILDING);
            foreach (LogicObj logicObj in list)
            {
                // The loop checks every building in the scene against the parent object. While a
                // guide is running, no building is selected.
                if (logicObj != null && logicObj.Go == transform.parent.gameObject
                    && App.Game.NewbieGuideMgr.ActiveNewbieGuide == null)
                {
                    opMgr.SelectBuilding(logicObj);
                }
            }
        }
    }
    private void Awake()
    {
        XDataAllianceStateWrapper xData = GetComponent<XDataAllianceStateWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;

            Icon = xData.Icon;
        }
    }
}
