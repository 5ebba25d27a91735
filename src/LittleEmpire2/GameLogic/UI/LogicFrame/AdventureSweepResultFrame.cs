/*
 * Modal result panel for an adventure sweep that accepts either a sweep response or a nested
 * reward list. Active sends whichever is set, checking the response first, and clears it so each
 * result is shown once. A close tap is ignored while IsAnimating is true, unless more than 10
 * seconds have passed since activation; when the panel closes, the player upgrade frame is tried.
 * Any SpecialRewards are then shown in the receive-reward frame and cleared.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using rpc;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.LogicFrame {
    public class AdventureSweepResultFrame : GUIFrame {
        public PBInstanceSweepMessage.PBResponse SweepResponse;
        public List<List<view.PBViewReward>> rewards;

        public AdventureSweepResultFrame(int id) : base(id) {
            Instance = this;
            isModal = true;
        }
        public static AdventureSweepResultFrame Instance { get; private set; }

        /// <summary>
        /// Exposes the base class's show-animation flag so callers can set it for each opening.
        /// </summary>
        public Boolean ShouldShowAnimation {
            get { return haveShowAnimation; }
            set { haveShowAnimation = value; }
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr) {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("AdventureSweepResultCloseBtn"), OnAdventureSweepResultCloseBtn);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr) {
            mgr.UnRegisterHandler(SysUtil.StringToHash("AdventureSweepResultCloseBtn"), OnAdventureSweepResultCloseBtn);
            base.UnRegisterHandlers(mgr);
        }
        private void OnAdventureSweepResultCloseBtn(GUIMsg msg) {
            // Example: the panel is activated at time 5 with IsAnimating true. A tap at 12 is
            // ignored, but a tap at 16 closes it, since 16 - 5 > 10.
            if (!IsAnimating || Time.time - activatedTime > MaxDurationToAvoidClose) {
                App.Game.GUIFrameMgr.DeActive(ID);
                PlayerUpgradeFrame.Instance.TryToShow();
            }

            // This check runs whether or not the frame closed above.
            if (SpecialRewards != null && SpecialRewards.Count > 0) {
                var ui = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                ui.Rewards = SpecialRewards;
                ui.SetTitle(MultilanguageMgr.GetMutiText("text_639"));
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                SpecialRewards = null;
            }
        }
        public override void Active() {
            base.Active();
            IsAnimating = false;
            activatedTime = Time.time;
            if (SweepResponse != null) {
                CallWapperFunction("SetData", SweepResponse);
                SweepResponse = null;
            } else if (rewards != null) {
                CallWapperFunction("SetData2", rewards);
                rewards = null;
            }
        }

        public Boolean IsAnimating;
        private Single activatedTime;
        private Single MaxDurationToAvoidClose = 10F;
        public List<view.PBViewReward> SpecialRewards;
    }
}
