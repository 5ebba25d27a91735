using LittleEmpire2.Base.AssetBundling;
using LittleEmpire2.Base.Input;
using LittleEmpire2.Base.Coroutine;
using org.payonline.unity3d.core;
using LittleEmpire2.Base;
using LittleEmpire2.Base.AssetBundling;
using LittleEmpire2.Base.Input;
using LittleEmpire2.Base.Core.Camera;
using LittleEmpire2.Base.Core;
using LittleEmpire2.Base.Core.Terrain;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Coroutine;
using LittleEmpire2.GameLogic.LogicObjs.Actor;
using LittleEmpire2.GUISystem.FrameSystem;
using LittleEmpire2.Math;
using LittleEmpire2.GameLogic.BattleEngine;
using DataModel;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Core;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// While the battle engine controls the character, this state adds no behaviour of its own.
    /// </summary>
    public class CharacterBattleEngineManagedState : LogicObjState
    {
        public CharacterBattleEngineManagedState(int id, LogicObjStateMgr mgr)
            : base(id, mgr)
        {
        }

        public override void Enter()
        {
        }

        public override void Update()
        {
        }

        public override void Exit()
        {
        }
    }
}
