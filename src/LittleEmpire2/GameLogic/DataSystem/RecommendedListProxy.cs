using LBE.Data;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.Account.v0;
using LittleEmpire2.GameLogic.Storage.Data.Index.v0;
using JsonFx.Json;

namespace LittleEmpire2.GameLogic.DataSystem
{
}
