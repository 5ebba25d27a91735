/*
 * A modal confirmation frame for an equipment upgrade. The static UpgradeEquipGid and
 * UpgradeEquipLevel hold the gid and level for it, and Active plays the level-up sound before
 * running the view's InitUI.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using view;
using config;

namespace LittleEmpire2.GameLogic.UI
{
	class EquipEvolveConfirmFrame : GUIFrame
	{
		#region property

		/// <summary>
		/// Both values are static and not reset here, so they keep the last upgrade's gid and level
		/// until a caller overwrites them.
		/// </summary>
		public static int UpgradeEquipGid = 0;
		public static int UpgradeEquipLevel =0;

		#endregion

		public EquipEvolveConfirmFrame(int id)
            : base(id)
        {
			Instance = this;
			isModal = true;
		}
		
		public static EquipEvolveConfirmFrame Instance=null;
		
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

			App.SoundMgr.Play (AudioResources.levelup);
			CallWapperFunction ("InitUI");
		}


	}
	
}
