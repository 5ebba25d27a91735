/*
 * Modal difficulty frame. Callers fill Type and BelongType before activating it, and Active passes
 * both to the wrapper before RefreshUI, so the refresh sees the new values. The close button
 * deactivates the frame by its own id.
 */
using System;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
	public class EventAdventureDifficultyFrame : GUIFrame
	{
		public int Type;
		public int BelongType;

		public EventAdventureDifficultyFrame(int id) : base(id)
		{
			isModal = true;
			needResBarType = ENeedResBarType.eNeed;
		}

		internal override void RegisterHandlers(GUIMsgMgr mgr)
		{
			base.RegisterHandlers(mgr);
			mgr.RegisterHandler(SysUtil.StringToHash("EventAdventureDifficultyCloseBtn"), OnCloseBtn);
		}

		internal override void UnRegisterHandlers(GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers(mgr);
			mgr.UnRegisterHandler(SysUtil.StringToHash("EventAdventureDifficultyCloseBtn"), OnCloseBtn);
		}

		void OnCloseBtn(GUIMsg msg)
		{
			App.Game.GUIFrameMgr.DeActive(id, false);
		}

		public override void Active()
		{
			base.Active();
			CallWapperFunction("SetType", Type);
			CallWapperFunction("SetBelongType", BelongType);
			CallWapperFunction("RefreshUI", null);
		}
	}
}
