/*
 * A non-modal tips frame for an enemy warrior, with no blur and no show animation. Callers set the
 * static level and showIDs before activation, and Active calls ShowInfo, which looks up the
 * warrior config by showIDs.GID and checks both that config and Root for null.
 */
using LittleEmpire2.GameLogic.DataSystem;

using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using LittleEmpire2.Base.Util;
using view;
using config;

namespace LittleEmpire2.GameLogic.UI
{
    class EnemyWarriorTipsFrame : GUIFrame
    {
		public static int level;
		/// <summary>
		/// Static, so the ids set for one enemy stay in place until a caller overwrites them; the
		/// initial value is SelectCharacterIDs(0,0).
		/// </summary>
		public static SelectCharacterIDs showIDs = new SelectCharacterIDs(0,0);

        public EnemyWarriorTipsFrame(int id)
            : base(id)
        {
			Instance = this;
			needBlurScene = false;
			haveShowAnimation = false;
			isModal = false;
        }

		public static EnemyWarriorTipsFrame Instance=null;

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

		public override void Active ()
		{
			base.Active ();
			ShowInfo ();
		}

		public void ShowInfo()
		{

			PBWarriorItemConf  data = App.Game.ConfigureMgr.GetWarriorConf(showIDs.GID);
			if (data!=null && null != Root)
			{
			}
			
		}

		private void HandleXMessage  (GUIMsg msg)
		{
			XGUIMsg xgMsg = msg as XGUIMsg;
			if (xgMsg == null )
				return;
		}
    }
}
