using ArabicSupport;
using LittleEmpire2.Base.Analytics;
using DataModel;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.Event;
using USpriteUtil;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.DataSystem.Notification;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.Item.v0;
using LittleEmpire2.GameLogic.Storage.Data.Consume.v0;
using LittleEmpire2.GameLogic.Storage.Data.History.v0;
using UnityEngine;
using LittleEmpire2.GameLogic.Game;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Notification
{
}
