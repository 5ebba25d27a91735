using DataModel;
using AssemblyCSharp;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.Hero.v0;
using LittleEmpire2.BuildIn.UI;
using USpriteUtil;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.Storage.Data.Account.v0;
using UnityEngine;
using LittleEmpire2.GameLogic.Text;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using ArabicSupport;
using LittleEmpire2.GameLogic.Game;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Parameterless callback raised when hero preparation is ready.
    /// </summary>
    public delegate void FightHeroPrepareReadyEventHandler();
    public enum ENeedResBarType
    {
        /// <summary>
        /// Written in hex; the values are 0, 1 and 2.
        /// </summary>
        eNotNeed = 0x0,
        eNeed = 0x1,
        eIgnore = 0x2,
    }
}
