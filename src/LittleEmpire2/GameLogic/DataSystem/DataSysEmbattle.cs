/*
 * A data system with no fields beyond its id, holding one static Z offset shared by embattle
 * screen input.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class DataSysEmbattle:DataSys
    {
        public DataSysEmbattle(int id) : base(id) { }

        public static float EmbattleUserInputScreemOffsetZ = 50f;
    }
}
