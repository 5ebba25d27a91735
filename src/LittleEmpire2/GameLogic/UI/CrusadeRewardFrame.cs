/*
 * A modal frame that lists crusade rewards; each activation runs the view's InitRewardList.
 * waveRewardDic maps an int key to a reward list and is static, so its contents outlive any one
 * activation and are shared by all code that reads it. The XMessage handler is registered and
 * unregistered together with the base handlers.
 */
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using config;
using view;

namespace LittleEmpire2.GameLogic.UI
{
	class CrusadeRewardFrame : GUIFrame
    {
		public CrusadeRewardFrame(int id)
            : base(id)
        {
			Instance = this;
			isModal = true;
        }
		public static CrusadeRewardFrame Instance=null;

		public static Dictionary<int,List<PBViewReward>> waveRewardDic = new Dictionary<int,List<PBViewReward>>();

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
			CallWapperFunction("InitRewardList");
		}

    }
}
