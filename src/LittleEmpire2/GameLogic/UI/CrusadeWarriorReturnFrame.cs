/*
 * A modal frame about soldiers coming back from a crusade. Callers fill returnSoldiers,
 * soldSoldiers and soldRewards on the instance before activating it. Active then runs the view's
 * InitUI, and the CloseWarriorReturn message deactivates the frame by its GameFrameID.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;

namespace LittleEmpire2.GameLogic.UI
{
    class CrusadeWarriorReturnFrame : GUIFrame
    {
		/// <summary>
		/// These lists are created once with the frame and nothing here clears them, so whoever
		/// fills them must reset them first to avoid entries from an earlier return.
		/// </summary>
		public List<int> returnSoldiers = new List<int>();
		public List<int> soldSoldiers = new List<int>();
		public List<PBViewReward> soldRewards = new List<PBViewReward>();

        public CrusadeWarriorReturnFrame(int id)
            : base(id)
        {
			Instance = this;
			isModal = true;
			needBlurScene = false;
        }

		public static CrusadeWarriorReturnFrame Instance=null;

		internal override void RegisterHandlers (GUIMsgMgr mgr)
		{
			base.RegisterHandlers (mgr);
			mgr.RegisterHandler (SysUtil.StringToHash("CloseWarriorReturn"), HandleCloseWarriorReturn);
		}

		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers (mgr);
			mgr.UnRegisterHandler (SysUtil.StringToHash("CloseWarriorReturn"), HandleCloseWarriorReturn);
		}

		private void HandleCloseWarriorReturn     (GUIMsg msg)
		{
			App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeWarriorReturnFrame);
		}

		public override void Active ()
		{
			base.Active ();
			CallWapperFunction("InitUI");
		}
    }
}
