/*
 * Modal chapter reward popup. ShowPanel stores the reward list on the shared Instance and
 * activates the frame, and Active hands the list to the wrapper's SetData when one is set.
 */
using System.Collections.Generic;

using LittleEmpire2.Base.Util;

using rpc;



namespace LittleEmpire2.GameLogic.UI
{
    public class AdventurechapterRewardFrame : GUIFrame
    {
        public AdventurechapterRewardFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            needBlurScene = false;
            haveShowAnimation = false;
        }

        public static AdventurechapterRewardFrame Instance = null;

        public static void ShowPanel(List<view.PBViewReward> rewards)
        {
            Instance.rewards = rewards;
            App.Game.GUIFrameMgr.Active(Instance.ID);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }
        public override void Active()
        {
            base.Active();
            // The list is not cleared after display, so a later activation without ShowPanel shows
            // the same rewards again.
            if (rewards != null)
            {
                CallWapperFunction("SetData", rewards);
            }
        }

        private List<view.PBViewReward> rewards;
    }
}
