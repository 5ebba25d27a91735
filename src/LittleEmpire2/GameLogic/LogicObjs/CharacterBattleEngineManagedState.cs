/*
 * Character state whose Enter, Update and Exit hooks are all empty, so switching into it leaves
 * the character's components and animation as they were.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.LogicObjs
{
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
