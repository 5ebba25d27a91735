using LittleEmpire2.GameLogic.Event;
using LittleEmpire2.BuildIn.UI;
using LittleEmpire2.GameLogic.Storage;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Storage.Data.Item.v0;
using LittleEmpire2.GameLogic.Storage.Data.Seed.v0;
using LittleEmpire2.Base.ResMgr;
using USpriteUtil;
using UnityEngine;
using ArabicSupport;
using LittleEmpire2.GameLogic.Text;
using TextManager;
using LittleEmpire2.GameLogic.Storage.Data.History.v0;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript.Hero;
using LittleEmpire2.GameLogic.Storage.Data.Hero.v0;
using LittleEmpire2.Base.Analytics;

namespace LittleEmpire2.GameLogic.UI
{
    public enum EItemConfirmType
    {
        /// <summary>
        /// ESellItem is 0; EUseItem follows as 1.
        /// </summary>
        ESellItem = 0, // 出售道具（主动回收）
        EUseItem,  // 使用点券箱子等道具
    }
}
