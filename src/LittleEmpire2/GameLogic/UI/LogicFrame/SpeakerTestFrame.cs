using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Game;
using System;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Resource.UI;
using LittleEmpire2.GameLogic.Trigger;
using UnityEngine;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.Util;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// Modal frame with no handlers or behaviour of its own.
    /// </summary>
    public class SpeakerTestFrame : GUIFrame
    {
        public SpeakerTestFrame(Int32 id) : base(id)
        {
            isModal = true;
        }
    }
}
