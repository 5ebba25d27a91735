/*
 * Identifies two assemblies, numbered from 1, so zero matches no member.
 */
namespace LittleEmpire2.GameLogic
{
    public enum DllType
    {
        BattleEngine = 1,
        GameLogic = 2,
    }
}
