/*
 * A modal frame for one gem, chosen through the static GemGid, which Active hands to the wrapper's
 * InitMainGem. Besides the GUI message hookup it registers on the game event manager for
 * UserGemCreate. While the frame is active, each such event makes the wrapper refresh the main gem
 * count. CacheStack lets outside code ask the wrapper to cache its gid stack.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base;

namespace LittleEmpire2.GameLogic.UI
{
    class GemAcquireStatckFrame : GUIFrame
	{
        public static GemAcquireStatckFrame Instance = null;
        /// <summary>
        /// 发送网络请求的触发源Gid
        /// </summary>
        public static int GemGid;
        /// <summary>
        /// Static like GemGid, so a value written from anywhere is shared and kept across
        /// activations.
        /// </summary>
        public static int Slot;
        /// <summary>
        /// 区分是已经镶嵌的宝石显示的是卸下还是可镶嵌 Disable_put_on
        /// </summary>
        public static XDataGemInlayItem.EGemSoltCurState CurrentSoltState;

        public GemAcquireStatckFrame(int id)
            :base(id)
        {
			Instance = this;
			
			isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);

            // This handler lives on App.Game.EventMgr, not on the GUI manager, so
            // UnRegisterHandlers has to remove it separately.
            App.Game.EventMgr.RegisterHandler("UserGemCreate", HandleUserGemCreate);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
            App.Game.EventMgr.UnRegisterHandler("UserGemCreate", HandleUserGemCreate);
        }
        /// <summary>
        /// Refreshes only while the frame manager reports this frame as active.
        /// </summary>
        public void HandleUserGemCreate(Event even)
        {
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.GemAcquireStatckFrame))
            {
                CallWapperFunction("RefreshMainGemCount");
            }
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
            CallWapperFunction("InitMainGem", GemGid);
        }

        /// <summary>
        /// 创建替代的GemAcquireStack 用于石头消失动画
        /// </summary>
        public void CacheStack()
        {
            // Does nothing when Root is null.
            if(null!=Root)
                Root.GetComponent<GemAcquireStatckWrapper>().CacheGidStack();
        }
        
	}
}
