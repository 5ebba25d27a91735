using System.Collections.Generic;
using LBE.Data;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// What a battle is fought with and played back from, kept between the screens that prepare it,
    /// the requests that fight it and the battle state that plays it.
    /// </summary>
    public class DataSysPlayBackData : DataSys
    {
        /// <summary>
        /// The heroes in the fight, four values each: server id, type, left grid, top grid.
        /// </summary>
        public static List<long> fightHeros = new List<long>();

        /// <summary>
        /// The next level of a sequence of instance battles, played after this one; null for none.
        /// </summary>
        public static InstanceLevelData NextLevelData;

        public static PBViewPVPOpponent LootTarget;
        public static int LootFragmentId;

        public static List<int> ArenaNotInBattleHeros = new List<int>();
        public static List<int> AllianceBattleNotInBattleHeros = new List<int>();
        public static List<int> LootNotInBattleHeros = new List<int>();

        /// <summary>
        /// The friends' heroes lent to a crusade battle: their owners and their types.
        /// </summary>
        public static List<long> CruadeFriendIds = new List<long>();
        public static List<int> CruadeFriendHeroGids = new List<int>();

        public DataSysPlayBackData(int id) : base(id)
        {
        }
    }
}
