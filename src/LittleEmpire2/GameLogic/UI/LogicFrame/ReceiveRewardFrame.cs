/*
 * Shows a modal list of rewards. A caller fills Rewards and, if it wants, the title and display
 * flags, then activates the frame. Active passes all of them to the wrapper, but only when Rewards
 * has at least one entry. Closing the frame deactivates it. If SpecialRewards holds entries, the
 * close also queues a second showing 0.5 seconds later, with those rewards and a localized title.
 * DeActive puts every display option back to its default and then refreshes ActivityRewardFrame or
 * RandomEventFrame if either is open underneath.
 */
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    using System.Collections.Generic;
    using view;

    using Reward = view.PBViewReward;

    /// <summary>
    /// 领取奖励界面
    /// </summary>
    public class ReceiveRewardFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed frame of this
        /// type.
        /// </summary>
        public static ReceiveRewardFrame Instance = null;

        /// <summary>
        /// 默认类型，显示奖励
        /// </summary>
        public const int ViewTypeForDefault = 1;

        /// <summary>
        /// 英雄重置
        /// </summary>
        public const int ViewTypeForHeroReset = 2;

        /// <summary>
        /// 装备分解
        /// </summary>
        public const int ViewTypeForEquipDecompose = 3;

        /// <summary>
        /// 征伐场景预览奖励
        /// </summary>
        public const int CrusadePreviewReward = 4;

        /// <summary>
        /// 使用体力道具
        /// </summary>
        public const int UseStaminaItem = 5;

        /// <summary>
        /// The views with a title of their own, by the numbers above; arena and task rewards
        /// have the next two.
        /// </summary>
        public enum VIEW_TYPE
        {
            REGENERATE_SOUL = ViewTypeForHeroReset,
            EXPEDITIONRESULT = CrusadePreviewReward,
            ARENA = 6,
            TASK = 7,
        }

        /// <summary>
        /// 显示类型
        /// </summary>
        public int ViewType = ViewTypeForDefault;

        /// <summary>
        /// 显示奖励
        /// </summary>
        public List<Reward> Rewards;

        /// <summary>
        /// 显示数量
        /// </summary>
        public bool ShowNum = true;

        /// <summary>
        /// Passed to the wrapper's ShowSecret in Active; DeActive sets it back to false.
        /// </summary>
        public bool ShowSecret = false;

        /// <summary>
        /// DeActive resets this to false along with the other display flags.
        /// </summary>
        public bool ShowSelfHeros = false;

        /// <summary>
        /// Sent through SetShowNumZero in Active; DeActive sets it back to false.
        /// </summary>
        public bool ShowNumZero = false;

        /// <summary>
        /// A second batch that is shown after this one closes. DeActive does not reset it, so it is
        /// still set when the close handler checks it; WaitToShowRewards clears it once it has been
        /// used.
        /// </summary>
        public List<Reward> SpecialRewards = null;

        /// <summary>
        /// Null means the wrapper's default title (SetTitle) is used; a non-null value goes through
        /// SetCustomTitle instead.
        /// </summary>
        private string customTitle = null;

        /// <summary>
        /// The frame is modal, does not blur the scene, and ignores the resource bar.
        /// </summary>
        public ReceiveRewardFrame(int id) : base(id)
        {
            this.isModal = true;
            this.needBlurScene = false;
            this.needResBarType = ENeedResBarType.eIgnore;
            Instance = this;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnReceiveRewardCloseBtn"), this.OnReceiveRewardCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnReceiveRewardCloseBtn"), this.OnReceiveRewardCloseBtn);
            base.UnRegisterHandlers(mgr);
        }

        /// <summary>
        /// Deactivates first. The follow-up batch is then sent as an AutoRunEvent delayed by 0.5
        /// seconds rather than being reopened in the same call.
        /// </summary>
        private void OnReceiveRewardCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(this.ID, false);
            if (SpecialRewards != null && SpecialRewards.Count > 0)
            {
                GameEvent.AutoRunEvent evt = new GameEvent.AutoRunEvent(this.WaitToShowRewards);
                evt.delay = 0.5f;
                App.Game.EventMgr.SendEvent(evt);
            }
        }

        /// <summary>
        /// Rewards and the title are set before Active because Active reads them. SpecialRewards is
        /// nulled only after activation, so when this second showing is closed there is nothing
        /// left to queue again.
        /// </summary>
        private void WaitToShowRewards()
        {
            ReceiveRewardFrame frame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
            frame.Rewards = SpecialRewards;
            frame.SetTitle(MultilanguageMgr.GetMutiText("text_639"));
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
            this.SpecialRewards = null;
        }

        /// <summary>
        /// Resets the title, the flags and ViewType before base.DeActive, so the next caller starts
        /// from defaults unless it sets them again.
        /// </summary>
        public override void DeActive()
        {
            this.customTitle = null;
            this.ShowSecret = false;
            this.ShowSelfHeros = false;
            ShowNum = true;
            ShowNumZero = false;
            this.ViewType = ViewTypeForDefault;
            base.DeActive();
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ActivityRewardFrame))
            {
                ActivityRewardFrame.Instance.Refresh();
            }

            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.RandomEventFrame))
            {
                RandomEventFrame.Instance.CallWapperFunction("RefreshToNormal");
            }
        }

        /// <summary>
        /// Must be called before activation to take effect; DeActive clears it.
        /// </summary>
        public void SetTitle(string S)
        {
            this.customTitle = S;
        }

        /// <summary>
        /// Forwarded straight to the wrapper and not stored, so it is not reapplied on later
        /// activations.
        /// </summary>
        public void SetExtraTitle(string S)
        {
            CallWapperFunction("SetExtraTitle", S);
        }

        public override void Active()
        {
            // Rewards must be non-null. An empty list leaves the frame inactive and sends nothing
            // to the wrapper.
            if (Rewards.Count > 0)
            {
                base.Active();
                // 给一个默认值，不设置标题时使用
                if (this.customTitle != null)
                    CallWapperFunction("SetCustomTitle", this.customTitle);
                else
                    CallWapperFunction("SetTitle");
                // The display options reach the wrapper before SetData hands it the reward list.
                CallWapperFunction("SetShowNum", ShowNum);
                CallWapperFunction("SetShowNumZero", ShowNumZero);
                CallWapperFunction("ShowSecret", this.ShowSecret);
                CallWapperFunction("SetData", Rewards);
            }
        }
    }
}
