/*
 * Shows the result of a crusade battle as a modal frame. Callers fill Rewards and Buffs before
 * activation, and Active passes them to the view after setting the title. The
 * OnCrusadeRewardCloseBtn message hides the frame, asks the crusade frame to run EnableOppsTween
 * and, when the user's crusade has finalFinished set, opens the terrain win frame with localized
 * title and text.
 */
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;
using LittleEmpire2.Base.Sound;
namespace LittleEmpire2.GameLogic.UI
{
    class CrusadeResultFrame : GUIFrame
    {
        public CrusadeResultFrame(int id)
            : base(id)
        {
			Instance = this;
			isModal = true;
			haveShowAnimation = true;
			needBlurScene = false;
        }

		public static CrusadeResultFrame Instance = null;


		public static int ReBoneHeroId;
		public static int CurrentWaveIndex;

		public List<PBViewReward> Rewards;
		public List<int> Buffs;

		internal override void RegisterHandlers (GUIMsgMgr mgr)
		{
			base.RegisterHandlers (mgr);

			mgr.RegisterHandler (SysUtil.StringToHash("OnCrusadeRewardCloseBtn"), OnReceiveRewardCloseBtn);
		}

		internal override void UnRegisterHandlers (GUIMsgMgr mgr)
		{
			base.UnRegisterHandlers (mgr);
			mgr.UnRegisterHandler (SysUtil.StringToHash("OnCrusadeRewardCloseBtn"), OnReceiveRewardCloseBtn);
		}

		private void OnReceiveRewardCloseBtn(GUIMsg msg)
		{
			App.Game.GUIFrameMgr.DeActive (ID);
			// Goes through CrusadeFrame.Instance, so the crusade frame must have been constructed
			// before this close button fires.
			CrusadeFrame.Instance.CallWapperFunction ("EnableOppsTween");
			DataSysUser userDs = App.Game.DataSysMgr.GetDataSys (DataSysID.DS_USER) as DataSysUser;
			PBViewCrusade crusade = userDs.ViewUser.crusade;

			if (crusade.finalFinished) 
			{
				// Title and Text are assigned before activation so the win frame already holds
				// them when it is shown.
				ExpandTerrainWinFrame.Instance.Title=MultilanguageMgr.GetMutiText("text_1001");
				ExpandTerrainWinFrame.Instance.Text=MultilanguageMgr.GetMutiText("text_1002");
				App.Game.GUIFrameMgr.Active((int)GameFrameID.ExpandTerrainWinFrame);
			}


		}

		public override void Active ()
		{
			base.Active ();

			CallWapperFunction ("SetTitle");
			CallWapperFunction ("SetData", Rewards);
			CallWapperFunction ("SetBuff", Buffs);
		}

    }
}
