/*
 * Modal activity panel that rebuilds its activity icons each time it opens and can jump straight
 * to one activity. ActiveScoreLotteryActivity sets a one-shot flag that the next Active consumes
 * by opening icon 1050. The panel also handles a fund-join button, which checks the user's VIP
 * level and mojo before sending a buy request, and an add-mojo button that opens the diamond
 * purchase frame. Closing the panel clears the month card and gift package indicators.
 */
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.Utils;

namespace LittleEmpire2.GameLogic.UI
{
    internal class ActivityFrame : GUIFrame
    {
        /// <summary>
        /// One-shot flag: ActiveScoreLotteryActivity sets it and Active reads and resets it, so it
        /// affects only the very next activation.
        /// </summary>
        public bool isGotoScoreLottery;
        public bool isScoreLotteryIsFree;
        public int ScoreLotteryOneRecruitCost;
        public int ScoreLotteryTenRecruitCost;
        public int CachedRewardScore;
        public int ScoreLotteryOneRecruitRewardScore;
        public int ScoreLotteryTenRecruitRewardScore;

        public ActivityFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
            haveShowAnimation = true;
        }
        public static ActivityFrame Instance = null;
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseActivityFrmMsg"), HandleCloseActivityFrmMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("JoinInFund"), HandleJoinInFund);
            mgr.RegisterHandler(SysUtil.StringToHash("AddMojoMsg"), HandleAddMojoMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseActivityFrmMsg"), HandleCloseActivityFrmMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("JoinInFund"), HandleJoinInFund);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AddMojoMsg"), HandleAddMojoMsg);
        }
        private void HandleCloseActivityFrmMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ActivityFrame);
        }
        public override void Active()
        {
            base.Active();
            // Clear runs before Init so icons left from an earlier activation do not remain beside
            // the new ones.
            CallWapperFunction("ClearActivityIcon");
            CallWapperFunction("InitActivityIcon");
            if (isGotoScoreLottery)
            {
                CallWapperFunction("OnClkActivityIcon", 1050);
                // Reset after use so later activations open the default view instead of jumping
                // again.
                isGotoScoreLottery = false;
            }
        }

        public override void DeActive()
        {
            base.DeActive();
            GameLogicUtil.ClearMonthLifeCardIndicatorShow();
            GameLogicUtil.ClearGiftPackageIndicatorShow();
        }

        public void ActiveScoreLotteryActivity()
        {
            isGotoScoreLottery = true;
        }

        public void Refresh()
        {
            CallWapperFunction("Refresh");
        }
        public void HandleJoinInFund(GUIMsg msg)
        {
            var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // There are two gates, checked in order. The first is VIP level 3 or higher. The
            // second is mojo above 999, so 999 fails and 1000 passes. Failing the VIP gate shows
            // toast text_1014. Passing VIP but lacking mojo goes to the shop's insufficient-mojo
            // handling. Only when both gates pass is item 50000046 requested, with arguments 0, 1,
            // 0.
            if (dataSysUser.ViewUser.vip.vipLevel >= 3)
            {
                if (dataSysUser.ViewUser.mojo > 999)
                {
                    HttpItemSender.SendBuyItemRequset(50000046, 0, 1, 0);
                }
                else
                {
                    ShopFrame.Instance.DealInsufficientMojo();
                }
            }
            else
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1014"));
            }
            // The click sound plays whichever branch was taken.
            App.SoundMgr.Play(LittleEmpire2.Base.Sound.AudioResources.clickbutton, false, false, 1f);
        }

        public void HandleAddMojoMsg(GUIMsg msg)
        {
            UIUtils.ShowBuyDiamondFrame();
        }
    }
}
