/*
 * A modal gem picker. Active rebuilds the item data system's bag list and then asks the wrapper to
 * build all its tables, so the tables reflect the current items. The equipment view, source frame
 * id and slot index are static fields, so values written by other code before activation are what
 * this frame sees. The one bound message, XMessage, is only cast to XGUIMsg.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class GemChooseFrame : GUIFrame
	{
        public static GemChooseFrame Instance = null;
        /// <summary>
        /// ViewEquip
        /// </summary>
        public static PBViewEquip ViewEquip;
        /// <summary>
        /// 请求打开GemChoose得GUIFrame
        /// </summary>
        public static int SourceFrameId;
        /// <summary>
        /// 请求镶嵌的SlotIndex
        /// </summary>
        public static int SlotIndex;

        public GemChooseFrame(int id)
            :base(id)
        {
			Instance = this;
			
			isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
        }

        private void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xmsg = msg as XGUIMsg;
            if (xmsg == null)
                return;
        }

        public override void Active()
        {
            base.Active();
            // The bag list is rebuilt before InitAllTables so the tables read fresh item data.
            DataSysItem dsi = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
            dsi.ReBuildBagList();
            CallWapperFunction("InitAllTables");
        }
	}
}
