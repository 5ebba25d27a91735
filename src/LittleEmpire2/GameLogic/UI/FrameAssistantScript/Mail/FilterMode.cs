/*
 * Filters mail to attack or defence battle reports; AttackBattle is zero and therefore the
 * default.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using UnityEngine;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.Base.ResMgr;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    public enum FilterMode
    {
        AttackBattle,
        DefenceBattle,
    }
}
