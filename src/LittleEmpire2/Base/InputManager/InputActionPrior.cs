/*
 * Ranks input handlers by number, from zero for INPUT_FIRST up to three for INPUT_UIAVI.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.Base.InputManager
{
    // 当摄像机的ray命中的物体至多有两个时（至多int 4 byte）， 这个函数可以反映优先级
    public enum InputActionPrior
    {
        INPUT_FIRST = 0,    // 消息级屏蔽
        INPUT_UI = 1,
        INPUT_OP = 2,
        INPUT_UIAVI = 3,
    }
}
