/*
 * A modal equipment decompose screen whose only logic is closing: the EquipDecompose2CloseBtn
 * message deactivates the frame, and its handler is removed again when handlers are unregistered.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Util;
using view;
using config;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// 装备分解界面.
    /// </summary>
	public class EquipDecompose2Frame : GUIFrame
    {
        public EquipDecompose2Frame(int id)
            : base(id)
        {
			isModal = true;
        }

		internal override void RegisterHandlers (GUIMsgMgr mgr)
		{
			base.RegisterHandlers (mgr);
			mgr.RegisterHandler (SysUtil.StringToHash("EquipDecompose2CloseBtn"), OnCloseBtn);
		}

		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers (mgr);
			mgr.UnRegisterHandler (SysUtil.StringToHash("EquipDecompose2CloseBtn"), OnCloseBtn);
		}

		private void OnCloseBtn(GUIMsg msg)
		{
			// Uses this.id, so the frame closes itself whatever id it was created with.
			App.Game.GUIFrameMgr.DeActive(this.id);
			return;
		}


    }
}
