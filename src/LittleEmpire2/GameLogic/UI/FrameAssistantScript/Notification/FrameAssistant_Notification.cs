using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.Storage;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Notification
{
}
