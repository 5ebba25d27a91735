/*
 * Modal popup shown when a task is completed. Active plays the reward sound and sends TaskId to
 * the view. It also advances the newbie guide when the guide's arrow points at the first reward
 * item. TaskId should be set before activation. Pressing OK closes the popup, lets
 * PlayerUpgradeFrame decide whether to appear, and refreshes an open task list.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using System.Collections.Generic;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class TaskCompleteFrame : GUIFrame
    {
        public static TaskCompleteFrame Instance = null;
        public int TaskId;

        public List<PBViewReward> DailyTaskRewards = new List<PBViewReward>();

        public TaskCompleteFrame(int id)
            : base(id)
        {
            Instance = this;

            // Modal, so the popup must be dismissed through TaskCompleteOkMsg before other frames
            // take input.
            this.isModal = true;

        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("TaskCompleteOkMsg"),
                HandleTaskCompleteOkMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("TaskCompleteOkMsg"),
                HandleTaskCompleteOkMsg);
        }

        public override void Active()
        {
            base.Active();
            App.SoundMgr.Play(AudioResources.reward);
            Refresh();

            //引导代码
			if(App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Panel/Grid/item0")
            {
				App.Game.NewbieGuideMgr.NextStep();
            }
        }

        private void HandleTaskCompleteOkMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.TaskCompleteFrame, false);
            // Runs after this popup closes, so an upgrade notice can follow the task reward.
            PlayerUpgradeFrame.Instance.TryToShow();
            // The list is refreshed only if both the frame manager and the frame itself report it
            // active, and it keeps its current Category.
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.TaskListFrame) && TaskListFrame.Instance.IsActive)
            {
                TaskListFrame.Instance.Refresh(TaskListFrame.Instance.Category);
            }
        }

        public void Refresh()
        {
            CallWapperFunction("SetTaskCompleteDesc", TaskId);
        }
    }
}
