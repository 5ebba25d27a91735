/*
 * Modal equip picker. ShowPanel stores the callback and the preselected ids on the registered
 * frame and then activates it. Active forwards both to the wrapper, so they must be stored before
 * activation. The close button deactivates the frame by its own id.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
	public class EquipSelectFrame : GUIFrame
	{
		public EquipSelectFrame(int id) : base(id)
		{
			isModal = true;
		}

		/// <summary>
		/// Requires the frame under EquipSelectFrame's id to be an EquipSelectFrame, because the
		/// cast fails otherwise.
		/// </summary>
		public static void ShowPanel(Action<List<long>> onSelect, List<long> selectedIDs)
		{
			EquipSelectFrame frame = (EquipSelectFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EquipSelectFrame);
			frame.onSelect = onSelect;
			frame.selectedIDs = selectedIDs;
			App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipSelectFrame);
		}

		private Action<List<long>> onSelect;
		private List<long> selectedIDs;

		internal override void RegisterHandlers(GUIMsgMgr mgr)
		{
			base.RegisterHandlers(mgr);
			mgr.RegisterHandler(SysUtil.StringToHash("EquipSelectCloseBtn"), OnCloseBtn);
		}

		internal override void UnRegisterHandlers(GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers(mgr);
			mgr.UnRegisterHandler(SysUtil.StringToHash("EquipSelectCloseBtn"), OnCloseBtn);
		}

		void OnCloseBtn(GUIMsg msg)
		{
			App.Game.GUIFrameMgr.DeActive(id, false);
		}

		public override void Active()
		{
			base.Active();
			// The list and callback are passed as given, and the wrapper receives the same
			// references.
			CallWapperFunction("SetSelectedIDs", selectedIDs);
			CallWapperFunction("SetSelectDelegate", onSelect);
		}
	}
}
