using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Notification;
using LittleEmpire2.GameLogic.Event;
using LittleEmpire2.GameLogic.Storage;
using UnityEngine;
using LittleEmpire2.GameLogic.Storage.Data.Notification.v0;
using LittleEmpire2.GameLogic.Storage.Data.History.v0;
using LittleEmpire2.GameLogic.Game;

namespace LittleEmpire2.GameLogic.UI.Notification
{
}
