/*
 * An equipment decompose frame. Active rebuilds the item bag, then runs base activation, then the
 * view's ReInitUI, so the view starts from current bag data. The CloseEquipDecompose message
 * deactivates frame 403.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;
namespace LittleEmpire2.GameLogic.UI
{
	class EquipDecomposeFrame : GUIFrame
	{
		public EquipDecomposeFrame(int id)
			: base(id)
		{
			Instance = this;
		}
		
		public static EquipDecomposeFrame Instance=null;
		
		internal override void RegisterHandlers (GUIMsgMgr mgr)
		{
			base.RegisterHandlers (mgr);
			mgr.RegisterHandler (SysUtil.StringToHash("CloseEquipDecompose"), HandleCloseEquipDecompose);
			mgr.RegisterHandler (SysUtil.StringToHash("EquipDecompose"), HandleEquipDecompose);
			
		}
		
		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers (mgr);
			mgr.UnRegisterHandler (SysUtil.StringToHash("CloseEquipDecompose"), HandleCloseEquipDecompose);
			mgr.UnRegisterHandler (SysUtil.StringToHash("EquipDecompose"), HandleEquipDecompose);
		}
		
		public override void Active ()
		{
			//GetData
			DataSysItem itemDs = App.Game.DataSysMgr.GetDataSys (DataSysID.DS_ITEM) as DataSysItem;
			// The rebuild comes before base.Active, so anything the base activation triggers
			// already sees the fresh bag.
			itemDs.ReBuildBagList ();
			base.Active ();
			CallWapperFunction ("ReInitUI");
		}
		
		private void HandleCloseEquipDecompose  (GUIMsg msg)
		{
			App.Game.GUIFrameMgr.DeActive (403);
		}
		
		private void HandleEquipDecompose  (GUIMsg msg)
		{
		}
	}
}
