/*
 * A modal equipment fragment frame. ShowEquipFragmentFrame activates it by its GameFrameID, and
 * Active then calls Refresh, which runs the view's ShowEquipFragmentFrame. The
 * CloseEquipFragmentMsg message deactivates it and plays the bubble sound.
 * EquipFragmentSynthesisSuccess forwards a synthesized item's id to the view function of the same
 * name.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class EquipFragmentFrame : GUIFrame
    {
        public EquipFragmentFrame(int id)
            : base(id)
        {
			Instance = this;
			isModal = true;
		}

		public static EquipFragmentFrame Instance=null;

		internal override void RegisterHandlers (GUIMsgMgr mgr)
		{
			base.RegisterHandlers (mgr);
			mgr.RegisterHandler (SysUtil.StringToHash("CloseEquipFragmentMsg"), HandleCloseEquipFragment);
		}

		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers (mgr);
			mgr.UnRegisterHandler (SysUtil.StringToHash("CloseEquipFragmentMsg"), HandleCloseEquipFragment);
		}
 
        public void EquipFragmentSynthesisSuccess(long id)
        {
            // The id is passed through as a long unchanged; this method does not check whether the
            // frame is active.
            CallWapperFunction("EquipFragmentSynthesisSuccess", id);
        }

        public void ShowEquipFragmentFrame()
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipFragmentFrame);
        }

        private void HandleCloseEquipFragment(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EquipFragmentFrame);
            App.SoundMgr.Play(AudioResources.bubble);
        }
        
        public override void Active()
        {
            base.Active();
            Refresh();
        }

        /// <summary>
        /// Being public, Refresh can redraw the view while the frame stays open, without another
        /// activation.
        /// </summary>
        public void Refresh()
        {
            CallWapperFunction("ShowEquipFragmentFrame");
        }

    }
}
