/*
 * A modal popup for the first-buy activity. Activation fills three UI sections through the
 * wrapper. The reward message closes the frame and, when the user has that activity, asks the shop
 * sender for its reward. The close message closes the frame and plays a sound.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class FirstBuyDiamondFrame : GUIFrame
    {
        public FirstBuyDiamondFrame(int id)
            : base(id)
        {
            FirstBuyDiamondFrame.Instance = this;
            isModal = true;
        }

        public static FirstBuyDiamondFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseFirstBuyDiamondMsg"), HandleCloseFirstBuyDiamondMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("GetRewardMsg"), HandleGetRewardMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseFirstBuyDiamondMsg"), HandleCloseFirstBuyDiamondMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GetRewardMsg"), HandleGetRewardMsg);
        }

        /// <summary>
        /// Closes first and then requests the reward, so the frame closes whether or not a request
        /// is made.
        /// </summary>
        void HandleGetRewardMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FirstBuyDiamondFrame, false);

            DataSysUser mDataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            view.PBViewUserActivity mViewUserActivity = mDataSysUser.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.FIRST_BUY);
            // GetActivity can return null when the user has no first-buy activity, and then no
            // request is sent.
            if (mViewUserActivity != null)
            {
                HttpShopSender.GetActivityRewardRequest(mViewUserActivity.activityId, 0);
            }
        }

        /// <summary>
        /// Unlike the reward path, this one plays the bubble sound after closing.
        /// </summary>
        void HandleCloseFirstBuyDiamondMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FirstBuyDiamondFrame, false);
            App.SoundMgr.Play(AudioResources.bubble);
        }
        public override void Active()
        {
            base.Active();
            Refresh();
        }

        /// <summary>
        /// Sets up base info, then the item list, then the rewards, in that order each time. Active
        /// calls this after base activation.
        /// </summary>
        public void Refresh()
        {
            CallWapperFunction("SetFirstBuyBaseInfo", null);
            CallWapperFunction("InitFirstBuyDiamondItemList", null);
            CallWapperFunction("InitRewardsList", null);
        }
    }
}
