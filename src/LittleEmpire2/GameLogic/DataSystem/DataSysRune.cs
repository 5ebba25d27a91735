using System.Collections.Generic;
using System.Linq;
using config;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{
    /// <summary>
    /// The runes (hero teams) the player has activated, with the quality the server gives each in
    /// ViewUser.runes, and the runes carried into battle. A rune not activated has quality -1.
    /// </summary>
    public class DataSysRune : DataSys
    {
        public List<int> EquipedRune = new List<int>();

        private Dictionary<int, int> runeQualityMap = new Dictionary<int, int>();
        private List<int> newHeroes = new List<int>();
        private HashSet<int> activeRunesBeforeNewHeroes;

        public DataSysRune(int id) : base(id)
        {
        }

        private PBViewUser ViewUser
        {
            get
            {
                DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                return user == null ? null : user.ViewUser;
            }
        }

        public int ActivedRunesCount
        {
            get { return runeQualityMap.Count; }
        }

        public void ReBuildRuneQualityMap()
        {
            runeQualityMap.Clear();
            PBViewUser viewUser = ViewUser;
            if (viewUser == null)
            {
                return;
            }
            foreach (PBViewUserRune rune in viewUser.runes)
            {
                runeQualityMap[rune.runeGid] = rune.quality;
            }
        }

        public int GetCurrentRuneQuality(int runeGid)
        {
            int quality;
            return runeQualityMap.TryGetValue(runeGid, out quality) ? quality : -1;
        }

        public void RefreshCarruedRuneByViewUser()
        {
            EquipedRune.Clear();
            PBViewUser viewUser = ViewUser;
            if (viewUser != null)
            {
                EquipedRune.AddRange(viewUser.carryRune);
            }
        }

        /// <summary>
        /// The user level config gives how many runes may be carried.
        /// </summary>
        public bool CanEquipedMoreRune()
        {
            PBViewUser viewUser = ViewUser;
            PBUserLevelConf levelConf = viewUser == null ? null : App.Game.ConfigureMgr.GetUserLevelConf(viewUser.level);
            return levelConf != null && EquipedRune.Count < levelConf.runeCount;
        }

        /// <summary>
        /// A hero the player just got; the runes it activates are told by CalculateNewAddRunes.
        /// </summary>
        public void PushNewHero(int heroGid)
        {
            if (activeRunesBeforeNewHeroes == null)
            {
                activeRunesBeforeNewHeroes = new HashSet<int>(runeQualityMap.Keys);
            }
            newHeroes.Add(heroGid);
        }

        /// <summary>
        /// The runes of the heroes pushed since the last call that are activated now and were not
        /// before them.
        /// </summary>
        public List<int> CalculateNewAddRunes()
        {
            ReBuildRuneQualityMap();
            List<int> newRunes = new List<int>();
            if (activeRunesBeforeNewHeroes != null)
            {
                foreach (PBHeroRuneConf conf in App.Game.ConfigureMgr.Cfg.heroRuneConf)
                {
                    if (runeQualityMap.ContainsKey(conf.gid) && !activeRunesBeforeNewHeroes.Contains(conf.gid) && conf.heroId.Any(e => newHeroes.Contains(e)))
                    {
                        newRunes.Add(conf.gid);
                    }
                }
            }
            newHeroes.Clear();
            activeRunesBeforeNewHeroes = null;
            return newRunes;
        }
    }
}
