/*
 * Closing the loot chooser switches the game to the building state with a normal battle type.
 */
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base.Util;
using rpc;

public class ChickenLootChooseFrameWrapper : MonoBehaviour
{
    void CloseUI()
    {
        App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false, 0), true);
    }

    void Awake()
    {
        // Awake takes its enabled flag from a sibling XData component when one exists.
        XDataChickenLootChooseFrameWrapper data = GetComponent<XDataChickenLootChooseFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;
        }
    }
}
