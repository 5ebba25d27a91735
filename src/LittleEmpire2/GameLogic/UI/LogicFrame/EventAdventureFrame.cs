/*
 * Modal adventure frame. Callers set BelongType before activation, and Active passes it to the
 * wrapper. The close button deactivates the frame by its own id.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
	public class EventAdventureFrame : GUIFrame
	{
		public int BelongType;

		public EventAdventureFrame(int id) : base(id)
		{
			isModal = true;
			needResBarType = ENeedResBarType.eNeed;
		}

		internal override void RegisterHandlers(GUIMsgMgr mgr)
		{
			base.RegisterHandlers(mgr);
			mgr.RegisterHandler(SysUtil.StringToHash("OnEventAdventureCloseBtn"), OnCloseBtn);
		}

		internal override void UnRegisterHandlers(GUIMsgMgr mgr)
		{
			// Removes its own handler before the base teardown, the reverse of registration.
			mgr.UnRegisterHandler(SysUtil.StringToHash("OnEventAdventureCloseBtn"), OnCloseBtn);
			base.UnRegisterHandlers(mgr);
		}

		void OnCloseBtn(GUIMsg msg)
		{
			App.Game.GUIFrameMgr.DeActive(id, false);
		}

		public override void Active()
		{
			base.Active();
			CallWapperFunction("SetData", BelongType);
		}
	}
}
