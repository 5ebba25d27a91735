/*
 * Constructs a frame that only records itself in the static Instance. It adds no handlers or
 * behaviour beyond GUIFrame.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    class HeroScienceUpgradeFrame : GUIFrame
    {
        public static HeroScienceUpgradeFrame Instance = null;

        public HeroScienceUpgradeFrame(int id): base(id)
        {
            Instance = this;
        }
    }
}
