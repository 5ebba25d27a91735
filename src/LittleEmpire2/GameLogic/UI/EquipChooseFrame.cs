/*
 * A modal frame for picking equipment for a hero. On activation it rebuilds the item bag and hands
 * the view one list, chosen by the static HeroToBattleFrame.ChangeEquipIndex, so that value must
 * be set before the frame opens.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;


namespace LittleEmpire2.GameLogic.UI
{
	class EquipChooseFrame : GUIFrame
	{
		public static long IgnoreEquipId =0;
		public static int CurrnetPosIndex=0;
		public EquipChooseFrame(int id)
			: base(id)
		{
			Instance = this;
			isModal = true;
		}
		
		public static EquipChooseFrame Instance=null;
		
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
			RebuildEquipList ();
		}
		
		/// <summary>
		/// ChangeEquipIndex 1 sends weapons, 2 armor, 3 helmets, 4 and 5 both send decorations, and
		/// 6 sends the general equip list; any other value makes no InitAllTables call at all.
		/// </summary>
		public void RebuildEquipList()
		{
			DataSysItem dataDs = App.Game.DataSysMgr.GetDataSys (DataSysID.DS_ITEM) as DataSysItem;
			// The bag list is rebuilt first so the lists read below reflect the current items.
			dataDs.ReBuildBagList ();
			if(HeroToBattleFrame.ChangeEquipIndex==1)
				CallWapperFunction ("InitAllTables" ,dataDs.GetWeaponList());
			if(HeroToBattleFrame.ChangeEquipIndex==2)
				CallWapperFunction ("InitAllTables",dataDs.GetArmorList());
			if(HeroToBattleFrame.ChangeEquipIndex==3)
				CallWapperFunction ("InitAllTables" ,dataDs.GetHelmetList());
			if(HeroToBattleFrame.ChangeEquipIndex==4)
				CallWapperFunction ("InitAllTables",dataDs.GetDecorationList());
			if(HeroToBattleFrame.ChangeEquipIndex==5)
				CallWapperFunction ("InitAllTables" ,dataDs.GetDecorationList());
			if(HeroToBattleFrame.ChangeEquipIndex==6)
				CallWapperFunction ("InitAllTables" ,dataDs.GetEquipList());
		}
		
		
		public override void DeActive ()
		{
			base.DeActive ();
		}
		
	}
}
