/*
 * A modal hero-lottery frame whose UI work goes through wrapper functions: opening calls InitUI,
 * and close and back requests are forwarded as CloseUI and OnAndroidBackButton. Unlike
 * BistroFrame, it asks for the resource bar. On close it clears the pending purchase fields. When
 * ReturnToHeroListOnClose was set, it runs the rune check once and clears the flag.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using config;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class BistroLotteryFrame : GUIFrame
    {
        public static BistroLotteryFrame Instance = null;

        public int BuyItemGid = 0;
        public int BuyItemCount = 0;
        public int ConvertHeroGid = 0;
        /// <summary>
        /// BistroFrame.Active sets this false; DeActive runs the rune check only when it is true,
        /// then resets it.
        /// </summary>
        public bool ReturnToHeroListOnClose = false;
        public List<PBViewUserReward> rewards = new List<PBViewUserReward>();
        public Vector3 OriCamPos;
        public Quaternion OriCamRotation;

        public BistroLotteryFrame(int id)
            : base(id)
        {
            Instance = this;

            this.isModal = true;
            this.needBlurScene = false;
            this.needResBarType = ENeedResBarType.eNeed;
            this.haveShowAnimation = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseUI"), HandleCloseUI);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("XMessage"), HandleXMessage);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseUI"), HandleCloseUI);
        }

        private void HandleXMessage(GUIMsg msg)
        {
            XGUIMsg xMsg = msg as XGUIMsg;
            if (xMsg == null)
                return;
        }

        private void HandleCloseUI(GUIMsg msg)
        {
            CallWapperFunction("CloseUI");
        }

        public override bool OnAndroidBackButton()
        {
            // Returns true so the back press counts as handled once the wrapper has dealt with it.
            CallWapperFunction("OnAndroidBackButton");
            return true;
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitUI");
            
        }

        public override void DeActive()
        {
            // The purchase fields are zeroed before base.DeActive, so a later open starts with no
            // item selected.
            Instance.BuyItemGid = 0;
            Instance.BuyItemCount = 0;
            
            // 酒馆结束抽卡后,检查符文合成是否要显示
            if ( ReturnToHeroListOnClose )
            {
                GoToEvaluateGUIFrame.Instance.TryBreakRuneActive();
                ReturnToHeroListOnClose = false;
            }

            base.DeActive();
        }
    }
}
