using LBE.Data;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage;
using JsonFx.Json;

namespace LittleEmpire2.GameLogic.DataSystem
{
}
