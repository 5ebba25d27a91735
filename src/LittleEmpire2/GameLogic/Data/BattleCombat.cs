using LBE.Data;
using LittleEmpire2.Base.Algorithms;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.Index.v0;

namespace LittleEmpire2.GameLogic.Data
{
}
