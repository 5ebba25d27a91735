/*
 * A modal frame for inlaying gems into the four slots of one piece of equipment, held in the
 * static viewEquip, which Active passes to the wrapper's InitUI. Choosing a slot, either by the
 * GemInlay message or by InlayGemWithSlot, stores the slot in SlotIndex and opens GemChooseFrame.
 * Unloading checks that slot on viewEquip before sending an un-inlay request.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class GemInlayFrame : GUIFrame
	{
		public static GemInlayFrame Instance;

        public static PBViewEquip viewEquip;

        public static long InlayEquipID = 0;

        /// <summary>
        /// This frame's own SlotIndex, separate from GemChooseFrame.SlotIndex.
        /// </summary>
        public static int SlotIndex;
        public GemInlayFrame(int id)
			: base(id)
		{
			Instance = this;
			
			isModal = true;
		}

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseGemInlay"), HandleCloseGemInlay);
            mgr.RegisterHandler(SysUtil.StringToHash("GemInlay"), HandleGemInlay);
            mgr.RegisterHandler(SysUtil.StringToHash("UnloadGem"), HandleUnloadGem);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseGemInlay"), HandleCloseGemInlay);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GemInlay"), HandleGemInlay);
            mgr.UnRegisterHandler(SysUtil.StringToHash("UnloadGem"), HandleUnloadGem);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI", viewEquip);
        }

        private void HandleCloseGemInlay(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GemInlayFrame);
        }
		
        /// <summary>
        /// 镶嵌宝石 
        /// </summary>
        /// <param name="msg"></param>
        private void HandleGemInlay(GUIMsg msg)
        {
            QuickParamMsg qmsg = msg as QuickParamMsg;
            SlotIndex = qmsg._int;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.GemChooseFrame);
        }

        /// <summary>
        /// Does the same as the GemInlay message, but can be called directly with an index.
        /// </summary>
        public void InlayGemWithSlot(int index)
        {
            SlotIndex = index;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.GemChooseFrame);
        }
        private void HandleUnloadGem(GUIMsg msg)
        {
            QuickParamMsg qmsg = msg as QuickParamMsg;
            Logger.Log(qmsg._int + "  "+viewEquip.slot2Gid);
            // Slots 0 to 3 map to slot0Gid through slot3Gid. Example: index 2 with slot2Gid 0
            // shows the text_318 toast and sends nothing. An index outside 0 to 3 matches no
            // clause and goes straight to the request.
            if ((0 == qmsg._int && 0 == viewEquip.slot0Gid) || (1 == qmsg._int && 0 == viewEquip.slot1Gid) || (2 == qmsg._int && 0 == viewEquip.slot2Gid) || (3 == qmsg._int && 0 == viewEquip.slot3Gid))
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_318"), 0f);
                return;
            }
            HttpItemSender.SendGemUnInlayRequset(viewEquip.id, qmsg._int);
        }
	}
}
