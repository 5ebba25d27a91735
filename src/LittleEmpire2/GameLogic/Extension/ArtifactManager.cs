using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using Random = UnityEngine.Random;

namespace LittleEmpire2.GameLogic.Extension
{
}
