/*
 * A modal info popup for a decoration building. Callers set SelBuilding before activation, and
 * Active hands it to the view's SetData. The OnDecoBuildingInfoCloseBtn message deactivates the
 * frame by its own id and plays the bubble sound.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Util;
using view;
using config;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// 装饰建筑弹框.
    /// </summary>
	public class DecoBuildingInfoFrame : GUIFrame
    {
		public int BuildingGID;
		public LogicObj SelBuilding=null;
        public DecoBuildingInfoFrame(int id)
            : base(id)
        {
			isModal = true;
        }

		internal override void RegisterHandlers (GUIMsgMgr mgr)
		{
			base.RegisterHandlers (mgr);
			mgr.RegisterHandler (SysUtil.StringToHash("OnDecoBuildingInfoCloseBtn"), OnCloseBtn);
		}

		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			// The frame's handler is removed before the base call, the reverse of the order used
			// in RegisterHandlers.
			mgr.UnRegisterHandler (SysUtil.StringToHash("OnDecoBuildingInfoCloseBtn"), OnCloseBtn);
			base.UnRegisterHandlers (mgr);
		}

		private void OnCloseBtn(GUIMsg msg)
		{
			App.Game.GUIFrameMgr.DeActive(this.id);
			App.SoundMgr.Play(AudioResources.bubble);
			return;
		}

		public override void Active ()
		{
			base.Active ();
			CallWapperFunction("SetData",SelBuilding);
		}
    }
}
