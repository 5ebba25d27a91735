/*
 * A frame that only marks itself modal when it is built; every other behavior comes from the
 * GUIFrame base.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using System;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;
using LittleEmpire2.GameLogic.UI.LogicFrame;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class SpeakerTestFrame : GUIFrame
    {
        public SpeakerTestFrame(Int32 id) : base(id)
        {
            isModal = true;
        }
    }
}
