using AssemblyCSharp;
using LittleEmpire2.GameLogic.Configurations.v0;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.Account.v0;
using LittleEmpire2.GameLogic.Storage.Data.Artifact.v0;
using LittleEmpire2.GameLogic.Storage.Data.Consume.v0;
using LittleEmpire2.GameLogic.Storage.Data.Extension.v0;
using LittleEmpire2.GameLogic.Storage.Data.Item.v0;
using LittleEmpire2.GameLogic.Text;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using Random = UnityEngine.Random;

namespace LittleEmpire2.GameLogic.Extension
{
}
