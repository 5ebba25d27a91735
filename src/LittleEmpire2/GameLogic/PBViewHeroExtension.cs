/*
 * Reads hero config by gid and groups a hero's upgrade count into broader steps.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;

namespace LittleEmpire2.GameLogic
{
    public static class PBViewHeroExtension
    {
        public static int GetQuality(this view.PBViewHero hero)
        {
            return App.Game.ConfigureMgr.GetWarriorConf(hero.gid).quality;
        }
        
        public static config.PBWarriorItemConf GetConf(this view.PBViewHero hero)
        {
            return App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
        }

        /// <summary>
        /// Maps upgrade 0 to 0, 1 to 3 to 1, 4 to 7 to 2, and 8 or more to 3, so upgrade 5 gives 2.
        /// A negative upgrade falls into the second branch and gives 1.
        /// </summary>
        public static int GetMainUpgrade(this view.PBViewHero hero)
        {
            if (hero.upgrade == 0)
            {
                return 0;
            }
            else if (hero.upgrade <= 3)
            {
                return 1;
            }
            else if (hero.upgrade <= 7)
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
    }
}
