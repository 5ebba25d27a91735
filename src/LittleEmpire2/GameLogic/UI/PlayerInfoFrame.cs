/*
 * Runs the modal player profile frame, whose buttons open other frames or run the account, quit,
 * feedback and rename actions. Rename is gated by a cooldown on the user data system and by the
 * configured mojo price before the name frame opens. On activation the view is refreshed and the
 * signature text is snapshotted. On close the current text is compared to that snapshot; if it was
 * edited, it is written to the local user and sent to the server. The constructor publishes the
 * frame through the static Instance.
 */
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using System;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class PlayerInfoFrame : GUIFrame
    {
        /// <summary>
        /// The signature text as it was when the frame was activated; the close handler compares
        /// against it to decide whether to send a change.
        /// </summary>
        String Sign;

        public PlayerInfoFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        /// <summary>
        /// Set by the constructor, so it holds the most recently built frame and stays null until
        /// one exists.
        /// </summary>
        public static PlayerInfoFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("ClosePlayerInfoMsg"), HandleClosePlayerInfoMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangePasswordMsg"), HandleChangePasswordMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeAccountMsg"), HandleChangeAccountMsg);

            mgr.RegisterHandler(SysUtil.StringToHash("ChangeHeadMsg"), HandleChangeHeadMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("AdviseMsg"), HandleAdviseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SettingMsg"), HandleSettingMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("VipInfoMsg"), HandleVipInfoMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChargeRewardFrmMsg"), HandleChargeRewardFrmMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OnQuitGameBtn"), HandleQuitGameMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeNameMsg"), HandleChangeNameMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("ClosePlayerInfoMsg"), HandleClosePlayerInfoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangePasswordMsg"), HandleChangePasswordMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeAccountMsg"), HandleChangeAccountMsg);

            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeHeadMsg"), HandleChangeHeadMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AdviseMsg"), HandleAdviseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SettingMsg"), HandleSettingMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("VipInfoMsg"), HandleVipInfoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChargeRewardFrmMsg"), HandleChargeRewardFrmMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnQuitGameBtn"), HandleQuitGameMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeNameMsg"), HandleChangeNameMsg);
            
        }

        void HandleChangeNameMsg(GUIMsg msg)
        {
            DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // A positive remaining time means the rename cooldown is running. The message shows
            // that time through SecToStr, and no confirm handler is attached.
            if (dsUser.SetNameLeftTime > 0)
            {
                string str = MultilanguageMgr.GetMutiText("text_1267");
                str = str.Replace("{0}", SysUtil.SecToStr(dsUser.SetNameLeftTime));
                UICommon.ShowCommonDlg(str, true);
            }
            else
            {
                string str = MultilanguageMgr.GetMutiText("text_1268");
                // The {0} placeholder is filled with the configured mojo price, so the player sees
                // the cost before confirming.
                str = str.Replace("{0}", App.Game.ConfigureMgr.Cfg.globalConf.renameMojo.ToString());

                // Uses >=, so holding exactly the price is enough. With a price of 100, mojo 100
                // opens the confirm dialog, while 99 goes to the shop's insufficient-mojo
                // handling.
                if (dsUser.ViewUser.mojo >= App.Game.ConfigureMgr.Cfg.globalConf.renameMojo)
                {
                    UICommon.ShowCommonDlg(str, true, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, new DialogEventHandler(ChangeName));
                }
                else
                {
                    ShopFrame.Instance.DealInsufficientMojo();
                }
            }
        }


        public void ChangeName(bool Conform)
        {
            if (Conform)
            {
                // Only opens the name frame and sets UserMojo after activating it; no mojo is
                // spent here.
                App.Game.GUIFrameMgr.Active((int)GameFrameID.CreateNameFrame);
                CreateNameFrame.Instance.UserMojo = true;
            }
        }

        void HandleChargeRewardFrmMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.BuyDiamondFrame);
        }

        void HandleVipInfoMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.VipInfoFrame);
        }

        void HandleSettingMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.SettingFrame);
        }

        void HandleAdviseMsg(GUIMsg msg)
        {
            // Handled entirely by the view's HandleAdvise function; this frame does no other work
            // for it.
            CallWapperFunction("HandleAdvise");
        }

        void OnAdvise()
        {
            string str = MultilanguageMgr.GetMutiText("text_1116");
            string ok = MultilanguageMgr.GetMutiText("text_15");

            // Turns literal backslash-n sequences in the localized text into real line breaks
            // before display.
            str = str.Replace("\\n", "\n");
            DescriptionDialogFrame.Instance.ShowDescriptionDialog(str, ok);
        }

        void HandleChangeHeadMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ChangeHeadFrame);
        }

        void HandleChangePasswordMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AccountChangePasswordFrame);
        }

        void HandleChangeAccountMsg(GUIMsg msg)
        {
            GameLogicUtil.PerformChangeAccountAction();
        }

        public override void Active()
        {
            base.Active();
            Refresh();
            // Read after Refresh, so the snapshot is the signature as it stands once SetPlayerInfo
            // has run.
            Sign = this.Root.GetComponent<PlayerInfoFrameWrapper>().Sign.text;
        }

        public void Refresh()
        {
            CallWapperFunction("SetPlayerInfo");
        }

        void HandleClosePlayerInfoMsg(GUIMsg msg)
        {
            // Deactivation comes first; the signature is then read from the view, guarded by the
            // Root and wrapper null checks.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.PlayerInfoFrame);

            if (Root != null && Root.GetComponent<PlayerInfoFrameWrapper>() != null)
            {
                string str = Root.GetComponent<PlayerInfoFrameWrapper>().Sign.text;

                // String.Compare returns 0 for equal text, so only an edited signature updates
                // ViewUser.userInfo.sign and sends the change request. The bubble sound plays
                // either way.
                if (String.Compare(str, Sign) != 0)
                {
                    DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                    dsUser.ViewUser.userInfo.sign = str;

                    HttpSocialSender.SendChangeSignRequset();
                }

                App.SoundMgr.Play(AudioResources.bubble, false, false, 1.0f);
            }
        }

        void HandleQuitGameMsg(GUIMsg msg)
        {
            // The app quits only in the confirm branch; cancelling does nothing here.
            UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("quit_game_confirm"), delegate(bool confirm)
            {
                if (confirm)
                {
                    Logger.LogCyan("App is about to quit.");
                    UnityEngine.Application.Quit();
                }
            }, true);
        }
    }
}
