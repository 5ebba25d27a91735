/*
 * Modal password-change dialog that turns two view messages into actions. "ChangePassword" sends a
 * change request over HTTP with fields taken from the message. "CloseChangePassword" closes the
 * dialog and, while the game is in the login state, shows the account login view again. Handlers
 * are registered and unregistered under the same hashed names, so the two lists must stay in step.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 【GUI窗口】帐户修改密码窗口
    /// </summary>
    class AccountChangePasswordFrame : GUIFrame
    {
        public AccountChangePasswordFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
        }

        public static AccountChangePasswordFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.RegisterHandlers(msgMgr);
            msgMgr.RegisterHandler(SysUtil.StringToHash("ChangePassword"), HandleChangePassword);
            msgMgr.RegisterHandler(SysUtil.StringToHash("CloseChangePassword"), HandleCloseChangePassword);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr msgMgr)
        {
            base.UnRegisterHandlers(msgMgr);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("ChangePassword"), HandleChangePassword);
            msgMgr.UnRegisterHandler(SysUtil.StringToHash("CloseChangePassword"), HandleCloseChangePassword);
        }

        private void HandleChangePassword(GUIMsg guiMsg)
        {
            // The cast result is used without a null check, so a "ChangePassword" sender must
            // supply an IntStringParamsMsg. Its fields go out in the order string1, long1,
            // string2, string3.
            IntStringParamsMsg msg = guiMsg as IntStringParamsMsg;

            LittleEmpire2.GameLogic.HttpMsgSender.Http_Login_Sender.SendChangePasswordRequest(msg.string1, msg.long1, msg.string2, msg.string3);
        }

        private void HandleCloseChangePassword(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountChangePasswordFrame);
            // Outside the login state only the dialog closes.
            if (App.Game.GameStateMgr.ActiveState is LoginState)
            {
                LoginState.ShowAccountLoginView();
            }
        }
    }
}
