/*
 * Reads soul fragment config and works out whether a fragment's hero is already owned or can be
 * recruited. GetSoulRecruitState collects the owned hero gids from DataSysWarrior.GetHeroDic,
 * which reads the user's heroes list. It checks the fragment's recruitHeroId against those gids
 * first, and only then compares count with recruitCost.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic
{
    /// <summary>
    /// Where a hero's soul fragments stand; the hero list shows the higher states first.
    /// </summary>
    public enum SoulRecruitState
    {
        eInHerosList = 0,
        eNotReadyForRecruit = 1,
        eReadyForRecruit = 2,
    }

    public static class PBViewSoulFragmentExtension
    {
        public static int GetQuality(this view.PBViewSoulFragment fragment)
        {
            return App.Game.ConfigureMgr.GetSoulConf(fragment.gid).quality;
        }

        public static int GetRecruitHeroGid(this view.PBViewSoulFragment fragment)
        {
            return App.Game.ConfigureMgr.GetSoulConf(fragment.gid).recruitHeroId;
        }

        /// <summary>
        /// Ownership comes before fragment count, so an owned hero gives eInHerosList even when
        /// there are enough fragments. Otherwise a count at or above recruitCost counts as ready:
        /// with cost 30, count 30 gives eReadyForRecruit and count 29 gives eNotReadyForRecruit.
        /// The enum value is returned as an int.
        /// </summary>
        public static int GetSoulRecruitState(this view.PBViewSoulFragment fragment)
        {
            DataSysWarrior dataSysWarrior =App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            Dictionary<long, view.PBViewHero> heroDic = dataSysWarrior.GetHeroDic();
            List<int> heroList= new List<int>();
            // Each hero gid is listed once, so owning several heroes with the same gid gives the
            // same result as owning one.
            foreach (long temp in heroDic.Keys)
            {
                if (!heroList.Contains(heroDic[temp].gid))
                {
                    heroList.Add(heroDic[temp].gid);
                }
            }
            int recruitHeroGID = App.Game.ConfigureMgr.GetSoulConf(fragment.gid).recruitHeroId;

            if (heroList.Contains(recruitHeroGID))
            {
                return (int) SoulRecruitState.eInHerosList;
            }
            else
            {
                if (App.Game.ConfigureMgr.GetSoulConf(fragment.gid).recruitCost <= fragment.count )
                {
                    return (int) SoulRecruitState.eReadyForRecruit;
                }
                else
                {
                    return (int) SoulRecruitState.eNotReadyForRecruit;
                }
            }
        }
    }
}
