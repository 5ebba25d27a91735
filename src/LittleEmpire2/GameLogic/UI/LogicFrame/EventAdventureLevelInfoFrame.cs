/*
 * Modal level-info frame without a show animation. Callers set Config before activation, and
 * Active hands it to the wrapper. The close button deactivates the frame by its ID.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
	public class EventAdventureLevelInfoFrame : GUIFrame
	{
		public EventInstanceLevelConfig Config;

		public EventAdventureLevelInfoFrame(int id) : base(id)
		{
			isModal = true;
			needResBarType = ENeedResBarType.eNeed;
			haveShowAnimation = false;
		}

		internal override void RegisterHandlers(GUIMsgMgr mgr)
		{
			base.RegisterHandlers(mgr);
			mgr.RegisterHandler(SysUtil.StringToHash("OnEventAdventureLevelInfoCloseBtn"), OnCloseBtn);
		}

		internal override void UnRegisterHandlers(GUIMsgMgr mgr)
		{
			mgr.UnRegisterHandler(SysUtil.StringToHash("OnEventAdventureLevelInfoCloseBtn"), OnCloseBtn);
			base.UnRegisterHandlers(mgr);
		}

		void OnCloseBtn(GUIMsg msg)
		{
			App.Game.GUIFrameMgr.DeActive(ID, false);
		}

		public override void Active()
		{
			base.Active();
			// Passes the Config reference as it stands, so it must be assigned before the frame is
			// activated.
			CallWapperFunction("SetConfig", Config);
		}
	}
}
