using UnityEngine;
using AssemblyCSharp;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Storage;
using LittleEmpire2.GameLogic.Storage.Data.Hero.v0;
using LittleEmpire2.BuildIn.UI;
using LittleEmpire2.GameLogic.Data;
using USpriteUtil;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Hero;
using LittleEmpire2.GameLogic.Text;
using LittleEmpire2.GameLogic.Storage.Data.Item.v0;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Storage.Data.Account.v0;
using LittleEmpire2.GameLogic.Storage.Data.Consume.v0;
using LittleEmpire2.GameLogic.Event;

namespace LittleEmpire2.GameLogic.UI
{
    public enum HeroListFrameOpenModel
    {
        /// <summary>
        /// Implicit values from 0, one for each mode the hero list opens in.
        /// </summary>
        eHero,
        eSoul,
        eHeroExp,
        eHeroReset,
        eHeroMasterLevelReset
    }
}
