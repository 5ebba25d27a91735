using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Utils;
using LittleEmpire2.GameLogic.Intercepters;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using Game.UI;
using config;
namespace LittleEmpire2.GameLogic.UI
{
	/// <summary>
	/// Equipment breakdown screen.
	/// </summary>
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
			mgr.RegisterHandler ("CloseEquipDecompose".ToHash (), HandleCloseEquipDecompose);
			mgr.RegisterHandler ("EquipDecompose".ToHash (), HandleEquipDecompose);
			
		}
		
		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers (mgr);
			mgr.UnRegisterHandler ("CloseEquipDecompose".ToHash (), HandleCloseEquipDecompose);
			mgr.UnRegisterHandler ("EquipDecompose".ToHash (), HandleEquipDecompose);
		}
		
		public override void Active ()
		{
			//GetData
			DataSysItem itemDs = App.Game.DataSysMgr.GetDataSys ((int)EDataType.eItem) as DataSysItem;
			itemDs.ReBuildBagList ();
			base.Active ();
			CallWapperFunction ("ReInitUI");
		}
		
		private void HandleCloseEquipDecompose  (GUIMsg msg)
		{
			// Closes by fixed id 403 rather than ID.
			App.Game.GUIFrameMgr.DeActive (403);
		}
		
		/// <summary>
		/// Registered for EquipDecompose but has no body.
		/// </summary>
		private void HandleEquipDecompose  (GUIMsg msg)
		{
		}
	}
}
