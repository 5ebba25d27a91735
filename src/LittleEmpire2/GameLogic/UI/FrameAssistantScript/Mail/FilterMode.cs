using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Event;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.History.v0;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using UnityEngine;
using LittleEmpire2.GameLogic.Storage.Data.Index.v0;
using LittleEmpire2.GameLogic.Storage.Data.Account.v0;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.Text;
using LittleEmpire2.GameLogic.Configurations.v0;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    public enum FilterMode
    {
        /// <summary>
        /// Implicit values: AttackBattle is 0 and DefenceBattle is 1.
        /// </summary>
        AttackBattle,
        DefenceBattle,
    }
}
