/*
 * A modal frame for combining gems, working on the gem held in the static viewGem. Active rebuilds
 * the bag list, resets LastGemId to 0 and asks the wrapper to refresh. Closing it through
 * CloseGemSynthesis deactivates it and reopens GemFrame.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class GemSynthesisFrame : GUIFrame
    {
        public static GemSynthesisFrame Instance = null;

        /// <summary>
        /// 选择宝石节点信息
        /// </summary>
        public static PBViewGem viewGem;

        /// <summary>
        /// Starts at 1 and, unlike LastGemId, is not reset in Active, so the last value carries
        /// into the next opening.
        /// </summary>
        public static int SynthesisNum = 1;

        public static long LastGemId;
        public GemSynthesisFrame(int id)
            : base(id)
        {
            Instance = this;

            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseGemSynthesis"), HandleCloseGemSynthesis);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseGemSynthesis"), HandleCloseGemSynthesis);
        }

        public override void Active()
        {
            base.Active();
            DataSysItem dsi = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
            dsi.ReBuildBagList();
            LastGemId = 0;
            CallWapperFunction("RefreshUI");
        }

        private void HandleCloseGemSynthesis(GUIMsg msg)
        {
            // This frame is deactivated first and GemFrame activated after it, returning the
            // player to the main gem frame.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemSynthesisFrame);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.GemFrame);
        }
    }
}
