/*
 * Chooses which item action a confirmation asks about: selling is zero, using is one.
 */
using LittleEmpire2.BuildIn.UI;
using LittleEmpire2.GameLogic.Storage;

using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.ResMgr;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    public enum EItemConfirmType
    {
        ESellItem = 0, // 出售道具（主动回收）
        EUseItem,  // 使用点券箱子等道具
    }
}
