using LBE.Data;
using LittleEmpire2.Base.Algorithms;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Storage;

namespace LittleEmpire2.GameLogic.Data
{
}
