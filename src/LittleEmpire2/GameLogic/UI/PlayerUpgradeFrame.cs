/*
 * Shows a modal level-up popup when the user's level rises above the last level already shown,
 * which is kept in the static heroNewLv. While the popup is active the newbie guide's Force flag
 * is off, and closing turns it back on. Closing may also open a new-feature popup for the pending
 * guide step, and triggers a Facebook share when a level-up activity is configured.
 */
using System;
using LittleEmpire2.Base.Util;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    public class PlayerUpgradeFrame : GUIFrame
    {
        public PlayerUpgradeFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        public static PlayerUpgradeFrame Instance = null;

        /// <summary>
        /// Static, so the last shown level is shared by all instances. It starts at 0, so the first
        /// check at level 1 or higher shows the popup.
        /// </summary>
        public static int heroNewLv = 0;

        public override void Active()
        {
            base.Active();

            CallWapperFunction("InitUI", heroNewLv);

			App.Game.NewbieGuideMgr.Force = false;
        }

		public override void DeActive ()
		{
			base.DeActive ();

			// Sets Force to true whenever the popup closes, whatever its value was before Active.
			App.Game.NewbieGuideMgr.Force = true;
		}

        public bool NeedShow()
        {
            DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int userLv = dsUser.ViewUser.level;

            // Only compares the levels; unlike TryToShow, it does not update heroNewLv.
            return userLv > heroNewLv;
        }
		
        public void TryToShow()
        {
            DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int userLv = dsUser.ViewUser.level;
            if (userLv > heroNewLv)
            {
                // Updated before activation so that Active passes the new level to InitUI. At
                // level 5 with heroNewLv 4 the popup shows once; later calls at level 5 do
                // nothing.
                heroNewLv = userLv;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.PlayerUpgradeFrame);
            }
        }

        #region msg

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("PlayerUpgradeCloseMsg"), HandleCloseUpgradePlayerMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("PlayerUpgradeCloseMsg"), HandleCloseUpgradePlayerMsg);
        }
        #endregion

        #region handler
        public void HandleCloseUpgradePlayerMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.PlayerUpgradeFrame);
            App.SoundMgr.Play(AudioResources.bubble, false, false, 1.0f);

            if (App.Game.NewbieGuideMgr.HasNewGuide)
            {
                int id = App.Game.NewbieGuideMgr.CurNbListGid;
                var conf = App.Game.ConfigureMgr.GetGuideConf(id);
                // The new-feature popup opens only for a guide step whose config has pop-up text.
                if (!String.IsNullOrEmpty(conf.popText))
                {
                    NewFeatureFrame.Instance.Conf = conf;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.NewFeatureFrame);
                }
            }

            //facebook
            DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            var activeConf = dsUser.GetActivityConf((int)userconfigs.PBActivityConf.PBActivityType.ACTIVITY_TYPE_4_PLAYER_LVUP);
            if(activeConf != null)
            {
                GameLogicUtil.FacebookShare(userconfigs.PBActivityConf.PBActivityType.ACTIVITY_TYPE_4_PLAYER_LVUP);
                
            }
        }
        #endregion
    }
}
