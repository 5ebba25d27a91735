/*
 * Modal reward panel with tabs, each tied to an activity type code held in ActivityType. Types
 * 1023 and 1024 load sign-in reward item lists, while 1003 and 1002 use the generic reward-frame
 * init plus a selection-state update. Active picks 1023 or 1003 from IsSignActivity, passes that
 * flag to the wrapper and then refreshes. The four tab messages switch ActivityType and reload
 * only when the tab actually changes, and the info message shows a description dialog only for the
 * two sign-in types.
 */
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using rpc;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    internal class ActivityRewardFrame : GUIFrame
    {

        /// <summary>
        /// Set by the caller before activation. Active reads it to choose the starting tab, so
        /// changing it while the frame is open has no effect until the next Active.
        /// </summary>
        public bool IsSignActivity = false;
        /// <summary>
        /// Code of the current tab. The info handler also reads it to decide which text to show.
        /// </summary>
        public int ActivityType = 1003;
        public ActivityRewardFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
        }
        public static ActivityRewardFrame Instance = null;
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseActiviyRewardMsg"), HandleCloseActiviyRewardMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SignRewardInfoMsg"), HandleSignRewardInfoMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ActiviyReward1Msg"), HandleActiviyReward1Msg);
            mgr.RegisterHandler(SysUtil.StringToHash("ActiviyReward2Msg"), HandleActiviyReward2Msg);
            mgr.RegisterHandler(SysUtil.StringToHash("ActiviyReward3Msg"), HandleActiviyReward3Msg);
            mgr.RegisterHandler(SysUtil.StringToHash("ActiviyReward4Msg"), HandleActiviyReward4Msg);
        }
        public override void Active()
        {
            base.Active();

            // The flag goes to the wrapper before UpdateSignTab runs, so the wrapper already has
            // it when the tab is updated.
            CallWapperFunction("SetSignActivityFlag", IsSignActivity);
            if (IsSignActivity)
            {
                // Active always overwrites ActivityType, so a tab chosen during an earlier
                // opening, such as 1024 or 1002, is not kept.
                ActivityType = 1023;
            }
            else
            {
                ActivityType = 1003;
            }
            CallWapperFunction("UpdateSignTab");
            Refresh();
        }

        public void Refresh()
        {
            UpdateActivity(ActivityType);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseActiviyRewardMsg"), HandleCloseActiviyRewardMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SignRewardInfoMsg"), HandleSignRewardInfoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ActiviyReward1Msg"), HandleActiviyReward1Msg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ActiviyReward2Msg"), HandleActiviyReward2Msg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ActiviyReward3Msg"), HandleActiviyReward3Msg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ActiviyReward4Msg"), HandleActiviyReward4Msg);
        }

        private void HandleSignRewardInfoMsg(GUIMsg msg)
        {
            // For type 1023 the text goes through GetDescTimeReplaceString; for type 1024 it is
            // fetched directly. Both turn literal backslash-n sequences into real line breaks and
            // share title text_1422. Any other type shows nothing.
            if (ActivityType == 1023)
            {
                var str = GameLogicUtil.GetDescTimeReplaceString("text_1420");
                str = str.Replace("\\n", "\n");
                var title = MultilanguageMgr.GetMutiText("text_1422");
                DescriptionDialogFrame.Instance.ShowDescriptionDialog(str, title);
            }
            else if (ActivityType == 1024)
            {
                var str = MultilanguageMgr.GetMutiText("text_1448").Replace("\\n", "\n");
                var title = MultilanguageMgr.GetMutiText("text_1422");
                DescriptionDialogFrame.Instance.ShowDescriptionDialog(str, title);
            }
        }

        private void HandleCloseActiviyRewardMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ActivityRewardFrame);
            App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.bubble, false, false, 1f);
        }
        /// <summary>
        /// Each tab handler returns early when its type is already current, so repeated taps on the
        /// same tab do not reload the items.
        /// </summary>
        private void HandleActiviyReward1Msg(GUIMsg msg)
        {
            if (ActivityType == 1023)
            {
                return;
            }
            ActivityType = 1023;
            UpdateActivity(ActivityType);
        }

        private void HandleActiviyReward4Msg(GUIMsg msg)
        {
            if (ActivityType == 1024)
            {
                return;
            }
            ActivityType = 1024;
            UpdateActivity(ActivityType);
        }


        private void HandleActiviyReward2Msg(GUIMsg msg)
        {
            if (ActivityType == 1003)
            {
                return;
            }
            ActivityType = 1003;
            UpdateActivity(ActivityType);
        }
        private void HandleActiviyReward3Msg(GUIMsg msg)
        {
            if (ActivityType == 1002)
            {
                return;
            }
            ActivityType = 1002;
            UpdateActivity(ActivityType);
        }

        /// <summary>
        /// The parameter shadows the field of the same name, and every caller passes the field, so
        /// both hold the same value. Example: type 1002 reaches the else branch and calls
        /// InitActivityRewardFrame(1002), then SetSelShowState(1002).
        /// </summary>
        private void UpdateActivity(int ActivityType)
        {
            if (ActivityType == 1023)
            {
                CallWapperFunction("InitSignRewardItems");
            }
            else if (ActivityType == 1024)
            {
                CallWapperFunction("InitVipSignRewardItems");
            }
            else
            {
                CallWapperFunction("InitActivityRewardFrame", ActivityType);
                CallWapperFunction("SetSelShowState", ActivityType);
            }
        }
    }
}
