/*
 * A modal equipment frame that requests the resource bar with eNeed and, on each activation, runs
 * the view's InitAllTables with no argument, unlike EquipChooseFrame, which passes a list.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;
namespace LittleEmpire2.GameLogic.UI
{
    class EquipFrame : GUIFrame
    {
        public EquipFrame(int id)
            : base(id)
        {
			Instance = this;
			isModal = true;
			needResBarType = ENeedResBarType.eNeed;
		}
		

		public static EquipFrame Instance=null;

		internal override void RegisterHandlers (GUIMsgMgr mgr)
		{
			base.RegisterHandlers (mgr);
			mgr.RegisterHandler (SysUtil.StringToHash("XMessage"), HandleXMessage);
		}
		
		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers (mgr);
			mgr.UnRegisterHandler (SysUtil.StringToHash("XMessage"), HandleXMessage);
		}

		private void HandleXMessage  (GUIMsg msg)
		{
			XGUIMsg xgMsg = msg as XGUIMsg;
			if (xgMsg == null )
				return;
		}

		public override void Active ()
		{
			base.Active ();
			CallWapperFunction ("InitAllTables");

		}


    }
}
