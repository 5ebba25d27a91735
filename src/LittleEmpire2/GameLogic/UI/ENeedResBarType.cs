/*
 * Whether a UI needs the resource bar. The values 0x0, 0x1 and 0x2 are distinct bits; with no
 * Flags attribute, a combined value such as 3 has no name of its own.
 */
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.BuildIn.UI;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.UI
{
    public enum ENeedResBarType
    {
        eNotNeed = 0x0,
        eNeed = 0x1,
        eIgnore = 0x2,
    }
}
