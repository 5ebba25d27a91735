/*
 * A click wraps Building in a HarvestMsg named "HarvestMsg" and sends it through the GUI message
 * manager. Awake takes Building from the object referenced by XDataHarvestBtnClk and adds a
 * LogicObj to that object when it has none, so Building is non-null whenever that reference is
 * set.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;

public class HarvestBtnClk : MonoBehaviour
{
    public LogicObj Building;

    void Start()
    {

    }

    void Update()
    {

    }
    void OnClick()
    {
        HarvestMsg harvestMsg = new HarvestMsg("HarvestMsg");
        harvestMsg.Building = Building;
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(harvestMsg);
    }

    #region 重构后的代码
    private void Awake()
    {
        XDataHarvestBtnClk xdata = GetComponent<XDataHarvestBtnClk>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            if (xdata.Building != null)
            {
                Building = xdata.Building.gameObject.GetComponent<LogicObj>();
                if (Building == null)
                {
                    Building = xdata.Building.gameObject.AddComponent<LogicObj>();
                }
            }
        }
    }
    #endregion
}
