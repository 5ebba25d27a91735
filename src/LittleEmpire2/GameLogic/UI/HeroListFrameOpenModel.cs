/*
 * Picks what the hero list opens for, such as heroes, souls, hero experience or the two kinds of
 * reset; values count from zero in declaration order.
 */
using UnityEngine;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.BuildIn.UI;
using LittleEmpire2.GameLogic.Data;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    public enum HeroListFrameOpenModel
    {
        eHero,
        eSoul,
        eHeroExp,
        eHeroReset,
        eHeroMasterLevelReset
    }
}
