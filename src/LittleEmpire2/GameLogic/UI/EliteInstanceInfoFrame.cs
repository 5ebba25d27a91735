/*
 * A non-modal information frame with AttachID set to 300 and no show animation. Active runs the
 * view's InitConstains. Reset refreshes an already active frame by calling InitConstains directly,
 * and otherwise activates the frame, which reaches the same call through Active.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.UI
{
	class EliteInstanceInfoFrame : GUIFrame
	{
		public EliteInstanceInfoFrame(int id)
			: base(id)
		{
			AttachID = 300;
			Instance = this;
			isModal = false;
			needBlurScene = false;
			haveShowAnimation = false;
		}

		public static EliteInstanceInfoFrame Instance = null;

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
			XGUIMsg xgMsg = msg as XGUIMsg;
			if (xgMsg == null)
				return;
		}

		public override void Active()
		{
			base.Active();
			CallWapperFunction("InitConstains");
		}

		public void Reset()
		{
			// Checking IsActive first means an open frame is refreshed in place instead of being
			// activated a second time.
			if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EliteInstanceInfoFrame))
			{
				CallWapperFunction("InitConstains");
			}
			else
			{
				App.Game.GUIFrameMgr.Active((int)GameFrameID.EliteInstanceInfoFrame);
			}
		}
	}
}
